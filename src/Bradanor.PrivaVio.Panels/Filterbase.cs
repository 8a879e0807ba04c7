/*
 * Two plain data holders for filtering: selections with a part type, a color type and a table of
 * user choices, and event arguments carrying input text plus a reset flag.
 */
using System;
using System.Collections;
using System.Windows.Forms;
namespace Bradanor.PrivaVio.Panels
{
	public class FilterDlgSelections
	{
		public int					PartType;
		public Hashtable			UserSelections;
		public long					ColorType;
		public FilterDlgSelections()
		{
			PartType					= 0;
			UserSelections				= new Hashtable();
			ColorType					= 0;
		}
		public bool HasUserSelection
		{ 
			get
			{
				// Also false when the public field was set to null after construction, not only
				// when the table is empty.
				return UserSelections != null && UserSelections.Count > 0;
			}
		}
	}
	public class FilterByValueNameArgs : EventArgs
	{
		private string text = string.Empty;
		private bool resetFilter;
		public string InputText
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}
		public bool ResetFilter
		{
			get
			{
				return this.resetFilter;
			}
			set
			{
				this.resetFilter = value;
			}
		}
	}
}
