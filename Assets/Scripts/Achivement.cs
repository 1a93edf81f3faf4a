/*
 * Each frame, only while Globals.loggedin is 1, unlocks achievements through GoogleGPGS from
 * shared Globals values. No unlock is recorded, so every met condition sends its call again each
 * frame.
 */
using UnityEngine;

public class Achivement : MonoBehaviour {
	
	void Update () {
		if ( Globals.loggedin == 1) {
			if (Globals.angrycounter >= 1) {
				GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_1");
			}
			if (Globals.reachedbest == 1) {
				GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_2");
			}
			// Exact equality, so this fires only on frames where hits equals 11 and never if the
			// count jumps from 10 to 12.
			if (Globals.hits == 11) {
				GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_3");
			}
			if (Globals.hits == 21) {
				GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_4");
			}
			if (Globals.hits == 31) {
				GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_5");
			}
		}
	}
}
