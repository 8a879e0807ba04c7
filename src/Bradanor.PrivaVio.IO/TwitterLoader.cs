/*
 * Talks to a web service whose base URL comes from Preferencer settings. UserValid tries the given
 * credentials and, on success, keeps them in the static Name and Pass fields. LoadImage then uses
 * those fields to upload a scaled PNG copy of an image as a multipart POST, so UserValid must
 * succeed before LoadImage can authenticate. Both methods catch every exception and report failure
 * only by returning false.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Bradanor.PrivaVio.IO
{
    public class TwitterLoader
    {
        /// <summary>
        /// Twitter Name (login).
        /// </summary>
        public static String Name = String.Empty;
        /// <summary>
        /// Twitter Password.
        /// </summary>
        public static String Pass = String.Empty;

        public static bool UserValid(string username, string password)
        {
            try
            {
                XmlUrlResolver resolver = new XmlUrlResolver();
                resolver.Credentials = new NetworkCredential(username, password);
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.XmlResolver = resolver;
                // Success here means only that creating the reader raised no exception; the reader
                // itself is neither read nor kept.
                XmlReader.Create(Preferencer.Instance.GetAttribute(XmlNodes.Twitter, XmlAttributes.Location) + "/account/verify_credentials.xml", settings);

                Name = username;
                Pass = password;

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool LoadImage(Image img)
        {
            try
            {
                int k = 0;
                Rectangle r = Rectangle.Empty;
                int size = Math.Max(img.Width, img.Height);

                // The longer side is scaled to 100 pixels by an integer factor k of at least 1,
                // and the other side is divided by the same k; a 400x300 image gives k = 4 and a
                // 100x75 target. For a square image both branches run and the second one wins.
                if (size == img.Height)
                {
                    k = Math.Max(1, img.Height / 100);
                    r = new Rectangle(0, 0, img.Width / k, 100);
                }
                if (size == img.Width)
                {
                    k = Math.Max(1, img.Width / 100);
                    r = new Rectangle(0, 0, 100, img.Height / k);
                }
                Image newImage = new Bitmap(r.Width, r.Height);
                using (Graphics gr = System.Drawing.Graphics.FromImage(newImage))
                    gr.DrawImage(img, r);
                MemoryStream ms = new MemoryStream();
                newImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                
                
                // Turns off the Expect: 100-continue handshake so that the body is sent along with
                // the headers.
                System.Net.ServicePointManager.Expect100Continue = false;
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(Preferencer.Instance.GetAttribute(XmlNodes.Twitter, XmlAttributes.Location) + "/account/update_profile_image.xml");
                webRequest.PreAuthenticate = true;
                webRequest.AllowWriteStreamBuffering = true;
                string boundary = System.Guid.NewGuid().ToString();
                webRequest.Credentials = new NetworkCredential(Name, Pass);
                webRequest.ContentType = string.Format("multipart/form-data;boundary={0}", boundary);
                webRequest.Method = "POST";
                string start = string.Format("--{0}", boundary);
                string end = string.Format("{0}--", start);
                StringBuilder data = new StringBuilder();
                data.AppendLine(start);
                data.AppendLine(string.Format(@"Content-Disposition:{0}; name=""{1}""; filename=""{2}""",
                    "form-data", "image", "image.png"));
                data.AppendLine("Content-Type: image/png");
                data.AppendLine();
                // ISO-8859-1 maps every byte 0..255 to one character and back, so the PNG bytes
                // survive being placed in the text body and re-encoded below.
                data.AppendLine(Encoding.GetEncoding("iso-8859-1").GetString(ms.ToArray()));
                data.AppendLine(end);
                byte[] bytes = Encoding.GetEncoding("iso-8859-1").GetBytes(data.ToString());
                webRequest.ContentLength = bytes.Length;
                using (Stream rs = webRequest.GetRequestStream())
                {
                    rs.Write(bytes, 0, bytes.Length);
                    rs.Flush();
                    rs.Close();
                }
                ms.Close();
                // Returns true once the body has been written; the response is not fetched.
                return true;
            }
            catch { return false; }
        }
    }
}
