/*
 * Binds a field table to the editor and refills its pick lists. BindTable stores the table in
 * fieldTable, replaces its dats list with the output of LinqExp.Distinct keyed on 字段名, and
 * rebuilds the tree. It then picks one list of localized strings by matching the table's 名称
 * against resource strings. For some tables it appends the items of simpler tables as returned by
 * AppendSuffixToItems. The chosen list becomes the item set of both fieldValueCombo and
 * defaultValueCombo. Every combo is cleared before it is filled, so calling BindTable again for
 * another table does not pile up old entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CoreSYS;
using RalvoDor;

namespace App.FieldEditing
{
	internal partial class FieldEditorControl : UserControl
	{
		/// <summary>
		/// Takes the table to edit, mutates its dats list in place and resets five controls.
		/// NoInlining keeps this method as its own call frame. Any other control state is left as
		/// it was.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BindTable(字段表 a)
		{
			// Clearing first makes the type list reflect only this call, even when BindTable runs
			// several times on the same control.
			this.typeComboBox.Items.Clear();
			// The type choices are whatever CoreSYS.enumOp.EnumToListForString returns for
			// autoType when given 只读字段, turned into an array so AddRange can take it.
			this.typeComboBox.Items.AddRange(CoreSYS.enumOp.EnumToListForString<autoType>(RalvoDor.autoType.只读字段).ToArray());
			// The dictionary combo is rebuilt from scratch so that dictionaries removed from
			// AppHost since the last bind no longer show.
			this.dictionaryCombo.Items.Clear();
			// Adds one entry per dictionary, in the order AppHost.zd字典.dats enumerates them.
			// Duplicate names stay duplicated, and an empty collection leaves the combo empty.
			foreach (字典 字典 in AppHost.zd字典.dats)
			{
				this.dictionaryCombo.Items.Add(字典.名称);
			}
			// Stored before RebuildTree runs, so the rebuild runs with fieldTable already pointing
			// at this table.
			this.fieldTable = a;
			// Writes the LinqExp.Distinct result, keyed on 字段名, back into a.dats as a new List.
			// The caller's table object is changed, not just this control's view of it.
			a.dats = LinqExp.Distinct<字段项, string>(a.dats, (字段项 d) => d.字段名).ToList<字段项>();
			// Runs only after a.dats has been replaced, so it runs against the filtered list.
			this.RebuildTree("");
			List<string> list = new List<string>();
			// Base list of 55 strings, used alone for the table named by token 464. It is also
			// appended, through AppendSuffixToItems with that same table name, to the lists for
			// tokens 574, 630 and 742. It is only ever passed as an argument and never assigned to
			// list, so it is not extended here.
			List<string> list2 = new List<string>
			{
				StringTable.StringTable.GetStringByToken(37344),
				StringTable.StringTable.GetStringByToken(30756),
				StringTable.StringTable.GetStringByToken(37370),
				StringTable.StringTable.GetStringByToken(37388),
				StringTable.StringTable.GetStringByToken(37408),
				StringTable.StringTable.GetStringByToken(37428),
				StringTable.StringTable.GetStringByToken(37444),
				StringTable.StringTable.GetStringByToken(37460),
				StringTable.StringTable.GetStringByToken(37478),
				StringTable.StringTable.GetStringByToken(37498),
				StringTable.StringTable.GetStringByToken(37516),
				StringTable.StringTable.GetStringByToken(37536),
				StringTable.StringTable.GetStringByToken(37556),
				StringTable.StringTable.GetStringByToken(37576),
				StringTable.StringTable.GetStringByToken(37598),
				StringTable.StringTable.GetStringByToken(37616),
				StringTable.StringTable.GetStringByToken(30410),
				StringTable.StringTable.GetStringByToken(30424),
				StringTable.StringTable.GetStringByToken(30440),
				StringTable.StringTable.GetStringByToken(30454),
				StringTable.StringTable.GetStringByToken(37636),
				StringTable.StringTable.GetStringByToken(37658),
				StringTable.StringTable.GetStringByToken(37682),
				StringTable.StringTable.GetStringByToken(37702),
				StringTable.StringTable.GetStringByToken(37720),
				StringTable.StringTable.GetStringByToken(37738),
				StringTable.StringTable.GetStringByToken(37762),
				StringTable.StringTable.GetStringByToken(37776),
				StringTable.StringTable.GetStringByToken(37790),
				StringTable.StringTable.GetStringByToken(37804),
				StringTable.StringTable.GetStringByToken(37818),
				StringTable.StringTable.GetStringByToken(37836),
				StringTable.StringTable.GetStringByToken(37854),
				StringTable.StringTable.GetStringByToken(37872),
				StringTable.StringTable.GetStringByToken(37890),
				StringTable.StringTable.GetStringByToken(37908),
				StringTable.StringTable.GetStringByToken(37926),
				StringTable.StringTable.GetStringByToken(37944),
				StringTable.StringTable.GetStringByToken(37962),
				StringTable.StringTable.GetStringByToken(37986),
				StringTable.StringTable.GetStringByToken(38012),
				StringTable.StringTable.GetStringByToken(38036),
				StringTable.StringTable.GetStringByToken(38062),
				StringTable.StringTable.GetStringByToken(38086),
				StringTable.StringTable.GetStringByToken(38112),
				StringTable.StringTable.GetStringByToken(38136),
				StringTable.StringTable.GetStringByToken(38162),
				StringTable.StringTable.GetStringByToken(38188),
				StringTable.StringTable.GetStringByToken(38216),
				StringTable.StringTable.GetStringByToken(38242),
				StringTable.StringTable.GetStringByToken(38270),
				StringTable.StringTable.GetStringByToken(38288),
				StringTable.StringTable.GetStringByToken(38306),
				StringTable.StringTable.GetStringByToken(38322),
				StringTable.StringTable.GetStringByToken(38338)
			};
			// List of 48 strings for the table named by token 574. Like every list here, it starts
			// with the string for token 37344.
			List<string> list3 = new List<string>
			{
				StringTable.StringTable.GetStringByToken(37344),
				StringTable.StringTable.GetStringByToken(29810),
				StringTable.StringTable.GetStringByToken(27990),
				StringTable.StringTable.GetStringByToken(38356),
				StringTable.StringTable.GetStringByToken(38374),
				StringTable.StringTable.GetStringByToken(38392),
				StringTable.StringTable.GetStringByToken(38412),
				StringTable.StringTable.GetStringByToken(38432),
				StringTable.StringTable.GetStringByToken(38450),
				StringTable.StringTable.GetStringByToken(38470),
				StringTable.StringTable.GetStringByToken(38488),
				StringTable.StringTable.GetStringByToken(37598),
				StringTable.StringTable.GetStringByToken(37616),
				StringTable.StringTable.GetStringByToken(37498),
				StringTable.StringTable.GetStringByToken(37516),
				StringTable.StringTable.GetStringByToken(38508),
				StringTable.StringTable.GetStringByToken(38270),
				StringTable.StringTable.GetStringByToken(38288),
				StringTable.StringTable.GetStringByToken(38306),
				StringTable.StringTable.GetStringByToken(38322),
				StringTable.StringTable.GetStringByToken(38338),
				StringTable.StringTable.GetStringByToken(38528),
				StringTable.StringTable.GetStringByToken(38548),
				StringTable.StringTable.GetStringByToken(38566),
				StringTable.StringTable.GetStringByToken(38584),
				StringTable.StringTable.GetStringByToken(29416),
				StringTable.StringTable.GetStringByToken(29436),
				StringTable.StringTable.GetStringByToken(29456),
				StringTable.StringTable.GetStringByToken(29476),
				StringTable.StringTable.GetStringByToken(38604),
				StringTable.StringTable.GetStringByToken(37428),
				StringTable.StringTable.GetStringByToken(38618),
				StringTable.StringTable.GetStringByToken(38632),
				StringTable.StringTable.GetStringByToken(38648),
				StringTable.StringTable.GetStringByToken(38672),
				StringTable.StringTable.GetStringByToken(38694),
				StringTable.StringTable.GetStringByToken(38718),
				StringTable.StringTable.GetStringByToken(38736),
				StringTable.StringTable.GetStringByToken(38760),
				StringTable.StringTable.GetStringByToken(38782),
				StringTable.StringTable.GetStringByToken(38806),
				StringTable.StringTable.GetStringByToken(38828),
				StringTable.StringTable.GetStringByToken(38852),
				StringTable.StringTable.GetStringByToken(38874),
				StringTable.StringTable.GetStringByToken(38898),
				StringTable.StringTable.GetStringByToken(38918),
				StringTable.StringTable.GetStringByToken(38940),
				StringTable.StringTable.GetStringByToken(38960)
			};
			// List of 27 strings for the table named by token 630. That table's combos also get
			// the transformed 574 and 464 lists after it.
			List<string> list4 = new List<string>
			{
				StringTable.StringTable.GetStringByToken(37344),
				StringTable.StringTable.GetStringByToken(38982),
				StringTable.StringTable.GetStringByToken(39000),
				StringTable.StringTable.GetStringByToken(39018),
				StringTable.StringTable.GetStringByToken(39034),
				StringTable.StringTable.GetStringByToken(39050),
				StringTable.StringTable.GetStringByToken(38432),
				StringTable.StringTable.GetStringByToken(38450),
				StringTable.StringTable.GetStringByToken(38470),
				StringTable.StringTable.GetStringByToken(38488),
				StringTable.StringTable.GetStringByToken(37598),
				StringTable.StringTable.GetStringByToken(37616),
				StringTable.StringTable.GetStringByToken(39068),
				StringTable.StringTable.GetStringByToken(39086),
				StringTable.StringTable.GetStringByToken(21374),
				StringTable.StringTable.GetStringByToken(39106),
				StringTable.StringTable.GetStringByToken(39126),
				StringTable.StringTable.GetStringByToken(39142),
				StringTable.StringTable.GetStringByToken(38374),
				StringTable.StringTable.GetStringByToken(39160),
				StringTable.StringTable.GetStringByToken(39180),
				StringTable.StringTable.GetStringByToken(39198),
				StringTable.StringTable.GetStringByToken(38270),
				StringTable.StringTable.GetStringByToken(38288),
				StringTable.StringTable.GetStringByToken(38306),
				StringTable.StringTable.GetStringByToken(38528),
				StringTable.StringTable.GetStringByToken(39216)
			};
			// Each matching branch reassigns list, so if more than one name comparison were true,
			// the last matching branch would decide the result.
			if (a.名称 == StringTable.StringTable.GetStringByToken(464))
			{
				list = list2;
			}
			if (a.名称 == StringTable.StringTable.GetStringByToken(574))
			{
				// list now refers to the same object as list3, so the AddRange on the next line
				// grows list3 itself.
				list = list3;
				// The 574 table gets its own 48 entries first, then the 55 base entries as
				// returned by AppendSuffixToItems with the 464 name.
				list.AddRange(this.AppendSuffixToItems(list2, StringTable.StringTable.GetStringByToken(464)));
			}
			// When only this branch matches, the final order is the 27 own entries, then the 574
			// entries, then the 464 entries. Each appended group is passed through
			// AppendSuffixToItems with its own table's name.
			if (a.名称 == StringTable.StringTable.GetStringByToken(630))
			{
				list = list4;
				// Uses the untouched 48-item list3. If the 574 branch had also matched, list3
				// would already hold the appended base items and they would be transformed again
				// here.
				list.AddRange(this.AppendSuffixToItems(list3, StringTable.StringTable.GetStringByToken(574)));
				list.AddRange(this.AppendSuffixToItems(list2, StringTable.StringTable.GetStringByToken(464)));
			}
			// List of 72 strings for the table named by token 686. That branch appends nothing, so
			// the combos get exactly these entries.
			List<string> list5 = new List<string>
			{
				StringTable.StringTable.GetStringByToken(37344),
				StringTable.StringTable.GetStringByToken(39234),
				StringTable.StringTable.GetStringByToken(39250),
				StringTable.StringTable.GetStringByToken(39266),
				StringTable.StringTable.GetStringByToken(39282),
				StringTable.StringTable.GetStringByToken(39298),
				StringTable.StringTable.GetStringByToken(39314),
				StringTable.StringTable.GetStringByToken(39330),
				StringTable.StringTable.GetStringByToken(39348),
				StringTable.StringTable.GetStringByToken(39366),
				StringTable.StringTable.GetStringByToken(26894),
				StringTable.StringTable.GetStringByToken(39384),
				StringTable.StringTable.GetStringByToken(39404),
				StringTable.StringTable.GetStringByToken(39424),
				StringTable.StringTable.GetStringByToken(39448),
				StringTable.StringTable.GetStringByToken(39462),
				StringTable.StringTable.GetStringByToken(39484),
				StringTable.StringTable.GetStringByToken(39502),
				StringTable.StringTable.GetStringByToken(39520),
				StringTable.StringTable.GetStringByToken(39534),
				StringTable.StringTable.GetStringByToken(39552),
				StringTable.StringTable.GetStringByToken(37720),
				StringTable.StringTable.GetStringByToken(39566),
				StringTable.StringTable.GetStringByToken(39580),
				StringTable.StringTable.GetStringByToken(39600),
				StringTable.StringTable.GetStringByToken(39620),
				StringTable.StringTable.GetStringByToken(39640),
				StringTable.StringTable.GetStringByToken(39660),
				StringTable.StringTable.GetStringByToken(39680),
				StringTable.StringTable.GetStringByToken(39712),
				StringTable.StringTable.GetStringByToken(39734),
				StringTable.StringTable.GetStringByToken(39758),
				StringTable.StringTable.GetStringByToken(39784),
				StringTable.StringTable.GetStringByToken(39810),
				StringTable.StringTable.GetStringByToken(39832),
				StringTable.StringTable.GetStringByToken(39854),
				StringTable.StringTable.GetStringByToken(39880),
				StringTable.StringTable.GetStringByToken(39904),
				StringTable.StringTable.GetStringByToken(39930),
				StringTable.StringTable.GetStringByToken(39956),
				StringTable.StringTable.GetStringByToken(39984),
				StringTable.StringTable.GetStringByToken(40008),
				StringTable.StringTable.GetStringByToken(40034),
				StringTable.StringTable.GetStringByToken(40062),
				StringTable.StringTable.GetStringByToken(40092),
				StringTable.StringTable.GetStringByToken(40118),
				StringTable.StringTable.GetStringByToken(40142),
				StringTable.StringTable.GetStringByToken(40166),
				StringTable.StringTable.GetStringByToken(40194),
				StringTable.StringTable.GetStringByToken(40214),
				StringTable.StringTable.GetStringByToken(40234),
				StringTable.StringTable.GetStringByToken(40254),
				StringTable.StringTable.GetStringByToken(40274),
				StringTable.StringTable.GetStringByToken(40306),
				StringTable.StringTable.GetStringByToken(40328),
				StringTable.StringTable.GetStringByToken(40352),
				StringTable.StringTable.GetStringByToken(40378),
				StringTable.StringTable.GetStringByToken(40404),
				StringTable.StringTable.GetStringByToken(40426),
				StringTable.StringTable.GetStringByToken(40448),
				StringTable.StringTable.GetStringByToken(40474),
				StringTable.StringTable.GetStringByToken(40498),
				StringTable.StringTable.GetStringByToken(40524),
				StringTable.StringTable.GetStringByToken(40550),
				StringTable.StringTable.GetStringByToken(40578),
				StringTable.StringTable.GetStringByToken(40602),
				StringTable.StringTable.GetStringByToken(40628),
				StringTable.StringTable.GetStringByToken(40656),
				StringTable.StringTable.GetStringByToken(40686),
				StringTable.StringTable.GetStringByToken(40712),
				StringTable.StringTable.GetStringByToken(40736),
				StringTable.StringTable.GetStringByToken(40760)
			};
			// Replaces any earlier choice outright, with no appended base entries.
			if (a.名称 == StringTable.StringTable.GetStringByToken(686))
			{
				list = list5;
			}
			// Short list of 10 strings for the table named by token 742. That branch adds the base
			// list after it.
			List<string> list6 = new List<string>
			{
				StringTable.StringTable.GetStringByToken(37344),
				StringTable.StringTable.GetStringByToken(40788),
				StringTable.StringTable.GetStringByToken(40800),
				StringTable.StringTable.GetStringByToken(40812),
				StringTable.StringTable.GetStringByToken(40830),
				StringTable.StringTable.GetStringByToken(37720),
				StringTable.StringTable.GetStringByToken(39566),
				StringTable.StringTable.GetStringByToken(40850),
				StringTable.StringTable.GetStringByToken(40868),
				StringTable.StringTable.GetStringByToken(40888)
			};
			// For this table, list aliases list6. The combos get the 10 own entries followed by
			// AppendSuffixToItems applied to the 55 base entries with the 464 name.
			if (a.名称 == StringTable.StringTable.GetStringByToken(742))
			{
				list = list6;
				list.AddRange(this.AppendSuffixToItems(list2, StringTable.StringTable.GetStringByToken(464)));
			}
			// Both value combos are cleared before filling, so a table that matched no name ends
			// up with empty combos rather than the previous table's values.
			this.fieldValueCombo.Items.Clear();
			this.defaultValueCombo.Items.Clear();
			// Each combo gets its own array from a separate ToArray call. Both show the same
			// entries in the same order, and later changes to list do not reach either combo.
			this.fieldValueCombo.Items.AddRange(list.ToArray());
			this.defaultValueCombo.Items.AddRange(list.ToArray());
		}
	}
}
