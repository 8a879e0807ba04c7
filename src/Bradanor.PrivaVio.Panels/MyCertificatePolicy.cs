#region Using directives

using System;
using System.IO;
using System.Net;
using System.Text;

using Bradanor.PrivaVio.IO;

#endregion

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// The registration form of the activation by Internet, sent to the vendor's registration
	/// script (the language file's ScriptAddress@URL) as an HTTP form POST. The script answers
	/// with a number: 0 when it accepts the serial, else its error code. Where the script cannot
	/// be reached the request throws.
	/// </summary>
	public class MyCertificatePolicy
	{
		private string m_serial;
		private string m_hardwareCode;
		private string m_name;
		private string m_surname;
		private string m_company;
		private string m_reserved;
		private string m_honorific;
		private string m_email;

		public MyCertificatePolicy(string serial, string hardwarecode, string name, string surname,
			string company, string reserved, string honorific, string email)
		{
			m_serial = serial;
			m_hardwareCode = hardwarecode;
			m_name = name;
			m_surname = surname;
			m_company = company;
			m_reserved = reserved;
			m_honorific = honorific;
			m_email = email;
		}

		/// <summary>
		/// Posts the form and returns the script's answer (0: accepted).
		/// </summary>
		public int SendPOST_HTTP()
		{
			object address = Localizer.Instance.GetAttribute(XmlNodes.ScriptAddress, XmlAttributes.URL);
			StringBuilder form = new StringBuilder();
			AddField(form, "serial", m_serial);
			AddField(form, "hardwarecode", m_hardwareCode);
			AddField(form, "honorific", m_honorific);
			AddField(form, "name", m_name);
			AddField(form, "surname", m_surname);
			AddField(form, "company", m_company);
			AddField(form, "reserved", m_reserved);
			AddField(form, "email", m_email);
			byte[] body = Encoding.UTF8.GetBytes(form.ToString());

			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Convert.ToString(address));
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded";
			request.ContentLength = body.Length;
			using(Stream stream = request.GetRequestStream())
			{
				stream.Write(body, 0, body.Length);
			}
			using(HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using(StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				return Convert.ToInt32(reader.ReadToEnd().Trim());
			}
		}

		private static void AddField(StringBuilder form, string name, string value)
		{
			if(form.Length > 0)
				form.Append('&');
			form.Append(name).Append('=').Append(Uri.EscapeDataString(value == null ? string.Empty : value));
		}
	}
}
