/*
 * Holds child nodes in a private list and exposes it both as an untyped IList and through
 * Node-typed members, so a group can be handled as one node. Action runs only on children whose
 * Parent is this group, while Render draws every child. Children render between a push and a pop
 * of the lighting context.
 */
using System;
using System.Collections;

namespace Bradanor.Wh3D
{
	/// <summary>
	/// Collection of nodes so they could be manipulated as one unit
	/// </summary>
	[Serializable]
	public class Group : Node, IList
	{
		public bool IsReadOnly {get {return children.IsReadOnly;}}
		object IList.this[int index]
		{
			get{return children[index];} 
			set{children[index] = value;}
		}
		public Node this[int index]
		{
			get{return (Node)children[index];}
			set{children[index] = value;}
		}
		public void RemoveAt(int index) {children.RemoveAt(index);}
		protected override void MadeNotLive()
		{
			// Turning a group not-live also marks each child not-live before the base handling
			// runs.
			foreach(Node n in this)
				n.IsLive = false;
			base.MadeNotLive ();
		}

		void IList.Insert(int index, object value) {children.Insert(index,value);}
		public void Insert(int index, Node value) {((IList)this).Insert(index,value);}
		void IList.Remove(object value) {children.Remove(value);}
		public void Remove(Node value) {((IList)this).Remove(value);}
		bool IList.Contains(object value) {return children.Contains(value);}
		public void Clear() {children.Clear();}
		int IList.IndexOf(object value) {return children.IndexOf(value);}
		int IList.Add(object value) {	return children.Add(value);}
		public int Add(Node value) {return ((IList)this).Add(value);}
		/// <summary>
		/// Parent is set before adding; a node added only through Add is rendered here but gets no
		/// Action calls from this group.
		/// </summary>
		public int Attach(Node value) 
		{	
			value.Parent = this;
			return Add(value);
		}
		public bool IsFixedSize{get{return children.IsFixedSize;}}

		public bool IsSynchronized{get{return children.IsSynchronized;}}
		public int Count{get{return children.Count;}}
		public void CopyTo(Array array, int index){children.CopyTo(array,index);}
		public object SyncRoot{get{return children.SyncRoot;}}
		public IEnumerator GetEnumerator() {return children.GetEnumerator();}

		private IList children = new ArrayList();

		public override void Action(TimeSpan deltaTime)
		{
			base.Action (deltaTime);
			// A node held by several groups is advanced only by the group it names as its Parent.
			foreach(Node n in this)
				if(n.Parent == this)
					n.Action(deltaTime);
		}
		public override void Render()
		{
			base.Render();
			// An empty group returns before pushing, so no lighting push is left without its pop.
			if(Count == 0) return;
			PushLightingContext_Immediate();
			foreach(Node n in this)
				n.Render();
			PopLightingContext_Immediate();
		}
	}
}
