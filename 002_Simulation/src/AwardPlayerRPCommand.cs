/*
 * Awards the training RP named by the command argument, raising it by the premium percentage while
 * the premium bonus counts down. The amount is then reported to level advancement and to
 * telemetry.
 */
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class AwardPlayerRPCommand : CommandBase, ICommand
{
    private IBaseRPSource _input;

    [Inject]
    internal IPlayerLevelAdvancementController LevelAdvancement { private get; set; }

    [Inject]
    internal PremiumPurchaseController RpBonus { private get; set; }

    [Inject]
    internal IRobotTier RobotTier { private get; set; }

    public ICommand SetArgument<T>(T input)
    {
        _input = input as IBaseRPSource;

        return this;
    }

    public void Execute()
    {
        uint trainingPointsToAward = _input.AmountTrainingRP();

        if (RpBonus.IsCountingDown())
        {
            // The premium speed is read as a percentage: 50 gives a multiplier of 1.5, so 100 RP
            // becomes 150 after rounding.
            float bonusMultiplier = 1.0f + (RpBonus.GetPremiumSpeed() * 0.01f);
            trainingPointsToAward = (uint) Mathf.Round(trainingPointsToAward * bonusMultiplier);
        }

        LevelAdvancement.ServerAwardedRP(trainingPointsToAward);
        Telemetry.TrackScore(trainingPointsToAward);
        Telemetry.TrackItemBought(trainingPointsToAward, RobotTier.currentTier, RpBonus.IsCountingDown());
    }
}
