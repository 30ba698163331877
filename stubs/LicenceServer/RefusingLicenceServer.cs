// Stand-in for the vendor's licence and pay-per-use server, which can't be had. Not the vendor's server:
// a ZeroMQ reply socket bound on the given address (tests use 127.0.0.1) that answers every request with
// the same refusal, whatever the request, identity or key. It lets nothing through.
using System;
using System.Threading;
using NetMQ;
using NetMQ.Sockets;

namespace LicenceServer
{
	/// <summary>The refusing stand-in of the vendor's licence server.</summary>
	public sealed class RefusingLicenceServer : IDisposable
	{
		/// <summary>The one reply: a refusal (no '&amp;', so no record list or licence can be read from it).</summary>
		public const string Refusal = "授权服务器拒绝：此为替身服务器，不予授权";

		readonly ResponseSocket socket = new ResponseSocket();
		readonly Thread thread;
		volatile bool stopping;
		int requests;

		/// <summary>The requests answered so far.</summary>
		public int Requests => requests;

		/// <summary>Binds on the address (for example tcp://127.0.0.1:5570) and starts answering.</summary>
		public RefusingLicenceServer(string address)
		{
			socket.Options.Linger = TimeSpan.Zero;
			socket.Bind(address);
			thread = new Thread(Serve) { IsBackground = true };
			thread.Start();
		}

		void Serve()
		{
			NetMQMessage request = null;
			while (!stopping)
			{
				if (socket.TryReceiveMultipartMessage(TimeSpan.FromMilliseconds(100), ref request))
				{
					socket.SendFrame(Refusal);
					Interlocked.Increment(ref requests);
				}
			}
			socket.Dispose();
		}

		public void Dispose()
		{
			stopping = true;
			thread.Join();
		}
	}
}
