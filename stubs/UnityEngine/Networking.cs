// Stand-in for the Unity engine's network layer (not a rebuild): one host and one guest over TCP.
// Once connected, a copy of playerPrefab exists on both sides. At the end of every frame the [SyncVar]
// fields of its NetworkBehaviours that changed since they were last sent go to the other side in one
// line of JSON, applied whole before that side's next Update; values received are not sent back.
// Without the engine's code weaving, a [Command] runs where it is called.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	[AttributeUsage(AttributeTargets.Field)] public class SyncVarAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }

	public static class NetworkServer { public static bool active; }
	public static class NetworkClient { public static bool active; }

	public class NetworkConnection
	{
		internal TcpClient client;
		internal StreamWriter writer;
	}

	public class NetworkBehaviour : MonoBehaviour
	{
		Dictionary<string, object> sent = new Dictionary<string, object>();

		IEnumerable<FieldInfo> syncVars()
		{
			foreach (FieldInfo f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.IsDefined(typeof(SyncVarAttribute))) yield return f;
		}

		internal Dictionary<string, object> changes()
		{
			Dictionary<string, object> changed = new Dictionary<string, object>();
			foreach (FieldInfo f in syncVars())
			{
				object value = f.GetValue(this);
				if (!sent.TryGetValue(f.Name, out object last) || !Equals(last, value)) changed[f.Name] = sent[f.Name] = value;
			}
			return changed;
		}

		internal void apply(Dictionary<string, JsonElement> message)
		{
			foreach (FieldInfo f in syncVars())
			{
				if (!message.TryGetValue(f.Name, out JsonElement e)) continue;
				// A field of any type but string is read as an int; Unity's SyncVar also carries
				// bools, floats and other types.
				object value = f.FieldType == typeof(string) ? e.GetString() : (object)e.GetInt32();
				f.SetValue(this, value);
				sent[f.Name] = value;
			}
		}
	}

	public class NetworkManager : MonoBehaviour
	{
		public static NetworkManager singleton;
		public string networkAddress = "localhost";
		public int networkPort = 7777;
		public GameObject playerPrefab;

		TcpListener listener;
		NetworkConnection connection;
		GameObject spawned;
		ConcurrentQueue<Action> events = new ConcurrentQueue<Action>();

		public NetworkManager() { singleton = this; }

		public virtual void OnServerConnect(NetworkConnection conn) { }
		public virtual void OnServerDisconnect(NetworkConnection conn) { }
		public virtual void OnClientDisconnect(NetworkConnection conn) { }

		public void StartHost()
		{
			listener = TcpListener.Create(networkPort);
			listener.Start();
			NetworkServer.active = NetworkClient.active = true;
			TcpListener l = listener;
			Task.Run(async () =>
			{
				try { TcpClient c = await l.AcceptTcpClientAsync(); events.Enqueue(() => connected(c, true)); }
				catch (Exception) { }
			});
		}

		public void StartClient()
		{
			Task.Run(async () =>
			{
				TcpClient c = new TcpClient();
				try { await c.ConnectAsync(networkAddress, networkPort); events.Enqueue(() => connected(c, false)); }
				catch (Exception e) { events.Enqueue(() => { Debug.Log(e.Message); OnClientDisconnect(null); }); }
			});
		}

		public void StopHost() { NetworkServer.active = NetworkClient.active = false; shutdown(); }
		public void StopClient() { NetworkClient.active = false; shutdown(); }

		internal void shutdown()
		{
			listener?.Stop();
			listener = null;
			connection?.client.Close();
			connection = null;
		}

		void connected(TcpClient client, bool isServer)
		{
			NetworkConnection conn = connection = new NetworkConnection { client = client, writer = new StreamWriter(client.GetStream()) { AutoFlush = true } };
			if (!isServer) NetworkClient.active = true;
			spawned = new GameObject(playerPrefab.name);
			// Only the component types are copied, so each new component has its defaults and not
			// the prefab's field values, unlike Unity, which clones the prefab with its values.
			foreach (Component c in playerPrefab.components) if (!(c is Transform)) spawned.AddComponent(c.GetType());
			foreach (Component c in spawned.components) if (c is NetworkBehaviour nb) nb.changes();
			Task.Run(() =>
			{
				try
				{
					StreamReader reader = new StreamReader(client.GetStream());
					string line;
					while ((line = reader.ReadLine()) != null) { string l = line; events.Enqueue(() => apply(conn, l)); }
				}
				catch (Exception) { }
				events.Enqueue(() => lost(conn, isServer));
			});
			if (isServer) OnServerConnect(conn);
		}

		void lost(NetworkConnection conn, bool isServer)
		{
			if (conn != connection) return;
			if (isServer) OnServerDisconnect(conn); else OnClientDisconnect(conn);
		}

		void apply(NetworkConnection conn, string line)
		{
			if (conn != connection || spawned == null) return;
			Dictionary<string, JsonElement> message = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(line);
			foreach (Component c in spawned.components) if (c is NetworkBehaviour nb) nb.apply(message);
		}

		internal void receive() { while (events.TryDequeue(out Action a)) a(); }

		/// <summary>
		/// The guest sends its changes too; in Unity's networking, SyncVars go only from the server
		/// to clients.
		/// </summary>
		internal void send()
		{
			if (connection == null || spawned == null || spawned.destroyed) return;
			foreach (Component c in spawned.components)
			{
				if (!(c is NetworkBehaviour nb)) continue;
				Dictionary<string, object> changed = nb.changes();
				if (changed.Count == 0) continue;
				try { connection.writer.WriteLine(JsonSerializer.Serialize(changed)); }
				catch (Exception) { }
			}
		}
	}
}
