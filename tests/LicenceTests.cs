using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LanriNex.MainUI.MainUI.Buy;
using LicenceServer;
using RalvoDor;
using PolygonGrouping;
using SkyCADEngine.SkyZmq;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using SkyNet;
using Xunit;

/// <summary>
/// The licence gate: requests go to the refusing stand-in (or to no server) through the setting 记忆.zmq服务器,
/// and come back refused or not at all; the wait ends by the setting 记忆.zmq等待毫秒.
/// </summary>
public class LicenceTests
{
	/// <summary>Sends as PolygonGroupService.RequestConfirmation does and waits as its loop does.</summary>
	static string Ask(object request, RequestType type, string address, int wait)
	{
		string keepAddress = AppHost.AppContext.zmq服务器;
		int keepWait = AppHost.AppContext.zmq等待毫秒;
		AppHost.AppContext.zmq服务器 = address;
		AppHost.AppContext.zmq等待毫秒 = wait;
		try
		{
			string okmsg = null;
			zmq.msg.SendObject(request, type, msg => okmsg = msg.dat);
			Stopwatch sw = Stopwatch.StartNew();
			while (okmsg == null && sw.ElapsedMilliseconds < zmq.msg.等待毫秒)
			{
				Thread.Sleep(10);
			}
			return okmsg;
		}
		finally
		{
			AppHost.AppContext.zmq服务器 = keepAddress;
			AppHost.AppContext.zmq等待毫秒 = keepWait;
		}
	}

	static zmq身份 Identity(string m1, string m2)
	{
		zmq身份 b = BuyView.Getzmq身份("");
		b.其他信息 = "1$2$3&4$5$6";
		b.m1 = m1;
		b.m2 = m2;
		return b;
	}

	[Fact]
	public void TheSettingPointsAtThisMachine()
	{
		Assert.StartsWith("tcp://127.0.0.1:", new 记忆().zmq服务器);
		Assert.Equal("http://127.0.0.1/", zmq.msg.url);
	}

	[Fact]
	public void TheStandInRefusesEveryRequestAndNothingPasses()
	{
		string address = Cad.FreeAddress();
		using (var server = new RefusingLicenceServer(address))
		{
			// RequestConfirmation / QueryObjDatsByIds, the activation (ActivationForm), cfcf, the upload (TemplateExportForm).
			string check = Ask(Identity("key", "3556"), RequestType.选择检查, address, 5000);
			string activate = Ask(Identity("key", "3550"), (RequestType)15, address, 5000);
			string cfcf = Ask(Identity("获取指定坐标系统", "xmsjcfcf"), (RequestType)15, address, 5000);
			string upload = Ask("md5,groups", RequestType.FileUpload, address, 5000);

			Assert.All(new[] { check, activate, cfcf, upload }, reply => Assert.Equal(RefusingLicenceServer.Refusal, reply));
			Assert.Equal(4, server.Requests);
			Assert.NotEqual("OK", activate);                 // ActivationForm: Activated only on "OK"
			Assert.True(cfcf.Split('&').Length < 2);          // cfcf: returns without drawing anything
			Assert.Equal("", new DrawingExports.DrawingExport(check).Title);   // RequestConfirmation: no title, so refused
			Assert.Equal(new[] { check }, new TextJoining.StringJoiner(check).Items); // QueryObjDatsByIds: no id comes back
		}
	}

	[Fact]
	public void TheServerTextsReadBack()
	{
		var export = new DrawingExports.DrawingExport("a^b^1.000$c^d^2.000&title&note&3.000&15.000");
		Assert.Equal(new[] { "title", "note" }, new[] { export.Title, export.Footnote });
		Assert.Equal(15, export.Height);
		Assert.Equal(2, export.Lines.Count);
		Assert.Equal(new[] { "1", "2" }, new TextJoining.StringJoiner("1&2").Items);
	}

	[Fact]
	public void WithNoServerTheWaitEnds()
	{
		Stopwatch sw = Stopwatch.StartNew();
		string reply = Ask(Identity("key", "3556"), RequestType.选择检查, Cad.FreeAddress(), 300);
		Assert.Null(reply);
		Assert.InRange(sw.ElapsedMilliseconds, 250, 5000);
	}

	/// <summary>PolygonGroupService.RequestConfirmation itself, for one closed polyline grouped as the callers do.</summary>
	static bool Confirm(string address, int wait)
	{
		Cad.Start();
		string keepAddress = AppHost.AppContext.zmq服务器;
		int keepWait = AppHost.AppContext.zmq等待毫秒;
		AppHost.AppContext.zmq服务器 = address;
		AppHost.AppContext.zmq等待毫秒 = wait;
		try
		{
			var ps = new List<BoundaryPoint> { new BoundaryPoint(0, 0), new BoundaryPoint(20, 0), new BoundaryPoint(20, 10), new BoundaryPoint(0, 10) };
			ObjDat parcel = ObjDat.CreatePolyline_(ps, 1, "宗地", true);
			List<Entity> ents = PolygonGroupService.GroupPolygonObjects(new List<ObjDat> { parcel }, out List<ObjDat> made);
			Assert.Equal(new[] { parcel.id_Entity }, PolygonGroupService.ObjectsById.Keys.ToArray());
			return PolygonGroupService.RequestConfirmation(ents, "key");
		}
		finally
		{
			AppHost.AppContext.zmq服务器 = keepAddress;
			AppHost.AppContext.zmq等待毫秒 = keepWait;
		}
	}

	[Fact]
	public void RequestConfirmationIsRefusedByTheStandIn()
	{
		string address = Cad.FreeAddress();
		using (var server = new RefusingLicenceServer(address))
		{
			Assert.False(Confirm(address, 5000));
			Assert.Equal(1, server.Requests);
			Assert.Contains(RefusingLicenceServer.Refusal, Cad.Messages);   // its own message: the reply as it came
		}
	}

	[Fact]
	public void RequestConfirmationWithNoServerEnds()
	{
		Stopwatch sw = Stopwatch.StartNew();
		Assert.False(Confirm(Cad.FreeAddress(), 300));
		Assert.InRange(sw.ElapsedMilliseconds, 250, 10000);
	}
}
