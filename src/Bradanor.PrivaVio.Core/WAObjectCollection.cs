using System;
using System.Collections;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// The objects of a work area in drawing order: index 0 is drawn first (back-most), the last
	/// one on top. Adding and removing an object tells the owner, which raises its events.
	/// </summary>
	public class WAObjectCollection : CollectionBase
	{
		#region Private data members
		private WorkArea m_owner;
		#endregion

		#region Construction
		public WAObjectCollection(WorkArea owner)
		{
			m_owner = owner;
		}
		#endregion

		#region List members
		public IWAObject this[int index]
		{
			get { return (IWAObject)List[index]; }
		}

		public int Add(IWAObject obj)
		{
			return List.Add(obj);
		}

		public void Remove(IWAObject obj)
		{
			if (List.Contains(obj))
				List.Remove(obj);
		}

		public int IndexOf(IWAObject obj)
		{
			return List.IndexOf(obj);
		}

		/// <summary>
		/// Puts an object at another place in the drawing order without removing it, so no
		/// add or remove is reported.
		/// </summary>
		internal void Move(IWAObject obj, int index)
		{
			int oldIndex = InnerList.IndexOf(obj);
			if (oldIndex < 0)
				return;
			if (index < 0)
				index = 0;
			if (index > InnerList.Count - 1)
				index = InnerList.Count - 1;
			InnerList.RemoveAt(oldIndex);
			InnerList.Insert(index, obj);
		}
		#endregion

		#region Notifications
		protected override void OnValidate(object value)
		{
			if (!(value is IWAObject))
				throw new ArgumentException("IWAObject expected", "value");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			m_owner.OnItemAdded((IWAObject)value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			m_owner.OnItemRemoved((IWAObject)value);
		}
		#endregion
	}
}
