/*
 * Holds one chat line: its text, whether it is a system message, the recipient profiles and the
 * sender name.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class ChatMessage
{
    public ChatMessage(bool system, string messageText, List<WeaponProfile> messageRecipients, string sender)
    {
        this.isSystem = system;
        this.text = messageText;
        this.recipients = messageRecipients;
        // The sender is written only here, through the private setter, so it cannot change after
        // construction.
        this.SetSender(sender);
    }

    public string GetSender()
    {
        return this.sender;
    }

    private void SetSender(string value)
    {
        this.sender = value;
    }

    public string text = string.Empty;

    public bool isSystem;

    public List<WeaponProfile> recipients;

    private string sender;
}
