// A small working stand-in for the cloud SDK and its server, which no registry serves: only the
// members that src/ calls. Users, objects and bodies stay in this process's memory in place of the
// server, and callbacks run at once on the caller's thread.
using System;
using System.Collections.Generic;
using System.IO;
using KiiCorp.Cloud.Storage;
using UnityEngine;

namespace KiiCorp.Cloud.Storage
{
	public static class Kii
	{
		public enum Site
		{
			JP
		}

		// The app that every call acts for; null until Initialize runs.
		internal static string AppID;
		internal static string AppKey;
		internal static Site AppSite;

		public static void Initialize(string appID, string appKey, Site site)
		{
			AppID = appID;
			AppKey = appKey;
			AppSite = site;
		}

		public static KiiBucket Bucket(string name)
		{
			return new KiiBucket(name);
		}
	}

	public class KiiUser
	{
		// The server's users: each new identity with the fields it registered with.
		private static Dictionary<string, IDictionary<string, object>> users = new Dictionary<string, IDictionary<string, object>>();

		public static void RegisterAsPseudoUser(IDictionary<string, object> fields, Action<KiiUser, Exception> callback)
		{
			if (Kii.AppID == null)
			{
				callback(null, new InvalidOperationException("The SDK is not initialized."));
				return;
			}
			users.Add(Guid.NewGuid().ToString(), fields);
			callback(new KiiUser(), null);
		}
	}

	public class KiiBucket
	{
		internal string Name;

		internal KiiBucket(string name)
		{
			Name = name;
		}

		public KiiObject NewKiiObject()
		{
			return new KiiObject(this);
		}
	}

	public class KiiObject
	{
		// The server's objects and bodies, by path: app, bucket and identity.
		private static Dictionary<string, Dictionary<string, object>> saved = new Dictionary<string, Dictionary<string, object>>();
		private static Dictionary<string, byte[]> bodies = new Dictionary<string, byte[]>();

		private KiiBucket bucket;
		private Dictionary<string, object> fields = new Dictionary<string, object>();
		// Null until the first Save gives the object its identity.
		private string path;

		internal KiiObject(KiiBucket bucket)
		{
			this.bucket = bucket;
		}

		public object this[string key]
		{
			set { fields[key] = value; }
		}

		public void Save(Action<KiiObject, Exception> callback)
		{
			if (path == null)
			{
				path = Kii.AppID + "/" + bucket.Name + "/" + Guid.NewGuid();
			}
			saved[path] = new Dictionary<string, object>(fields);
			callback(this, null);
		}

		public void UploadBody(string contentType, Stream stream, Action<KiiObject, Exception> callback, Action<KiiObject, long, long> progress)
		{
			MemoryStream body = new MemoryStream();
			Copy(stream, body, stream.Length - stream.Position, progress);
			bodies[path] = body.ToArray();
			callback(this, null);
		}

		public void DownloadBody(Stream stream, Action<KiiObject, Stream, Exception> callback, Action<KiiObject, long, long> progress)
		{
			byte[] body = bodies[path];
			Copy(new MemoryStream(body), stream, body.Length, progress);
			callback(this, stream, null);
		}

		// Copies in 64 KB chunks, reporting the bytes done so far after each one.
		private void Copy(Stream from, Stream to, long total, Action<KiiObject, long, long> progress)
		{
			byte[] chunk = new byte[64 * 1024];
			long completed = 0;
			int len;
			while ((len = from.Read(chunk, 0, chunk.Length)) > 0)
			{
				to.Write(chunk, 0, len);
				completed += len;
				progress(this, completed, total);
			}
		}
	}
}

namespace KiiCorp.Cloud.Unity
{
	public class KiiInitializeBehaviour : MonoBehaviour
	{
		public string AppID;
		public string AppKey;
		public Kii.Site Site;

		public virtual void Awake()
		{
			Kii.Initialize(AppID, AppKey, Site);
		}
	}
}
