/*
 * Drives a chat panel: it reads the player's typed line, routes it to the injected ChatController
 * as a command or a message, and renders snapshots of recent messages into a fixed pool of labels.
 * Dependency injection triggers OnDependenciesInjected, which hooks the input's submit event,
 * measures the layout baseline and background padding, then renders an empty snapshot so the pool
 * starts blank. RenderChatLogCore formats messages with color and style markup from FormatMessage,
 * stacks the labels from the first label's height, fades old lines and resizes the background,
 * then refreshes the tab caption from the controller's channel state. ForceFocus raises a
 * queued-focus flag one frame later for subclasses to read and clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Svelto.IoC;
using UnityEngine;

public class ChatWidget : MonoBehaviour, InjectableBehaviour
{
	public ChatWidget()
	{
		// Tab captions per channel, looked up by UpdateTabText; Mothership and Simulation share
		// one caption, and a channel missing here shows as "UNKNOWN".
		this.channelPrefixes = new Dictionary<ChatChannel, string>
		{
			{
				ChatChannel.Mothership,
				"Mothership > "
			},
			{
				ChatChannel.Simulation,
				"Mothership > "
			},
			{
				ChatChannel.SimulationTeam,
				"Captain's Quarters > "
			},
			{
				ChatChannel.Platoon,
				"Vehicle > "
			},
			{
				ChatChannel.Friend,
				"Friends > "
			}
		};
		// Six-digit hex strings, the form TryParseHexColor accepts and FormatMessage embeds as
		// "[RRGGBB]" color markup.
		this.messageColors = new Dictionary<MessageKind, string>
		{
			{
				MessageKind.Default,
				"FFFFFF"
			},
			{
				MessageKind.Announcement,
				"3FECEE"
			},
			{
				MessageKind.Global,
				"FFFFFF"
			},
			{
				MessageKind.Team,
				"7FADE6"
			},
			{
				MessageKind.Whisper,
				"3FECEE"
			},
			{
				MessageKind.Party,
				"F8C953"
			},
			{
				MessageKind.Moderator,
				"ADEEA2"
			},
			{
				MessageKind.Ranked,
				"FFFFFF"
			},
			{
				MessageKind.Player,
				"AFA2EE"
			},
			{
				MessageKind.Clan,
				"F8C953"
			}
		};
		this.defaultTextColor = "3FECEE";
		// Channel name sent by SendDefaultChannel when a line is submitted while disconnected.
		this.defaultChannelName = "FORCE_SEND";
		// float.MaxValue turns off both the age cutoff and the fade-out in RenderChatLogCore, so
		// every message that fits a label stays visible.
		this._maxMessageAge = float.MaxValue;
	}

	/// <summary>
	/// Becomes true one frame after ForceFocus and stays true until ClearForceFocus.
	/// </summary>
	protected bool _forceFocusQueued
	{
		get
		{
			return this.forceFocusQueued;
		}
	}

	[Inject]
	internal ChatController Controller
	{
		get
		{
			return this.controller;
		}
		set
		{
			this.controller = value;
		}
	}

	[Inject]
	internal PlayerInfo PlayerInfo
	{
		private get
		{
			return this.playerInfo;
		}
		set
		{
			this.playerInfo = value;
		}
	}

	private void SetForceFocusQueued(bool a)
	{
		this.forceFocusQueued = a;
	}

	public virtual void OnDependenciesInjected()
	{
		// SetEnabled also deactivates the GameObject, so with chat disabled this component stops
		// getting Update calls.
		this.SetEnabled(this.PlayerInfo.IsChatEnabled());
		if (this.editText)
		{
			this.editText.onSubmit.Add(new EventDelegate(new EventDelegate.Callback(this.ProcessEditText)));
		}
		// The first label's height becomes the baseline for stacking. With only one label,
		// firstLineY keeps its default of 0.
		if (this.serverText.Length > 1)
		{
			this.firstLineY = this.serverText[0].transform.localPosition.y;
		}
		// Must run after firstLineY is set, because the padding is the gap between the baseline
		// and the background sprite.
		if (this.serverTextBackground != null)
		{
			this.backgroundPadding = this.firstLineY - this.serverTextBackground.transform.localPosition.y;
		}
		// An empty snapshot blanks every label, shrinks the background to its minimum and sets the
		// tab caption.
		ChatSnapshot batch = new ChatSnapshot();
		this.RenderChatLog(batch);
	}

	private void OnDestroy()
	{
		if (this.Controller != null)
		{
			this.Controller.Unregister();
		}
	}

	protected virtual bool IsEditVisible()
	{
		return true;
	}

	protected internal void ForceFocus()
	{
		// The action runs on the frame after the call, so the flag is raised only after this
		// frame's input handling.
		TaskRunner.Instance.Run(this.DelayOneFrame(new Action(this.QueueForceFocus)));
	}

	protected internal void ClearForceFocus()
	{
		this.SetForceFocusQueued(false);
	}

	private IEnumerator DelayOneFrame(Action a)
	{
		yield return null;
		a();
		yield break;
	}

	protected virtual void Update()
	{
		if (InputManager.GetInstance().GetButtonDown("Chat") && this.IsEditVisible())
		{
			// The argument is true only when neither Shift key is held.
			bool flag = !InputManager.GetInstance().GetKey(KeyCode.LeftShift) && !InputManager.GetInstance().GetKey(KeyCode.RightShift);
			this.Controller.ActivateChat(flag);
		}
	}

	protected virtual void ProcessEditText()
	{
		string value = UIInput.current.value;
		// An empty submit does nothing and leaves the field as it is.
		if (value.Length != 0)
		{
			if (ConnectionState2.IsConnected())
			{
				this.SendInput(value);
			}
			else
			{
				// While disconnected, the typed text is not sent; only the default channel command
				// goes out, and the field is still cleared.
				this.SendDefaultChannel();
			}
			this.editText.value = string.Empty;
		}
	}

	private void SendInput(string a)
	{
		// A leading '/' marks a command. TrimStart drops every leading slash and space, so "/
		// /mute x" reaches ProcessCommand as "mute x".
		if (a[0] == '/')
		{
			a = a.TrimStart("/ ".ToCharArray());
			this.Controller.ProcessCommand(a);
		}
		else
		{
			this.Controller.SendChatMessage(string.Empty, a);
		}
	}

	private void SendDefaultChannel()
	{
		this.Controller.SendChannelCommand(this.defaultChannelName);
	}

	internal void ResetInputState()
	{
	}

	internal void ResetLayout()
	{
	}

	internal void RenderChatLog(ChatSnapshot a)
	{
		this.RenderChatLogCore(a);
	}

	internal virtual int RenderChatLogCore(ChatSnapshot a)
	{
		// Declared up front because the index, the y cursor and the label count are all read after
		// the loop.
		int num;
		UILabel uilabel;
		float num2;
		float num3;
		int num4;
		float num5;
		float num6;
		int width;
		float num7 = Time.time;
		num3 = this.firstLineY;
		num4 = 0;
		// Fills at most as many labels as exist; extra messages are not shown.
		for (num = 0; num < Mathf.Min(a.messages.Count, this.serverText.Length); num++)
		{
			ChatSnapshot.ChatMessage messageData = a.messages[num];
			string text = this.FormatMessage(messageData);
			uilabel = this.serverText[num];
			num5 = num7 - messageData.timestamp;
			num2 = 1f;
			// The last label in the pool is drawn at alpha 0.3 (1 − 0.7), dimming the line that
			// sits at the edge of the pool.
			num6 = (num != this.serverText.Length - 1) ? 0f : 0.7f;
			num2 -= num6;
			// Unless chat is selected, the first message at or past the maximum age ends the loop,
			// and the loop after it blanks this label and all later ones.
			if (!this._chatSelected && num5 >= this._maxMessageAge)
			{
				break;
			}
			if (this._maxMessageAge != float.MaxValue)
			{
				// Alpha drops over the last 0.5 s before the cutoff, by up to 0.3. For example,
				// with a maximum age of 10 and an age of 9.75, the excess is 0.25, which gives
				// 0.25 / 0.5 × 0.3 = 0.15, so alpha goes from 1 to 0.85.
				float num10 = this._maxMessageAge - 0.5f;
				if (!this._chatSelected && num5 > num10)
				{
					float num11 = num5 - num10;
					float num12 = num11 / 0.5f;
					num12 *= 0.3f;
					num2 -= num12;
				}
			}
			Vector3 localPosition = uilabel.transform.localPosition;
			localPosition.y = num3;
			uilabel.transform.localPosition = localPosition;
			uilabel.text = text;
			uilabel.alpha = num2;
			// Advances the cursor by the label's rendered height, so multi-line messages push the
			// next label further along.
			num3 += uilabel.printedSize.y;
			num4++;
		}
		while (num < this.serverText.Length)
		{
			this.serverText[num].text = string.Empty;
			num++;
		}
		if (this.serverTextBackground != null)
		{
			// Total height of the stacked text. The first argument to SetDimensions keeps the
			// sprite's current drawn width; the second is that height plus padding on both sides,
			// but never less than border.y + border.w. For example, text 60 high with padding 5
			// gives 70, which is kept if the borders sum to 40.
			float num9 = num3 - this.firstLineY;
			int height = (int)(this.serverTextBackground.drawingDimensions.z - this.serverTextBackground.drawingDimensions.x);
			width = (int)(num9 + this.backgroundPadding * 2f);
			if ((float)width < this.serverTextBackground.border.y + this.serverTextBackground.border.w)
			{
				width = (int)(this.serverTextBackground.border.y + this.serverTextBackground.border.w);
			}
			this.serverTextBackground.SetDimensions(height, width);
		}
		this.UpdateTabText();
		// Number of labels that received a message, which can be less than the message count when
		// labels run out or the age cutoff stops the loop.
		return num4;
	}

	internal void UpdateTabText()
	{
		string text = string.Empty;
		if (this.Controller != null)
		{
			ChatChannel roommType = this.Controller.GetCurrentChannel();
			string chatToken = this.PlayerInfo.GetChannelToken();
			// A Mothership channel whose token is "PAIRED" shows only "OFFLINE" or the display
			// name, with no channel caption.
			if (roommType == ChatChannel.Mothership && chatToken == "PAIRED")
			{
				if (this.Controller.GetChannelCount() == 0 || !this.Controller.IsConnected())
				{
					text = "OFFLINE";
				}
				else
				{
					text = this.PlayerInfo.GetDisplayName(chatToken);
				}
			}
			else
			{
				if (this.channelPrefixes.ContainsKey(roommType))
				{
					text = this.channelPrefixes[roommType];
				}
				else
				{
					text = "UNKNOWN";
				}
				// No channels or a lost connection appends "offline" to the caption, for example
				// "Friends > offline".
				if (this.Controller.GetChannelCount() == 0 || !this.Controller.IsConnected())
				{
					text += "offline";
				}
				else if (roommType == ChatChannel.Mothership)
				{
					string text2 = this.PlayerInfo.GetDisplayName(chatToken);
					if (text2.Length > 0)
					{
						text = text + "[" + text2 + "]";
					}
				}
			}
			// "[u]" is added in front of whatever caption was built. For example, a connected
			// Platoon channel with two channels open shows "[u]Vehicle > ".
			if (this.ShouldShowTabPrefix())
			{
				text = "[u]" + text;
			}
			this.tabText.text = text;
		}
	}

	protected virtual bool ShouldShowTabPrefix()
	{
		return this.Controller.GetChannelCount() > 1;
	}

	/// <summary>
	/// Scales each channel to 0–255 and writes it as two uppercase hex digits. For example, (1,
	/// 0.2, 0) becomes "FF3300".
	/// </summary>
	private string ColorToHex(Color c)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(Mathf.RoundToInt(c.r * 255f).ToString("X2"));
		stringBuilder.Append(Mathf.RoundToInt(c.g * 255f).ToString("X2"));
		stringBuilder.Append(Mathf.RoundToInt(c.b * 255f).ToString("X2"));
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Accepts exactly six hex digits. On success it writes r, g and b and leaves alpha alone; on
	/// failure b is untouched and the result is false.
	/// </summary>
	private bool TryParseHexColor(string a, ref Color b)
	{
		bool result = false;
		if (a.Length == 6)
		{
			uint num = 0U;
			uint num2 = 0U;
			uint num3 = 0U;
			string s = a.Substring(0, 2);
			string s2 = a.Substring(2, 2);
			string s3 = a.Substring(4, 2);
			if (uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out num) && uint.TryParse(s2, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out num2) && uint.TryParse(s3, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out num3) && num <= 255U && num2 <= 255U && num3 <= 255U)
			{
				b.r = num / 255f;
				b.g = num2 / 255f;
				b.b = num3 / 255f;
				result = true;
			}
		}
		return result;
	}

	private string FormatMessage(ChatSnapshot.ChatMessage a)
	{
		string text = this.defaultTextColor;
		string text2 = string.Empty;
		// Staff flags take priority over rank. A numeric rankType below 6 uses the Player color,
		// 10 uses Moderator and any other number uses Ranked; a rankType that does not parse keeps
		// defaultTextColor.
		if (a.mod || a.dev || a.admin)
		{
			text = this.messageColors[MessageKind.Moderator];
		}
		else if (a.rank)
		{
			uint num = 0U;
			if (uint.TryParse(a.rankType, out num))
			{
				if (num < 6U)
				{
					text = this.messageColors[MessageKind.Player];
				}
				else if (num == 10U)
				{
					text = this.messageColors[MessageKind.Moderator];
				}
				else
				{
					text = this.messageColors[MessageKind.Ranked];
				}
			}
		}
		else
		{
			text = this.messageColors[MessageKind.Player];
		}
		bool flag = false;
		bool flag2 = false;
		// Messages without a sender get only the color tag and the text. With a sender, the result
		// is, for example, "[AFA2EE]Ann: [3FECEE]hi": name color, the sender, then the body in the
		// default color.
		if (a.sender.Length != 0)
		{
			if (a.muted)
			{
				Color grey = Color.gray;
				if (this.TryParseHexColor(text, ref grey))
				{
					// A muted sender's color moves 20% toward white and the whole line is struck
					// through.
					grey = Color.Lerp(grey, Color.white, 0.2f);
					text = this.ColorToHex(grey);
				}
				text2 += "[s]";
				flag = true;
			}
			if (a.team == MessageKind.Whisper)
			{
				Color grey2 = Color.gray;
				if (this.TryParseHexColor(text, ref grey2))
				{
					// Whispers move the name color 20% toward black and italicise the line; the
					// body color is darkened the same way below.
					grey2 = Color.Lerp(grey2, Color.black, 0.2f);
					text = this.ColorToHex(grey2);
				}
				text2 += "[i]";
				flag2 = true;
			}
			text2 = text2 + "[" + text + "]";
			if (a.mod)
			{
				text2 += " - MODERATOR";
			}
			else if (a.dev)
			{
				text2 += " - DEVELOPER";
			}
			else if (a.admin)
			{
				text2 += " - ADMINISTRATOR";
			}
			else if (a.rank)
			{
				text2 = text2 + "[" + a.rankType + "] ";
			}
			if (a.team == MessageKind.Whisper)
			{
				Color grey3 = Color.gray;
				if (this.TryParseHexColor(this.defaultTextColor, ref grey3))
				{
					grey3 = Color.Lerp(grey3, Color.black, 0.2f);
					string str = text2;
					text2 = str + a.sender + ": [" + this.ColorToHex(grey3) + "]";
				}
			}
			else
			{
				string str2 = text2;
				text2 = str2 + a.sender + ": [" + this.defaultTextColor + "]";
			}
		}
		else
		{
			text2 = text2 + "[" + text + "]";
		}
		text2 += a.text;
		// Closing tags are appended in reverse order of opening: the italic opened after the
		// strike-through, so it closes first.
		if (flag2)
		{
			text2 += "[/i]";
		}
		if (flag)
		{
			text2 += "[/s]";
		}
		return text2;
	}

	internal void SetEnabled(bool a)
	{
		this._chatEnabled = a;
		// The flag is kept separately from the GameObject's active state and is what IsEnabled
		// reports.
		base.gameObject.SetActive(a);
	}

	internal bool IsEnabled()
	{
		return this._chatEnabled;
	}

	private void QueueForceFocus()
	{
		this.SetForceFocusQueued(true);
	}

	/// <summary>
	/// Message labels in display order; index 0 sets the baseline height.
	/// </summary>
	public UILabel[] serverText;

	public UILabel tabText;

	public UIInput editText;

	public UISprite serverTextBackground;

	public UIPanel panel;

	internal string defaultChannelName;

	protected bool _hideQueued;

	protected bool _multilineMode;

	protected float _maxMessageAge;

	protected bool _chatSelected;

	protected bool _chatEnabled;

	private Dictionary<ChatChannel, string> channelPrefixes;

	private Dictionary<MessageKind, string> messageColors;

	private string defaultTextColor;

	private float firstLineY;

	private float backgroundPadding;

	protected bool mouseWasLocked;

	private ChatController controller;

	private PlayerInfo playerInfo;

	private bool forceFocusQueued;
}
