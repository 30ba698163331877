using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using RalvoDor;

/// <summary>
/// Runs the plug-in as the host does: AppHost.Initialize once, then commands by their 默认命令 with the
/// prompts answered from the given lines. Files and URLs the commands open are caught by a stand-in
/// opener put first on PATH; message boxes are closed and their texts kept.
/// </summary>
static class Cad
{
	public static readonly string Opened = Path.Combine(Path.GetTempPath(), "opened-" + Guid.NewGuid().ToString("N"));
	public static readonly List<string> Messages = new List<string>();

	static Cad()
	{
		string bin = Path.Combine(Path.GetTempPath(), "opener-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(bin);
		string opener = Path.Combine(bin, "xdg-open");
		File.WriteAllText(opener, "#!/bin/sh\nprintf '%s\\n' \"$*\" >> '" + Opened + "'\n");
		Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
		System.Diagnostics.Process.Start("chmod", "+x " + opener).WaitForExit();
		Application.Idle += CloseMessageBoxes;
		new AppHost().Initialize();
	}

	/// <summary>Starts the plug-in (the static constructor) if no command ran yet.</summary>
	public static void Start()
	{
	}

	static void CloseMessageBoxes(object sender, EventArgs e)
	{
		foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
		{
			if (form.GetType().Name == "MessageBoxForm")
			{
				Messages.Add((string)form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form));
				form.Close();
			}
		}
	}

	/// <summary>When a visible dialog T opens, act runs on it once (through the dialog's own controls); returns the
	/// Application.Idle handler that waits for it.</summary>
	public static EventHandler OnDialog<T>(Action<T> act) where T : Form
	{
		EventHandler idle = null;
		idle = (s, e) =>
		{
			T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
			if (form != null)
			{
				Application.Idle -= idle;
				act(form);
			}
		};
		Application.Idle += idle;
		return idle;
	}

	/// <summary>Runs a command, answering its prompts with the lines; returns what it wrote to the command line.</summary>
	public static string Run(string command, params string[] answers)
	{
		File.Delete(Opened);
		var output = new StringWriter();
		AcadApp.Input = new StringReader(string.Join("\n", answers) + "\n");
		AcadApp.Output = output;
		AcadApp.DocumentManager.MdiActiveDocument.SendStringToExecute(command + " ", true, false, true);
		return output.ToString();
	}

	/// <summary>A new drawing with the layers 权属, 房屋 and 自然幢, and fresh settings (saved to a temporary file) that
	/// name them as the parcel, house and natural-building layers.</summary>
	public static void NewParcelDrawing()
	{
		AcadApp.DocumentManager.Add(null);
		SkyGIS.o.d.layer.CreateLayer_("权属", "房屋", "自然幢");
		AppHost.AppContext = new 记忆 { 保存路径 = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) };
		AppHost.AppContext.layer_qs.Add("权属");
		AppHost.AppContext.layer_fw.Add("房屋");
		AppHost.AppContext.zrzLayers.Add("自然幢");
	}

	/// <summary>A free port on this machine, as a ZeroMQ address (for a licence server stand-in).</summary>
	public static string FreeAddress()
	{
		var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return "tcp://127.0.0.1:" + port;
	}

	/// <summary>The lines the stand-in opener got from the last command.</summary>
	public static string[] LastOpened()
	{
		for (int i = 0; i < 100 && !File.Exists(Opened); i++)
		{
			System.Threading.Thread.Sleep(100);
		}
		return File.Exists(Opened) ? File.ReadAllLines(Opened) : new string[0];
	}
}
