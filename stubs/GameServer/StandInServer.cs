// Stand-in for the game server: a small TCP server on 127.0.0.1 that answers each request with the reply
// packets its reply file (or a test) lists for that request's command, in their order. It does not
// rebuild the game's rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public class StandInServer
	{
		/// <summary>Replies by request key: "login" (nCmd1 3) or the game command number (nCmd1 6).</summary>
		public readonly Dictionary<string, List<byte[]>> Replies = new Dictionary<string, List<byte[]>>();
		/// <summary>Every request received, in order (the whole packet).</summary>
		public readonly List<byte[]> Requests = new List<byte[]>();
		public TextWriter Log = Console.Out;
		public int Port { get; private set; }
		/// <summary>When the server last got a request or sent a packet.</summary>
		public DateTime LastActivity { get; private set; } = DateTime.Now;

		/// <summary>True while a request is unread or being answered.</summary>
		public bool Busy
		{
			get {
				if (serving > 0) return true;
				lock (clients) foreach (NetworkStream s in clients) { try { if (s.DataAvailable) return true; } catch (Exception) { } }
				return false;
			}
		}
		int serving;

		TcpListener listener;
		readonly List<NetworkStream> clients = new List<NetworkStream>();

		public static string KeyOf(byte[] packet)
		{
			if (packet.Length >= 5 && packet[0] == 6) return BitConverter.ToUInt32(packet, 1).ToString();
			return packet.Length > 0 && packet[0] == 3 ? "login" : "cmd" + (packet.Length > 0 ? packet[0] : 0);
		}

		public void On(string key, params byte[][] packets)
		{
			lock (Replies) Replies[key] = new List<byte[]>(packets);
		}

		public void Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Thread t = new Thread(AcceptLoop) { IsBackground = true };
			t.Start();
		}

		public void Stop()
		{
			try { listener.Stop(); } catch (Exception) { }
			lock (clients) foreach (NetworkStream s in clients) s.Close();
		}

		/// <summary>Sends a packet to every connected client, unasked (a server push).</summary>
		public void Push(byte[] packet)
		{
			lock (clients) foreach (NetworkStream s in clients) Send(s, packet);
			LastActivity = DateTime.Now;
		}

		void AcceptLoop()
		{
			try {
				while (true) {
					TcpClient c = listener.AcceptTcpClient();
					NetworkStream s = c.GetStream();
					lock (clients) clients.Add(s);
					Thread t = new Thread(() => Serve(s)) { IsBackground = true };
					t.Start();
				}
			} catch (Exception) {
			}
		}

		void Serve(NetworkStream s)
		{
			byte[] head = new byte[4];
			try {
				while (ReadFull(s, head)) {
					Interlocked.Increment(ref serving);
					byte[] req = new byte[BitConverter.ToInt32(head, 0)];
					if (!ReadFull(s, req)) { Interlocked.Decrement(ref serving); break; }
					string key = KeyOf(req);
					List<byte[]> answer;
					lock (Replies) {
						Requests.Add(req);
						Replies.TryGetValue(key, out answer);
						answer = answer == null ? new List<byte[]>() : new List<byte[]>(answer);
					}
					lock (Log) Log.WriteLine("server: request " + key + " (" + req.Length + " bytes), " + answer.Count + " replies");
					foreach (byte[] p in answer) Send(s, p);
					LastActivity = DateTime.Now;
					Interlocked.Decrement(ref serving);
				}
			} catch (Exception) {
			}
		}

		static void Send(NetworkStream s, byte[] packet)
		{
			byte[] frame = new byte[4 + packet.Length];
			BitConverter.GetBytes(packet.Length).CopyTo(frame, 0);
			packet.CopyTo(frame, 4);
			lock (s) s.Write(frame, 0, frame.Length);
		}

		static bool ReadFull(Stream s, byte[] buf)
		{
			int got = 0;
			while (got < buf.Length) {
				int n = s.Read(buf, got, buf.Length - got);
				if (n <= 0) return false;
				got += n;
			}
			return true;
		}
	}
}
