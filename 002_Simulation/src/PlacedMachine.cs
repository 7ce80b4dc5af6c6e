/*
 * Holds one placed machine's view, cube data, byte grid anchor and a flag, and keeps the view's
 * world position tied to the anchor when the machine is shifted.
 */
using UnityEngine;

sealed class PlacedMachine
{
    public PlacedMachine(GameObject go, Cube cubeData, Byte3 anchor, bool isTemporary)
    {
        _setCube(go);
        _cubeAnchor = anchor;
        _setIsTemporary(isTemporary);
        _setCubeData(cubeData);
    }

    public GameObject GetView()
    {
        return _cube;
    }

    private void _setCube(GameObject go)
    {
        _cube = go;
    }

    public Byte3 GetGridPosition()
    {
        return _cubeAnchor;
    }

    public Cube GetTile()
    {
        return _cubeData;
    }

    private void _setCubeData(Cube data)
    {
        _cubeData = data;
    }

    public bool IsActive()
    {
        // Returns the value that was passed as isTemporary to the constructor.
        return _isTemporary;
    }

    private void _setIsTemporary(bool isTemporary)
    {
        _isTemporary = isTemporary;
    }

    public int GetGridX()
    {
        return GetGridPosition().x;
    }

    public int GetGridY()
    {
        return GetGridPosition().y;
    }

    public int GetGridZ()
    {
        return GetGridPosition().z;
    }

    public void Shift(Int3 shift)
    {
        // Each axis wraps within byte range, so an anchor x of 2 shifted by -3 becomes 255.
        _cubeAnchor.x = (byte)(_cubeAnchor.x + shift.x);
        _cubeAnchor.y = (byte)(_cubeAnchor.y + shift.y);
        _cubeAnchor.z = (byte)(_cubeAnchor.z + shift.z);

        // The view is placed from the new anchor, so it ends up wherever the wrapped value maps
        // to.
        GetView().transform.position = GridConversion.ByteToWorldPosition(GetGridPosition());
    }

    private Byte3 _cubeAnchor;
    private GameObject _cube;
    private Cube _cubeData;
    private bool _isTemporary;
}
