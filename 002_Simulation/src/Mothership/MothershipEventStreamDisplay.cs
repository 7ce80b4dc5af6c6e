/*
 * Shows a fading stack of up to six messages fed by LogForwarder. Info and error events add
 * entries of two kinds, and each is skipped if a matching entry is already listed; warning and
 * debug events remove them. Every change rebuilds all six widgets from _displayMessages, with the
 * oldest entry in the first slot at full alpha. Entries beyond the sixth stay in the list but are
 * not shown until earlier ones are removed.
 */
using UnityEngine;
using Svelto.IoC;
using Svelto.DataStructures;
using Svelto.Context;


namespace Mothership
{
    public class MothershipEventStreamDisplay : MonoBehaviour
    {
        public float maxAlpha = 1.0f;
        public float minAlpha = 0.5f;

        public GameObject mothersipStreamWidget;
        public Vector3 startPos;
        public Vector3 offset;

        public string platoonColour = "[db190f]";
        public string friendColour = "[2d63c2]";
        public Color platoonBackgroundColour = Color.red;

        private UIPanel _parentPanel;
        private FasterList<EventStreamWidget> _EventStreamList = new FasterList<EventStreamWidget>();

        private FasterList<PrefixedEntry> _displayMessages = new FasterList<PrefixedEntry>();

        LogForwarder _eventStream;
        [Inject]
        internal LogForwarder EventStream 
        { 
            private get { return _eventStream; }
            set { _eventStream = value; }
        }
        GameObjectFactory _gameObjectFactory;
        [Inject]
        internal GameObjectFactory WidgetFactory 
        { 
            private get { return _gameObjectFactory; }
            set { _gameObjectFactory = value; }
        }
      
        void Start()
        {
            EventStreamWidget widget = mothersipStreamWidget.GetComponent<EventStreamWidget>();

            _parentPanel = GetComponentInChildren<UIPanel>();

            // Entries are kept in arrival order. A new id is added, and its sound played, only if
            // no HealthKill entry with that name is already listed.
            EventStream.AddInfoListener(new System.Action<string>(id =>
            {
                if (RemoveDuplicate(id, ChannelKind.HealthKill))
                    return;

                _displayMessages.Add(new PrefixedEntry(id, Time.time, ChannelKind.HealthKill));
                Fabric.EventManager.Instance.PostEvent("UI.InGame.ObjectiveCaptured", Fabric.EventAction.PlaySound);
                UpdateWidgetDisplay();
            }));

            EventStream.AddWarningListener(new System.Action<string>(id =>
            {
                RemoveMessageFromStream(id, ChannelKind.HealthKill);
                UpdateWidgetDisplay();
            }));

            // The duplicate check here and the removal in the debug listener compare against the
            // id with its prefix stripped, while the entry itself is built from the raw id.
            EventStream.AddErrorListener(new System.Action<string>(id =>
            {
                if (RemoveDuplicate(PrefixedEntry.StripPrefix(id), ChannelKind.ComponentPickUp))
                    return;

                _displayMessages.Add(new PrefixedEntry(id, Time.time, ChannelKind.ComponentPickUp));
                Fabric.EventManager.Instance.PostEvent("UI.InGame.ItemAcquired", Fabric.EventAction.PlaySound);
                UpdateWidgetDisplay();
            }));

            EventStream.AddDebugListener(new System.Action<string>(id =>
            {
                RemoveMessageFromStream(PrefixedEntry.StripPrefix(id), ChannelKind.ComponentPickUp);
                UpdateWidgetDisplay();
            }));

            CreateWidgets();
        }

        void CreateWidgets()
        {
            // Six widgets are built once, each stepped by offset. For example, startPos (0,0,0)
            // and offset (0,-30,0) put the third widget at (0,-60,0). All of them start invisible.
            for (int i = 0; i < 6; ++i)
            {
                GameObject obj = WidgetFactory.Build(mothersipStreamWidget);
                obj.transform.parent = _parentPanel.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = startPos + (i * offset);
                obj.SetActive(true);
                
                EventStreamWidget widget = obj.GetComponent < EventStreamWidget >();
                widget.SetAlpha(0.0f);
                _EventStreamList.Add(widget);
            }
        }

        /// <summary>
        /// Returns true on the first entry that matches both name and category; the same name
        /// listed under the other category does not count.
        /// </summary>
        bool RemoveDuplicate(string msg, ChannelKind messageType)
        {
            for (int i = 0; i < _displayMessages.Count; ++i)
            {
                PrefixedEntry message = _displayMessages[i];
                if (message.Name == msg && message.Category == messageType)
                {
                    return true;
                }
            }
            return false;
        }

        void RemoveMessageFromStream(string msg, ChannelKind messageType)
        {
            for (int i = 0; i < _displayMessages.Count; ++i)
            {
                PrefixedEntry message = _displayMessages[i];
                // The i-- makes the loop recheck the slot that the next entry shifts into, so
                // every matching entry is removed, not only the first.
                if (message.Name == msg && message.Category == messageType)
                    _displayMessages.RemoveAt(i--);   
            }
        }

        void UpdateWidgetDisplay()
        {
            int messageCount = _displayMessages.Count;
            int index = 0;
            float alpha = maxAlpha;
            // The fade is spread over messageCount + 1 steps, so the last shown message stays
            // above minAlpha and an empty list never divides by zero. With maxAlpha 1, minAlpha
            // 0.5 and three messages, alphaStep is 0.125 and the widgets get 1, 0.875 and 0.75.
            float alphaStep = (maxAlpha - minAlpha) / (messageCount + 1);

            foreach(EventStreamWidget widget in _EventStreamList)
            {
                if (index < messageCount)
                {
                    if(index < _displayMessages.Count)
                    {
                        PrefixedEntry messageEntry = _displayMessages[index];
                        string message = string.Empty;
                        // HealthKill entries get the friendColour markup put before their text and
                        // keep the widget's default background; every other category uses the
                        // platoon background colour.
                        if (messageEntry.Category == ChannelKind.HealthKill)
                        {
                            message = BuildFriendlyPlayerMessage(messageEntry.Name);
                            widget.ResetBackgroundColor();
                        }
                        else 
                        {
                            message = BuildPlatoonMessage(messageEntry.Name);
                            widget.SetBackgroundColor(platoonBackgroundColour);
                        }

                        widget.SetLabelText(message);
                    }
                    widget.SetAlpha(alpha);
                }
                else
                {
                    // Widgets past the last message are blanked and hidden, so text from an
                    // earlier, longer list does not linger.
                    widget.SetLabelText("");
                    widget.SetAlpha(0f);
                }

                ++index;
                alpha -= alphaStep;
            }
        }

        string BuildPlatoonMessage(string message)
        {
            return string.Format("{0}", message);
        }

        string BuildFriendlyPlayerMessage(string message)
        {
            // The colour string is NGUI colour markup, so the label draws the message in that
            // colour.
            return string.Format("{0}{1}", friendColour , message);
        }
    }
}
