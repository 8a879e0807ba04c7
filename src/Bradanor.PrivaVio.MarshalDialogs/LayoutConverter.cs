/*
 * A string converter for the DialogLayout name properties that fills a property-grid dropdown with
 * the class names of user controls open in the designer, while still accepting any typed name.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	/// <summary>
	/// Summary description for LayoutConverter.
	/// </summary>
	class LayoutConverter : StringConverter
	{
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			ArrayList classes = new ArrayList();
			
			if( context == null ){
				return new StandardValuesCollection(classes);
			}

			// Outside a designer there is no context or designer service, and the list stays
			// empty.
			IDesignerEventService iDesignerEventService = (IDesignerEventService)context.GetService(typeof(IDesignerEventService));
			if( iDesignerEventService == null )
			{
				return new StandardValuesCollection(classes);
			}

			IEnumerator enumerateForm = iDesignerEventService.Designers.GetEnumerator();
			while(enumerateForm.MoveNext())
			{
				IDesignerHost designerHost = (IDesignerHost)enumerateForm.Current;
				// Matches only designers whose root component's exact type is UserControl, and
				// adds that designer's root class name.
				if( designerHost.RootComponent != null && 
					designerHost.RootComponent.GetType() == typeof(UserControl) )
				{
					classes.Add(designerHost.RootComponentClassName);
				}
			}
			return new StandardValuesCollection(classes);
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// False lets the user type a name that is not in the list.
			return false;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// True makes the grid show the dropdown.
			return true;
		}
	}
}
