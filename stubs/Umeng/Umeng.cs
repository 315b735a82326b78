// Stand-in for the Umeng analytics SDK, written for this project: it sends nothing anywhere. Each
// call is printed as a line and kept in Analytics.Sent for the host to read.
using System;
using System.Collections.Generic;

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<string> Sent = new List<string>();

        internal static void Record(string line)
        {
            Sent.Add(line);
            Console.WriteLine("[Umeng] " + line);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Record($"start {appKey} {channelId}");
        public static void Event(string eventId) => Record($"event {eventId}");
        public static void Event(string eventId, string label) => Record($"event {eventId} {label}");
    }

    public static class GA
    {
        public enum PaySource { AppStore }

        public static void StartLevel(string level) => Analytics.Record($"level start {level}");
        public static void FinishLevel(string level) => Analytics.Record($"level finish {level}");
        public static void FailLevel(string level) => Analytics.Record($"level fail {level}");

        public static void Pay(double cash, PaySource source, string item, int amount, double price) =>
            Analytics.Record($"pay {cash} {source} {item} {amount} {price}");
    }
}
