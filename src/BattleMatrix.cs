/*
 * Shows one troop stack of a two-sided battle and plays its idle, attack, hit and death effects.
 * InitialMatrixData stores the stack's data, shows the idle clip and count badge, and creates a
 * movement helper for four soldier types; Move, StopMove and Attack then pass calls to that helper
 * by SoldierID. Defense stores the attacker and the result, and timed coroutines then launch
 * projectiles, play hit effects, update the labels and handle a wiped-out stack. AnimEndCallBack
 * reports back to the caller after set delays. The Attack flag in now_matrix_data picks the left
 * or the right root, scene and clip suffix everywhere.
 */
using UnityEngine;
using System.Collections;

public class BattleMatrix : MonoBehaviour {
	/// <summary>
	/// Current stack state; when Attack is true this cell uses left_root, left_scene and clips
	/// ending in "/left", otherwise the right-hand ones.
	/// </summary>
	public BattleMatrixData now_matrix_data = new BattleMatrixData();
	
	public GameObject troop_obj;
	public TankAnim tank_obj;
	public AircraftAnim aircraft_obj;
	public HowitzerAnim howitzer_obj;
	public RocketAnim rocket_obj;
	public ShipArtilleryAnim ship_artillery_obj;
	public ShipMissileAnim ship_missile_obj;

	public UILabel troop_num_label;
	public UISlicedSprite num_bg;
	
	public tk2dAnimatedSprite TroopAnimation;
	public tk2dAnimatedSprite defense_anim;
	public tk2dAnimatedSprite defense_fire_anim;
	/// <summary>
	/// Rest position of defense_anim, taken in Awake and restored before each hit effect;
	/// TankHitMove overwrites it with the position of the object it moves.
	/// </summary>
	public Vector3 defense_anim_pos;
	
	public GameObject left_root;
	public GameObject left_scene;
	
	public GameObject right_root;
	public GameObject right_scene;
	
	/// <summary>
	/// Position of this side's scene saved at setup, so CloseShockScreen can put the scene back
	/// after the shake tween.
	/// </summary>
	public Vector3 scene_pos;
	
	public GameObject fire_root;
	public UISpriteAnimation fire_anim;
	public FireBullet fire_bullet;

	public GameObject rocket_hole_prefab;
	public GameObject rocket_hole;

	public float hole_total_shift;
	public bool hole_move;

	public tk2dAnimatedSprite dust_anim1;
	public tk2dAnimatedSprite dust_anim2;
	public tk2dAnimatedSprite tank_smoke_anim;
	public tk2dAnimatedSprite soot_anim;

	public GameObject dead_sprite;
	/// <summary>
	/// When true, Update slides troop_obj downward until dead_total_shift passes 300.
	/// </summary>
	public bool dead_move;
	public float dead_total_shift;

	public enum AnimType {
		STATIC = 1,
		ATTACK,
		DEFENSE,
		DEAD,
	}

	/// <summary>
	/// Invoked by HurtDelay, AttackComplete and AnimComplete so the caller knows this cell's step
	/// is done.
	/// </summary>
	public delegate void AnimEndDelegete(BattleMatrix from_matrix);
	public AnimEndDelegete AnimEndCallBack;
	public Vector3 original_pos;

	public UILabel hurt_label;

	/// <summary>
	/// Result for this cell from the latest Defense call, read later by HurtFontDelay,
	/// ShowDeadTroop and DeadTroopMove.
	/// </summary>
	private BattleResultData defender_result;

	public TweenPosition tween_position;
	public TweenColor tween_color;
	public TweenScale tween_scale;

	/// <summary>
	/// Attacker from the latest Defense call; the delayed coroutines read it when they run, so
	/// another Defense call before then changes what they use.
	/// </summary>
	private BattleMatrixData attacker_tmp_data;
	// Use this for initialization

	void Awake()
	{
		fire_anim.Stop();
		fire_anim.GetComponent<UISprite>().spriteName = "0";
		hurt_label.text = string.Empty;
		// Taken before any hit effect moves or rotates defense_anim, so it holds the sprite's home
		// position.
		defense_anim_pos = defense_anim.transform.localPosition;
	}

	void Start () 
	{

	}
	// Update is called once per frame
	void Update () 
	{
		if(dead_move) {
			// At 60 units per second the 300-unit slide takes about five seconds; at 60 fps each
			// frame moves the troop 1 unit.
			int speed = 60;
			float _shift_y = Time.deltaTime * speed;
			troop_obj.transform.localPosition -= new Vector3(0f,_shift_y,0);
			dead_total_shift += _shift_y;

			if(dead_total_shift > 300f)
			{
				dead_move = false;
				dead_total_shift = 0f;
			}
		}
	}

	/// <summary>
	/// Sets up an empty cell: plays the "disappear" clip and hides the count badge and every effect
	/// sprite. Attack is still stored so later side-dependent code picks the right root.
	/// </summary>
	public void InitialInactive(bool attack) {
		now_matrix_data.Attack = attack;
		dead_move = false;
		hole_move = false;

		string AnimName= "disappear";
		MatrixPlay(AnimName);
	
		troop_num_label.text = string.Empty;

		num_bg.gameObject.SetActive(false);
		dust_anim1.gameObject.SetActive(false);
		dust_anim2.gameObject.SetActive(false);
		tank_smoke_anim.gameObject.SetActive(false);

		defense_anim.gameObject.SetActive(false);
		defense_fire_anim.gameObject.SetActive(false);
		soot_anim.gameObject.SetActive(false);

		ship_artillery_obj.gameObject.SetActive(false);
		ship_missile_obj.gameObject.SetActive(false);
	}

	public void InitialMatrixData(BattleMatrixData data) {

		dead_move = false;
		hole_move = false;

		now_matrix_data = data;

		if(data.Num > 0) {
			gameObject.SetActive(true);
			defense_anim.gameObject.SetActive(true);
			defense_fire_anim.gameObject.SetActive(true);
			string AnimName = GetTroopAnimName(data.Attack,data.SoldierID,AnimType.STATIC,data.SoldierLevel);

			troop_num_label.text = data.Num.ToString();

			if(num_bg != null) {
				num_bg.gameObject.SetActive(true);
				int length = U3dCmn.GetNumLength(data.Num);
				// The badge widens by 9 per digit plus a 15 margin; a length of 4 gives 4*9+15 =
				// 51.
				float width = length * 9 + 15;
				num_bg.transform.localScale = new Vector3(width,num_bg.transform.localScale.y,0);
			}
			
			MatrixPlay(AnimName);

			original_pos = gameObject.transform.localPosition;

			// Only tank, howitzer, aircraft and rocket get a helper from InitialData(this); fleet
			// types keep whatever the fields already held.
			switch(data.SoldierID) {
			case (int)SOLDIER_DATA_T.SDT_TANK:
				tank_obj = TankAnim.InitialData(this);
				break;
			case (int)SOLDIER_DATA_T.SDT_HOWITZER:
				howitzer_obj = HowitzerAnim.InitialData(this);
				break;
			case (int)SOLDIER_DATA_T.SDT_AIRCRAFT:
				aircraft_obj = AircraftAnim.InitialData(this);
				break;
			case (int)SOLDIER_DATA_T.SDT_ROCKET:
				rocket_obj = RocketAnim.InitialData(this);

				//是超级火箭
				if(now_matrix_data.SoldierLevel >= 100) {
					//是进攻方
					if(now_matrix_data.Attack) {
						defense_fire_anim.transform.localPosition = new Vector3(5.5f,71.87f,-5);
					}
					//是防守方
					else {
						defense_fire_anim.transform.localPosition = new Vector3(7,65,-5);
					}				
				}

				break;
			}
		}
		//没有兵
		else {
			InitialInactive(data.Attack);
		}

		// Runs for empty cells too, so ShockScreen can always restore the scene.
		if(now_matrix_data.Attack) {
			scene_pos = left_scene.transform.localPosition;
		}
		else {
			scene_pos = right_scene.transform.localPosition;
		}
	}

	/// <summary>
	/// Rockets of level 100 or higher never start or stop moving; the null checks cover types whose
	/// helper was not created.
	/// </summary>
	public void Move() {
		switch(now_matrix_data.SoldierID)
		{
		case (int)SOLDIER_DATA_T.SDT_TANK:
			if(tank_obj != null) {
				tank_obj.StartMove();
			}
			break;
		case (int)SOLDIER_DATA_T.SDT_HOWITZER:
			if(howitzer_obj != null) {
				howitzer_obj.StartMove();
			}
			break;
		case (int)SOLDIER_DATA_T.SDT_AIRCRAFT:
			if(aircraft_obj != null) {
				aircraft_obj.StartMove();
			}
			break;
		case (int)SOLDIER_DATA_T.SDT_ROCKET:
			if(now_matrix_data.SoldierLevel < 100 && rocket_obj != null) {
				rocket_obj.StartMove();
			}
			break;
		}
	}

	public void StopMove() {
		switch(now_matrix_data.SoldierID)
		{
			case (int)SOLDIER_DATA_T.SDT_TANK:
				if(tank_obj != null) {
					tank_obj.StopMove();
				}
				break;
			case (int)SOLDIER_DATA_T.SDT_HOWITZER:
				if(howitzer_obj != null) {
					howitzer_obj.StopMove();
				}
				break;
			case (int)SOLDIER_DATA_T.SDT_AIRCRAFT:
				if(aircraft_obj != null) {
					aircraft_obj.StopMove();
				}
				break;
			case (int)SOLDIER_DATA_T.SDT_ROCKET:
				if(now_matrix_data.SoldierLevel < 100 && rocket_obj != null) {
					rocket_obj.StopMove();
				}
				break;
		}
	}

	/// <summary>
	/// Dispatches on the attacker's SoldierID from battle_data.AttackData, not on now_matrix_data.
	/// </summary>
	public void Attack(BattleTickData battle_data)
	{
		BattleMatrixData data = battle_data.AttackData;
		string AnimName = string.Empty;
		switch(data.SoldierID)
		{
			case (int)SOLDIER_DATA_T.SDT_TANK:
				if(tank_obj != null) {
					tank_obj.Attack(battle_data);
				}
				break;
			case (int)SOLDIER_DATA_T.SDT_HOWITZER:
				if(howitzer_obj != null) {
					howitzer_obj.Attack(battle_data);
				}
				break;
			case (int)SOLDIER_DATA_T.SDT_AIRCRAFT:
				if(aircraft_obj != null) {
					aircraft_obj.Attack(battle_data);
				}
				break;
			case (int)SOLDIER_DATA_T.SDT_ROCKET:
				if(rocket_obj != null) {
					rocket_obj.Attack(battle_data);
				}
				break;
			case (int)SOLDIER_DATA_T.SDT_FLEET_MISSILE:
				print("FLEET_MISSILEFLEET_MISSILE");
				ship_missile_obj.Fire();
				// Fleet attackers have no helper, so the end callback is scheduled here: 2 s after
				// a missile fires, 1 s after artillery fires.
				StartCoroutine("HurtDelay",2f);
				break;
			case (int)SOLDIER_DATA_T.SDT_FLEET_ARTILLERY:
				print("FLEET_ARTILLERYFLEET_ARTILLERY");
				ship_artillery_obj.Fire();
				StartCoroutine("HurtDelay",1f);
				break;
		}
	}

	/// <summary>
	/// delay is the wait before projectiles appear, and the hit text appears 0.2 s after that;
	/// hurt_delay is the wait before AnimEndCallBack.
	/// </summary>
	public void Defense(BattleMatrixData attacker_data, BattleResultData defender_data,float delay,float hurt_delay) {
		defender_result = defender_data;
		attacker_tmp_data = attacker_data;
		
		// A cell that still had soldiers always gets projectiles; an already emptied cell
		// (SoldierID 0) gets them only from rocket or fleet attackers, whose hits leave a crater.
		if(defender_data.SoldierID > 0) {
			StartCoroutine("ShowDefenseAnimDelay",delay);
		}
		//被清空了
		else {
			//大炮坦克和船的
			if(attacker_data.SoldierID == (int)SOLDIER_DATA_T.SDT_ROCKET
				|| attacker_data.SoldierID == (int)SOLDIER_DATA_T.SDT_FLEET_MISSILE
				|| attacker_data.SoldierID == (int)SOLDIER_DATA_T.SDT_FLEET_ARTILLERY) {

				StartCoroutine("ShowDefenseAnimDelay",delay);
			}
		}

		// Every listed attacker type gives delay + 0.2 (a delay of 0.5 shows the text at 0.7 s);
		// any other type shows it with no wait.
		float fonttime = 0;
		switch(attacker_data.SoldierID) {
		case (int)SOLDIER_DATA_T.SDT_TANK:
			fonttime = 0.2f + delay;
			break;
		case (int)SOLDIER_DATA_T.SDT_HOWITZER:
			fonttime = 0.2f + delay;
			break;
		case (int)SOLDIER_DATA_T.SDT_AIRCRAFT:
			fonttime = 0.2f + delay;
			break;
		case (int)SOLDIER_DATA_T.SDT_ROCKET:
			fonttime = 0.2f + delay;
			break;
		case (int)SOLDIER_DATA_T.SDT_FLEET_MISSILE:
			fonttime = 0.2f + delay;
			break;
		case (int)SOLDIER_DATA_T.SDT_FLEET_ARTILLERY:
			fonttime = 0.2f + delay;
			break;
		}
			
		StartCoroutine("HurtDelay", hurt_delay);	
		StartCoroutine("HurtFontDelay",fonttime);
	}

	/// <summary>
	/// Clones the fire_bullet template under this side's root and sends it toward this cell's
	/// position, 5 units nearer on z so it draws above the troop.
	/// </summary>
	private void DefenseShowAnim() {
		GameObject fireobj;
		if(now_matrix_data.Attack) {
			fireobj = NGUITools.AddChild(left_root,fire_bullet.gameObject);
		}
		else {
			fireobj = NGUITools.AddChild(right_root,fire_bullet.gameObject);
		}

		FireBullet fireBullet =  fireobj.GetComponent<FireBullet>();
		if(fireBullet != null) {
			fireobj.GetComponent<FireBullet>().BeFired(attacker_tmp_data,now_matrix_data,gameObject.transform.localPosition
			                                           +  new Vector3(0,0,-5));
		}
	}

	IEnumerator ShowDefenseAnimDelay(float delay)
	{
		yield return new WaitForSeconds(delay);	

		DefenseShowAnim();

		//火箭发2次
		if(attacker_tmp_data.SoldierID == (int)SOLDIER_DATA_T.SDT_ROCKET) {
			StartCoroutine("RocketContinuous");
		}
	}

	IEnumerator RocketContinuous() {
		yield return new WaitForSeconds(0.15f);
		DefenseShowAnim();
	}

	/// <summary>
	/// Resolves the hit on screen: places the impact sprite, plays sound, updates the count and
	/// damage labels and handles a wiped-out stack.
	/// </summary>
	IEnumerator HurtFontDelay(float delay)
	{
		yield return new WaitForSeconds(delay);

		// The aircraft branch below rotates the sprite and adds offsets, so rotation and position
		// are reset to the base each time first.
		Quaternion rota;
		rota = new Quaternion();
		rota.eulerAngles = new Vector3(0,0,0);
		defense_anim.transform.localRotation = rota;
		defense_anim.transform.localPosition = defense_anim_pos;

		//是超级火箭
		if(now_matrix_data.SoldierID == (int)SOLDIER_DATA_T.SDT_ROCKET 
		   && now_matrix_data.SoldierLevel >= 100) {
			//是进攻方
			if(now_matrix_data.Attack) {
				defense_anim.transform.localPosition = new Vector3(20,35.7f,-5);
			}
			//是防守方
			else {
				defense_anim.transform.localPosition = new Vector3(13,25,-5);
			}				
		}

		if(attacker_tmp_data.SoldierID == (int)SOLDIER_DATA_T.SDT_AIRCRAFT) {
			if(now_matrix_data.Attack) {
				rota.eulerAngles = new Vector3(180,0,94);
				defense_anim.transform.localRotation = rota;
				// The offset is added to the base just set, so it does not build up across hits.
				defense_anim.transform.localPosition += new Vector3(-15.5f,-24,0);
			}
			else {
				defense_anim.transform.localPosition += new Vector3(20f,12f,0);
			}
		}
		//飞机被烧没了就不能放炸弹了
		if(now_matrix_data.SoldierID != (int)SOLDIER_DATA_T.SDT_AIRCRAFT || now_matrix_data.Num > 0) {
			defense_anim.Play(GetDefenseAnim(attacker_tmp_data.SoldierID,attacker_tmp_data.SoldierLevel));
		}

		// The hit sound plays even when the impact clip is skipped.
		PlayHitSound(attacker_tmp_data.SoldierID,attacker_tmp_data.SoldierLevel);

		// The stack survives, so the badge shows what is left and the hurt label shows "Miss" or
		// the damage.
		if(defender_result.Num > 0) {
			troop_num_label.text = defender_result.Num.ToString();

			if(defender_result.Miss) {
				hurt_label.text = "Miss";
			}
			else {
				hurt_label.text = defender_result.Hurt.ToString();
			}
		}
		else {
			// The stack is gone, so the count and badge are hidden; damage still shows when it is
			// above zero.
			troop_num_label.text = string.Empty;
			num_bg.gameObject.SetActive(false);

			if(defender_result.Hurt > 0) {
				hurt_label.text = defender_result.Hurt.ToString();
			}
			else {
				hurt_label.text = string.Empty;
			}

			//打着兵的坦克
			if(defender_result.SoldierID > 0) {
				// A defender that still had soldiers plays its death clip and slides away, and the
				// scene shakes; non-aircraft also start burning 0.1 s later.
				ShowDeadTroop();
				ShockScreen();

				//飞机没有大火
				if(defender_result.SoldierID != (int)SOLDIER_DATA_T.SDT_AIRCRAFT) {
					StartCoroutine("DeadFireDelay",0.1f);
				}
			}
			//打光的火箭炮
			else if(attacker_tmp_data.SoldierID == (int)SOLDIER_DATA_T.SDT_ROCKET 
			   || attacker_tmp_data.SoldierID == (int)SOLDIER_DATA_T.SDT_FLEET_MISSILE
			   || attacker_tmp_data.SoldierID == (int)SOLDIER_DATA_T.SDT_FLEET_ARTILLERY) {
				ShowRocketHole();
			}
		}

		// Position and colour tweens play on any hit to an occupied cell and scale is added on a
		// crit; HurtTweenPosEnd, ColorFinish and ScaleFinish play them back.
		if(defender_result.SoldierID > 0) {
			tween_position.Play(true);
			tween_color.Play(true);
			//暴击
			if(defender_result.Crit == true) {
				tween_scale.Play(true);
			}
		}
	}

	IEnumerator DeadFireDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		defense_fire_anim.Play("dead/fire");
	}

	/// <summary>
	/// Moves hit_obj 20 units diagonally in a linear tween, subtracting on the left side and adding
	/// on the right; its start position is saved in defense_anim_pos so TankHitMoveFinish can snap
	/// it back.
	/// </summary>
	public void TankHitMove(float move_time,GameObject hit_obj)
	{
		defense_anim_pos = hit_obj.transform.localPosition;
		Vector3 target_pos = hit_obj.transform.localPosition;

		if(now_matrix_data.Attack) {
			target_pos -= new Vector3(20,20,0);
		}
		else {
			target_pos += new Vector3(20,20,0);
		}

		TweenPosition tween = TweenPosition.Begin(hit_obj, move_time, target_pos);
		if(tween != null) { 
			tween.method = UITweener.Method.Linear;
			tween.Play(true);
			
			tween.onFinished = TankHitMoveFinish;
		}
	}

	public void TankHitMoveFinish(UITweener tween)
	{
		tween.gameObject.transform.localPosition = defense_anim_pos;
	}

	/// <summary>
	/// Waits, then tells the caller this cell's step has finished.
	/// </summary>
	IEnumerator HurtDelay(float delay)	{
		yield return new WaitForSeconds(delay);
		if(AnimEndCallBack != null) {
			AnimEndCallBack(this);
		}
	}

	/// <summary>
	/// Clears the damage text and plays the position tween in reverse.
	/// </summary>
	void HurtTweenPosEnd() {
		hurt_label.text = string.Empty;
		tween_position.Play(false);
	}

	void ColorFinish() {
		tween_color.Play(false);
	}

	void ScaleFinish() {
		tween_scale.Play(false);
	}

	/// <summary>
	/// Leaves a half-scale crater at this cell's x and y on z -1 under the side root, plays its
	/// hole and impact clips, then sends it sliding off.
	/// </summary>
	void ShowRocketHole() {
		GameObject obj;
		if(now_matrix_data.Attack) {
			obj = NGUITools.AddChild(left_root,rocket_hole_prefab);
		}
		else {
			obj = NGUITools.AddChild(right_root,rocket_hole_prefab);
		}
		obj.transform.localScale = new Vector3(0.5f,0.5f,1);
		obj.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,-1);
		obj.transform.localRotation = gameObject.transform.localRotation;

		tk2dAnimatedSprite hole_anim = U3dCmn.GetChildObjByName(obj,"HoleAnim").GetComponentInChildren<tk2dAnimatedSprite>();
		tk2dAnimatedSprite crater_anim = U3dCmn.GetChildObjByName(obj,"HitAnim").GetComponentInChildren<tk2dAnimatedSprite>();
		if(hole_anim != null) {
			hole_anim.Play();
		}

		if(crater_anim != null) {
			crater_anim.Play(GetDefenseAnim(attacker_tmp_data.SoldierID,attacker_tmp_data.SoldierLevel));
		}
		RocketHoleMoveDelay(obj);
	}

	void RocketHoleMoveDelay(GameObject obj)
	{
		// Slides 360 units down over 6 s (60 units per second, the same speed Update uses for dead
		// troops); MoveFinish then destroys the crater.
		Vector3 target_pos = obj.transform.localPosition - new Vector3(0,360,0);
		
		TweenPosition tween = TweenPosition.Begin(obj, 6f, target_pos);
		if(tween != null) { 
			tween.method = UITweener.Method.Linear;
			tween.onFinished = MoveFinish;
			tween.Play(true);
		}
	}

	/// <summary>
	/// Uses the defender result's type and level, so the death clip matches the stack that died.
	/// </summary>
	void ShowDeadTroop() {
		string AnimName = GetTroopAnimName(defender_result.Attack,defender_result.SoldierID,AnimType.DEAD,defender_result.SoldierLevel);
		MatrixPlay(AnimName);
		dust_anim1.gameObject.SetActive(false);
		dust_anim2.gameObject.SetActive(false);

		StopMove();
		DeadTroopMove();
	}
	
	/// <summary>
	/// Aircraft do not slide; other troops move under the side root, so the Update slide moves only
	/// troop_obj.
	/// </summary>
	public void DeadTroopMove() {
		if(defender_result.SoldierID != (int)SOLDIER_DATA_T.SDT_AIRCRAFT) {
			if(now_matrix_data.Attack) {	
				troop_obj.gameObject.transform.parent = left_root.transform;
			}
			else {
				troop_obj.gameObject.transform.parent = right_root.transform;
			}
			dead_move = true;
			dead_total_shift = 0f;
		}
	}

	void MoveFinish(UITweener tween) {
		Destroy(tween.gameObject);
	}

	/// <summary>
	/// Builds "type/state/levelN/side"; tank, STATIC, level 3, attacker gives
	/// "tank/stay/level3/left". A dead aircraft returns "aircraft/dead" with no level or side, and
	/// types not in the switch get no prefix.
	/// </summary>
	string GetTroopAnimName(bool attack,int soldier_type,AnimType anim_type,int level)
	{
		string animName = string.Empty;
		switch(soldier_type)
		{
			case (int)SOLDIER_DATA_T.SDT_TANK:
				animName += "tank/";
				break;
			case (int)SOLDIER_DATA_T.SDT_HOWITZER:
				animName += "howitzer/";
				break;
			case (int)SOLDIER_DATA_T.SDT_AIRCRAFT:
				animName += "aircraft/";
				break;
			case (int)SOLDIER_DATA_T.SDT_ROCKET:
				animName += "rocket/";
				break;
		}

		if(anim_type == AnimType.STATIC) {
			animName += "stay/";
		}
		else if(anim_type == AnimType.ATTACK)
		{
			animName += "stay/";
		}
		else if(anim_type == AnimType.DEFENSE)
		{
			animName += "stay/";
		}
		else if(anim_type == AnimType.DEAD)
		{
			if(soldier_type == (int)SOLDIER_DATA_T.SDT_AIRCRAFT) {
				return animName = animName + "dead";
			}
			animName += "dead/";
		}

		//火箭炮的
		if(soldier_type == (int)SOLDIER_DATA_T.SDT_ROCKET) {
			//超级火箭炮
			if(level >= 100 && level <= 110) {
				animName = animName + "level"+110;
			}
			else if(level > 110 && level <= 120) {
				animName = animName + "level"+120;
			} 
			else {
				animName = animName + "level"+level;
			}

		}
		else {
			animName = animName + "level"+level;
		}
		
		if(attack) {
			animName += "/left";
		}
		else {
			animName += "/right";
		}
		return animName;
	}

	/// <summary>
	/// Picks the impact clip by attacker type: a fleet missile uses the rocket hit and fleet
	/// artillery uses the howitzer hit; unlisted types give an empty name.
	/// </summary>
	string GetDefenseAnim(int soldier_type,int level) {

		string animName = string.Empty;
		switch(soldier_type)
		{
		case (int)SOLDIER_DATA_T.SDT_TANK:
			animName = "tank/hit";
			break;
		case (int)SOLDIER_DATA_T.SDT_HOWITZER:
			animName = "howitzer/hit";
			break;
		case (int)SOLDIER_DATA_T.SDT_AIRCRAFT:
			animName = "aircraft/hit";
			break;
		case (int)SOLDIER_DATA_T.SDT_ROCKET:
			if(level >= 100) {
				animName = "rocket/hit";
			}
			else {
				animName = "rocket/hit";
			}
			break;
		//战舰的倒弹
		case (int)SOLDIER_DATA_T.SDT_FLEET_MISSILE:
			animName = "rocket/hit";
			
			break;
		//战舰的炮弹
		case (int)SOLDIER_DATA_T.SDT_FLEET_ARTILLERY:
			animName = "howitzer/hit";
			break;
		}
		
		return animName;
	}

	private void MatrixPlay(string AnimName)
	{
		TroopAnimation.Play(AnimName);
	}

	/// <summary>
	/// Clears the delegate before calling back, so one animation end reports only once.
	/// </summary>
	public void AttackComplete(UISpriteAnimation anim)
	{
		anim.animationCompleteDelegate = null;
		if(AnimEndCallBack != null) {
			AnimEndCallBack(this);
		}
	}

	void AnimComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		sprite.animationCompleteDelegate = null;
		if(AnimEndCallBack != null) {
			AnimEndCallBack(this);
		}
	}

	/// <summary>
	/// Plays this side's scene position tween, and CloseShockScreen resets it 0.6 s later.
	/// </summary>
	void ShockScreen() {
		if(now_matrix_data.Attack) {
			left_scene.GetComponent<TweenPosition>().Play(true);
		}
		else {
			right_scene.GetComponent<TweenPosition>().Play(true);
		}
		
		StartCoroutine("CloseShockScreen",0.6f);
	}

	/// <summary>
	/// Resets and disables the tween, then puts the scene back at scene_pos, because the tween can
	/// leave it offset.
	/// </summary>
	IEnumerator CloseShockScreen(float delay)	
	{
		yield return new WaitForSeconds(delay);
		if(now_matrix_data.Attack) {
			left_scene.GetComponent<UITweener>().Reset();
			left_scene.GetComponent<TweenPosition>().enabled = false;
			left_scene.transform.localPosition = scene_pos;
		}
		else {
			right_scene.GetComponent<UITweener>().Reset();
			right_scene.GetComponent<TweenPosition>().enabled = false;
			right_scene.transform.localPosition = scene_pos;
		}
	}

	/// <summary>
	/// Types not listed play no sound.
	/// </summary>
	void PlayHitSound(int soldier_type,int level) {

		switch(soldier_type)
		{
		case (int)SOLDIER_DATA_T.SDT_TANK:
			SoundManager.PlayTankHit();
			break;
		case (int)SOLDIER_DATA_T.SDT_HOWITZER:
			SoundManager.PlayHowitzerHit();
			break;
		case (int)SOLDIER_DATA_T.SDT_AIRCRAFT:
			SoundManager.PlayAirecraftHit();
			break;
		case (int)SOLDIER_DATA_T.SDT_ROCKET:
			if(level < 100) {
				SoundManager.PlayRocketHit();
			}
			else {
				SoundManager.PlayRocketHit();
			}
			break;
		//战舰的炮弹
		case (int)SOLDIER_DATA_T.SDT_FLEET_ARTILLERY:
			SoundManager.PlayArtilleryHit();
			break;
		case (int)SOLDIER_DATA_T.SDT_FLEET_MISSILE:
			SoundManager.PlayMissileHit();
			break;
		}
	}
}
