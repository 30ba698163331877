using System.Collections.Generic;
using System.Linq;
using App.Allocation;
using Allocation;
using CoreSYS2;
using Households;
using HouseholdMembers;
using Telemetry;

namespace Reporting
{
	// 一宗的户信息表：列名（字段名）、各户（户信息 Keys，户内的人 Values，户的分摊存储 Store）。
	// 存于宗地的 XData；它的文本格式已失传，这里写为：第一段列名，其后每户一段、户内每人一段。
	internal class ReportDocument
	{
		public static char FieldSeparator = '╟';
		public static char RecordSeparator = '╢';

		public List<string> ColumnNames = new List<string>();
		public List<Household> Sections = new List<Household>();

		public static ReportDocument ParseDocument(string text)
		{
			ReportDocument doc = new ReportDocument();
			if (string.IsNullOrEmpty(text))
				return doc;
			string[] records = text.Split(RecordSeparator);
			doc.ColumnNames = records[0].Split(FieldSeparator).ToList();
			Household household = null;
			for (int i = 1; i < records.Length; i++)
			{
				List<string> fields = records[i].Split(FieldSeparator).ToList();
				if (fields.Count < 2)
					continue;
				if (fields[0] == "户")
				{
					household = new Household(fields.Skip(2).ToList());
					household.LoadStore(fields[1]);
					doc.Sections.Add(household);
				}
				else if (household != null)
				{
					household.AddMember(fields.Skip(2).ToList());
					household.Members.Last().Note = fields[1];
				}
			}
			doc.FinalizeSections();
			return doc;
		}

		public string SerializeToText()
		{
			List<string> records = new List<string> { string.Join(FieldSeparator.ToString(), ColumnNames) };
			foreach (Household household in Sections)
			{
				records.Add(string.Join(FieldSeparator.ToString(), new[] { "户", household.GetStoreText() }.Concat(household.Keys)));
				foreach (HouseholdMember member in household.Members)
					records.Add(string.Join(FieldSeparator.ToString(), new[] { "人", member.Note }.Concat(member.Values)));
			}
			return string.Join(RecordSeparator.ToString(), records);
		}

		// 户内的人指回所在的户
		public void FinalizeSections()
		{
			foreach (Household household in Sections)
				household.ApplyToMembers();
		}

		public ReportDocument CloneStructure()
		{
			ReportDocument copy = new ReportDocument();
			copy.ColumnNames = ColumnNames.ToList();
			foreach (Household household in Sections)
				copy.Sections.Add(household.Transform(copy, this));
			copy.FinalizeSections();
			return copy;
		}

		// 各户的户信息补足到列数；members 为 true 时户内的人也补足
		public void FillEmptyCells(bool members)
		{
			foreach (Household household in Sections)
			{
				Pad(household.Keys);
				if (members)
					household.Members.ForEach(t => Pad(t.Values));
			}
		}

		private void Pad(List<string> values)
		{
			while (values.Count < ColumnNames.Count)
				values.Add("");
		}

		// 按 order 排的值，改按本表的列排；本表有而 order 没有的列为空
		public List<string> RealignValues(List<string> values, List<string> order)
		{
			return ColumnNames.Select(name => order.IndexOf(name)).Select(i => i >= 0 && i < values.Count ? values[i] : "").ToList();
		}

		public string GetValueByHeader(List<string> values, string header)
		{
			int i = ColumnNames.IndexOf(header);
			return i >= 0 && i < values.Count ? values[i] : "";
		}

		// 各户、各人的标签集（列名 = 值），供按字段跑脚本
		public void BuildOperations()
		{
			foreach (Household household in Sections)
			{
				household.DataLabel = ToLabels(household.Keys);
				foreach (HouseholdMember member in household.Members)
					member.DataLabel = ToLabels(member.Values);
			}
		}

		private AreaReport3 ToLabels(List<string> values)
		{
			return new AreaReport3(ColumnNames.Select((name, i) => new DataLabel(name, i < values.Count ? values[i] : "", false)).ToList());
		}

		// 各户在自然幢 building 第 floor 层、分给图形 key 的分摊记录；记录的分摊者为该户
		public List<AllocationRecord> GetAllocations(string building, string floor, string key)
		{
			List<AllocationRecord> records = new List<AllocationRecord>();
			foreach (Household household in Sections)
			foreach (SensorReading reading in household.Store.Items.Where(t => t.Label == building))
			foreach (AllocationSettings settings in reading.Value.Items.Where(t => t.RawCount == floor))
			foreach (AllocationRecord record in settings.Record.Entries.Where(t => t.Remark == key))
			{
				record.Allocator = household;
				records.Add(record);
			}
			return records;
		}
	}
}
