using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The connection to the game server. Each packet goes on the stream after its length (4 bytes,
/// little-endian). Replies are read on a background thread and handed on in the frame loop: the login
/// reply (nCmd1 3) to LoginManager, game replies (nCmd1 6) to GameLogicMsg.DealCmdIn.
/// </summary>
public static class TcpMsger
{
	public const byte LoginCmd = 3;
	public const byte GameCmd = 6;

	static TcpClient client;
	static NetworkStream stream;
	static readonly object send_lock = new object();
	static readonly ConcurrentQueue<byte[]> received = new ConcurrentQueue<byte[]>();
	static volatile bool connected;
	static volatile bool just_connected;

	class Pump : MonoBehaviour
	{
		void Update()
		{
			DispatchReceived();
		}
	}

	public static bool IsConnected { get { return connected; } }

	/// <summary>True while a reply is on its way in: unread bytes on the socket, or packets not handed on yet.</summary>
	public static bool Busy
	{
		get {
			try {
				return reading || !received.IsEmpty || (client != null && client.Available > 0);
			} catch (Exception) {
				return false;
			}
		}
	}
	static volatile bool reading;

	/// <summary>
	/// Connects to the selected server at the given port, waiting at most time_out milliseconds. Once
	/// connected, LoginManager.enable_login is raised in the next frame.
	/// </summary>
	public static void ConnectCaafs(int port, int time_out)
	{
		Close();
		if (GameObject.Find("TcpMsger") == null) {
			GameObject go = new GameObject("TcpMsger");
			UnityEngine.Object.DontDestroyOnLoad(go);
			go.AddComponent<Pump>();
		}
		try {
			TcpClient c = new TcpClient();
			if (!c.ConnectAsync(CommonData.select_server.ServerIP, port).Wait(time_out))
				throw new IOException("connect timed out");
			client = c;
			stream = c.GetStream();
			connected = true;
			just_connected = true;
			Thread reader = new Thread(ReadLoop);
			reader.IsBackground = true;
			reader.Start(stream);
		} catch (Exception e) {
			Debug.LogError("TcpMsger: cannot connect to " + CommonData.select_server.ServerIP + ":" + port + ": " + e.Message);
			LoadingManager.instance.HideLoading();
		}
	}

	public static void Close()
	{
		connected = false;
		if (client != null) client.Close();
		client = null;
		stream = null;
		byte[] dropped;
		while (received.TryDequeue(out dropped)) {}
	}

	public static void SendLogicData<T>(T data)
	{
		byte[] body = DataConvert.StructToByte<T>(data);
		if (!connected) {
			Debug.LogWarning("TcpMsger: not connected, " + typeof(T).Name + " not sent");
			return;
		}
		byte[] packet = new byte[4 + body.Length];
		BitConverter.GetBytes(body.Length).CopyTo(packet, 0);
		body.CopyTo(packet, 4);
		try {
			lock (send_lock) stream.Write(packet, 0, packet.Length);
		} catch (Exception e) {
			Debug.LogError("TcpMsger: send failed: " + e.Message);
			connected = false;
		}
	}

	static void ReadLoop(object s)
	{
		NetworkStream ns = (NetworkStream)s;
		byte[] head = new byte[4];
		try {
			while (ReadFull(ns, head)) {
				reading = true;
				byte[] body = new byte[BitConverter.ToInt32(head, 0)];
				if (!ReadFull(ns, body)) break;
				received.Enqueue(body);
				reading = false;
			}
		} catch (Exception) {
		}
		reading = false;
		if (ns == stream) connected = false;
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

	/// <summary>Hands on what has arrived; the frame loop calls it once a frame.</summary>
	public static void DispatchReceived()
	{
		if (just_connected) {
			just_connected = false;
			LoginManager.enable_login = true;
		}
		byte[] packet;
		while (received.TryDequeue(out packet)) {
			if (packet.Length == 0) continue;
			if (packet[0] == LoginCmd) LoginManager.LoginRst(packet);
			else if (packet[0] == GameCmd) GameLogicMsg.DealCmdIn(packet);
		}
	}
}
