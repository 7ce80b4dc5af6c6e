/*
 * Answers a slot-count fetch from memory: Execute copies GameDataCache.countMap into a new
 * UintLookup and passes it to the succeed callback set through SetAnswer, with no network call.
 */
using System.Collections.Generic;

internal sealed class FetchSlotCountsRequest : Svelto.ServiceLayer.IAnswerOnComplete<UintLookup>, IFetchCommand, Svelto.ServiceLayer.IServiceRequest {
    Svelto.ServiceLayer.IServiceAnswer<UintLookup> answer;

    public FetchSlotCountsRequest() {
    }

    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<UintLookup> a) {
        answer = a;
        return this;
    }

    public void Execute() {
        var b = new UintLookup();

        if (GameDataCache.countMap != null) {
            // The result gets its own dictionary; when the cache map is null, ItemIdMap is left
            // unassigned.
            b.ItemIdMap = new Dictionary<uint, uint>(GameDataCache.countMap);
        }

        // With no answer or no succeed callback set, the result is discarded.
        if (answer != null && answer.succeed != null) {
            answer.succeed(b);
        }
    }
}
