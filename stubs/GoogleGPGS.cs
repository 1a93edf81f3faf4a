// Stand-in for the Play Games plugin: not the service and no real sign-in. Login signs one local player in
// at once; scores, achievements, rooms and cloud slots are kept in memory, and what each call did, or the
// screen it would open, goes to Debug.Log. While signed out the calls log that they need sign-in.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GoogleLeaderboardTimeSpan { ALL_TIME }

public enum GoogleLeaderboardCollection { PUBLIC }

public class GoogleParticipant
{
    public string participantId;
}

public class GoogleRoom
{
    public string roomId;
    public List<GoogleParticipant> participants = new List<GoogleParticipant>();
}

public class GoogleGPGS
{
    const string player = "local_player";
    static GoogleGPGS instance;
    bool loggedIn;
    int roomsOpened;
    GoogleRoom room;
    readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    readonly HashSet<string> unlocked = new HashSet<string>();
    readonly Dictionary<string, int> steps = new Dictionary<string, int>();
    readonly Dictionary<int, byte[]> slots = new Dictionary<int, byte[]>();

    public static GoogleGPGS Instance()
    {
        return instance ?? (instance = new GoogleGPGS());
    }

    public void Login()
    {
        loggedIn = true;
        Debug.Log("Signed in as " + player);
    }

    public void Logout()
    {
        loggedIn = false;
        room = null;
        Debug.Log("Signed out");
    }

    public bool IsUserLoggedIn()
    {
        return loggedIn;
    }

    bool SignedIn(string call)
    {
        if (!loggedIn)
            Debug.Log(call + ": sign-in needed");
        return loggedIn;
    }

    /// <summary>Keeps the player's best score per leaderboard.</summary>
    public void SubmitScore(string leaderboardId, long score)
    {
        if (!SignedIn("SubmitScore"))
            return;
        if (score > scores.GetValueOrDefault(leaderboardId, long.MinValue))
            scores[leaderboardId] = score;
        Debug.Log("Score " + score + " submitted to " + leaderboardId);
    }

    public void LoadLeaderboardMetadata(string leaderboardId)
    {
        if (SignedIn("LoadLeaderboardMetadata"))
            Debug.Log("Leaderboard " + leaderboardId + ": " + (scores.ContainsKey(leaderboardId) ? 1 : 0) + " player(s)");
    }

    public void LoadLeaderboardScores(string leaderboardId, GoogleLeaderboardTimeSpan timeSpan, int maxResults, GoogleLeaderboardCollection collection, bool playerCentered)
    {
        if (SignedIn("LoadLeaderboardScores"))
            Debug.Log("Leaderboard " + leaderboardId + " scores: " + Kept(leaderboardId));
    }

    public void LoadCurrentPlayerLeaderboardScore(string leaderboardId, GoogleLeaderboardTimeSpan timeSpan, GoogleLeaderboardCollection collection)
    {
        if (SignedIn("LoadCurrentPlayerLeaderboardScore"))
            Debug.Log("Leaderboard " + leaderboardId + " player's score: " + Kept(leaderboardId));
    }

    string Kept(string leaderboardId)
    {
        return scores.TryGetValue(leaderboardId, out var score) ? player + " " + score : "none";
    }

    public void ShowAllLeaderboards() { Show("ShowAllLeaderboards", "leaderboards"); }
    public void ShowAchievements() { Show("ShowAchievements", "achievements"); }
    public void ShowInvitationInbox() { Show("ShowInvitationInbox", "invitation inbox"); }

    void Show(string call, string screen)
    {
        if (SignedIn(call))
            Debug.Log("The " + screen + " screen would open here");
    }

    /// <summary>Keeps the id; only the first unlock is logged.</summary>
    public void UnlockAchievement(string achievementId)
    {
        if (SignedIn("UnlockAchievement") && unlocked.Add(achievementId))
            Debug.Log("Achievement unlocked: " + achievementId);
    }

    public void IncrementAchievement(string achievementId, int numSteps)
    {
        if (!SignedIn("IncrementAchievement"))
            return;
        steps[achievementId] = steps.GetValueOrDefault(achievementId) + numSteps;
        Debug.Log("Achievement " + achievementId + " at " + steps[achievementId] + " step(s)");
    }

    public void LoadAchievements()
    {
        if (SignedIn("LoadAchievements"))
            Debug.Log("Achievements unlocked: [" + string.Join(", ", unlocked) + "], steps: ["
                + string.Join(", ", steps.Select(s => s.Key + " " + s.Value)) + "]");
    }

    public void StartQuickGame(int minOpponents, int maxOpponents, int variant) { OpenRoom("StartQuickGame", minOpponents); }
    public void InvitePlayersToRoom(int minOpponents, int maxOpponents) { OpenRoom("InvitePlayersToRoom", minOpponents); }

    /// <summary>A room of the local player and the minimum number of opponents.</summary>
    void OpenRoom(string call, int opponents)
    {
        if (!SignedIn(call))
            return;
        room = new GoogleRoom { roomId = "room_" + ++roomsOpened };
        room.participants.Add(new GoogleParticipant { participantId = player });
        for (int i = 1; i <= opponents; i++)
            room.participants.Add(new GoogleParticipant { participantId = "opponent_" + i });
        Debug.Log("Room " + room.roomId + " opened with " + room.participants.Count + " participants");
    }

    public GoogleRoom GetCurrentRoom()
    {
        return room;
    }

    public string GetSelfParticipantId()
    {
        return room == null ? null : player;
    }

    public void LeaveRoom(string roomId)
    {
        room = null;
        Debug.Log("Left room " + roomId);
    }

    public void BroadcastReliableMessage(string roomId, byte[] data) { Broadcast("reliable", roomId, data); }
    public void BroadcastUnreliableMessage(string roomId, byte[] data) { Broadcast("unreliable", roomId, data); }
    public void SendReliableMessage(string roomId, string participantId, byte[] data) { Deliver("reliable", roomId, participantId, data); }
    public void SendUnreliableMessage(string roomId, string participantId, byte[] data) { Deliver("unreliable", roomId, participantId, data); }

    void Broadcast(string kind, string roomId, byte[] data)
    {
        foreach (var participant in room.participants.Where(p => p.participantId != player))
            Deliver(kind, roomId, participant.participantId, data);
    }

    void Deliver(string kind, string roomId, string participantId, byte[] data)
    {
        Debug.Log("Delivered " + kind + " message of " + data.Length + " bytes in " + roomId + " to " + participantId);
    }

    /// <summary>Keeps a copy of the bytes per slot.</summary>
    public void SaveDataToCloud(int slot, byte[] data, bool immediate)
    {
        if (!SignedIn("SaveDataToCloud"))
            return;
        slots[slot] = (byte[])data.Clone();
        Debug.Log("Saved " + data.Length + " bytes to slot " + slot);
    }

    public void LoadDataFromCloud(int slot)
    {
        if (SignedIn("LoadDataFromCloud"))
            Debug.Log("Slot " + slot + ": " + (slots.TryGetValue(slot, out var data) ? string.Join(",", data) : "empty"));
    }
}
