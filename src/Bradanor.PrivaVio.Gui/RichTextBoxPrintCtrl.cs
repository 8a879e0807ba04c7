using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Rich text box that prints and measures its text into a rectangle of a print page, as
	/// EM_FORMATRANGE does: Print lays out the characters from charFrom on, draws (or only
	/// measures) as many whole lines as the rectangle holds, and returns the index of the first
	/// character that did not fit. Callers print a long text by calling again from that index.
	/// The text is laid out with the framework, paragraph by paragraph; each paragraph takes the
	/// font, colour and alignment of its first character.
	/// </summary>
	public class RichTextBoxPrintCtrl : RichTextBox
	{
		/// <summary>
		/// True while the control moves its own selection to read the format of a character;
		/// SelectionChanged is not raised meanwhile, and the selection is put back afterwards.
		/// </summary>
		private bool m_bProbing;

		public RichTextBoxPrintCtrl()
		{
			m_bProbing = false;
		}

		#region Printing

		/// <summary>
		/// Draws the characters from charFrom up to charTo into rc and returns the index of the
		/// first character that did not fit; charTo when all of them did.
		/// </summary>
		public int Print(int charFrom, int charTo, PrintPageEventArgs e, Rectangle rc)
		{
			RectangleF measured;
			return Print(charFrom, charTo, e, rc, true, out measured);
		}

		/// <summary>
		/// Lays out the characters from charFrom up to charTo into rc, in the page units of
		/// e.Graphics. With doPrint false nothing is drawn: the call only measures. measured is
		/// the part of rc the laid-out lines take (same left, top and width; the height of the
		/// lines). Line heights are whole units, so a rectangle as high as (int)measured.Height
		/// holds the same lines again.
		/// </summary>
		public int Print(int charFrom, int charTo, PrintPageEventArgs e, Rectangle rc, bool doPrint, out RectangleF measured)
		{
			string text = Text;
			if (charTo > text.Length)
			{
				charTo = text.Length;
			}

			Graphics g = e.Graphics;
			int pos = charFrom;
			float top = rc.Top;

			int selStart = SelectionStart;
			int selLength = SelectionLength;
			m_bProbing = true;
			try
			{
				while (pos < charTo)
				{
					// A paragraph runs up to the next line break, or up to charTo.
					int end = text.IndexOf('\n', pos);
					if (end == -1 || end > charTo)
					{
						end = charTo;
					}
					string part = text.Substring(pos, end - pos);

					Font font;
					Color color;
					HorizontalAlignment align;
					GetCharFormat(pos, out font, out color, out align);

					float room = rc.Bottom - top;
					// A layout height of 0 would mean "no limit" to GDI+.
					if (room < 1)
					{
						break;
					}

					int fitted = 0;
					float height;
					if (part.Length == 0)
					{
						// An empty paragraph still takes one line of its font.
						height = (float)Math.Ceiling(font.GetHeight(g));
						if (height > room)
						{
							break;
						}
					}
					else
					{
						using (StringFormat format = new StringFormat())
						{
							format.FormatFlags = StringFormatFlags.LineLimit;
							format.Alignment = AlignmentToString(align);

							int lines;
							SizeF size = g.MeasureString(part, font, new SizeF(rc.Width, room), format, out fitted, out lines);
							if (fitted == 0)
							{
								break;
							}
							height = (float)Math.Ceiling(size.Height);
							if (height > room)
							{
								height = room;
							}
							if (doPrint)
							{
								using (SolidBrush brush = new SolidBrush(color))
								{
									g.DrawString(part.Substring(0, fitted), font, brush, new RectangleF(rc.Left, top, rc.Width, height), format);
								}
							}
						}
					}

					top += height;
					pos += fitted;
					if (fitted < part.Length)
					{
						// The rest of the paragraph goes to the next rectangle.
						break;
					}
					if (end < charTo)
					{
						// Steps over the line break.
						pos = end + 1;
					}
				}
			}
			finally
			{
				Select(selStart, selLength);
				m_bProbing = false;
			}

			measured = new RectangleF(rc.Left, rc.Top, rc.Width, top - rc.Top);
			return pos;
		}

		private static StringAlignment AlignmentToString(HorizontalAlignment align)
		{
			switch (align)
			{
				case HorizontalAlignment.Center:
					return StringAlignment.Center;
				case HorizontalAlignment.Right:
					return StringAlignment.Far;
				default:
					return StringAlignment.Near;
			}
		}

		/// <summary>
		/// Font, colour and paragraph alignment of the character at index. The caller keeps
		/// m_bProbing on and restores the selection.
		/// </summary>
		private void GetCharFormat(int index, out Font font, out Color color, out HorizontalAlignment align)
		{
			Select(index, 1);
			font = SelectionFont;
			if (font == null)
			{
				font = Font;
			}
			color = SelectionColor;
			if (color.IsEmpty || color.A == 0)
			{
				color = ForeColor;
			}
			align = SelectionAlignment;
		}

		#endregion

		#region Selection format

		/// <summary>
		/// True when every character of the selection has the same font size. An empty
		/// selection counts as one size.
		/// </summary>
		public bool IsSimilarSize()
		{
			return IsSimilar(true);
		}

		/// <summary>
		/// True when every character of the selection has the same font style (bold, italic,
		/// underline, strikeout). An empty selection counts as one style.
		/// </summary>
		public bool IsSimilarStyle()
		{
			return IsSimilar(false);
		}

		private bool IsSimilar(bool bySize)
		{
			int selStart = SelectionStart;
			int selLength = SelectionLength;
			bool similar = true;
			Font first = null;

			m_bProbing = true;
			try
			{
				for (int i = selStart; i < selStart + selLength && similar; i++)
				{
					Select(i, 1);
					Font font = SelectionFont;
					if (font == null)
					{
						continue;
					}
					if (first == null)
					{
						first = font;
					}
					else if (bySize)
					{
						similar = (font.SizeInPoints == first.SizeInPoints);
					}
					else
					{
						similar = (font.Style == first.Style);
					}
				}
			}
			finally
			{
				Select(selStart, selLength);
				m_bProbing = false;
			}
			return similar;
		}

		#endregion

		protected override void OnSelectionChanged(EventArgs e)
		{
			if (!m_bProbing)
			{
				base.OnSelectionChanged(e);
			}
		}
	}
}
