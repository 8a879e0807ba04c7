using System.Drawing;

namespace Bradanor.PrivaVio.Tools
{
    /// <summary>
    /// Структура, хранящая данные цвета
    /// </summary>
    public struct DataOfColor
    {
        /// <summary>
        /// Value type: copying a DataOfColor copies all four fields, and a default instance holds
        /// an empty colour, zero transparency and null names until Load is called.
        /// </summary>
        Color color;
        int transparent;
        string pallete;
        string colorname;

        /// <summary>
        /// Загружает данные в ячейки цвета
        /// </summary>
        public void Load( Color col, int transp, string pallet, string namecol )
        {
            // Load overwrites every field, so a second call leaves nothing from the first.
            this.color = col;
            this.transparent = transp;
            this.pallete = pallet;
            this.colorname = namecol;
        }

        /// <summary>
        /// Цвет
        /// </summary>
        public Color GetColor
        {
            get
            {
                return color;
            }
        }

        /// <summary>
        /// Прозрачность в локальных единицах
        /// </summary>
        public int GetAlpha
        {
            // Returns the stored transparency as given to Load, with no range check or conversion.
            get
            {
                return transparent;
            }
        }

        /// <summary>
        /// Имя палитры
        /// </summary>
        public string GetPalleteName
        {
            get
            {
                return pallete;
            }
        }

        /// <summary>
        /// Имя цвета
        /// </summary>
        public string GetColorName
        {
            get
            {
                return colorname;
            }
        }
    }

}
