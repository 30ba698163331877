/*
 * Declares a modal-style property editor whose EditValue looks up the Windows Forms editor service
 * through ResolveService and returns the incoming value unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace RalvoDor;

public partial class ZiDianSelector : UITypeEditor
{
	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		return UITypeEditorEditStyle.Modal;
	}

	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		IWindowsFormsEditorService windowsFormsEditorService = (IWindowsFormsEditorService)ResolveService(provider, typeof(IWindowsFormsEditorService));
		return value;
	}

	public ZiDianSelector()
	{
	}

	/// <summary>
	/// Casts the provider to IServiceProvider and returns the service it gives for the requested
	/// type.
	/// </summary>
	internal static object ResolveService(object provider, Type serviceType)
	{
		return ((IServiceProvider)provider).GetService(serviceType);
	}
}
