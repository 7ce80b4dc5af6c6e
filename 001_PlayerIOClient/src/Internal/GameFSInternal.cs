/*
 * Builds absolute addresses for a game's hosted files. A path must start with '/'. When SetMap has
 * stored a map for the game id, that map supplies the base address and any per-path rewrite;
 * otherwise a fixed default host is used.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	class GameFSInternal : GameFS
	{
		private ConnectionUnity3D channel;
		private string gameId;
		private static Dictionary<string, UrlMap> urlMaps;

		public GameFSInternal(ConnectionUnity3D channel, string gameId)
		{
			this.channel = channel;
			this.gameId = gameId;
		}

		public override string GetUrl(string path, bool secure)
		{
			ValidatePath(path);
			UrlMap map;
			if (urlMaps != null && urlMaps.TryGetValue(gameId, out map))
				return map.GetUrl(path, secure);
			return (secure ? "https" : "http") + "://r.playerio.com/r/" + gameId + path;
		} // GetUrl()

		private void ValidatePath(string path)
		{
			if (!path.StartsWith("/"))
				throw new PlayerIOError(ErrorCode.GeneralError, "The path given to GameFS.GetUrl(path) must start with a slash, like: '/myfile.swf' or '/folder/file.jpg'");
		}

		class UrlMap {
			string baseUrl;
			string secureBaseUrl;
			Dictionary<string, string> map;

			public UrlMap(string redirectMap) {
				// The map string alternates keys and values separated by '|', and a trailing
				// unpaired key is ignored. For example, "cdnmap|B|/a.png|/v2/a.png" sets baseUrl
				// to B, so GetUrl("/a.png", false) returns "B/v2/a.png".
				var keyvalues = (redirectMap ?? "").Split('|');
				map = new Dictionary<string, string>(keyvalues.Length / 2);
				for (int i = 0; i + 1 < keyvalues.Length; i += 2) {
					switch (keyvalues[i]) {
						case "alltoredirect":
						case "cdnmap":
							baseUrl = keyvalues[i + 1];
							break;
						case "alltoredirectsecure":
						case "cdnmapsecure":
							secureBaseUrl = keyvalues[i + 1];
							break;
						default:
							map[keyvalues[i]] = keyvalues[i+1];
							break;
					}
				}
			}
			public string GetUrl(string path, bool secure) {
				if (map == null)
					return (secure ? secureBaseUrl : baseUrl) + path;
				string newpath;
				if (map.TryGetValue(path, out newpath)) {
					return (secure ? secureBaseUrl : baseUrl) + newpath;
				}
				return (secure ? secureBaseUrl : baseUrl) + path;
			}
		}

		internal static void SetMap(string gameId, string map)
		{
			// urlMaps is static and shared by all instances. The lock covers its creation and each
			// write, while GetUrl reads it without taking the lock.
			lock (typeof(GameFSInternal)) {
				if (urlMaps == null) urlMaps = new Dictionary<string, UrlMap>();
				urlMaps[gameId] = new UrlMap(map);
			}
		}
	}
}
