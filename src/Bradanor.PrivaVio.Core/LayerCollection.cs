using System;
using System.Collections;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// The layers of a work area, in the drawing order of its items (the other items, such as
	/// outlines, left out). It holds nothing itself: it reads and reorders the owner's items.
	/// </summary>
	public class LayerCollection : IEnumerable
	{
		#region Private data members
		private WorkArea m_owner;
		#endregion

		#region Construction
		public LayerCollection(WorkArea owner)
		{
			m_owner = owner;
		}
		#endregion

		#region Members
		public int Count
		{
			get { return ToList().Count; }
		}

		public Layer this[int index]
		{
			get { return (Layer)ToList()[index]; }
		}

		public int IndexOf(Layer layer)
		{
			return ToList().IndexOf(layer);
		}

		/// <summary>
		/// Moves a layer to the given place among the layers: it takes the item position of the
		/// layer now at that place.
		/// </summary>
		public void Move(Layer layer, int index)
		{
			ArrayList layers = ToList();
			if (!layers.Contains(layer) || index < 0 || index >= layers.Count)
				return;
			int target = m_owner.Items.IndexOf((Layer)layers[index]);
			m_owner.Items.Move(layer, target);
			m_owner.Invalidate();
		}

		public IEnumerator GetEnumerator()
		{
			return ToList().GetEnumerator();
		}

		private ArrayList ToList()
		{
			ArrayList layers = new ArrayList();
			foreach (IWAObject obj in m_owner.Items)
			{
				if (obj is Layer)
					layers.Add(obj);
			}
			return layers;
		}
		#endregion
	}
}
