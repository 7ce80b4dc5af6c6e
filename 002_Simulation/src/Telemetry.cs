/// <summary>
/// Forwards game events to AnalyticsService. Each method maps one occurrence to one or more
/// tracking calls whose keys come from ResourceStrings, and many pair a specific event with a
/// TrackNamedEvent under one shared category key. The only state is two static timestamps that
/// limit two prompts to one report per 60 seconds of Time.time. ShowPriceRange buckets a price into
/// a band ten units wide, and SetProgressFromLevel derives a price from an amount with a piecewise
/// linear table. No call order is needed.
/// </summary>
internal static class Telemetry
{
    /// <summary>
    /// Starting at -60 lets the first call pass the 60-second check even at Time.time 0. The two
    /// timers are independent of each other.
    /// </summary>
    private static float lastRatingPromptTime = -60f;
    private static float lastRateRequestTime = -60f;
    public static void LogDebugMessage(string value)
    {
        // Passes value to AnalyticsService.SetUser unchanged; LogWarning and LogInfo likewise pass
        // it to CreateUser and SetBuildVersion.
        AnalyticsService.SetUser(value);
    }

    public static void LogWarning(string value)
    {
        AnalyticsService.CreateUser(value);
    }

    public static void ShowStartupScreen()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506113933));
        // This is the only method here that calls Flush after tracking.
        AnalyticsService.Flush();
    }

    public static void LogInfo(string value)
    {
        AnalyticsService.SetBuildVersion(value);
    }

    public static void ShowMainMenu()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506113952));
    }

    public static void ShowTutorialIntro()
    {
        // All five tutorial reports share one design category key. Intro and page share one sub
        // key, while level, next and end share another. Only page and next take their third value
        // from the caller.
        AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506113978), ResourceStrings.DecodeString(-1506113994), ResourceStrings.DecodeString(-1506113990));
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114022));
    }

    public static void ShowTutorialLevel()
    {
        AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506113978), ResourceStrings.DecodeString(-1506113802), ResourceStrings.DecodeString(-1506113990));
    }

    public static void ShowTutorialPage(string page)
    {
        AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506113978), ResourceStrings.DecodeString(-1506113994), page);
    }

    public static void ShowTutorialNext(string page)
    {
        AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506113978), ResourceStrings.DecodeString(-1506113802), page);
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506113797));
    }

    public static void ShowTutorialEnd()
    {
        AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506113978), ResourceStrings.DecodeString(-1506113802), ResourceStrings.DecodeString(-1506113840));
    }

    public static void ShowRateRequest()
    {
        // Reports only if at least 60 seconds have passed since the last accepted call. Rejected
        // calls don't move the timestamp, so calls at 10, 40 and 75 seconds report at 10 and 75
        // (75 - 10 = 65).
        if (UnityEngine.Time.time - lastRateRequestTime >= 60f)
        {
            lastRateRequestTime = UnityEngine.Time.time;
            AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506113843));
            AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506113860));
        }
    }

    public static void ShowOfferDialog()
    {
        // Dialog methods like this one track a specific event and then post the shared category
        // marker with a value of their own.
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506113897));
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506113915));
    }

    public static void ShowRatingPrompt()
    {
        // Same 60-second rule as ShowRateRequest, with its own timestamp.
        if (UnityEngine.Time.time - lastRatingPromptTime >= 60f)
        {
            lastRatingPromptTime = UnityEngine.Time.time;
            AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506113665));
            AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506113684));
        }
    }

    public static void TrackNamedEvent(string name)
    {
        // Tracks the caller's name under its own key, then posts the shared category marker with a
        // fixed value.
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506113723), name);
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506113739));
    }

    public static void ShowPurchaseDialog()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506113748));
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506113786));
    }

    public static void ShowLevelComplete()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506113540));
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506113584));
    }

    public static void ShowLevelFailed()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506113614));
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506113632));
    }

    public static void ShowUnlockDialog()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506113638));
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114433));
    }

    public static void ShowFirstRun()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506114480));
    }

    public static void ShowSettingsPrompt()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506114508));
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114527));
    }

    public static void TrackSettingsChanged()
    {
        // Posts only the shared category marker, with no specific event.
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114534));
    }

    public static void ShowTimeoutDialog()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506114317));
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114328));
    }

    public static void TrackScore(uint value)
    {
        // The uint is cast to int, so values above int.MaxValue arrive negative. The same cast is
        // used by every uint method that passes an int value.
        AnalyticsService.TrackCategoryEvent(ResourceStrings.DecodeString(-1506114359), ResourceStrings.DecodeString(-1506114394), (int)value);
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114387));
    }

    public static void TrackRound(uint value)
    {
        // Round, damage, shield, weapon, ability, wave, coin and retry reports each post one value
        // under a key of their own.
        AnalyticsService.TrackEventValue(ResourceStrings.DecodeString(-1506114407), (int)value);
    }

    public static void TrackLevelReached(int level)
    {
        // The level is reported three ways: as a raw int, as the shared category marker, and as
        // text formatted with a format string from ResourceStrings.
        AnalyticsService.TrackIntEvent(level);
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114190));
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114208), level.ToString(ResourceStrings.DecodeString(-1506114222)));
    }

    public static void TrackRangeAscending(uint from, uint to)
    {
        // Sends one event per value from 'from' up to to - 1, and nothing when from is not below
        // to.
        for (uint i = from; i < to; i++)
        {
            AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114215), i.ToString(ResourceStrings.DecodeString(-1506114222)));
        }
    }

    public static void TrackRangeDescending(uint from, uint to)
    {
        // Walks from 'from' upward to to - 1 in the same way as TrackRangeAscending; only the
        // event key differs.
        for (uint i = from; i < to; i++)
        {
            AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114241), i.ToString(ResourceStrings.DecodeString(-1506114222)));
        }
    }

    public static void ShowCreditsDialog()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506114282));
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114303));
    }

    public static void TrackCurrencySpent(uint amount, uint itemId, bool flag)
    {
        // The flag picks one of two labels. Spent, earned and used share one first key and also
        // post the shared marker, while the item methods below share another first key and post
        // nothing else. Sold reuses earned's second key, and traded reuses used's.
        string text = !flag ? ResourceStrings.DecodeString(-1506114070) : ResourceStrings.DecodeString(-1506114056);
        AnalyticsService.TrackFourPartEventValue(ResourceStrings.DecodeString(-1506114085), ResourceStrings.DecodeString(-1506114122), text, itemId.ToString(), (int)amount);
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114139));
    }

    public static void TrackCurrencyEarned(uint amount, uint itemId, bool flag)
    {
        string text = !flag ? ResourceStrings.DecodeString(-1506114070) : ResourceStrings.DecodeString(-1506114056);
        AnalyticsService.TrackFourPartEventValue(ResourceStrings.DecodeString(-1506114085), ResourceStrings.DecodeString(-1506114147), text, itemId.ToString(), (int)amount);
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114139));
    }

    public static void TrackItemUsed(uint amount, uint itemId, bool flag)
    {
        string text = !flag ? ResourceStrings.DecodeString(-1506114070) : ResourceStrings.DecodeString(-1506114056);
        AnalyticsService.TrackFourPartEventValue(ResourceStrings.DecodeString(-1506114085), ResourceStrings.DecodeString(-1506114174), text, itemId.ToString(), (int)amount);
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114139));
    }

    public static void TrackItemBought(uint amount, uint itemId, bool flag)
    {
        string text = !flag ? ResourceStrings.DecodeString(-1506114070) : ResourceStrings.DecodeString(-1506114056);
        AnalyticsService.TrackFourPartEventValue(ResourceStrings.DecodeString(-1506114168), ResourceStrings.DecodeString(-1506114949), text, itemId.ToString(), (int)amount);
    }

    public static void TrackItemRefunded(uint amount, uint itemId, bool flag)
    {
        string text = !flag ? ResourceStrings.DecodeString(-1506114070) : ResourceStrings.DecodeString(-1506114056);
        AnalyticsService.TrackFourPartEventValue(ResourceStrings.DecodeString(-1506114168), ResourceStrings.DecodeString(-1506114962), text, itemId.ToString(), (int)amount);
    }

    public static void TrackItemGifted(uint amount, uint itemId, bool flag)
    {
        string text = !flag ? ResourceStrings.DecodeString(-1506114070) : ResourceStrings.DecodeString(-1506114056);
        AnalyticsService.TrackFourPartEventValue(ResourceStrings.DecodeString(-1506114168), ResourceStrings.DecodeString(-1506114979), text, itemId.ToString(), (int)amount);
    }

    public static void TrackItemSold(uint amount, uint itemId, bool flag)
    {
        string text = !flag ? ResourceStrings.DecodeString(-1506114070) : ResourceStrings.DecodeString(-1506114056);
        AnalyticsService.TrackFourPartEventValue(ResourceStrings.DecodeString(-1506114168), ResourceStrings.DecodeString(-1506114147), text, itemId.ToString(), (int)amount);
    }

    public static void TrackItemTraded(uint amount, uint itemId, bool flag)
    {
        string text = !flag ? ResourceStrings.DecodeString(-1506114070) : ResourceStrings.DecodeString(-1506114056);
        AnalyticsService.TrackFourPartEventValue(ResourceStrings.DecodeString(-1506114168), ResourceStrings.DecodeString(-1506114174), text, itemId.ToString(), (int)amount);
    }

    public static void TrackItemLost(uint amount, uint itemId, bool flag)
    {
        string text = !flag ? ResourceStrings.DecodeString(-1506114070) : ResourceStrings.DecodeString(-1506114056);
        AnalyticsService.TrackFourPartEventValue(ResourceStrings.DecodeString(-1506114168), ResourceStrings.DecodeString(-1506114993), text, itemId.ToString(), (int)amount);
    }

    public static void TrackUpgradeLevel(uint value, uint level)
    {
        AnalyticsService.TrackSubEventValue(ResourceStrings.DecodeString(-1506115020), ResourceStrings.DecodeString(-1506115033), level.ToString(), (int)value);
    }

    public static void TrackDamageTaken(uint value)
    {
        AnalyticsService.TrackEventValue(ResourceStrings.DecodeString(-1506115030), (int)value);
    }

    public static void TrackHealthRestored(uint value)
    {
        AnalyticsService.TrackCategoryEvent(ResourceStrings.DecodeString(-1506115067), ResourceStrings.DecodeString(-1506114828), (int)value);
    }

    public static void TrackShieldHit(uint value)
    {
        AnalyticsService.TrackEventValue(ResourceStrings.DecodeString(-1506114846), (int)value);
    }

    public static void TrackWeaponFired(uint value)
    {
        AnalyticsService.TrackEventValue(ResourceStrings.DecodeString(-1506114862), (int)value);
    }

    public static void TrackAbilityUsed(uint value)
    {
        AnalyticsService.TrackEventValue(ResourceStrings.DecodeString(-1506114877), (int)value);
    }

    public static void TrackLivesChanged(int value, bool gained)
    {
        // gained picks one of two sub keys under the same category; value is passed as given.
        if (gained)
        {
            AnalyticsService.TrackCategoryEvent(ResourceStrings.DecodeString(-1506114893), ResourceStrings.DecodeString(-1506114899), value);
            return;
        }
        AnalyticsService.TrackCategoryEvent(ResourceStrings.DecodeString(-1506114893), ResourceStrings.DecodeString(-1506114917), value);
    }

    public static void ShowPauseState(bool paused)
    {
        // paused picks one of two marker values under the shared category.
        if (paused)
        {
            AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114936));
            return;
        }
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114718));
    }

    public static void TrackWaveStarted(int value)
    {
        AnalyticsService.TrackEventValue(ResourceStrings.DecodeString(-1506114725), value);
    }

    public static void TrackWaveEnded(int value)
    {
        AnalyticsService.TrackEventValue(ResourceStrings.DecodeString(-1506114768), value);
    }

    public static void TrackNamedPair(string first, string second)
    {
        AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506114797), first, second);
    }

    public static void LogErrorWithStack(string message, string details)
    {
        // The message and details are joined with a separator for the Unity console. The stack
        // trace is captured here with file information, so its top frame is this method.
        UnityEngine.Debug.LogError(message + ResourceStrings.DecodeString(-1506114569) + details);
        System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
        AnalyticsService.TrackError(message, details, stackTrace.ToString());
    }

    public static void TrackStageName(string name)
    {
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114561), name);
    }

    public static void TrackStageExit(string name)
    {
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114581), name);
    }

    public static void ShowQuitPrompt()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506114623));
        AnalyticsService.TrackNamedEvent(ResourceStrings.DecodeString(-1506114007), ResourceStrings.DecodeString(-1506114626));
    }

    public static void IncrementCounter(uint value)
    {
        // Spends one unit and then tracks a purchase of value, both under the same key;
        // IncrementCounterBy spends count instead of one.
        AnalyticsService.TrackResourceSpent(ResourceStrings.DecodeString(-1506114665), 1u);
        AnalyticsService.TrackPurchase(ResourceStrings.DecodeString(-1506114665), value);
    }

    public static void IncrementCounterBy(uint value, uint count)
    {
        AnalyticsService.TrackResourceSpent(ResourceStrings.DecodeString(-1506114682), count);
        AnalyticsService.TrackPurchase(ResourceStrings.DecodeString(-1506114682), value);
    }

    public static void TrackCoinsCollected(int value)
    {
        AnalyticsService.TrackEventValue(ResourceStrings.DecodeString(-1506114679), value);
    }

    public static void ShowPriceRange(float price)
    {
        // Floor and ceiling of price / 10 are equal only when price is an exact multiple of 10,
        // and then the upper bound is raised. For example, 23.5 gives band 20 to 30, 30 gives 30
        // to 40, and -5 gives -10 to 0. The premium flag chooses the sub key.
        int num = UnityEngine.Mathf.FloorToInt(price / 10f);
        int num2 = UnityEngine.Mathf.CeilToInt(price / 10f);
        if (num2 == num)
        {
            num2++;
        }

        string range;
        int num3 = num * 10;
        range = num3.ToString() + ResourceStrings.DecodeString(-1506115484) + (num2 * 10).ToString();
        if (ConfigFlags.IsPremium())
        {
            AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506115478), ResourceStrings.DecodeString(-1506115494), range);
        }
        else
        {
            AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506115478), ResourceStrings.DecodeString(-1506115519), range);
        }
    }

    public static void ShowPromoA()
    {
        // All four promo reports share a first key. A and B share a second key, C and D share
        // another, and each has its own third string.
        AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506115512), ResourceStrings.DecodeString(-1506115525), ResourceStrings.DecodeString(-1506115552));
    }

    public static void ShowPromoB()
    {
        AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506115512), ResourceStrings.DecodeString(-1506115525), ResourceStrings.DecodeString(-1506115553));
    }

    public static void ShowPromoC()
    {
        AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506115512), ResourceStrings.DecodeString(-1506114993), ResourceStrings.DecodeString(-1506115572));
    }

    public static void ShowPromoD()
    {
        AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506115512), ResourceStrings.DecodeString(-1506114993), ResourceStrings.DecodeString(-1506115336));
    }

    public static void TrackNamedCount(string name, uint count)
    {
        // The count's decimal text is the sub key and name is the third part, with a fixed value
        // of 1.
        AnalyticsService.TrackSubEventValue(ResourceStrings.DecodeString(-1506115349), count.ToString(), name, 1);
    }

    public static void IncrementIndexedCounter(uint index, uint value)
    {
        // The key is a prefix followed by the index's decimal text. Every call also reports the
        // ShowSavePrompt event.
        AnalyticsService.TrackResourceSpent(ResourceStrings.DecodeString(-1506115366) + index.ToString(), 1u);
        AnalyticsService.TrackPurchase(ResourceStrings.DecodeString(-1506115366) + index.ToString(), value);
        ShowSavePrompt();
    }

    public static void ShowSavePrompt()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506115384));
    }

    public static void SetCounterValue(string name, uint value)
    {
        // Its third string is the same key that TrackScore uses as its second key.
        AnalyticsService.TrackResourceGain(name, value, ResourceStrings.DecodeString(-1506114394));
    }

    public static void SetCounterValues(string name, uint value, uint secondValue)
    {
        // Under the caller's name, records a gain of value and a spend of the same value, then a
        // purchase of secondValue.
        AnalyticsService.TrackResourceGain(name, value, ResourceStrings.DecodeString(-1506115420));
        AnalyticsService.TrackResourceSpent(name, value);
        AnalyticsService.TrackPurchase(name, secondValue);
    }

    public static void IncrementNamedCounter(string name, uint value)
    {
        AnalyticsService.TrackResourceSpent(ResourceStrings.DecodeString(-1506115413) + name, 1u);
        AnalyticsService.TrackPurchase(ResourceStrings.DecodeString(-1506115413) + name, value);
    }

    public static void SetProgressValue(uint amount, float price)
    {
        // Amount and price are passed straight to TrackRevenue.
        AnalyticsService.TrackRevenue(amount, price);
    }

    public static void SetProgressFromLevel(uint amount)
    {
        AnalyticsService.TrackRevenue(amount, EstimatePrice(amount));
    }

    /// <summary>
    /// Piecewise linear, continuous through the anchors 4500 → 4.95, 10000 → 9.95, 25000 → 19.95,
    /// 65000 → 39.95 and 150000 → 79.95. Below 4500 the price scales from 0; from 150000 up it is
    /// 79.95 per 150000. For example, 45000 gives (45000 - 25000) / 40000 = 0.5, so 19.95 + 10 =
    /// 29.95.
    /// </summary>
    private static float EstimatePrice(uint amount)
    {
        if (amount >= 150000u)
        {
            return (float)amount / 150000f * 79.95f;
        }

        if (amount >= 65000u)
        {
            float num = ((float)amount - 65000f) / 85000f;
            float result = 39.95f + 39.999996f * num;
            return result;
        }

        if (amount >= 25000u)
        {
            float num2 = ((float)amount - 25000f) / 40000f;
            float result2 = 19.95f + 20f * num2;
            return result2;
        }

        if (amount >= 10000u)
        {
            float num3 = ((float)amount - 10000f) / 15000f;
            float result3 = 9.95f + 10.000001f * num3;
            return result3;
        }

        if (amount >= 4500u)
        {
            float num4 = ((float)amount - 4500f) / 5500f;
            float result4 = 4.95f + 5f * num4;
            return result4;
        }

        return (float)amount / 4500f * 4.95f;
    }

    public static void TrackNamedInt(string name, int value)
    {
        // Wraps a category event under a fixed key with the caller's name and value;
        // TrackNamedText does the same as a design event with text.
        AnalyticsService.TrackCategoryEvent(ResourceStrings.DecodeString(-1506115430), name, value);
    }

    public static void TrackNamedText(string name, string text)
    {
        AnalyticsService.TrackDesignEvent(ResourceStrings.DecodeString(-1506115447), name, text);
    }

    public static void ShowRestartPrompt()
    {
        AnalyticsService.TrackEvent(ResourceStrings.DecodeString(-1506115226));
    }

    public static void TrackRetryCount(int value)
    {
        AnalyticsService.TrackEventValue(ResourceStrings.DecodeString(-1506115246), value);
    }

    /// <summary>
    /// The body is empty, so calling this tracks nothing.
    /// </summary>
    public static void ReservedNoOp()
    {
    }
}
