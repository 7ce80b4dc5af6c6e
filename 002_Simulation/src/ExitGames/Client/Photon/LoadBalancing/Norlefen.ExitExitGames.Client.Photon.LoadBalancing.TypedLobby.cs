/*
 * Describes a lobby by name and type; the static Default instance has an empty name and the
 * Default type, and IsDefault is true for any lobby matching both. Default is one shared object,
 * so assigning its public fields changes it for every reference.
 */
namespace ExitGames.Client.Photon.LoadBalancing
{
	using System;

	public class TypedLobby
	{
		public static readonly TypedLobby Default = new TypedLobby();

		public string Name;

		public LobbyType Type;

		public bool IsDefault
		{
			get
			{
				return this.Type == LobbyType.Default && string.IsNullOrEmpty(this.Name);
			}
		}

		public TypedLobby()
		{
			this.Name = string.Empty;
			this.Type = LobbyType.Default;
		}

		public TypedLobby(string name, LobbyType type)
		{
			this.Name = name;
			this.Type = type;
		}

		public override string ToString()
		{
			// The format string is filled with Name as argument 0 and Type as argument 1.
			return string.Format(global::ResourceStrings.DecodeString(-1506103305), this.Name, this.Type);
		}
	}
}
