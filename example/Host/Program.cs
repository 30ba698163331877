// The host's part, as AutoCAD does it: load the plug-in, call its Initialize, open the drawing,
// then run the commands typed on standard input (prompts are answered from the same input).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

static class Program
{
	[STAThread]
	static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("usage: Host.exe App.dll [drawing.dxf]");
			return 2;
		}
		Assembly plugin = Assembly.LoadFrom(args[0]);
		var start = plugin.GetCustomAttribute<ExtensionApplicationAttribute>();
		var app = (IExtensionApplication)Activator.CreateInstance(start.Type);
		app.Initialize();
		if (args.Length > 1)
		{
			Application.DocumentManager.Open(Path.GetFullPath(args[1]));
		}
		TextWriter output = Application.Output;
		if (Console.IsInputRedirected)
		{
			// Piped input can't click: a message box (Mono's MessageBoxForm) is written to the command line and closed.
			System.Windows.Forms.Application.Idle += (s, e) =>
			{
				foreach (var box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
				{
					output.WriteLine("[" + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box) + "]");
					box.Close();
				}
			};
		}
		string line;
		output.Write("命令: ");
		while ((line = Application.Input.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
			{
				output.WriteLine(line);
			}
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string command = words[0].ToUpperInvariant();
			if (command == "QUIT")
			{
				break;
			}
			try
			{
				if (command == "SAVEAS" && words.Length > 1)
				{
					Application.DocumentManager.MdiActiveDocument.Database.SaveAs(words[1].Trim().Trim('"'), DwgVersion.Current);
					output.WriteLine("已保存 " + words[1].Trim());
				}
				else if (command != "")
				{
					Application.DocumentManager.MdiActiveDocument.SendStringToExecute(words[0] + " ", true, false, true);
				}
			}
			catch (System.Exception e)
			{
				output.WriteLine(e);
			}
			output.Write("命令: ");
		}
		output.WriteLine();
		app.Terminate();
		return 0;
	}
}
