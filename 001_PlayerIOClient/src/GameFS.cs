using System;

namespace PlayerIOClient
{
	/// <summary>
	/// This class gives you access to all the files uploaded to your GameFS in the devsite.
	/// </summary>
	public abstract class GameFS
	{
		/// <summary>
		/// Gets a url representing the absolute url to the file given by <paramref name="path"/>
		/// </summary>
		/// <param name="path">The path to the file. This must start with a '/' and be relative to the root of the folder tree of the files found when pressing GameFS in the devsite.</param>
		/// <param name="secure">If this is true the path will use https otherwise http</param>
		public abstract string GetUrl(String path, bool secure);

		/// <summary>
		/// Gets a url representing the absolute url to the file given by <paramref name="path"/> using http
		/// </summary>
		/// <param name="path">The path to the file. This must start with a '/' and be relative to the root of the folder tree of the files found when pressing GameFS in the devsite.</param>
		public string GetUrl(String path) { return GetUrl(path, false); }
	}
}
