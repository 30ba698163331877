/*
 * Provides a drop-down property editor that fills a table grid from an object found through the
 * property's 扩展Attribute and returns the value of the clicked row. EditValue stores the editor
 * service and the starting value in fields, then shows the grid. When a row is left-clicked,
 * OnRowSelected overwrites selectedValue and closes the drop-down. EditValue then returns
 * selectedValue. The same grid control instance is reused for every edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Printing.Table;
using PrintTableGrid;
using SourceGrid;

namespace RalvoDor;

public class UIGridEditor : UITypeEditor
{
	private TableGridControl gridControl = new TableGridControl();

	private object selectedValue;

	private IWindowsFormsEditorService editorService;

	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		// The drop-down style is offered only when there is an object being edited.
		if (context != null && context.Instance != null)
		{
			return UITypeEditorEditStyle.DropDown;
		}
		return UITypeEditorEditStyle.None;
	}

	[RefreshProperties(RefreshProperties.All)]
	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		try
		{
			if (value == null)
			{
				// Setting a null value to an empty string lets the row comparison below call
				// ToString on it.
				value = "";
			}
			if (context != null && provider != null && context.Instance != null)
			{
				editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (editorService != null)
				{
					// The edited property must carry 扩展Attribute, and its 字典 member is the key
					// passed to AppHost.zd字典.GetObj.
					扩展Attribute obj = (扩展Attribute)context.PropertyDescriptor.Attributes[typeof(扩展Attribute)];
					字典 dictionary = (字典)AppHost.zd字典.GetObj(obj.字典);
					gridControl.SetDataSource(dictionary, 1);
					int num = 0;
					foreach (GridColumn column in gridControl.Grid.Columns)
					{
						num += column.Width;
					}
					// Width is the sum of the column widths less 30, capped at 600, then less 32
					// more: columns of 200, 300 and 250 give 720, then 600, then 568.
					num -= 30;
					if (num > 600)
					{
						num = 600;
					}
					int num2 = 0;
					foreach (GridRow row in gridControl.Grid.Rows)
					{
						num2 += row.Height;
					}
					// Height is the sum of the row heights plus 20, capped at 200: ten rows of 25
					// give 270, then 200.
					num2 += 20;
					if (num2 > 200)
					{
						num2 = 200;
					}
					gridControl.Size = new Size(num - 32, num2);
					((GridVirtual)gridControl.Grid).Selection.ResetSelection(false);
					// The first row whose column 2 text equals the current value's text becomes
					// current; if none matches, no row is made current.
					for (int i = 0; i < gridControl.Grid.RowsCount; i++)
					{
						if (gridControl.Grid[i, 2].Value.ToString() == value.ToString())
						{
							gridControl.SetCurrentRow(i);
							break;
						}
					}
					// If the drop-down closes without a click, the starting value is returned
					// unchanged.
					selectedValue = value;
					gridControl.AddLeftClickHandler(new TableGridControl.RowEventHandler(OnRowSelected));
					// DropDownControl blocks until the drop-down closes, either from OnRowSelected
					// or by the user.
					editorService.DropDownControl(gridControl);
					editorService.CloseDropDown();
				}
				else
				{
					return base.EditValue(context, provider, value);
				}
			}
			else
			{
				return base.EditValue(context, provider, value);
			}
		}
		catch (Exception)
		{
			throw;
		}
		return selectedValue;
	}

	private void OnRowSelected(TableGridControl grid, int row, SkyList list)
	{
		// Element 1 of the clicked row's list becomes the value that EditValue returns.
		selectedValue = list[1];
		editorService.CloseDropDown();
	}
}
