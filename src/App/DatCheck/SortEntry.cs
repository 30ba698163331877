/*
 * Pairs a drawing object with its sort text, and SortIndex holds a list of such entries.
 */
using System.Collections.Generic;
using SkyGIS.Engine.CadDatOp;
using CoreSYS;

namespace App.DatCheck
{
	public class SortEntry
	{
		public ObjDat obj;
		public string SortText;
		/// <summary>
		/// Recomputed from SortText on every read.
		/// </summary>
		public long intSort { get { return YZ.TextToNum(SortText); } }

		public SortEntry(ObjDat obj, string sortText)
		{
			this.obj = obj;
			SortText = sortText;
		}
	}
	public class SortIndex
	{
		public List<SortEntry> Entries;

		public SortIndex() { Entries = new List<SortEntry>(); }
	}
}
