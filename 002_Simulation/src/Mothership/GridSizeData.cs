/*
 * Sends the build grid size to CubeEventHub. Start sends the inspector values first, and after
 * that every level reported by MothershipSizeTracker becomes a cubic size. Each value is cast to
 * byte, so anything above 255 wraps; for example, 300 becomes 44.
 */
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
    public sealed class GridSizeData : MonoBehaviour
    {
        public int GridSize_X = 33;
        public int GridSize_Y = 33;
        public int GridSize_Z = 33;

        CubeEventHub _cubeEventHub;
        [Inject]
        internal CubeEventHub GridSizeSetter
        {
            private get { return _cubeEventHub; }
            set { _cubeEventHub = value; }
        }

        MothershipSizeTracker _sizeTracker;
        [Inject]
        internal MothershipSizeTracker ShipStateEvents
        {
            private get { return _sizeTracker; }
            set { _sizeTracker = value; }
        }

        void Start()
        {
            if (GridSizeSetter != null)
                GridSizeSetter.SetCubeCoords((byte)GridSize_X, (byte)GridSize_Y, (byte)GridSize_Z);

            if(ShipStateEvents != null)
                ShipStateEvents.AddLevelListener(new System.Action<uint>(OnSizeLevelChanged));
        }

        void OnDestroy()
        {
            // A new delegate to the same method on this instance compares equal to the one added
            // in Start, so this removes it.
            if (ShipStateEvents != null)
                ShipStateEvents.RemoveLevelListener(new System.Action<uint>(OnSizeLevelChanged));
        }

        void OnSizeLevelChanged(uint level)
        {
            if (GridSizeSetter != null)
                GridSizeSetter.SetCubeCoords((byte)level, (byte)level, (byte)level);
        }
    }
}
