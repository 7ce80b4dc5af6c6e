/*
 * Saves the Rewired input setup for the current user to an XML file and applies it back.
 * CreateXmlSaveData walks every Rewired player and every joystick and writes one entry per input
 * behavior, controller map and joystick calibration map. Each entry holds a generated id and that
 * object's own XML. LoadControlsData rebuilds the same ids from the live players and controllers,
 * finds the matching entries and imports them. The constructor takes a snapshot of the state at
 * that moment, which ApplyCurrentDocument can reapply later, while Save, LoadControls and
 * DeleteSave work on the per-user file.
 */
using System.Xml;
using Rewired;
using System;
using UnityEngine;

sealed class ControlMappingSettings : IControlsInitializer
{
    /// <summary>
    /// Snapshot built once in the constructor; it stays null if building it threw, and
    /// ApplyCurrentDocument then does nothing.
    /// </summary>
    XmlDocument _xmlDocument;

    public ControlMappingSettings()
    {
        _xmlDocument = CreateXmlSaveData();
    }

    static string GetControlsSavePath()
    {
        // The path starts with the server user id, so each user id gets its own file.
        return ServerConnector.GetInstance().GetUserId() + ResourceStrings.DecodeString(-1506083708);
    }

    public void Save()
    {
        string savePath = GetControlsSavePath();
        // A fresh document is built from the live Rewired state rather than reusing _xmlDocument;
        // when building fails it returns null and no file is written, leaving any existing save
        // untouched.
        XmlDocument xmlDocument = CreateXmlSaveData();
        if(xmlDocument != null)
            xmlDocument.Save(savePath);
    }

    public void LoadControls()
    {
        string pathControlsSave = GetControlsSavePath();
        // With no saved file the current mappings stay as they are.
        if(System.IO.File.Exists(pathControlsSave) == false)
            return;

        XmlDocument xmlDocument = new XmlDocument();
        // A malformed file makes Load throw here, outside LoadControlsData's try block, so the
        // exception reaches the caller.
        xmlDocument.Load(pathControlsSave);
        LoadControlsData(xmlDocument);
    }

    public void ApplyCurrentDocument()
    {
        // Reapplies the mappings captured when this object was constructed, discarding changes
        // made since.
        if(_xmlDocument != null)
            LoadControlsData(_xmlDocument);
    }

    public void DeleteSave()
    {
        string savedFilePath = GetControlsSavePath();
        if(System.IO.File.Exists(savedFilePath))
            System.IO.File.Delete(savedFilePath);
    }

    /// <summary>
    /// Layout: a root element holding a players element, with one element per player containing a
    /// name element, an input behaviours group and a maps group, followed by a controllers element
    /// with one entry per joystick. Any exception while building is swallowed and null is returned.
    /// </summary>
    XmlDocument CreateXmlSaveData()
    {
        try
        {
            XmlDocument xmlDoc = new XmlDocument();

            // Get the players
            System.Collections.Generic.IList<Player> players = ReInput.players.AllPlayers;

            XmlNode xmlControlsRoot = xmlDoc.CreateElement(ResourceStrings.DecodeString(-1506083472));
            XmlNode xmlControlsPlayers = xmlDoc.CreateElement(ResourceStrings.DecodeString(-1506083483));
            for(int i = 0; i < players.Count; i++)
            {
                // Create player node
                XmlNode xmlPlayer = xmlDoc.CreateElement(ResourceStrings.DecodeString(-1506083497));

                // Add the name to the player node
                string playerName = GetPlayerGeneratedName(players[i]);
                XmlNode xmlPlayerName = xmlDoc.CreateElement(ResourceStrings.DecodeString(-1506083494));
                xmlPlayerName.InnerText = playerName;
                xmlPlayer.AppendChild(xmlPlayerName);

                // Get the saves
                PlayerSaveData playerSaveData = players[i].GetSaveData(true);

                // Add the input behaviours node to the player
                XmlNode xmlInputBehaviours = xmlDoc.CreateElement(ResourceStrings.DecodeString(-1506083509));
                foreach(InputBehavior inputBehavior in playerSaveData.inputBehaviors)
                {
                    XmlNode xmlInputBehaviour = xmlDoc.CreateElement(ResourceStrings.DecodeString(-1506083547));
                    // Ids written here must equal the ones LoadControlsData rebuilds from the live
                    // objects, or the entry is never found on load.
                    string id = GetInputBehaviourGeneratedId(players[i], inputBehavior);
                    string saveData = inputBehavior.ToXmlString();
                    AddNodeEntry(xmlDoc, xmlInputBehaviour, id, saveData);
                    xmlInputBehaviours.AppendChild(xmlInputBehaviour);
                }
                xmlPlayer.AppendChild(xmlInputBehaviours);

                // Add the game maps node
                XmlNode xmlGameMaps = xmlDoc.CreateElement(ResourceStrings.DecodeString(-1506083568));
                foreach(ControllerMapSaveData controllerMapSaveData in playerSaveData.AllControllerMapSaveData)
                {
                    XmlNode xmlGameMap = xmlDoc.CreateElement(ResourceStrings.DecodeString(-1506083573));
                    // Built from the saved map data; the overload taking a Controller builds the
                    // same string from live controllers at load time, so both must append the same
                    // pieces in the same order.
                    string id = GetControlMapGeneratedId(players[i], controllerMapSaveData);
                    string saveData = controllerMapSaveData.map.ToXmlString();
                    AddNodeEntry(xmlDoc, xmlGameMap, id, saveData);
                    xmlGameMaps.AppendChild(xmlGameMap);
                }
                xmlPlayer.AppendChild(xmlGameMaps);

                xmlControlsPlayers.AppendChild(xmlPlayer);
            }
            xmlControlsRoot.AppendChild(xmlControlsPlayers);

            // Add Saved Controls for the controllers
            XmlNode xmlControlsControllers = xmlDoc.CreateElement(ResourceStrings.DecodeString(-1506083353));
            // Calibration is stored per joystick from ReInput.controllers, not per player, so each
            // joystick appears once whichever player owns it.
            foreach(Joystick joystick in ReInput.controllers.Joysticks)
            {
                XmlNode xmlJoystick = xmlDoc.CreateElement(ResourceStrings.DecodeString(-1506083369));
                JoystickCalibrationMapSaveData calibrationSaveData = joystick.GetCalibrationMapSaveData();
                string id = GetControllerCalibrationMapGeneratedId(calibrationSaveData);
                string saveData = calibrationSaveData.map.ToXmlString();
                AddNodeEntry(xmlDoc, xmlJoystick, id, saveData);
                xmlControlsControllers.AppendChild(xmlJoystick);
            }
            xmlControlsRoot.AppendChild(xmlControlsControllers);

            xmlDoc.AppendChild(xmlControlsRoot);

            return xmlDoc;
        }
        catch(System.Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Every entry gets the same two children, an id element and a save data element;
    /// GetNodeEntrySaveData finds entries by the id child's text and returns the save data child's
    /// text.
    /// </summary>
    static void AddNodeEntry(XmlDocument doc, XmlNode node, string id, string saveData)
    {
        XmlNode xmlNodeEntryId = doc.CreateElement(ResourceStrings.DecodeString(-1506083368));
        xmlNodeEntryId.InnerText = id;
        node.AppendChild(xmlNodeEntryId);

        XmlNode xmlNodeEntrySaveData = doc.CreateElement(ResourceStrings.DecodeString(-1506100038));
        xmlNodeEntrySaveData.InnerText = saveData;
        node.AppendChild(xmlNodeEntrySaveData);
    }

    /// <summary>
    /// Any missing element, for example a player absent from the file giving a null xmlPlayer,
    /// throws inside the try block, is logged, and stops loading for that player and every later
    /// one, calibration included.
    /// </summary>
    void LoadControlsData(XmlDocument doc)
    {
        try
        {
            // Get the players
            System.Collections.Generic.IList<Player> players = ReInput.players.AllPlayers;

            // Get the root node
            XmlNode xmlRoot = doc.SelectSingleNode(ResourceStrings.DecodeString(-1506083472));
            XmlNode xmlPlayers = xmlRoot.SelectSingleNode(ResourceStrings.DecodeString(-1506083483));
            for(int i = 0; i < players.Count; i++)
            {
                Player player = players[i];

                // Load the data and find the player if it exists
                string playerName = GetPlayerGeneratedName(player);
                // The player node is found by its generated name; if none matches, the next
                // SelectSingleNode call throws and loading ends in the catch block.
                XmlNode xmlPlayer = xmlPlayers.SelectSingleNode(ResourceStrings.DecodeString(-1506083378) + playerName + ResourceStrings.DecodeString(-1506083414));

                // Load the input behaviours for the player and import them
                XmlNode xmlInputBehaviours = xmlPlayer.SelectSingleNode(ResourceStrings.DecodeString(-1506083509));
                System.Collections.Generic.IList<InputBehavior> inputBehaviors = ReInput.mapping.GetInputBehaviors(player.id);
                for(int j = 0; j < inputBehaviors.Count; j++)
                {
                    string id = GetInputBehaviourGeneratedId(player, inputBehaviors[j]);
                    string saveData = GetNodeEntrySaveData(xmlInputBehaviours, ResourceStrings.DecodeString(-1506083547), id);
                    // An entry that is not found yields string.Empty, which is still passed to
                    // ImportXmlString.
                    inputBehaviors[j].ImportXmlString(saveData);
                }

                // Load the default maps for the player and import them
                XmlNode xmlGameMaps = xmlPlayer.SelectSingleNode(ResourceStrings.DecodeString(-1506083568));

                // Controllers
                System.Collections.Generic.List<string> gamepadControlMapsData = LoadPlayerGamepadControlMapsData(player, true, ControllerType.Keyboard, ReInput.controllers.Keyboard, xmlGameMaps);
                System.Collections.Generic.List<string> mouseControlMapsData = LoadPlayerGamepadControlMapsData(player, true, ControllerType.Mouse, ReInput.controllers.Mouse, xmlGameMaps);
                System.Collections.Generic.List<System.Collections.Generic.List<string>> joystickControlMapsData = new System.Collections.Generic.List<System.Collections.Generic.List<string>>();
                bool containsJoystickMapsInMenu = false;
                foreach(Joystick joystick in player.controllers.Joysticks)
                {
                    // Joystick calibration is applied after all Xml settings are loaded, so we can skip calibration settings here.
                    var data = LoadPlayerGamepadControlMapsData(player, true, ControllerType.Joystick, joystick, xmlGameMaps);
                    joystickControlMapsData.Add(data);
                    if(data.Count > 0)
                        containsJoystickMapsInMenu = true;
                }

                // Clear all the default controller maps because not all controllers will have controls saved.
                if(gamepadControlMapsData.Count > 0)
                    player.controllers.maps.ClearMaps(ControllerType.Keyboard, true);
                // Maps are cleared only when at least one saved map was found, so a controller
                // type with nothing saved keeps its default maps; AddMapsFromXml is then called
                // with an empty list.
                player.controllers.maps.AddMapsFromXml(ControllerType.Keyboard, 0, gamepadControlMapsData);

                // Joystick
                if(containsJoystickMapsInMenu)
                    player.controllers.maps.ClearMaps(ControllerType.Joystick, true);
                // joystickControlMapsData[count] is paired with the joystick at the same position,
                // which relies on both loops enumerating player.controllers.Joysticks in the same
                // order.
                int count = 0;
                foreach(Joystick joystick in player.controllers.Joysticks)
                {
                    player.controllers.maps.AddMapsFromXml(ControllerType.Joystick, joystick.id, joystickControlMapsData[count]);
                    ++count;
                }

                // Mouse
                if(mouseControlMapsData.Count > 0)
                    player.controllers.maps.ClearMaps(ControllerType.Mouse, true);
                player.controllers.maps.AddMapsFromXml(ControllerType.Mouse, 0, mouseControlMapsData);
            }

            // Load the Controllers
            XmlNode xmlControllers = xmlRoot.SelectSingleNode(ResourceStrings.DecodeString(-1506083353));

            // Calibration is imported after all player maps, for every joystick in ReInput, using
            // ids built from the live joystick that must match
            // GetControllerCalibrationMapGeneratedId(JoystickCalibrationMapSaveData).
            foreach(Joystick joystick in ReInput.controllers.Joysticks)
            {
                // Import the Calibration Map
                string id = GetControllerCalibrationMapGeneratedId(joystick);
                string saveData = GetNodeEntrySaveData(xmlControllers, ResourceStrings.DecodeString(-1506083369), id);
                joystick.ImportCalibrationMapFromXmlString(saveData);
            }
        }
        catch(System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Returns string.Empty when no subNode entry carries the given id; a found entry is expected
    /// to have its save data child, since AddNodeEntry writes both children together.
    /// </summary>
    static string GetNodeEntrySaveData(XmlNode node, string subNode, string id)
    {
        string fullXmlPath = ResourceStrings.DecodeString(-1506083439) + subNode + ResourceStrings.DecodeString(-1506083442) + id + ResourceStrings.DecodeString(-1506083414);
        XmlNode xmlNodeInputBehaviour = node.SelectSingleNode(fullXmlPath);
        if(xmlNodeInputBehaviour == null)
            return string.Empty;
        XmlNode xmlNodeSaveData = xmlNodeInputBehaviour.SelectSingleNode(ResourceStrings.DecodeString(-1506100038));
        return xmlNodeSaveData.InnerText;
    }

    string GetInputBehaviourGeneratedId(Player player, InputBehavior inputBehaviour)
    {
        string id = GetPlayerGeneratedName(player);
        id += ResourceStrings.DecodeString(-1506084239);
        id += ResourceStrings.DecodeString(-1506084269) + inputBehaviour.id;
        return id;
    }

    /// <summary>
    /// Joins player name, map type, category id, layout id and hardware identifier, plus the
    /// joystick hardware type GUID only for joystick maps; maps differing in any of these get
    /// separate entries.
    /// </summary>
    string GetControlMapGeneratedId(Player player, ControllerMapSaveData controllerMapSaveData)
    {
        string id = GetPlayerGeneratedName(player);
        id += ResourceStrings.DecodeString(-1506084264);
        id += ResourceStrings.DecodeString(-1506084294) + controllerMapSaveData.mapTypeString;
        id += ResourceStrings.DecodeString(-1506084336) + controllerMapSaveData.map.categoryId;
        id += ResourceStrings.DecodeString(-1506084339) + controllerMapSaveData.map.layoutId;
        id += ResourceStrings.DecodeString(-1506084100) + controllerMapSaveData.controllerHardwareIdentifier;
        if(controllerMapSaveData.mapType == typeof(JoystickMap))
            id += ResourceStrings.DecodeString(-1506084143) + ((JoystickMapSaveData)controllerMapSaveData).joystickHardwareTypeGuid.ToString();

        return id;
    }

    /// <summary>
    /// Carries no player name, so calibration entries are shared by all players; the overload
    /// taking a Joystick must produce the identical string.
    /// </summary>
    string GetControllerCalibrationMapGeneratedId(JoystickCalibrationMapSaveData calibrationMapSaveData)
    {
        string id = string.Empty;
        id += ResourceStrings.DecodeString(-1506084148);
        id += ResourceStrings.DecodeString(-1506084179) + calibrationMapSaveData.controllerType.ToString();
        id += ResourceStrings.DecodeString(-1506084100) + calibrationMapSaveData.hardwareIdentifier;
        id += ResourceStrings.DecodeString(-1506084143) + calibrationMapSaveData.joystickHardwareTypeGuid.ToString();
        return id;
    }

    /// <summary>
    /// Tries every user-assignable category against every layout of the given controller type and
    /// collects the save data of each entry found. For example, 2 assignable categories and 3
    /// layouts give 6 lookups and a list of up to 6 XML strings. Passing userAssignable false would
    /// include every category.
    /// </summary>
    System.Collections.Generic.List<string> LoadPlayerGamepadControlMapsData(Player player, bool userAssignable, ControllerType type, Controller controller, XmlNode gamemapsNode)
    {
        System.Collections.Generic.List<string> xmlMaps = new System.Collections.Generic.List<string>();
        var categories = ReInput.mapping.MapCategories;
        for(int j = 0; j < categories.Count; j++)
        {
            var category = categories[j];

            if(userAssignable && category.userAssignable == false)
                continue; // skip non-user assignable categories

            // Layouts do not depend on the category, so this same list is fetched again for each
            // category.
            var layouts = ReInput.mapping.MapLayouts(type);
            for(int k = 0; k < layouts.Count; k++)
            {
                var layout = layouts[k];

                string id = GetControlMapGeneratedId(player, type, category.id, layout.id, controller);
                string saveData = GetNodeEntrySaveData(gamemapsNode, ResourceStrings.DecodeString(-1506083573), id);
                // Category and layout pairs with no saved entry add nothing.
                if(saveData == string.Empty)  continue; // no data
                xmlMaps.Add(saveData);
            }
        }
        return xmlMaps;
    }

    /// <summary>
    /// Must mirror the save-side overload piece for piece; the GUID is appended only when type is
    /// Joystick, and the cast throws if controller is not a Joystick.
    /// </summary>
    string GetControlMapGeneratedId(Player player, ControllerType type, int categoryId, int layoutId, Controller controller)
    {
        string id = GetPlayerGeneratedName(player);
        id += ResourceStrings.DecodeString(-1506084264);
        id += ResourceStrings.DecodeString(-1506084294) + controller.mapTypeString;
        id += ResourceStrings.DecodeString(-1506084336) + categoryId;
        id += ResourceStrings.DecodeString(-1506084339) + layoutId;
        id += ResourceStrings.DecodeString(-1506084100) + controller.hardwareIdentifier;
        if(type == ControllerType.Joystick)
        {
            Joystick joystick = (Joystick)controller;
            id += ResourceStrings.DecodeString(-1506084143) + joystick.hardwareTypeGuid.ToString();
        }
        return id;
    }

    string GetControllerCalibrationMapGeneratedId(Joystick joystick)
    {
        string id = string.Empty;
        id += ResourceStrings.DecodeString(-1506084148);
        id += ResourceStrings.DecodeString(-1506084179) + joystick.type.ToString();
        id += ResourceStrings.DecodeString(-1506084100) + joystick.hardwareIdentifier;
        id += ResourceStrings.DecodeString(-1506084143) + joystick.hardwareTypeGuid.ToString();
        return id;
    }

    string GetPlayerGeneratedName(Player player)
    {
        // Every generated id starts from player.name, so two players sharing a name would map to
        // the same entries.
        return ResourceStrings.DecodeString(-1506084218) + player.name;
    }
}
