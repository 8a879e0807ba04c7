/*
 * Packs three color slots (color, alpha, palette name, color name) and a slider count into event
 * arguments. Either constructor can fill them: one reads the panel's numbered getters, the other
 * indexes the property's parallel lists at positions 0 to 2. Each slot is a struct field loaded in
 * place through Load.
 */
using System;
using System.Drawing;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Tools
{
    /// <summary>
    /// Событие при изменении цвета
    /// </summary>
	public class OnValueChangeEvent : EventArgs
    {
        public DataOfColor color1;
        public DataOfColor color2;
        public DataOfColor color3;

        /// <summary>
        /// Neither constructor sets this, so it stays false unless a caller assigns it.
        /// </summary>
        public bool clearImage;

        ColorizerHeirPanel colHairPan;
        /// <summary>
        /// Both constructors overwrite this, so -1 is only the initial value.
        /// </summary>
        int countOfColors = -1;

        /// <summary>
        /// Создание события по панели
        /// </summary>
        public OnValueChangeEvent( ColorizerHeirPanel chp )
        {
            colHairPan = chp;
            // colHairPan must be assigned first, because LoadData reads it.
            LoadData();
        }

        /// <summary>
        /// Создание события по свойству
        /// </summary>
        public OnValueChangeEvent( HairColorizeProperty property )
        {
            // colHairPan stays null on this path.
            this.countOfColors = property.CountOfColors;

            // Each property list must hold at least three entries, and the casts require Color,
            // int and string elements.
            color1.Load( (Color)property.Colors[0], (int)property.Transparents[0],
                (string)property.PalleteName[0], (string)property.ColorName[0] );

            color2.Load( (Color)property.Colors[1], (int)property.Transparents[1],
                (string)property.PalleteName[1], (string)property.ColorName[1] );

            color3.Load( (Color)property.Colors[2], (int)property.Transparents[2],
                (string)property.PalleteName[2], (string)property.ColorName[2] );
        }

        private void LoadData()
        {
            countOfColors = colHairPan.GetCountColors;

            color1.Load( colHairPan.GetColor1, colHairPan.GetAlpha1, colHairPan.GetPalleteName1, colHairPan.GetColorName1 );
            color2.Load( colHairPan.GetColor2, colHairPan.GetAlpha2, colHairPan.GetPalleteName2, colHairPan.GetColorName2 );
            color3.Load( colHairPan.GetColor3, colHairPan.GetAlpha3, colHairPan.GetPalleteName3, colHairPan.GetColorName3 );
        }

        /// <summary>
        /// Количество ползунков
        /// </summary>
        public int GetCount
        {
            get
            {
                return countOfColors;
            }
        }
    }
}
