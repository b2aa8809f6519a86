// Stand-in for Unity's Social API on this machine: a local sign-in that always succeeds, and
// local leaderboards that keep each board's best score and print them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        static Dictionary<string, long> boards = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.TryGetValue(board, out long best) || score > best)
                boards[board] = score;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("leaderboards");
            foreach (KeyValuePair<string, long> board in boards)
                Console.WriteLine("leaderboard " + board.Key + " best " + board.Value);
        }
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
