/*
 * Measures traffic rates over a time window. Sent and Received add byte counts to per-window
 * counters, and GetSnapshot turns those counters into average bytes per second. A snapshot is
 * recomputed only after the window has elapsed; calls inside the window get the cached snapshot,
 * so polling faster than the window does not reset the counts.
 */
using System;
namespace PlayerIOClient.Internal
{
    class BandwidthFuncTime : Bandwidth
    {
        TimeSpan measureWindow;
        DateTime windowStart;

        int sentBytesWindow;
        int receivedBytesWindow;

        int sentBytes;
        int receivedBytes;

        Snapshot lastSnapshot;

        public Snapshot GetSnapshot()
        {
            var now = DateTime.UtcNow;
            var span = now - windowStart;
            // A snapshot is also computed on the first call, when none is cached yet.
            if (span > measureWindow || lastSnapshot == null)
            {
                // Dividing by at least the window length keeps an early first call from being
                // inflated. With a 1 s window, 500 bytes sent 0.2 s after construction gives 500
                // B/s, and 3000 bytes over 1.5 s gives 2000 B/s.
                var seconds = Math.Max(span.TotalSeconds, measureWindow.TotalSeconds);
                var result = new Snapshot
                {
                    AverageSentBPS = sentBytesWindow / seconds,
                    AverageReceivedBPS = receivedBytesWindow / seconds
                };
                // Starting a new window here means each snapshot covers only the traffic since the
                // previous recomputation.
                windowStart = now;
                sentBytesWindow = 0;
                receivedBytesWindow = 0;
                return lastSnapshot = result;
            }
            return lastSnapshot;
        }
        [Serializable]
        public class Snapshot
        {
            public double AverageTotalBPS { get { return AverageSentBPS + AverageReceivedBPS; } }
            public double AverageSentBPS { get; internal set; }
            public double AverageReceivedBPS { get; internal set; }
        }

        public BandwidthFuncTime(TimeSpan measureWindow)
        {
            this.measureWindow = measureWindow;
            this.windowStart = DateTime.UtcNow;
        }
        public override void Sent(int bytes, int messages)
        {
            sentBytes += bytes;
            sentBytesWindow += bytes;
        }

        public override void Received(int bytes, int messages)
        {
            receivedBytes += bytes;
            receivedBytesWindow += bytes;
        }

        public override void Closed() { }
    }
}
