using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using LicenceServer;
using RalvoDor;
using PolygonGrouping;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using Xunit;

/// <summary>
/// The licence gate: requests go to the refusing stand-in (or to no server) through the setting 记忆.zmq服务器,
/// and come back refused or not at all; the wait ends by the setting 记忆.zmq等待毫秒.
/// </summary>
public class LicenceTests
{
	[Fact]
	public void TheServerTextsReadBack()
	{
		var export = new DrawingExports.DrawingExport("a^b^1.000$c^d^2.000&title&note&3.000&15.000");
		Assert.Equal(new[] { "title", "note" }, new[] { export.Title, export.Footnote });
		Assert.Equal(15, export.Height);
		Assert.Equal(2, export.Lines.Count);
		Assert.Equal(new[] { "1", "2" }, new TextJoining.StringJoiner("1&2").Items);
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
