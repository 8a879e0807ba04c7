/*
 * Holds four ArrayLists (colours, transparency ints, pallete names and colour names) and a
 * separate colour count. Each Insert method appends exactly three entries, in argument order, to
 * its own list. Clear empties all four lists but leaves CountOfColors as it was. The count is only
 * read and written through its property and is never computed from the lists. Each list can also
 * be replaced whole through its public setter.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Drawing;
using Bradanor.PrivaVio;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Summary description for HairColorizeProperty.
	/// </summary>
	public class HairColorizeProperty
	{
		/// <summary>
		/// If entries are added only through InsertColors, entry 3n+k is the k-th argument of call
		/// n+1; after two calls the list holds 6 items.
		/// </summary>
		private ArrayList colorList=new ArrayList();
		public ArrayList Colors
		{
			get{return (this.colorList);}
			set{ this.colorList=value;}
		}

		private ArrayList transparentList=new ArrayList();
		public ArrayList Transparents
		{
			get{return (this.transparentList);}
			set{ this.transparentList=value;}
		}

		private ArrayList palleteList =new ArrayList();
		public ArrayList PalleteName
		{
			get{return(palleteList);}
			set{palleteList=value;}
		}

		private ArrayList colornameList =new ArrayList();
		public ArrayList ColorName
		{
			get{return(colornameList);}
			set{colornameList=value;}
		}

		/// <summary>
		/// Neither Clear nor any Insert method changes this value.
		/// </summary>
		private int count;
		public int CountOfColors
		{
			get {return(this.count);}
			set{this.count=value;}
		}

		public void Clear()
		{
			colorList.Clear();
			transparentList.Clear();
			palleteList.Clear();
			colornameList.Clear();
			return;
		}
		public void InsertColors(Color f,Color s,Color t)
		{
			colorList.Add(f);
			colorList.Add(s);
			colorList.Add(t);
			return;
		}

		/// <summary>
		/// The ints are boxed into the ArrayList, so readers must cast each item back to int.
		/// </summary>
		public void InsertTransparents(int f,int s,int t)
		{
			transparentList.Add(f);
			transparentList.Add(s);
			transparentList.Add(t);
			return;
		}

		public void InsertPalleteNames(string f,string s,string t)
		{
			palleteList.Add(f);
			palleteList.Add(s);
			palleteList.Add(t);
			return;	
		}
		public void InsertColorNames(string f,string s,string t)
		{
			colornameList.Add(f);
			colornameList.Add(s);
			colornameList.Add(t);
			return;	
		}

	}
}
