namespace Bradanor.PrivaVio.Gui
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Reflection;

    #region CustomTabControlProxy
    /// <summary>
    /// Serializable allows the designer to copy this value, for example when the control is copied
    /// and pasted.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Models the borders of tab control.
    /// </summary>
    /// <remarks>
    /// We are using this properties to draw controls border. To be able to draw border
    /// we defined gradient colors to use while assigning brush to our pen.
    /// 
    /// We are defining our custom type converter for this type.
    /// Getting this type to a user defined type gives us a chance to give it our
    /// very own rendering just like other complex types.
    /// 
    /// For TypeConverters see <TabControlBorderConverter> implementation.
    /// </remarks>
    [TypeConverter( typeof( TabControlBorderConverter ) )]
    public class TabControlBorder
    {
        /// <summary>
        /// Used by form code generation through the converter's InstanceDescriptor; its parameter
        /// order must match the array built there.
        /// </summary>
        public TabControlBorder( Color start, Color end, LinearGradientMode mode )
        {
            m_startColor = start;
            m_endColor = end;
            m_eGradienMode = mode;
        }

        public TabControlBorder()
        {
        }


        /// <summary>
        /// Each field initializer must stay equal to its DefaultValue attribute, or the property
        /// grid will show the default as changed and generated code will contain needless
        /// assignments.
        /// </summary>
        private Color m_startColor  = Color.FromArgb( 246, 237, 220 );
        /// <summary>
        /// Gets or sets border's start color.
        /// </summary>
        [Description("Start color of the border.")]
        [DefaultValue(typeof (Color), "246, 237, 220")]
        public Color StartColor
        {
            get
            {
                return m_startColor;
            }
            set
            {
                m_startColor = value;
            }
        }

        private Color m_endColor = Color.FromArgb( 149, 53, 63 );

        /// <summary>
        /// Gets or sets border's end color.
        /// </summary>
        [DefaultValue(typeof (Color), "149, 53, 63")]
        [Description("End color of the border.")]
        public Color EndColor
        {
            get
            {
                return m_endColor;
            }
            set
            {
                m_endColor = value;
            }
        }

        /// <summary>
        /// Gradient mode to use while drawing border
        /// </summary>
        private LinearGradientMode m_eGradienMode = LinearGradientMode.Vertical;
        /// <summary>
        /// Gets or sets gradient mode.
        /// </summary>
        [Description("Defines gradient direction.")]
        [DefaultValue(LinearGradientMode.Vertical)]
        public LinearGradientMode GradientMode
        {
            get
            {
                return m_eGradienMode;
            }
            set
            {
                m_eGradienMode = value;
            }
        }
    }
    #endregion

    #region CustomTabControlConverter
    /// <summary>
    /// Type converter implementation for <TabControlBorder>.
    /// </summary>
    internal class TabControlBorderConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes )
        {
            // The order is fixed explicitly; without the sort the grid would list the properties
            // alphabetically, putting EndColor before StartColor. The value argument is ignored,
            // so all instances show the same descriptors.
            return TypeDescriptor.GetProperties( typeof( TabControlBorder ), attributes ).Sort( new string[] { "StartColor", "EndColor", "GradientMode" } );}


        public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
        {
           // Every instance shows the same fixed text, so the collapsed row in the grid never
           // displays the colours.
           if ( destinationType == typeof( string ) )
            {
                return "Set border preferences here.";
            }
            else if ( destinationType == typeof( InstanceDescriptor ) && ( value is TabControlBorder ) )
            {
                // The constructor is looked up by its exact signature, so changing its parameter
                // types makes this return null and falls back to the base conversion.
                ConstructorInfo ci = typeof( TabControlBorder ).GetConstructor( new Type[] { typeof( Color ),
                                                                                            typeof( Color ),
                                                                                            typeof( LinearGradientMode ) } );
                TabControlBorder tcb = ( TabControlBorder )value;
           
                if ( ci != null )
                {
                    return new InstanceDescriptor( ci, new object[] { tcb.StartColor, tcb.EndColor, tcb.GradientMode } );
                }
            }
            // Reached for other destination types, or when the value is not a TabControlBorder or
            // the constructor is missing.
            return base.ConvertTo( context, culture, value, destinationType );
        }

        public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
        {
            // Declaring InstanceDescriptor support lets code generation emit a constructor call
            // instead of assigning each property.
            if ( destinationType == typeof( InstanceDescriptor ) )
                return true;
            else
                return base.CanConvertTo( context, destinationType );
        }
    }
    #endregion
}
