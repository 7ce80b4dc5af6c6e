/*
 * Turns the player's level, the level threshold table and total RP into a progress fraction
 * between 0 and 1 toward the next level. Each input arrives through a callback registered in
 * OnDependenciesInjected. uint.MaxValue or a null list marks an input that has not arrived, and
 * nothing is computed until all three are present. ServerAwardedRP later adds RP, advances levels
 * past met thresholds and reports the new fraction.
 */
using System;
using UnityEngine;
using Svelto.IoC;
using Svelto.ServiceLayer;

using System.Collections.Generic;

using Mothership;

sealed class PlayerLevelProgressController : InjectableBehaviour,
    IPlayerLevelAdvancementController
{
    private Action<float> _progressLoaded = delegate { };

    private Action<float> _progressChanged = delegate { };

    private uint _currentLevel = uint.MaxValue;

    private List<LevelUpData> _levels;

    private uint _totalRp = uint.MaxValue;

    /// <summary>
    /// float.MaxValue means no progress has been computed yet; OnPlayerLevelProgressLoaded uses
    /// this to decide whether to call back now or queue the callback.
    /// </summary>
    private float _progress = float.MaxValue;

    private IPlayerLevelData _levelDataSource;

    private IPlayerLevel _playerLevelSource;

    private ITotalRPEarned _totalRpSource;

    [Inject]
    public IPlayerLevelData LevelData
    {
        private get { return _levelDataSource; }
        set { _levelDataSource = value; }
    }
    [Inject]
    public IPlayerLevel PlayerLevel
    {
        private get { return _playerLevelSource; }
        set { _playerLevelSource = value; }
    }
    [Inject]
    public ITotalRPEarned TotalRpEarned
    {
        private get { return _totalRpSource; }
        set { _totalRpSource = value; }
    }
    public void OnDependenciesInjected()
    {
        PlayerLevel.OnPlayerLevelChanged(delegate (uint level)
        {
            _currentLevel = level;

            TryUpdateProgress();
        });

        LevelData.OnLevelDataLoaded(OnLevelDataLoaded);

        TotalRpEarned.OnTotalRPEarnedLoaded(OnTotalRpLoaded);

        // A changed total goes through the loaded handler, so it replaces the stored total and
        // recomputes.
        TotalRpEarned.OnTotalRPEarnedChanged(OnTotalRpLoaded);
    }

    public void OnPlayerLevelProgressLoaded(Action<float> callback)
    {
        if (_progress != float.MaxValue)
        {
            callback(_progress);
        }
        else
        {
            _progressLoaded += callback;
        }
    }

    public void OnPlayerLevelProgressChanged(Action<float> callback)
    {
        _progressChanged += callback;
    }

    public void RemovePlayerLevelProgressLoaded(Action<float> callback)
    {
        _progressLoaded -= callback;
    }

    public void RemovePlayerLevelProgressChanged(Action<float> callback)
    {
        _progressChanged -= callback;
    }

    public void ServerAwardedRP(uint awardedRp)
    {
        _totalRp += awardedRp;

        TotalRpEarned.ChangeTotalRPEarned((int)awardedRp);

        // Levels advance before the fraction is computed, so the result is measured against the
        // new level's band.
        ApplyLevelUps();

        _progressChanged(CalculateProgress());
    }

    private void OnLevelDataLoaded(List<LevelUpData> levels)
    {
        _levels = levels;

        TryUpdateProgress();
    }

    private void OnTotalRpLoaded(uint totalRp)
    {
        _totalRp = totalRp;

        TryUpdateProgress();
    }

    private void TryUpdateProgress()
    {
        if (_currentLevel != uint.MaxValue && _levels != null &&

            _totalRp != uint.MaxValue)
        {
            UpdateProgress();
        }
    }

    private void UpdateProgress()
    {
        CalculateProgress();

        // Both events fire on every recompute, so loaded subscribers hear again later unless they
        // remove themselves.
        _progressLoaded(_progress);

        _progressChanged(_progress);
    }

    private void ApplyLevelUps()
    {
        // The first condition stops at the last table entry. Example: with thresholds 100 and 250
        // for levels 0 and 1, three entries, level 0 and 300 RP, the level advances to 1, then to
        // 2, then stops because 3 is not below 3.
        while (_currentLevel + 1 < _levels.Count && _totalRp >=

            _levels[(int)_currentLevel].pointsRequiredToGetNextLevel)
        {
            _currentLevel++;

            PlayerLevel.SetPlayerLevelAfterLoad(_currentLevel);

            Telemetry.TrackLevelReached((int)
                _currentLevel);
        }
    }

    private float CalculateProgress()
    {
        // Entry n holds the RP needed to leave level n, so the band runs from the previous entry's
        // threshold (0 at level 0) up to this one.
        uint toThis = _levels[(int)_currentLevel].pointsRequiredToGetNextLevel;

        uint fromThis = (_currentLevel > 0u) ?

            _levels[(int)_currentLevel - 1].pointsRequiredToGetNextLevel :

                0u;

        if (toThis > fromThis)
        {
            // Example: thresholds 100 and 250, level 1 and 175 RP give (175 - 100) / (250 - 100) =
            // 0.5; RP past the upper threshold clamps to 1.
            _progress = Mathf.Clamp01((float)(_totalRp - fromThis) /

                (float)(toThis - fromThis));
        }
        else
        {
            // An empty or inverted band counts as complete.
            _progress = 1f;
        }

        return _progress;
    }
}
