/*
 * Appends each message as a line to one temporary file, created on the first write, whose path
 * goes to Unity's log; a shared lock serialises writers.
 */
using System.IO;
using UnityEngine;

namespace PlayerIOClient.Internal
{
    internal static class WebKitLogger
    {
        private static StreamWriter log;
        private static object locker = new object();

        public static void Write(string msg)
        {
            lock (locker)
            {
                if (log == null)
                {
                    var file = System.IO.Path.GetTempFileName();
                    Debug.Log(file);

                    log = new StreamWriter(file);
                    log.AutoFlush = true;
                }

                log.WriteLine(msg);
            }
        }
    }
}
