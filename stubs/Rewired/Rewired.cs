// Stand-in for Rewired: no input manager is configured and no device is plugged in, so there are
// no players, joysticks, map categories or layouts; the keyboard and mouse exist with no maps.
using System;
using System.Collections.Generic;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick }

    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly ControllerHelper controllers = new ControllerHelper();
        public static readonly MappingHelper mapping = new MappingHelper();

        public sealed class PlayerHelper
        {
            public IList<Player> AllPlayers { get; } = new List<Player>();
        }

        public sealed class ControllerHelper
        {
            public IList<Joystick> Joysticks { get; } = new List<Joystick>();
            public Controller Keyboard { get; } = new Controller(ControllerType.Keyboard);
            public Controller Mouse { get; } = new Controller(ControllerType.Mouse);
        }

        public sealed class MappingHelper
        {
            public IList<InputCategory> MapCategories { get; } = new List<InputCategory>();

            public IList<InputLayout> MapLayouts(ControllerType type) => new List<InputLayout>();

            public IList<InputBehavior> GetInputBehaviors(int playerId) => new List<InputBehavior>();
        }
    }

    public sealed class InputCategory
    {
        public int id;
        public bool userAssignable;
    }

    public sealed class InputLayout
    {
        public int id;
    }

    public class InputBehavior
    {
        string xml = "";

        public int id;

        public string ToXmlString() => xml;

        public void ImportXmlString(string data) => xml = data ?? "";
    }

    public class Controller
    {
        public Controller(ControllerType type) => this.type = type;

        public int id;
        public ControllerType type { get; }
        public string hardwareIdentifier = "";
        public string mapTypeString => type + "Map";
    }

    public class Joystick : Controller
    {
        string calibration = "";

        public Joystick() : base(ControllerType.Joystick) { }

        public Guid hardwareTypeGuid;

        public JoystickCalibrationMapSaveData GetCalibrationMapSaveData() => new JoystickCalibrationMapSaveData
        {
            map = new CalibrationMap { xml = calibration },
            controllerType = type,
            hardwareIdentifier = hardwareIdentifier,
            joystickHardwareTypeGuid = hardwareTypeGuid,
        };

        public void ImportCalibrationMapFromXmlString(string data) => calibration = data ?? "";
    }

    public class CalibrationMap
    {
        internal string xml;

        public string ToXmlString() => xml;
    }

    public class JoystickCalibrationMapSaveData
    {
        public CalibrationMap map;
        public ControllerType controllerType;
        public string hardwareIdentifier;
        public Guid joystickHardwareTypeGuid;
    }

    public class ControllerMap
    {
        internal string xml;

        public int categoryId;
        public int layoutId;

        public string ToXmlString() => xml;
    }

    public class JoystickMap : ControllerMap { }

    public class ControllerMapSaveData
    {
        public ControllerMap map;
        public string controllerHardwareIdentifier;
        public Type mapType => map?.GetType();
        public string mapTypeString => mapType?.Name;
    }

    public class JoystickMapSaveData : ControllerMapSaveData
    {
        public Guid joystickHardwareTypeGuid;
    }

    public class PlayerSaveData
    {
        public IList<InputBehavior> inputBehaviors = new List<InputBehavior>();
        public IList<ControllerMapSaveData> AllControllerMapSaveData = new List<ControllerMapSaveData>();
    }

    public class Player
    {
        public int id;
        public string name;
        public readonly ControllerHelper controllers = new ControllerHelper();

        /// <summary>The maps added from XML, with each one's type and controller.</summary>
        public PlayerSaveData GetSaveData(bool userAssignableMapsOnly)
        {
            var save = new PlayerSaveData();
            foreach (KeyValuePair<ControllerType, ControllerMapSaveData> map in controllers.maps.added)
                save.AllControllerMapSaveData.Add(map.Value);
            return save;
        }

        public sealed class ControllerHelper
        {
            public IList<Joystick> Joysticks { get; } = new List<Joystick>();
            public readonly MapHelper maps = new MapHelper();
        }

        public sealed class MapHelper
        {
            internal readonly List<KeyValuePair<ControllerType, ControllerMapSaveData>> added = new List<KeyValuePair<ControllerType, ControllerMapSaveData>>();

            public void ClearMaps(ControllerType type, bool userAssignableOnly) => added.RemoveAll(map => map.Key == type);

            public void AddMapsFromXml(ControllerType type, int controllerId, List<string> xmlMaps)
            {
                foreach (string xml in xmlMaps)
                {
                    ControllerMapSaveData save = type == ControllerType.Joystick
                        ? new JoystickMapSaveData { map = new JoystickMap { xml = xml } }
                        : new ControllerMapSaveData { map = new ControllerMap { xml = xml } };
                    added.Add(new KeyValuePair<ControllerType, ControllerMapSaveData>(type, save));
                }
            }
        }
    }
}
