/*
 * Serializable entry naming one asset bundle and its size, read from XML lists.
 */
using System;

[Serializable]public sealed class AssetData
	{
	public string assetName;
	public long assetSize;
	
		/// <summary>
		/// Integer division: a size of 1536 shows as 1.
		/// </summary>
		public override string ToString()
		{
		return "Asset Name: " + assetName + ", Size = " + assetSize / 1024; 
		}
	}
