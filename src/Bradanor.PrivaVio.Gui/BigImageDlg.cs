/*
 * Shows one image in a borderless white window. It works either as a plain enlarged picture that
 * fills the form, or as a thumbnail card with a bold heading above the picture and an optional
 * caption below it. The constructor fixes the mode, hides the labels in the plain mode and pulls
 * fonts, colours and border images from the localizer. Callers set the hint and description text
 * and then SetSize, which sizes the form around the picture and centres all three controls. In
 * thumbnail mode OnResize clips the window to a rounded rectangle and OnPaint draws a 3-pixel edge
 * and 5-pixel corners from two localized images.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
    /// <summary>
    /// Класс диалога для показа обложки книг и увеличенных снимков из галереи
    /// </summary>
    public class BigImageDlg : FadeForm, ILocalizable
    {
        private PictureBox pictureBox;
        public Label number;
        private IContainer components;
        private Label description;
        /// <summary>
        /// Перечисление типов диалога
        /// </summary>
        public enum TypeDialog
        {
            /// <summary>
            /// Диалог для увеличеных изображенией в галерее
            /// </summary>
            ForSnapShot,
            /// <summary>
            /// Диалог для показа обложки книги
            /// </summary>
            ForTumbNail
        }
        /// <summary>
        /// Chosen once in the constructor; only ForTumbNail turns on the rounded region and the
        /// painted border.
        /// </summary>
        private TypeDialog m_td;
        /// <summary>
        /// Border pieces loaded by Localize; the dialog disposes them, together with the shown
        /// image, in Dispose.
        /// </summary>
        private Image m_corner;
        private Image m_line;

        /// <summary>
        /// The parameterless constructor gives the plain snapshot mode.
        /// </summary>
        public BigImageDlg() : this(TypeDialog.ForSnapShot) { }
        /// <summary>
        /// Создает экземпляр диалога <see cref="BigImageDlg"/>
        /// </summary>
        /// <param name="t">Тип создаваемого диалога</param>
        public BigImageDlg(TypeDialog t)
        {
            InitializeComponent();
            m_td = t;

            // In snapshot mode the labels are hidden and the picture fills the form, so the fixed
            // label and picture positions from InitializeComponent only matter for thumbnails.
            if (m_td == TypeDialog.ForSnapShot)
            {
                number.Visible = false;
                description.Visible = false;
                pictureBox.Dock = DockStyle.Fill;
                AutoSizeMode = AutoSizeMode.GrowOnly;
            }
            Localize(Localizer.Instance);
        }
        /// <summary>
        /// Освобождает все неуправляемые объекты используемые экземпляром класса
        /// <see cref="BigImageDlg"/>
        /// </summary>
        /// <param name="disposing">Если равен true то освобождает управляемые и 
        /// неуправляемые объекты</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // BigImage reads the picture box image, so an image handed to the dialog is
                // disposed with it and should not be used elsewhere afterwards.
                if (BigImage != null)
                {
                    BigImage.Dispose();
                }
                if (m_corner != null)
                {
                    m_corner.Dispose();
                }
                if (m_line != null)
                {
                    m_line.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Слияние с .NET Framework

        private void InitializeComponent()
        {
            this.pictureBox = new PictureBox();
            this.number = new Label();
            this.description = new Label();
            ((ISupportInitialize)pictureBox).BeginInit();

            this.SuspendLayout();

            pictureBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            pictureBox.BackColor = Color.White;
            pictureBox.Location = new Point(3, 28);
            pictureBox.Margin = new Padding(0);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(256, 256);
            pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox.TabIndex = 0;
            pictureBox.TabStop = false;
            number.AutoSize = true;
            number.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            number.Location = new Point(102, 9);
            number.Name = "number";
            number.Size = new Size(52, 17);
            number.TabIndex = 1;
            number.Text = "label1";
            description.AutoSize = true;
            description.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            description.Location = new Point(128, 284);
            description.Margin = new Padding(0);
            description.Name = "description";
            description.Size = new Size(0, 17);
            description.TabIndex = 2;
            description.TextAlign = ContentAlignment.TopCenter;
            AutoScaleBaseSize = new Size(5, 13);
            this.BackColor = Color.White;
            ClientSize = new Size(262, 413);
            this.Controls.Add(this.description);
            this.Controls.Add(this.number);
            this.Controls.Add(pictureBox);
            FormBorderStyle = FormBorderStyle.None;
            this.Name = "BigImageDlg";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            this.Text = "BigImageDlg";
            ((ISupportInitialize)pictureBox).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();




        }

        #endregion

        /// <summary>
        /// Свойство, устанавливающее или возвращающее изображение в классе
        /// <see cref="BigImageDlg"/>
        /// </summary>
        /// <value>Изображение для текущего экземпляра <see cref="BigImageDlg"/>
        /// </value>
        public Image BigImage
        {
            get { return pictureBox.Image; }
            set { pictureBox.Image = value; }
        }
        /// <summary>
        /// Свойство, устанавливающее или возвращающее размеры экземпляра класса
        /// <see cref="BigImageDlg"/>
        /// </summary>
        /// <value>Размер текущего экземпляра <see cref="BigImageDlg"/>
        /// </value>
        public Size SetSize
        {
            get { return Size; }
            set
            {
                // The label widths read below depend on their text, so the hint and description
                // are expected to be set before this setter runs.
                if (!String.IsNullOrEmpty(description.Text))
                {
                    // Width is the wider of picture and caption plus 10; height adds the 28-pixel
                    // top band that matches the picture box's Y, the caption height and a 10-pixel
                    // bottom margin. Example: a 200x300 picture with a 250x17 caption takes the
                    // else branch and gives 260x355.
                    if (value.Width > description.Size.Width)
                    {
                        Size = new Size(value.Width + 10,
                        value.Height + 28 + description.Height + 10);
                    }
                    else
                    {
                        Size = new Size(description.Size.Width + 10,
                        value.Height + 28 + description.Height + 10);
                    }
                }
                else
                {
                    // With no caption the label is hidden, only the heading's width competes with
                    // the picture, and the height becomes value.Height + 38.
                    description.Visible = false;
                    if (value.Width > number.Size.Width)
                    {
                        Size = new Size(value.Width + 10,
                        value.Height + 28 + 10);
                    }
                    else
                    {
                        Size = new Size(number.Size.Width + 10,
                        value.Height + 28 + 10);
                    }
                }
                // Everything is centred on half the new form width, and the caption sits right
                // under the picture at value.Height + 28. In the example above the caption goes to
                // x = 130 - 125 = 5 and the picture to x = 130 - 100 = 30.
                description.Location = new Point(Size.Width / 2 - description.Size.Width / 2,
                    value.Height + 28);
                pictureBox.Size = value;
                pictureBox.Location = new Point(Size.Width / 2 -
                    pictureBox.Size.Width / 2, pictureBox.Location.Y);
                number.Location = new Point(Size.Width / 2 - number.Size.Width / 2,
                    number.Location.Y);
            }
        }
        /// <summary>
        /// Свойство, устанавливающее или возвращающее заголовок экземпляра класса
        /// <see cref="BigImageDlg"/>
        /// </summary>
        /// <value>Заголовок текущего экземпляра <see cref="BigImageDlg"/>
        /// </value>
        public string SetHint
        {
            // Write-only; the heading text is read back only through the label's width in SetSize.
            set { number.Text = value; }
        }
        /// <summary>
        /// Свойство, устанавливающее или возвращающее описание экземпляра класса
        /// <see cref="BigImageDlg"/>
        /// </summary>
        /// <value>Описание текущего экземпляра <see cref="BigImageDlg"/>
        /// </value>
        public string SetDescription
        {
            set { description.Text = value; }
        }
        /// <summary>
        /// Настраивает объекты класса <see cref="BigImageDlg"/> в соответсии с загруженным
        /// языковым пакетом и его визуальными настройками
        /// </summary>
        /// <param name="localizer">Ссылка на объект класса <see cref="Localizer"/></param>
        public void Localize(Localizer localizer)
        {
            // Both labels share one font and colour entry.
            number.Font = description.Font = localizer.GetFont(XmlNodes.BigImageDlgFont);
            number.ForeColor = description.ForeColor = localizer.
                GetTextColor(XmlNodes.BigImageDlgFont);
            m_corner = localizer.GetImage(XmlNodes.InvConner);
            m_line = localizer.GetImage(XmlNodes.InvLine);
        }

        /// <summary>
        /// Вызывает событие <see cref="System.Windows.Forms.Control.Resize"/>
        /// </summary>
        /// <param name="e">Объект класса <see cref="System.EventArgs"/>, содержащий данные
        /// о событии</param>
        protected override void OnResize(EventArgs e)
        {
            // Zero sizes are skipped since there is no region to build; snapshot mode keeps the
            // plain rectangular window.
            if (Width != 0 && Height != 0 && m_td == TypeDialog.ForTumbNail)
            {
                // The 5-pixel corner rounding matches the 5-pixel corner images drawn in OnPaint;
                // the native handle is released after the managed Region is built from it.
                IntPtr ptr = NativeMethods.CreateRoundRectRgn(0, 0, Width, Height, 5, 5);
                Region = Region.FromHrgn(ptr);
                Region.ReleaseHrgn(ptr);
            }
            
            base.OnResize(e);
        }
        /// <summary>
        /// Вызывает событие <see cref="System.Windows.Forms.Control.Paint"/>
        /// </summary>
        /// <param name="e">Объект класса <see cref="System.Windows.Forms.PaintEventArgs"/>,
        /// содержащий данные о событии</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Both images are needed; if either is missing, no border is drawn.
            if (m_td == TypeDialog.ForTumbNail && m_line != null && m_corner != null)
            {
                // Edges are 3 pixels thick and span the full form width or height.
                e.Graphics.DrawImage(m_line, 0, 0, Size.Width, 3);
                // The line image is rotated in place and every turn is undone. It turns 180 for
                // the bottom edge and back, then 90 for the right edge. Two 270 turns leave it at
                // 270 for the left edge, and a final 90 brings it to its start, since the same
                // field is reused on every paint.
                m_line.RotateFlip(RotateFlipType.Rotate180FlipNone);
                e.Graphics.DrawImage(m_line, 0, Size.Height - 3, Size.Width, 3);
                m_line.RotateFlip(RotateFlipType.Rotate180FlipNone);
                m_line.RotateFlip(RotateFlipType.Rotate90FlipNone);
                e.Graphics.DrawImage(m_line, Size.Width - 3, 0, 3, Size.Height);
                m_line.RotateFlip(RotateFlipType.Rotate270FlipNone);
                m_line.RotateFlip(RotateFlipType.Rotate270FlipNone);
                e.Graphics.DrawImage(m_line, 0, 0, 3, Size.Height);
                m_line.RotateFlip(RotateFlipType.Rotate90FlipNone);
                // The corner image follows the same rule: 270 for top-left, then +90 returns it to
                // the original for top-right, +180 for bottom-left, +180 and +90 for bottom-right,
                // and +270 restores it.
                m_corner.RotateFlip(RotateFlipType.Rotate270FlipNone);
                e.Graphics.DrawImage(m_corner, 0, 0, 5, 5);
                m_corner.RotateFlip(RotateFlipType.Rotate90FlipNone);
                e.Graphics.DrawImage(m_corner, Size.Width - 5, 0, 5, 5);
                m_corner.RotateFlip(RotateFlipType.Rotate180FlipNone);
                e.Graphics.DrawImage(m_corner, 0, Size.Height - 5, 5, 5);
                m_corner.RotateFlip(RotateFlipType.Rotate180FlipNone);
                m_corner.RotateFlip(RotateFlipType.Rotate90FlipNone);
                e.Graphics.DrawImage(m_corner, Size.Width - 5, Size.Height - 5, 5, 5);
                m_corner.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }
            base.OnPaint(e);
        }
    }
}
