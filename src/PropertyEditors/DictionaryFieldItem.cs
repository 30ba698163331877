/*
 * Holds one field name for a property grid, where FieldName is shown, grouped and edited through
 * the RalvoDor.ZiDianSelector UI type editor.
 */
using System.ComponentModel;

namespace PropertyEditors;

internal class DictionaryFieldItem
{
	private string fieldName;

	[ReadOnly(false)]
	[Description("说明")]
	[DisplayName("字段名称")]
	[Editor(typeof(RalvoDor.ZiDianSelector), typeof(System.Drawing.Design.UITypeEditor))]
	[Category("分组")]
	[Browsable(true)]
	public string FieldName
	{
		get
		{
			return fieldName;
		}
		set
		{
			fieldName = value;
		}
	}

	public DictionaryFieldItem()
	{
	}
}
