/*
 * Presses scene 1's buttons by tap position and compares the lines written to Console, which Play
 * captures in log, with the expected sequence. The constructor loads the scene after Play's
 * constructor has reset the static state, so every test starts signed out. Most tests press (0,
 * 0), which signs in, and skip its line.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Play Games test panel (scene 1), one test a job, pressed through its buttons.</summary>
public class PanelTests : Play
{
    public PanelTests()
    {
        Engine.LoadLevel(1);
    }

    /// <summary>Rows 70 px apart from the top, three columns 236 px apart.</summary>
    static void Press(int column, int row)
    {
        // For example, Press(0, 0) taps (123, 1240) and Press(2, 5) taps (595, 890).
        Engine.Tap(123 + 236 * column, 1240 - 70 * row);
    }

    /// <summary>
    /// Trailing whitespace such as a carriage return is trimmed and blank lines dropped, so only
    /// written lines are compared.
    /// </summary>
    string[] Lines { get { return log.ToString().Split('\n').Select(l => l.TrimEnd()).Where(l => l != "").ToArray(); } }

    [Fact]
    public void SignInAndOutAreLogged()
    {
        // The status button is pressed before sign-in, after it and after sign-out.
        Press(2, 2);
        Press(0, 0);
        Press(2, 2);
        Press(1, 0);
        Press(2, 2);
        Assert.Equal(new[] { "IsUserLoggedIn: False", "IsUserLoggedIn: True", "IsUserLoggedIn: False" },
            Lines.Where(l => l.StartsWith("IsUserLoggedIn")));
    }

    [Fact]
    public void ASubmittedScoreLoadsBack()
    {
        Press(0, 0);
        Press(0, 3);
        Press(2, 0);
        Press(0, 1);
        Press(1, 1);
        Press(0, 2);
        Assert.Equal(new[] {
            "Score 100 submitted to your_leaderboard_id",
            "Leaderboard your_leaderboard_id: 1 player(s)",
            "Leaderboard your_leaderboard_id scores: local_player 100",
            "Leaderboard your_leaderboard_id player's score: local_player 100",
            "The leaderboards screen would open here" }, Lines.Skip(1));
    }

    [Fact]
    public void AchievementsUnlockIncrementAndLoad()
    {
        Press(0, 0);
        Press(1, 3);
        Press(2, 3);
        Press(2, 3);
        Press(2, 1);
        Press(1, 2);
        Assert.Equal(new[] {
            "Achievement unlocked: achievement_id_to_be_unlocked",
            "Achievement achievement_id_to_be_incremented at 1 step(s)",
            "Achievement achievement_id_to_be_incremented at 2 step(s)",
            "Achievements unlocked: [achievement_id_to_be_unlocked], steps: [achievement_id_to_be_incremented 2]",
            "The achievements screen would open here" }, Lines.Skip(1));
    }

    [Fact]
    public void RoomMessagesGoToTheOthersAndRoomButtonsWaitForARoom()
    {
        Press(0, 0);
        // Before any room is open, the three room buttons write nothing, leaving only the sign-in
        // line.
        Press(0, 5);
        Press(2, 5);
        Press(0, 6);
        Assert.Single(Lines);
        Press(1, 4);
        // The added participant receives only the (1, 5) message, which is logged once for each
        // recipient.
        GoogleGPGS.Instance().GetCurrentRoom().participants.Add(new GoogleParticipant { participantId = "opponent_2" });
        Press(2, 5);
        Press(1, 6);
        Press(1, 5);
        Press(0, 4);
        Press(0, 5);
        Press(2, 4);
        Assert.Equal(new[] {
            "Room room_1 opened with 2 participants",
            "Delivered reliable message of 8 bytes in room_1 to opponent_1",
            "Delivered unreliable message of 8 bytes in room_1 to opponent_1",
            "Delivered reliable message of 8 bytes in room_1 to opponent_1",
            "Delivered reliable message of 8 bytes in room_1 to opponent_2",
            "The invitation inbox screen would open here",
            "Left room room_1",
            "Room room_2 opened with 2 participants" }, Lines.Skip(1));
    }

    [Fact]
    public void ASaveToSlotZeroLoadsBack()
    {
        Press(0, 0);
        // Saves eight bytes to slot 0, then loads them back as the last line.
        Press(2, 6);
        Press(0, 7);
        Assert.Equal("Slot 0: 1,2,3,4,5,6,7,8", Lines.Last());
    }

    [Fact]
    public void TheBackKeyQuits()
    {
        // A frame without the Escape key must not ask to quit.
        Engine.Step();
        Assert.False(Engine.QuitAsked);
        Engine.Key(KeyCode.Escape);
        Assert.True(Engine.QuitAsked);
    }
}
