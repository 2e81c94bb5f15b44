// Working replacement of UnityScript's Array: what the scripts call (a growing indexer, Sort, Reverse, length).
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array {

		List<object> items = new List<object> ();

		//setting past the end grows the array
		public object this [int i] {
			get { return items [i]; }
			set {
				while (items.Count <= i)
					items.Add (null);
				items [i] = value;
			}
		}

		public int length { get { return items.Count; } }

		public void Sort () { items.Sort (); }

		public void Reverse () { items.Reverse (); }
	}
}
