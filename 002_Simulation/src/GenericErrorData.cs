using System;

/// <summary>
/// What an error dialogue shows: a header, a body, the button labels, and the action each button
/// runs. The short form has one button and no cancel action.
/// </summary>
public sealed class GenericErrorData
{
    public string header;
    public string body;
    public string okButtonText;
    public string cancelButtonText;
    public Action onOkClicked;
    public Action onCancelClicked;

    public GenericErrorData()
    {
    }

    public GenericErrorData(string header, string body, string okButtonText, Action onOkClicked)
        : this(header, body, okButtonText, null, onOkClicked, null)
    {
    }

    public GenericErrorData(string header, string body, string okButtonText, string cancelButtonText, Action onOkClicked, Action onCancelClicked)
    {
        this.header = header;
        this.body = body;
        this.okButtonText = okButtonText;
        this.cancelButtonText = cancelButtonText;
        this.onOkClicked = onOkClicked;
        this.onCancelClicked = onCancelClicked;
    }
}
