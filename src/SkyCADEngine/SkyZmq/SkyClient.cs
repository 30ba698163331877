using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using NetMQ;
using NetMQ.Sockets;
using RalvoDor;
using SkyNet;

namespace SkyCADEngine.SkyZmq
{
	/// <summary>
	/// 服务器客户端（ZeroMQ 请求-应答）：把一个请求发往 记忆.zmq服务器，收到回复时调用 receiveFun。
	/// 请求为两帧：请求类型（整数文本）与正文（文本，或对象的 XML）；回复为一帧文本。
	/// 等待 记忆.zmq等待毫秒 仍无回复（或地址连不上）时不调用 receiveFun：调用方的等待自行结束。
	/// </summary>
	public class SkyClient
	{
		public delegate void receiveFun(MsgDat msg);

		/// <summary>服务器地址（记忆.zmq服务器，默认本机）</summary>
		public string 地址 => AppHost.AppContext.zmq服务器;

		/// <summary>等待回复的毫秒数（记忆.zmq等待毫秒）</summary>
		public int 等待毫秒 => AppHost.AppContext.zmq等待毫秒;

		/// <summary>上传文件的网址：服务器所在的主机</summary>
		public string url
		{
			get
			{
				string host = 地址;
				int scheme = host.IndexOf("://", StringComparison.Ordinal);
				host = scheme < 0 ? host : host.Substring(scheme + 3);
				int port = host.LastIndexOf(':');
				return "http://" + (port < 0 ? host : host.Substring(0, port)) + "/";
			}
		}

		/// <summary>
		/// 在后台线程发出请求；收到回复时以回复调用 fun（在该后台线程上）。
		/// </summary>
		public void SendObject(object obj, RequestType type, receiveFun fun)
		{
			string body = obj as string ?? ToXml(obj);
			string address = 地址;
			TimeSpan wait = TimeSpan.FromMilliseconds(等待毫秒);
			new Thread(() => Request(address, wait, type, body, fun)) { IsBackground = true }.Start();
		}

		static void Request(string address, TimeSpan wait, RequestType type, string body, receiveFun fun)
		{
			string reply = null;
			try
			{
				using (var socket = new RequestSocket())
				{
					socket.Options.Linger = TimeSpan.Zero;
					socket.Connect(address);
					var message = new NetMQMessage();
					message.Append(((int)type).ToString());
					message.Append(body);
					if (!socket.TrySendMultipartMessage(wait, message) || !socket.TryReceiveFrameString(wait, out reply))
					{
						return;
					}
				}
			}
			catch (Exception)
			{
				return;
			}
			fun?.Invoke(new MsgDat { type = type, dat = reply });
		}

		static string ToXml(object obj)
		{
			if (obj == null)
			{
				return "";
			}
			var text = new StringWriter();
			new XmlSerializer(obj.GetType()).Serialize(text, obj);
			return text.ToString();
		}
	}
}
