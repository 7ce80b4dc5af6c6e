/*
 * Describes a weapon entry built in one of three ways: locally from name, key, level, rank and
 * weight; from category, cost and robot class; or by reading bytes. GetName returns the connected
 * user's ID for the local kind and the owner name otherwise, which stays null for the second
 * constructor.
 */
using System;
using System.IO;
using PlayerIOClient;

internal sealed class WeaponProfile
{
	public string Name;

	public string Key;

	public uint Level;

	public uint Rank;

	public uint Version;

	public float Weight;

	public int Price;

	public int Tier;

	public WeaponCategory Category;

	public uint Cost;

	public RobotClass RobotClass;

	public byte[] Payload;

	private string ownerName;

	private bool isLocal;

	private bool selected;

	public WeaponProfile(string name, string key, uint level, uint rank, float weight)
	{
		Name = name;
		Key = key;
		Level = level;
		Rank = rank;
		Weight = weight;
		Price = 0;
		isLocal = true;
	}

	public WeaponProfile(string name, WeaponCategory category, uint cost, RobotClass robotClass)
	{
		Name = name;
		Category = category;
		Cost = cost;
		RobotClass = robotClass;
		isLocal = false;
	}

	public WeaponProfile(byte[] data)
	{
		isLocal = false;
		ReadFrom(data);
	}

	public bool IsSelected()
	{
		return selected;
	}

	public void SetSelected(bool value)
	{
		selected = value;
	}

	public string GetName()
	{
		if (isLocal)
		{
			return ServerConnector.GetInstance().GetUserId();
		}
		return ownerName;
	}

	private void ReadFrom(byte[] data)
	{
		MemoryStream stream = new MemoryStream(data);
		try
		{
			BinaryReader reader = new BinaryReader(stream);
			try
			{
				// The layout is three length-prefixed strings, then bytes for level, rank and
				// version, a float weight, then bytes for price, tier, category, cost, robot class
				// and the selected flag. Each byte field caps at 255, and the flag is true only
				// for 1.
				ownerName = reader.ReadString();
				Name = reader.ReadString();
				Key = reader.ReadString();
				Level = reader.ReadByte();
				Rank = reader.ReadByte();
				Version = reader.ReadByte();
				Weight = reader.ReadSingle();
				Price = reader.ReadByte();
				Tier = reader.ReadByte();
				Category = (WeaponCategory)reader.ReadByte();
				Cost = reader.ReadByte();
				RobotClass = (RobotClass)reader.ReadByte();
				SetSelected(reader.ReadByte() == 1);
				int payloadLength = reader.ReadInt32();
				// A length of zero or less leaves Payload null. Fields running past the end of
				// data make BinaryReader throw EndOfStreamException.
				if (payloadLength > 0)
				{
					Payload = reader.ReadBytes(payloadLength);
				}
			}
			finally
			{
				((IDisposable)reader).Dispose();
			}
		}
		finally
		{
			((IDisposable)stream).Dispose();
		}
	}
}
