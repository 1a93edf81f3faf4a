/*
 * Draws a grid of immediate-mode test buttons, each firing one GoogleGPGS call with the ids from
 * the public fields or with fixed arguments. Buttons sit in three columns, with rows 70 pixels
 * apart, and are sized from the shorter screen side. Room messaging buttons first fetch the
 * current room and do nothing without one. The direct-send buttons also need the player's own
 * participant id to pick a peer. Update separately quits the application on Escape.
 */
using UnityEngine;
using System;

public class GoogleGPGSTest : MonoBehaviour {
    // please fill these Ids during testing
    public string leaderboardId = "your_leaderboard_id";
    public string achievementIdToBeUnlocked = "achievement_id_to_be_unlocked";
    public string achievementIdToBeIncremented = "achievement_id_to_be_incremented";

    /// <summary>
    /// Mathf.Min on two ints returns an int, so this is integer division: a screen 720 pixels on
    /// its short side gives (720 - 40) / 3 = 226. The 40 covers the 10-pixel margins left, right
    /// and between the three columns. The value is computed once at construction, not on resize.
    /// </summary>
    private float _buttonWidth = (Mathf.Min(Screen.height, Screen.width) - 40) / 3;
    /// <summary>
    /// Rows start every 70 pixels (10, 80, 150, ...), which leaves a 10-pixel gap under each
    /// 60-pixel button.
    /// </summary>
    private float _buttonHeight = 60;


    /// <summary>
    /// GUI.Button returns true only for the click event, so although OnGUI runs several times per
    /// frame, each press triggers its call once.
    /// </summary>
    void OnGUI() {
        if (GUI.Button(new Rect(10, 10, _buttonWidth, _buttonHeight), "Login")) {
            GoogleGPGS.Instance().Login();
        }

        // Column x positions are 10, 20 + w and 30 + 2w: a 10-pixel margin before the first button
        // plus one more after each earlier button.
        if (GUI.Button(new Rect(20 + _buttonWidth, 10, _buttonWidth, _buttonHeight), "Logout")) {
            GoogleGPGS.Instance().Logout();
        }

        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 10, _buttonWidth, _buttonHeight), "Load Leaderboard\nMetadata")) {
            GoogleGPGS.Instance().LoadLeaderboardMetadata(leaderboardId);
        }

        if (GUI.Button(new Rect(10, 80, _buttonWidth, _buttonHeight), "Load Leaderboard\nScores")) {
            // The arguments are fixed (all-time span, public collection, 20 and true), so every
            // press sends the same request.
            GoogleGPGS.Instance().LoadLeaderboardScores(
                leaderboardId,
                GoogleLeaderboardTimeSpan.ALL_TIME,
                20,
                GoogleLeaderboardCollection.PUBLIC,
                true
            );
        }

        if (GUI.Button(new Rect(20 + _buttonWidth, 80, _buttonWidth, _buttonHeight), "Load Current Player's\nScore Data")) {
            GoogleGPGS.Instance().LoadCurrentPlayerLeaderboardScore(
                leaderboardId,
                GoogleLeaderboardTimeSpan.ALL_TIME,
                GoogleLeaderboardCollection.PUBLIC
            );
        }

        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 80, _buttonWidth, _buttonHeight), "Load Achievements")) {
            GoogleGPGS.Instance().LoadAchievements();
        }

        if (GUI.Button(new Rect(10, 150, _buttonWidth, _buttonHeight), "Show All\nLeaderboards")) {
            GoogleGPGS.Instance().ShowAllLeaderboards();
        }

        if (GUI.Button(new Rect(20 + _buttonWidth, 150, _buttonWidth, _buttonHeight), "Show Achievements")) {
            GoogleGPGS.Instance().ShowAchievements();
        }

        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 150, _buttonWidth, _buttonHeight), "IsUserLoggedIn")) {
            // This only logs the result. No button in the grid checks login state, so any of them
            // can be pressed before Login.
            Debug.Log("IsUserLoggedIn: " + GoogleGPGS.Instance().IsUserLoggedIn());
        }

        if (GUI.Button(new Rect(10, 220, _buttonWidth, _buttonHeight), "Submit Score")) {
            GoogleGPGS.Instance().SubmitScore(leaderboardId, 100);
        }

        if (GUI.Button(new Rect(20 + _buttonWidth, 220, _buttonWidth, _buttonHeight), "Unlock\nAchievement")) {
            GoogleGPGS.Instance().UnlockAchievement(achievementIdToBeUnlocked);
        }

        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 220, _buttonWidth, _buttonHeight), "Increment\nAchievement")) {
            GoogleGPGS.Instance().IncrementAchievement(achievementIdToBeIncremented, 1);
        }

        if (GUI.Button(new Rect(10, 290, _buttonWidth, _buttonHeight), "Show Invitation Inbox")) {
            GoogleGPGS.Instance().ShowInvitationInbox();
        }

        if (GUI.Button(new Rect(20 + _buttonWidth, 290, _buttonWidth, _buttonHeight), "Start QuickGame")) {
            GoogleGPGS.Instance().StartQuickGame(1, 1, 0);
        }

        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 290, _buttonWidth, _buttonHeight), "Invite Players\nto Room")) {
            GoogleGPGS.Instance().InvitePlayersToRoom(1, 1);
        }

        if (GUI.Button(new Rect(10, 360, _buttonWidth, _buttonHeight), "Leave Room")) {
            // Room actions need a room id, and with no current room the click is ignored.
            GoogleRoom currentRoom = GoogleGPGS.Instance().GetCurrentRoom();
            if (currentRoom != null) {
                GoogleGPGS.Instance().LeaveRoom(currentRoom.roomId);
            }
        }

        if (GUI.Button(new Rect(20 + _buttonWidth, 360, _buttonWidth, _buttonHeight), "Broadcast\nReliable Message")) {
            GoogleRoom currentRoom = GoogleGPGS.Instance().GetCurrentRoom();
            if (currentRoom != null) {
                // The message and cloud buttons all send the same fixed eight-byte payload.
                GoogleGPGS.Instance().BroadcastReliableMessage(currentRoom.roomId, new byte[]{1, 2, 3, 4, 5, 6, 7, 8});
            }
        }

        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 360, _buttonWidth, _buttonHeight), "Send\nReliable Message")) {
            GoogleRoom currentRoom = GoogleGPGS.Instance().GetCurrentRoom();
            if (currentRoom != null) {
                string selfParticipantId = GoogleGPGS.Instance().GetSelfParticipantId();
                // The player's own id is needed to skip themselves. Without it, or with an empty
                // participant list, nothing is sent.
                if (selfParticipantId != null && currentRoom.participants != null && currentRoom.participants.Count > 0) {
                    // Sends to the first other participant only: with participants [self, A, B],
                    // only A receives it, because the break ends the loop after one send.
                    for (int i = 0; i < currentRoom.participants.Count; i++) {
                        GoogleParticipant participant = currentRoom.participants[i];
                        if (participant != null) {
                            string participantId = participant.participantId;
                            if (participantId != null && !participantId.Equals(selfParticipantId)) {
                                GoogleGPGS.Instance().SendReliableMessage(currentRoom.roomId, participantId, new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8 });
                                break;
                            }
                        }
                    }
                }
            }
        }

        if (GUI.Button(new Rect(10, 430, _buttonWidth, _buttonHeight), "Broadcast\nUnreliable Message")) {
            GoogleRoom currentRoom = GoogleGPGS.Instance().GetCurrentRoom();
            if (currentRoom != null) {
                GoogleGPGS.Instance().BroadcastUnreliableMessage(currentRoom.roomId, new byte[]{1, 2, 3, 4, 5, 6, 7, 8});
            }
        }

        // Picks the recipient exactly as the reliable send above and differs only in the call
        // made.
        if (GUI.Button(new Rect(20 + _buttonWidth, 430, _buttonWidth, _buttonHeight), "Send\nUnreliable Message")) {
            GoogleRoom currentRoom = GoogleGPGS.Instance().GetCurrentRoom();
            if (currentRoom != null) {
                string selfParticipantId = GoogleGPGS.Instance().GetSelfParticipantId();
                if (selfParticipantId != null && currentRoom.participants != null && currentRoom.participants.Count > 0) {
                    for (int i = 0; i < currentRoom.participants.Count; i++) {
                        GoogleParticipant participant = currentRoom.participants[i];
                        if (participant != null) {
                            string participantId = participant.participantId;
                            if (participantId != null && !participantId.Equals(selfParticipantId)) {
                                GoogleGPGS.Instance().SendUnreliableMessage(currentRoom.roomId, participantId, new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8 });
                                break;
                            }
                        }
                    }
                }
            }
        }

        if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 430, _buttonWidth, _buttonHeight), "Save Data\nto the Cloud")) {
            // Saves under the same first argument, 0, that the Load Data from the Cloud button
            // reads back.
            GoogleGPGS.Instance().SaveDataToCloud(0, new byte[]{1, 2, 3, 4, 5, 6, 7, 8}, true);
        }

        if (GUI.Button(new Rect(10, 500, _buttonWidth, _buttonHeight), "Load Data\nfrom the Cloud")) {
            GoogleGPGS.Instance().LoadDataFromCloud(0);
        }
    }

    void Update() {
        // On Android the back button arrives as Escape, so pressing back exits the application.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }
}
