using UnityEngine;

/// <summary>
/// Takes the kicks of the penalty shoot-out that guiPenalty shows: team 0 (the player) and team 1
/// kick in turn, team 0 first in each pair. The player aims with the stick or where he touches
/// (the middle of the screen is the middle of the goal) and holds fire to build the power, which
/// is taken on release; on team 1's kicks his keeper dives to the side he aims at. Once the
/// shoot-out is decided, penalty_winner is 1 when the player's side won, 2 otherwise, and the menu
/// music plays again. The board shows the match's score; the menu's own shoot-out starts at 0 0.
/// </summary>
public class penaltyController : MonoBehaviour
{
	private int kicker;
	private float nextKick;

	void Start()
	{
		GlobalData.resetPenaltyStats();
		GlobalData.penalty_winner = 0;
		GlobalData.penaltyForce = Vector3.zero;
		if (GlobalData.state == GameState.Penalties) {
			GlobalData.goals_1 = 0;
			GlobalData.goals_2 = 0;
		}
		kicker = 0;
		nextKick = Time.time + 1;
	}

	void Update()
	{
		// Each result stays on the board for a moment before the next kick.
		if (GlobalData.pauseState || Time.time < nextKick) {
			return;
		}
		if (GlobalData.penalty_winner != 0) {
			enabled = false;
			MyUnitySingleton.playMusic();
			GlobalData.EndMatch();
			return;
		}
		int joy = GlobalData.controller_team1 == "pad2" ? 1 : 0;
		Vector3 aim = new Vector3(CustomInputManager.GetAxis("X", joy), CustomInputManager.GetAxis("Y", joy), 0);
		bool fire = Input.touchCount > 0 || CustomInputManager.GetButton("O", joy);
		if (Input.touchCount > 0) {
			aim.x = Input.GetTouch(0).position.x / Screen.width * 2 - 1;
			aim.y = Input.GetTouch(0).position.y / Screen.height * 2 - 1;
		}
		Vector3 shot;
		if (kicker == 0) {
			// Power grows while fire is held, up to 30 as the match's shot bar.
			if (fire) {
				GlobalData.penaltyForce = new Vector3(aim.x, aim.y, Mathf.Clamp(GlobalData.penaltyForce.z + 1, 0, 30));
				return;
			}
			if (GlobalData.penaltyForce.z == 0) {
				return;
			}
			shot = GlobalData.penaltyForce;
			GlobalData.keeperControlled = false;
			GlobalData.keeperDecision = Random.Range(0, 3);
		} else {
			shot = new Vector3(Random.value * 2 - 1, Random.value * 2 - 1, Random.Range(10, 31));
			GlobalData.keeperControlled = true;
			GlobalData.keeperDecision = aim.x < -0.33f ? 0 : (aim.x > 0.33f ? 2 : 1);
		}
		// Wide of the posts or over the bar is out; the keeper saves a shot to the third he dives
		// to, and any weak one.
		GlobalData.penaltyOut = Mathf.Abs(shot.x) > 0.8f || shot.y > 0.8f;
		GlobalData.keeperCollision = !GlobalData.penaltyOut && (GlobalData.keeperDecision == (shot.x < -0.33f ? 0 : (shot.x > 0.33f ? 2 : 1)) || shot.z < 10);
		GlobalData.penaltyGoal = !GlobalData.penaltyOut && !GlobalData.keeperCollision;
		GlobalData.updatePenaltyStatus(kicker);
		int result = GlobalData.checkPenaltyResult();
		if (result >= 0) {
			GlobalData.penalty_winner = result == 0 ? 1 : 2;
		}
		GlobalData.penaltyForce = Vector3.zero;
		kicker = 1 - kicker;
		nextKick = Time.time + 1.5f;
	}
}
