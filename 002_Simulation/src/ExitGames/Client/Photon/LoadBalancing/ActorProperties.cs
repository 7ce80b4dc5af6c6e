namespace ExitGames.Client.Photon.LoadBalancing
{
	/// <summary>Enumerates properties of actors in LoadBalancing. Not all LoadBalancing-based games implement these.</summary>
	/// <remarks>Types are not specified here. Each property can have an arbitrary type.</remarks>
	public class ActorProperties
	{
		/// <summary>Name of a player/actor.</summary>
		public const byte PlayerName = 255;

		/// <summary>Set to true, while a player is inactive.</summary>
		public const byte IsInactive = 254;
	}
}
