/*
 * NGUI view for a ranked-battle countdown. After injection it puts default text into the time
 * label and passes itself to Controller.jkv. Its public methods recolour every bar sprite, write a
 * number of seconds as formatted time, set the description, and show or hide the countdown panel.
 */
using Fabric;
using Svelto.IoC;
using Svelto.Context;
using UnityEngine;

public class RankedBattleTimerView : MonoBehaviour, InjectableBehaviour
{
    public UILabel description;

    public UILabel time;

    public UIPanel countdownPanel;

    public Color rankedColour;

    public Color nonRankedColour;

    public UISprite[] rankedBattleBar;
    private xm controller;
    [Inject]
    internal xm Controller
    {
        private get
        {
            return controller;
        }
        set
        {
            controller = value;
        }
    }
    public void OnDependenciesInjected()
    {
        // ResetTime runs before jkv, so the label already holds its default text when the
        // controller receives the view.
        ResetTime();
        Controller.jkv(this);
    }
    public void SetRankedColour()
    {
        for (int i = 0; i < this.rankedBattleBar.Length; i++)
        {
            this.rankedBattleBar[i].color = this.rankedColour;
        }
    }

    public void SetUnrankedColour()
    {
        for (int i = 0; i < this.rankedBattleBar.Length; i++)
        {
            this.rankedBattleBar[i].color = this.nonRankedColour;
        }
    }
    public void SetTime(int seconds)
    {
        time.text = TimeFormatter.FormatSeconds(seconds);
    }

    public void SetDescription(string text)
    {
        description.text = text;
    }

    public void Hide()
    {

        countdownPanel.gameObject.SetActive(false);
    }

    public void Show()
    {
        countdownPanel.gameObject.SetActive(true);
    }

    void ResetTime()
    {
        time.text = ResourceStrings.DecodeString(-1506112105);
    }
}
