/*
 * Holds a machine as a list of AnchorPoint cubes and converts it to and from a packed byte layout.
 * Both writers emit a 4-byte cube count followed by 8 bytes per cube: a 4-byte type id, one byte
 * each for x, y and z, and a damage byte whose low seven bits are the damage and whose top bit is
 * the showAsDamged flag. The byte[] constructor reads that layout back. Copying and snapshot
 * conversion fill the same list through GetCubeList.
 */
using System;
using System.Collections.Generic;
using System.IO;

[Serializable]
public sealed class MachineModel
{
	private KeyedItemList cubes;

	public MachineModel()
	{
		SetCubeList(new KeyedItemList());
	}

	/// <summary>
	/// Builds a new AnchorPoint from each cube of the source in index order, so the copy's list
	/// holds its own AnchorPoint objects.
	/// </summary>
	public MachineModel(MachineModel model)
	{
		SetCubeList(new KeyedItemList());
		
		for (int i = 0; i < model.GetCubeList().GetCount(); ++i)
		{
			AnchorPoint cube = new AnchorPoint(model.GetCubeList().GetAt(i));
			this.GetCubeList().Add(cube);
		}
	}

	public MachineModel(byte[] data)
	{
		SetCubeList(new KeyedItemList());

		AnchorPoint cube;

		using (MemoryStream stream = new MemoryStream(data))
		{
			using (BinaryReader reader = new BinaryReader(stream))
			{
				// Reading mirrors the write order exactly. Data shorter than the count promises
				// makes BinaryReader throw EndOfStreamException partway through.
				int cubeCount = reader.ReadInt32();
				
				for (int cubeIndex = 0; cubeIndex < cubeCount; ++cubeIndex)
				{
					cube = new AnchorPoint();

					cube.cubeTypeId = reader.ReadUInt32();

					cube.gridPosition = new Byte3(0, 0, 0);
					cube.gridPosition.x = reader.ReadByte();
					cube.gridPosition.y = reader.ReadByte();
					cube.gridPosition.z = reader.ReadByte();

					byte damageData = reader.ReadByte();
					// Example: 0x85 gives damage 5 with showAsDamged true, and 0x05 gives damage 5
					// with the flag false.
					cube.damage = (byte)(damageData & 0x7f);
					cube.showAsDamged = ((damageData & 0x80) == 0) ? false : true;

					this.GetCubeList().Add(cube);
				}
			}
		}
	}

	internal KeyedItemList GetCubeList()
	{
		return this.cubes;
	}

	private void SetCubeList(KeyedItemList value)
	{
		this.cubes = value;
	}

	public MemoryStream BuildBinaryStream()
	{
		return BuildBinaryStream(false);
	}

    /// <summary>
    /// The returned stream's Position is left at its end, so a reader must seek to 0 or call
    /// ToArray. The showAsDamged bit is written only when preserveDamage is true.
    /// </summary>
    public MemoryStream BuildBinaryStream(bool preserveDamage)
    {
        var modelStream = new MemoryStream();

        BinaryWriter writer = new BinaryWriter(modelStream);
        writer.Write(this.GetCubeList().GetCount());

        for (int i = 0; i < this.GetCubeList().GetCount(); ++i)
        {
            var cube = this.GetCubeList().GetAt(i);

            writer.Write(cube.cubeTypeId);

            writer.Write(cube.gridPosition.x);
            writer.Write(cube.gridPosition.y);
            writer.Write(cube.gridPosition.z);

            byte damageData = cube.damage;
            if (cube.showAsDamged == true && preserveDamage == true)
                damageData |= 0x80;
            writer.Write(damageData);
        }

        return modelStream;
    }

    public byte[] GetCompresesdRobotData()
    {
		return GetCompresesdRobotData(false);
    }

    /// <summary>
    /// Builds the same field order as BuildBinaryStream by hand, using BitConverter for the
    /// multi-byte fields. With two cubes the result is 4 + 2 × 8 = 20 bytes.
    /// </summary>
    public byte[] GetCompresesdRobotData(bool preserveDamage)
    {
        List<byte> compressedArray = new List<byte>();

        byte[] bytesBuffer = BitConverter.GetBytes(GetCubeList().GetCount());
        compressedArray.AddRange(bytesBuffer);

        for (int i = 0; i < GetCubeList().GetCount(); i++)
        {
            var cube = GetCubeList().GetAt(i);

            bytesBuffer = BitConverter.GetBytes(cube.cubeTypeId);

            compressedArray.AddRange(bytesBuffer);

            compressedArray.Add(cube.gridPosition.x);
            compressedArray.Add(cube.gridPosition.y);
            compressedArray.Add(cube.gridPosition.z);

            byte damageData = cube.damage;
            if (cube.showAsDamged == true && preserveDamage == true)
                damageData |= 0x80;

            compressedArray.Add(damageData);
        }

        return compressedArray.ToArray();
    }

    /// <summary>
    /// Converts live cubes into a model. showAsDamged is not set here.
    /// </summary>
    internal static MachineModel FromCubeSnapshots(IEnumerable<Cube> sourceCubes)
    {
        var machineModel = new MachineModel();

        foreach (var sourceCube in sourceCubes)
        {
            var cube = new AnchorPoint();

            cube.cubeTypeId = (uint)sourceCube.GetData().cubeType;
            cube.gridPosition = sourceCube.Cell;
            cube.damage = (byte)sourceCube.cost;

            machineModel.GetCubeList().Add(cube);
        }

        return machineModel;
    }
}
