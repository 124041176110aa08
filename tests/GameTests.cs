/*
 * Drives the game scene through Harness command strings (tap, click, key, swipe, wait, step,
 * collide, trigger, show) and checks the live Cmain and its character, JsonData, PlayerPrefs and
 * the text that "show" returns. Each test starts with Lobby. Run then taps the lobby's start
 * button before its own commands, and later Harness.Run calls continue the same session. Place
 * puts a map prefab just ahead of the character, so a following collide or trigger command has
 * something to hit. Every test except the enemy-removal one ends by asserting that Host recorded
 * no exceptions, each cut to at most 400 characters for the failure message.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game scene's jobs (G1-G15), reached as the player does: China boot, the lobby's start button, then swipes,
// contacts, pickups and the result board through the start's commands.
public class GameTests
{
	/// <summary>
	/// Both properties read Cmain._instance on every access. After a scene reload, as in the
	/// play-again test, they therefore reach the new Cmain and not the one that was destroyed.
	/// </summary>
	static Cmain Main => Cmain._instance;
	static Cchar Me => Cmain._instance.myChar;

	/// <summary>A fresh China player in the lobby (sign-in board closed); the tutorial already seen unless asked.</summary>
	static string Lobby(bool tutorialSeen = true)
	{
		// The returned string comes from Harness.Fresh. The time-out test hands it back to
		// Harness.Fresh to boot again from the saved state.
		string data = Harness.Fresh(Local.China);
		Harness.Play(Local.China, "wait 4", "click But_Close", "step");
		// With isTutorial at 1 the next run skips the tutorial. The first-run test leaves it unset
		// and expects the game itself to store 1 once the tutorial ends.
		if (tutorialSeen) PlayerPrefs.SetInt("isTutorial", 1);
		return data;
	}

	/// <summary>
	/// The commands are only valid while the lobby is showing, since each call first taps
	/// m_start/startBT and waits 3 seconds. Run() with no commands just starts a game. The result
	/// is Harness.Run's text, which the tests search for show lines.
	/// </summary>
	static string Run(params string[] commands) => Harness.Run(new[] { "tap m_start/startBT", "wait 3" }.Concat(commands).ToArray());

	/// <summary>A copy of a map prefab just ahead of the player (as CmapControl places them), wired to Cmain.</summary>
	static GameObject Place(Transform prefab, float x = 0f, int itemId = -1)
	{
		// The copy sits at y 0, 0.1 ahead of the character in z, and x chooses the lane. The swipe
		// test finds lanes 3 apart: lane 1 is x 3, so -3 is the left lane and -6 lies beyond it.
		Vector3 pos = new Vector3(x, 0f, Me.transform.position.z + 0.1f);
		GameObject go = ((Transform)Object.Instantiate(prefab, pos, Quaternion.identity)).gameObject;
		// Every MonoBehaviour in the copy, inactive children included, gets the running Cmain in a
		// public field named main. GetField returns null for types without that field, so those
		// components are skipped.
		foreach (Component c in go.GetComponentsInChildren<MonoBehaviour>(true))
			c.GetType().GetField("main")?.SetValue(c, Main);
		// Only copies that carry a Citem take itemId. The default -1 is left on obstacles, bananas
		// and fences, which have no Citem.
		if (go.GetComponent<Citem>() is Citem item) item.id = itemId;
		return go;
	}

	/// <summary>
	/// Inactive objects are searched too, so components on disabled objects count as well.
	/// </summary>
	static T[] All<T>() where T : Component => Host.Roots().SelectMany(r => r.GetComponentsInChildren<T>(true)).ToArray();

	/// <summary>
	/// The enemy tests treat any Citem whose name starts with dropItem as an item dropped by an
	/// enemy.
	/// </summary>
	static int DropItems() => All<Citem>().Count(i => i.name.StartsWith("dropItem"));

	[Fact]
	public void FirstRunShowsTheTutorialWithoutTimeDrainThenResetsOnce()
	{
		Lobby(tutorialSeen: false);
		Run();
		float time = Main.totalTime;
		string shown = "";
		// Polls with up to 12 one-second waits until the show output holds a line that is exactly
		// "tut".
		for (int i = 0; i < 12 && !shown.Contains("\ntut\n"); i++) shown = Harness.Run("wait 1", "show");
		Assert.True(Main.tutorialMode);
		Assert.Contains("\ntut\n", shown);
		// A distance between 50 and 200 with totalTime unchanged means the run moved forward
		// during the tutorial while no time was drained.
		Assert.InRange(Main.distance, 50, 200);
		Assert.Equal(time, Main.totalTime);

		// After 45 more seconds the tutorial has ended, isTutorial has been stored as 1, and
		// totalTime has dropped below its earlier value.
		Harness.Run("wait 45");
		Assert.False(Main.tutorialMode);
		Assert.Equal(1, PlayerPrefs.GetInt("isTutorial"));
		Assert.InRange(Main.distance, 0, 300);
		Assert.True(Main.totalTime < time);

		// Escape then But_main leaves the game for the title scene, as the pause test asserts. The
		// second Run must not enter tutorial mode again, because isTutorial is now 1.
		Harness.Run("key Escape", "click But_main", "wait 3");
		Run();
		Assert.False(Main.tutorialMode);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}

	[Fact]
	public void OwnedConsumablesAreSpentAndShownShieldAndStartRunApply()
	{
		Lobby();
		// 5000 bananas cover four purchases in a row. Buying i0 to i3 leaves each owned item at
		// level1 "1".
		JsonData.Instance.banana = "5000";
		for (int i = 0; i < 4; i++) Harness.Run("tap m_start/i" + i, "tap m_start/gbuyBT");
		Assert.All(JsonData.Instance.arrayHaveItem, it => Assert.Equal("1", it.level1));

		// Starting the run spends each owned item, so every level1 is "0" afterwards.
		string shown = Run("show");
		Assert.All(JsonData.Instance.arrayHaveItem, it => Assert.Equal("0", it.level1));
		// Setting 9 in memory and then reloading the private data from PlayerPrefsX gives "0"
		// again. That shows the spent counts were saved locally, not only held in JsonData.
		JsonData.Instance.arrayHaveItem.ForEach(it => it.level1 = "9");
		UserUpdate.Instance.setPrivateDataToSingleTonData(PlayerPrefsX.GetString(Define.LocalSaveData.PRIVATE_DATA));
		Assert.All(JsonData.Instance.arrayHaveItem, it => Assert.Equal("0", it.level1));
		// The HUD shows an icon for each of the four items, a fever count of 200, the gauge text
		// and the distance.
		for (int i = 0; i < 4; i++) Assert.Contains("screen/item_" + i + "\n", shown);
		Assert.Contains("screen/fcnt: 200\n", shown);
		Assert.Contains("screen/gaugeMC/txt: ", shown);
		Assert.Contains("screen/dis: ", shown);

		// start-run: super mode, which knocks obstacles away
		Assert.True(Main.superMode);
		// The start-run item gives super mode at speed 60. A hit then hides the obstacle and
		// leaves isGodMode set.
		Assert.Equal(60f, Me.mSpeed);
		GameObject obstacle = Place(Main.mapCtrl.obstacle[0]);
		Harness.Run("collide obstacle");
		Assert.False(obstacle.activeSelf);
		Assert.True(Main.isGodMode);

		// after it, the shield makes the first hit harmless, and only the first
		Harness.Run("wait 19");
		Assert.False(Main.superMode);
		float time = Main.totalTime;
		obstacle = Place(Main.mapCtrl.obstacle[0]);
		Harness.Run("collide obstacle");
		Assert.False(obstacle.activeSelf);
		Assert.False(Main.isGodMode);
		Assert.True(Me.live);
		Assert.Equal(time, Main.totalTime);
		Place(Main.mapCtrl.obstacle[0]);
		Harness.Run("collide obstacle");
		Assert.False(Me.live);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}

	[Fact]
	public void SwipesChangeLaneJumpAndSlide()
	{
		Lobby();
		Run("swipe left");
		// One left swipe from the middle lane 0 gives lane -1.
		Assert.Equal(-1, Me.lane);
		Assert.Equal("monkey_left", Me.animation.CurrentClip);
		// Two right swipes from -1 end in lane 1 at x 3. The precision argument 1 compares to one
		// decimal place.
		Harness.Run("wait 1", "swipe right", "swipe right", "wait 1");
		Assert.Equal(1, Me.lane);
		Assert.Equal(3f, Me.transform.position.x, 1);

		Harness.Run("swipe up");
		Assert.True(Me.isJump);
		// A jump starts with an upward velocity of 14.5. One step and a ground contact end it, and
		// the run clip plays again.
		Assert.Equal(14.5f, Me.rigidbody.velocity.y);
		Assert.Equal("monkey_up", Me.animation.CurrentClip);
		Harness.Run("step", "collide ground");
		Assert.False(Me.isJump);
		Assert.Equal("monkey_run", Me.animation.CurrentClip);

		Harness.Run("swipe down");
		Assert.Equal("monkey_slide", Me.animation.CurrentClip);
		// A slide sets the capsule collider's height to 0, and one second later it is back at
		// colHeight.
		Assert.Equal(0f, Me.GetComponent<CapsuleCollider>().height);
		Harness.Run("wait 1");
		Assert.Equal(Me.colHeight, Me.GetComponent<CapsuleCollider>().height);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}

	[Fact]
	public void BananasAddCountTimeAndScoreAndEnoughStartTheFever()
	{
		Lobby();
		Run("wait 5");
		int bananas = Main.bananaCnt, score = Main.score;
		float time = Main.totalTime;
		Place(Main.mapCtrl.pBanana);
		// One banana adds 1 to the count and 10 to the score. Over the trigger and one step,
		// totalTime rises by between 0.38 and 0.4 seconds.
		string shown = Harness.Run("trigger banana", "step", "show");
		Assert.Equal(bananas + 1, Main.bananaCnt);
		Assert.Equal(score + 10, Main.score);
		Assert.InRange(Main.totalTime, time + 0.38f, time + 0.4f);
		Assert.Contains("screen/bcnt: " + Main.bananaCnt + "\n", shown);

		// two +100 bags pass the first fever count (200): fever (super mode for 8 s), next count 500
		Place(Main.mapCtrl.items_Drop[2], 0f, 5);
		// Item id 5 on items_Drop[2] is the +100 bag. The power-up test finds it gives +100
		// bananas and +1000 score.
		Harness.Run("trigger item", "step");
		Assert.False(Main.superMode);
		Place(Main.mapCtrl.items_Drop[2], 0f, 5);
		shown = Harness.Run("trigger item", "step", "show");
		Assert.True(Main.superMode);
		Assert.Contains("screen/fcnt: 500\n", shown);
		// 8.5 seconds covers the 8-second fever with some frames to spare.
		Harness.Run("wait 8.5");
		Assert.False(Main.superMode);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}

	[Fact]
	public void EachPowerUpDoesItsEffectForItsTime()
	{
		Lobby();
		Run("wait 5");
		// Ids 0 to 4 come from mapCtrl.items[id], and higher ids from items_Drop[id - 3]: 5 uses
		// items_Drop[2], 8 uses items_Drop[5].
		void Eat(int id, int prefab = 0) { Place(id < 5 ? Main.mapCtrl.items[id] : Main.mapCtrl.items_Drop[id - 3], 0f, id); Harness.Run("trigger item", "step"); }

		int bananas = Main.bananaCnt, score = Main.score;
		Eat(5);
		Assert.Equal(bananas + 100, Main.bananaCnt);
		Assert.Equal(score + 1000, Main.score);
		// totalTime is set to 10 so that the 30 seconds from item 6 read as 40, checked to one
		// decimal.
		Main.totalTime = 10f;
		Eat(6);
		Assert.Equal(40f, Main.totalTime, 1);
		// Item 7 raises the speed to 60, and item 8 brings it to 15.
		Eat(7);
		Assert.Equal(60f, Me.mSpeed);
		Eat(8);
		Assert.Equal(15f, Me.mSpeed);

		// golden bananas: the bananas of the cells around turn to 2 or 3 each
		Eat(0);
		// Only bananas from 20 behind to 45 ahead of the character are checked, and each must have
		// a cnt of 2 or 3.
		Assert.All(All<Cbanana>().Where(b => b.transform.position.z < Me.transform.position.z + 45f && b.transform.position.z > Me.transform.position.z - 20f),
			b => Assert.InRange(b.cnt, 2, 3));

		// double bananas for 7 s
		Eat(1);
		Assert.NotNull(Me.headItem);
		bananas = Main.bananaCnt;
		Place(Main.mapCtrl.pBanana);
		// While item 1 is active, a banana counts 2. After 7.2 seconds it counts 1 again.
		Harness.Run("trigger banana", "step");
		Assert.Equal(bananas + 2, Main.bananaCnt);
		Harness.Run("wait 7.2");
		bananas = Main.bananaCnt;
		Place(Main.mapCtrl.pBanana);
		Harness.Run("trigger banana", "step");
		Assert.Equal(bananas + 1, Main.bananaCnt);

		// magnet for 7 s
		Eat(3);
		Assert.True(Main.magnetMode);
		Harness.Run("wait 7.2");
		Assert.False(Main.magnetMode);

		// clear: obstacles of the cells around go, the pop shows
		Eat(2);
		Harness.Run("step");
		// No Cobstacle still under a parent may be less than 40 ahead of the character. The
		// character's direct children must include one whose name starts with pop.
		Assert.DoesNotContain(All<Cobstacle>(), o => o.transform.parent != null && o.transform.position.z < Me.transform.position.z + 40f);
		Assert.Contains(Me.transform.Cast<Transform>(), t => t.name.StartsWith("pop"));

		// super run for 5.5 s: speed 60, enemies cleared
		Eat(4);
		Assert.True(Main.superMode);
		Assert.Equal(60f, Me.mSpeed);
		// Item 4 empties enemyArr at once, and 5.7 seconds later super mode is over.
		Assert.Empty(Main.enemyArr);
		Harness.Run("wait 5.7");
		Assert.False(Main.superMode);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}

	[Fact]
	public void SideBumpFrontalHitMobFootholdAndFan()
	{
		Lobby();
		Run("wait 5");
		float time = Main.totalTime;
		// The fence stands in the left lane. Swiping into it and touching its child sends the
		// character back to lane 0, costs 10 seconds and drops the speed to speedArr[0].
		Place(Main.mapCtrl.fences[0], -3f);
		Harness.Run("swipe left", "collide child");
		Assert.Equal(0, Me.lane);
		Assert.Equal(time - 10f, Main.totalTime, 1);
		Assert.Equal(Main.speedArr[0], Me.mSpeed);

		Harness.Run("wait 2");
		time = Main.totalTime;
		Place(Main.mapCtrl.obstacle[1]);
		Harness.Run("collide obstacle");
		Assert.False(Me.live);
		Assert.Equal("monkey_die", Me.animation.CurrentClip);
		// A frontal hit on obstacle[1] kills the character and costs 30 seconds. After 1.2 seconds
		// it lives again at x = lane × 3.
		Assert.Equal(time - 30f, Main.totalTime, 1);
		Harness.Run("wait 1.2");
		Assert.True(Me.live);
		Assert.Equal(Me.lane * 3f, Me.transform.position.x);

		Harness.Run("wait 2");
		// Item 6 first adds 30 seconds, as the power-up test shows. The mob hit that follows costs
		// 30 again and kills.
		Place(Main.mapCtrl.items_Drop[3], 0f, 6);
		Harness.Run("trigger item", "step");
		time = Main.totalTime;
		Place(Main.mapCtrl.obstacle_move[0]);
		Harness.Run("collide mobs");
		Assert.False(Me.live);
		Assert.Equal(time - 30f, Main.totalTime, 1);
		Harness.Run("wait 2");

		// obstacle[15] works as a foothold: touching it starts a jump with an upward velocity of
		// 60.
		Place(Main.mapCtrl.obstacle[15]);
		Harness.Run("collide footHold");
		Assert.True(Me.isJump);
		Assert.Equal(60f, Me.rigidbody.velocity.y);
		Harness.Run("collide ground");

		int lane = Me.lane;
		// The fan moves the character one lane right, capped at lane 1. From lane 1 it stays in
		// lane 1, and from 0 it goes to 1.
		Place(Main.mapCtrl.obstacle[16], -6f);
		Harness.Run("trigger fan");
		Assert.Equal(System.Math.Min(lane + 1, 1), Me.lane);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}

	[Fact]
	public void EnemyInThePlayersLaneIsShotAndScores100()
	{
		Lobby();
		Run();
		Cenemy enemy = null;
		// Steps up to 400 frames until the first enemy in enemyArr reaches eStep 1.
		for (int i = 0; i < 400 && enemy == null; i++)
		{
			Harness.Run("step");
			if (Main.enemyArr.Count > 0 && ((Transform)Main.enemyArr[0]).GetComponent<Cenemy>().eStep == 1) enemy = ((Transform)Main.enemyArr[0]).GetComponent<Cenemy>();
		}
		Assert.NotNull(enemy);
		Assert.Equal(10f, enemy.power);
		int score = Main.score;
		bool shot = false;
		// For up to 150 steps, swipes one lane toward the enemy whenever the lanes differ, and
		// records whether any Cweapon has existed. The enemy must end up shot, out of enemyArr,
		// and worth exactly 100 points.
		for (int i = 0; i < 150 && Main.enemyArr.Count > 0; i++)
		{
			if (enemy.lane != Me.lane) Harness.Run(enemy.lane < Me.lane ? "swipe left" : "swipe right");
			Harness.Run("step");
			shot |= All<Cweapon>().Length > 0;
		}
		Assert.True(shot);
		Assert.Empty(Main.enemyArr);
		Assert.False(enemy.live);
		Assert.Equal(score + 100, Main.score);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}

	[Fact]
	public void AnEnemyThatRunsOffDropsAtMostOneItem()
	{
		Lobby();
		Run();
		// 5.5 seconds into the run, exactly one enemy exists.
		Harness.Run("wait 5.5");
		Assert.Single(Main.enemyArr);
		Transform enemy = (Transform)Main.enemyArr[0];
		// Steps up to 1500 frames and leaves the enemy's lane whenever it is shared: right from
		// lanes below 1, left from lane 1. The loop stops once the enemy compares equal to null.
		for (int i = 0; i < 1500 && enemy != null; i++)
		{
			Cenemy e = enemy.GetComponent<Cenemy>();
			if (e != null && e.eStep >= 0 && e.lane == Me.lane) Harness.Run(Me.lane < 1 ? "swipe right" : "swipe left");
			Harness.Run("step");
		}
		Assert.True(enemy == null);
		Assert.InRange(DropItems(), 0, 1);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}

	[Fact]
	public void AnEnemyRemovedBehindTheFirstTrackCellDropsNothing()
	{
		Lobby();
		Run();
		for (int i = 0; i < 30; i++)   // the 40 % drop roll passes for some of them
		{
			// Each bare enemy object lies a million units behind the character. destroyEnemy must
			// take every one out of enemyArr.
			Transform enemy = new GameObject("enemy").transform;
			enemy.position = new Vector3(0f, 0f, Me.transform.position.z - 1e6f);
			Main.enemyArr.Add(enemy);
			Main.destroyEnemy(enemy);
			Assert.DoesNotContain(enemy, Main.enemyArr.Cast<Transform>());
		}
		// At a 40% roll, 30 removals with no drop at all would have a chance of 0.6^30, about
		// 2.2e-7. So zero drops shows that position blocks the roll, not luck.
		Assert.Equal(0, DropItems());
	}

	[Fact]
	public void TimeOutOffersTheReviveUnpaidItDiesAndTheResultsAreSaved()
	{
		string data = Lobby();
		Run("wait 5");
		// Three bananas are taken, and the stored banana total is read before the game ends.
		for (int i = 0; i < 3; i++) { Place(Main.mapCtrl.pBanana); Harness.Run("trigger banana", "step"); }
		int banana = int.Parse(JsonData.Instance.banana);

		// 130 seconds runs the time out. The first-revive offer appears with timeScale 0.
		string shown = Harness.Run("wait 130", "show");
		Assert.Contains("MainFristResurrection/role: FristResurrection_role_1", shown);
		Assert.Equal(0f, Time.timeScale);
		// Under the default billing, But_OK closes the offer and isFristResurrection stays 0.
		Harness.Run("click But_OK", "step", "wait 2");
		Assert.Null(All<MainFristResurrection>().FirstOrDefault());
		Assert.Equal(0, Manager._instance.pd.isFristResurrection);

		// results: 3 bananas, monkey bonus level 1 = 5%: no bonus; score: bananas*10 + distance*10 (+100 a shot enemy)
		int distance = Main.distance;
		Assert.Equal(Main.score, GlobalData.TOTAL_PLAY_SCORE);
		// Score minus 30 banana points minus distance × 10 must be a multiple of 100, which allows
		// for shot enemies. For example, distance 250 with one enemy gives 30 + 2500 + 100 = 2630,
		// and 2630 − 30 − 2500 = 100.
		Assert.Equal(0, (Main.score - 30 - distance * 10) % 100);
		Assert.Equal((banana + 3).ToString(), JsonData.Instance.banana);
		Assert.Equal(GlobalData.TOTAL_PLAY_SCORE, JsonData.Instance.highScore);
		Assert.Equal(distance, JsonData.Instance.highDis);
		shown = Harness.Run("wait 60", "show");
		Assert.Contains("MainSettle/Value_Distance: " + distance + "\n", shown);
		Assert.Contains("MainSettle/Value_Banana: 3(+0)\n", shown);
		Assert.Contains("MainSettle/Value_FinalScore: " + GlobalData.TOTAL_PLAY_SCORE + "\n", shown);
		// The grade is Sttle_Level_B at a final score of 10000 or more, otherwise Sttle_Level_C.
		Assert.Contains("MainSettle/Level: " + (GlobalData.TOTAL_PLAY_SCORE >= 10000 ? "Sttle_Level_B" : "Sttle_Level_C"), shown);

		// Booting again from Lobby's saved data must still show the three extra bananas.
		Harness.Fresh(Local.China, data);
		Harness.Play(Local.China, "wait 4");
		Assert.Equal((banana + 3).ToString(), JsonData.Instance.banana);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}

	class PaidBilling : ChinaBilling
	{
		/// <summary>
		/// Every purchase is answered at once with _PurchaseSuccess for the requested code.
		/// </summary>
		public override void InAppBuyItem(string code) => Answer("_PurchaseSuccess", code);
	}

	[Fact]
	public void PaidReviveRefillsTimeOnceADayAndStaminaRevivesWithHalfTime()
	{
		Lobby();
		// The billing is static across tests, so the finally block puts ChinaBilling back even
		// when an assertion fails.
		AndroidBridge.Billing = new PaidBilling();
		try
		{
			Run("wait 130");
			Harness.Run("click But_OK", "step");
			Assert.Equal(1f, Time.timeScale);
			// A paid revive refills totalTime to maxLife and sets isFristResurrection to 1. When
			// time runs out again 135 seconds later, the run goes straight to MainSettle with no
			// second offer.
			Assert.Equal(Main.maxLife, Main.totalTime, 1);
			Assert.Equal(1, Manager._instance.pd.isFristResurrection);
			Harness.Run("wait 135");
			Assert.Null(All<MainFristResurrection>().FirstOrDefault());
			Assert.NotNull(All<MainSettle>().FirstOrDefault());
		}
		finally { AndroidBridge.Billing = new ChinaBilling(); }

		Lobby();
		JsonData.Instance.banana = "5000";
		Harness.Run("tap m_start/i2", "tap m_start/gbuyBT");
		Run();
		// Steps at most 4000 frames until the character dies. No revive offer shows, and one
		// second later the character lives with half of maxLife.
		for (int i = 0; i < 4000 && Me.live; i++) Harness.Run("step");
		Assert.Null(All<MainFristResurrection>().FirstOrDefault());
		Harness.Run("wait 1");
		Assert.True(Me.live);
		Assert.Equal(Main.maxLife / 2f, Main.totalTime, 1);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}

	[Fact]
	public void PlayAgainSpendsAFlowerAndReloadsHomeReturnsToTheLobby()
	{
		Lobby();
		// After the first game has timed out, the offer is declined and Back is clicked, flower is
		// "4". But_Again takes it to "3" and reloads GameScene with a new Cmain and timeScale 1.
		Run("wait 130", "click But_OK", "step", "wait 3", "click Back");
		Assert.Equal("4", JsonData.Instance.flower);
		Cmain first = Main;
		Harness.Run("click But_Again", "wait 2");
		Assert.Equal("3", JsonData.Instance.flower);
		Assert.Equal(Example.Scenes.GameScene, Host.CurrentScene);
		Assert.NotSame(first, Main);
		Assert.Equal(1f, Time.timeScale);

		// But_Return after a game leads to the title scene.
		Harness.Run("wait 130", "click But_OK", "step", "wait 3", "click But_Return", "wait 1");
		Assert.Equal(GlobalData.SCENE_NAME_TITLE, Host.CurrentScene);

		// No flowers left: play again goes home.
		Harness.Run("click MainSuperworth/But_Close", "step");
		Run("wait 130", "click But_OK", "step", "wait 3", "click Back");
		// With flower forced to "0", But_Again goes to the title scene without counting a play,
		// and the title shows 0 flowers.
		JsonData.Instance.flower = "0";
		int plays = JsonData.Instance.totalPlay;
		string shown = Harness.Run("click But_Again", "wait 3", "show");
		Assert.Equal(GlobalData.SCENE_NAME_TITLE, Host.CurrentScene);
		Assert.Equal(plays, JsonData.Instance.totalPlay);
		Assert.Contains("screen/stat/flower/txt: 0\n", shown);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}

	[Fact]
	public void PauseStopsTimeAndOffersContinueSettingsAndHome()
	{
		Lobby();
		// The pause button sets timeScale to 0, and totalTime stays the same over 2 seconds.
		string shown = Run("tap screen/pauseBT", "step", "show");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("MainPause/role: Pause_role_0", shown);
		float time = Main.totalTime;
		Harness.Run("wait 2");
		Assert.Equal(time, Main.totalTime);

		// From the pause, b0 and b1 in setup turn sound and effects off and stop the game's audio.
		// b0 again turns sound back on, and closing setup resumes at timeScale 1.
		shown = Harness.Run("click But_Setup", "step", "tap m_setup/b0", "tap m_setup/b1", "show");
		Assert.Contains("m_setup/b0", shown);
		Assert.False(GlobalFunction.Instance.isSound);
		Assert.False(GlobalFunction.Instance.isEffect);
		Assert.False(Main.audio.isPlaying);
		Harness.Run("tap m_setup/b0", "tap m_setup/closeBT");
		Assert.True(Main.audio.isPlaying);
		Assert.Equal(1f, Time.timeScale);

		// Escape pauses and But_continue resumes. Escape then But_main goes to the title scene
		// with timeScale back at 1.
		Harness.Run("key Escape");
		Assert.Equal(0f, Time.timeScale);
		Harness.Run("click But_continue");
		Assert.Equal(1f, Time.timeScale);
		Harness.Run("key Escape", "click But_main", "wait 1");
		Assert.Equal(GlobalData.SCENE_NAME_TITLE, Host.CurrentScene);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Exceptions.Select(e => e.ToString().Substring(0, System.Math.Min(400, e.ToString().Length))));
	}
}
