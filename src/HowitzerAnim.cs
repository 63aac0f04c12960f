/*
 * Animates one howitzer unit on a BattleMatrix with an idle bob while waiting, a recoil-and-fire
 * sequence for each shot, and outgoing FireBullet shells. InitialData must run first, because it
 * attaches this component, records original_pos and the matrix, and places the dust, smoke and
 * fire effect sprites for the unit's side and level. StartMove begins the bob after a random
 * delay. Attack cancels that delay and fires one shot per defender every 0.4 seconds; each recoil
 * tweens back to original_pos and then restarts the bob. After the last shot the matrix's
 * AnimEndCallBack is invoked.
 */
using UnityEngine;
using System.Collections;

public class HowitzerAnim : MonoBehaviour {
	/// <summary>
	/// Resting local position recorded in InitialData; the bob and the return after recoil are
	/// measured from it, not from the current position.
	/// </summary>
	public Vector3 original_pos;
	/// <summary>
	/// Owning matrix, set by InitialData. Every effect, root and data lookup in the attack path
	/// goes through it, so it must be set before Attack.
	/// </summary>
	BattleMatrix now_matrix;
	/// <summary>
	/// Shots still to fire. AttackCoroutine decrements it before each AttackAnim call, so
	/// AttackAnim sees 0 on the final shot.
	/// </summary>
	public int attack_step = 0;
	/// <summary>
	/// Gate checked by MoveAmim; StopMove clears it, so the chain from MoveBack back into MoveAmim
	/// stops.
	/// </summary>
	public bool move = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Reuses an existing HowitzerAnim on the matrix object or adds one, so repeated calls don't
	/// stack components. Effect offsets are set per level 1 to 5 for each side. Any other level
	/// leaves the dust sprites where they were and sets only the smoke and fire positions.
	/// </summary>
	public static HowitzerAnim InitialData(BattleMatrix matrix)
	{
		matrix.dust_anim1.gameObject.SetActive(true);
		matrix.dust_anim2.gameObject.SetActive(true);
		
		HowitzerAnim anim = matrix.gameObject.GetComponent<HowitzerAnim>();
		if(anim == null)
		{
			anim = matrix.gameObject.AddComponent<HowitzerAnim>();
		}

		anim.move = true;
		anim.original_pos = matrix.gameObject.transform.localPosition;
		anim.now_matrix = matrix;
		// 方向
		if(matrix.now_matrix_data.Attack)
		{
			// Only the non-Attack layout below sets a rotation on fire_anim, so on this side the
			// sprite keeps whatever rotation it already has.
			if(matrix.now_matrix_data.SoldierLevel == 1)
			{
				matrix.dust_anim1.transform.localPosition = new Vector3(-7.1f,-25.5f,-2);
				matrix.dust_anim2.transform.localPosition = new Vector3(-20.7f,-14.1f,0);
				matrix.tank_smoke_anim.transform.localPosition = new Vector3(-11,-11,0);
				matrix.fire_anim.transform.localPosition = new Vector3(78,74,-3);
			}
			else if(matrix.now_matrix_data.SoldierLevel == 2)
			{
				matrix.dust_anim1.transform.localPosition = new Vector3(-7.1f,-26.8f,-2);
				matrix.dust_anim2.transform.localPosition = new Vector3(-20.7f,-13.9f,0);
				matrix.tank_smoke_anim.transform.localPosition = new Vector3(-11,-11,0);
				matrix.fire_anim.transform.localPosition = new Vector3(92,78,-3);
			}
			else if(matrix.now_matrix_data.SoldierLevel == 3)
			{
				matrix.dust_anim1.transform.localPosition = new Vector3(-4.3f,-27.5f,-2);
				matrix.dust_anim2.transform.localPosition = new Vector3(-21.5f,-16.6f,0);
				matrix.tank_smoke_anim.transform.localPosition = new Vector3(-11,-11,0);
				matrix.fire_anim.transform.localPosition = new Vector3(102,84,-3);
			}
			else if(matrix.now_matrix_data.SoldierLevel == 4)
			{
				matrix.dust_anim1.transform.localPosition = new Vector3(-4.3f,-28.5f,-2);
				matrix.dust_anim2.transform.localPosition = new Vector3(-21.5f,-17.4f,0);
				matrix.tank_smoke_anim.transform.localPosition = new Vector3(-11,-11,0);
				matrix.fire_anim.transform.localPosition = new Vector3(102,84,-3);
			}
			else if(matrix.now_matrix_data.SoldierLevel == 5)
			{
				matrix.dust_anim1.transform.localPosition = new Vector3(-4.3f,-28.5f,-2);
				matrix.dust_anim2.transform.localPosition = new Vector3(-21.5f,-17.4f,0);
				matrix.tank_smoke_anim.transform.localPosition = new Vector3(-10,-17,0);
				matrix.fire_anim.transform.localPosition = new Vector3(102,84,-3);
			}
			else
			{
				matrix.tank_smoke_anim.transform.localPosition = new Vector3(-11,-11,0);
				matrix.fire_anim.transform.localPosition = new Vector3(80,80,-1);
			}
		}
		else
		{
			if(matrix.now_matrix_data.SoldierLevel == 1)
			{
				matrix.dust_anim1.transform.localPosition = new Vector3(34.3f,2.6f,-2);
				matrix.dust_anim2.transform.localPosition = new Vector3(28.7f,17f,0);
				matrix.tank_smoke_anim.transform.localPosition = new Vector3(27.1f,3.1f,0);
				Quaternion r1 = new Quaternion();
				// Every non-Attack level applies this same flip to fire_anim; only the positions
				// differ between levels.
				r1.eulerAngles = new Vector3(180,0,128);
				matrix.fire_anim.transform.localRotation = r1;
				matrix.fire_anim.transform.localPosition = new Vector3(-60,22,-1);
			}
			else if(matrix.now_matrix_data.SoldierLevel == 2)
			{
				matrix.dust_anim1.transform.localPosition = new Vector3(39,2.8f,-2);
				matrix.dust_anim2.transform.localPosition = new Vector3(33.8f,20.4f,0);
				matrix.tank_smoke_anim.transform.localPosition = new Vector3(27.1f,3.1f,0);
				Quaternion r1 = new Quaternion();
				r1.eulerAngles = new Vector3(180,0,128);
				matrix.fire_anim.transform.localRotation = r1;
				matrix.fire_anim.transform.localPosition = new Vector3(-65,13,-1);
			}
			else if(matrix.now_matrix_data.SoldierLevel == 3)
			{
				matrix.dust_anim1.transform.localPosition = new Vector3(39f,3.1f,-2);
				matrix.dust_anim2.transform.localPosition = new Vector3(28.4f,19.8f,0);
				matrix.tank_smoke_anim.transform.localPosition = new Vector3(27.1f,3.1f,0);
				Quaternion r1 = new Quaternion();
				r1.eulerAngles = new Vector3(180,0,128);
				matrix.fire_anim.transform.localRotation = r1;
				matrix.fire_anim.transform.localPosition = new Vector3(-68,15,-1);
			}
			else if(matrix.now_matrix_data.SoldierLevel == 4)
			{
				matrix.dust_anim1.transform.localPosition = new Vector3(42.1f,0,-2);
				matrix.dust_anim2.transform.localPosition = new Vector3(32f,16.6f,0);
				matrix.tank_smoke_anim.transform.localPosition = new Vector3(37.7f,-0.8f,0);
				Quaternion r1 = new Quaternion();
				r1.eulerAngles = new Vector3(180,0,128);
				matrix.fire_anim.transform.localRotation = r1;
				matrix.fire_anim.transform.localPosition = new Vector3(-65,11,-1);
			}
			else if(matrix.now_matrix_data.SoldierLevel == 5)
			{
				matrix.dust_anim1.transform.localPosition = new Vector3(42.1f,0,-2);
				matrix.dust_anim2.transform.localPosition = new Vector3(32f,16.6f,0);
				matrix.tank_smoke_anim.transform.localPosition = new Vector3(35f,3f,0);
				Quaternion r1 = new Quaternion();
				r1.eulerAngles = new Vector3(180,0,128);
				matrix.fire_anim.transform.localRotation = r1;
				matrix.fire_anim.transform.localPosition = new Vector3(-65,11,-1);
			}
			else
			{
				Quaternion r1 = new Quaternion();
				r1.eulerAngles = new Vector3(180,0,128);
				matrix.fire_anim.transform.localRotation = r1;
				matrix.fire_anim.transform.localPosition = new Vector3(-60,5,-1);
			}
		}
		return anim;
	}

	/// <summary>
	/// Starts the move.
	/// </summary>
	public void StartMove()
	{
		// The coroutine is started by name so StopMove and Attack can cancel it with
		// StopCoroutine(string).
		StartCoroutine("StartMoveDelay");
	}

	public void StopMove()
	{
		// Cancels a pending delayed start and then disables the tween, so the unit stops where it
		// is rather than returning to original_pos.
		StopCoroutine("StartMoveDelay");
		TweenPosition tween = GetComponent<TweenPosition>();
		if(tween)
		{
			tween.enabled = false;
		}

		move = false;
	}

	IEnumerator StartMoveDelay()
	{
		// The integer overload of Random.Range excludes its upper bound, so the delay is 1 to 9
		// steps of 0.2 s, from 0.2 to 1.8 s, and each unit starts at a different moment.
		float delay = Random.Range(1,10) * 0.2f;
		yield return new WaitForSeconds(delay);
		MoveAmim();
	}

	/// <summary>
	/// Moves the amim.
	/// </summary>
	public void MoveAmim()
	{
		// Returns early once StopMove has cleared move, which also ends the MoveBack to StartMove
		// chain.
		if(!move)
		{
			return ;
		}
		Vector3 topos = new Vector3(original_pos.x,original_pos.y - 5,original_pos.z);

		// PingPong runs between the current position and 5 units below original_pos, 1.5 s each
		// way, until the tween is disabled or restarted.
		TweenPosition tween_pos = TweenPosition.Begin(this.gameObject,1.5f,topos);
		if(tween_pos != null)
		{
			tween_pos.style = UITweener.Style.PingPong;
			tween_pos.method = UITweener.Method.Linear;
			tween_pos.Play(true);
		}
	}

	/// <summary>
	/// 移动回调
	/// </summary>
	/// <param name="tween">Tween.</param>
	public void StartMove(UITweener tween)
	{
		// Tween-finish overload used by MoveBack; it resumes the bob once the unit is back at
		// rest.
		MoveAmim();	
	}

	/// <summary>
	/// 移动回调
	/// </summary>
	/// <param name="tween">Tween.</param>
	public void MoveBack(UITweener tween)
	{
		// Returns to original_pos over 1 s after a recoil, then resumes bobbing through the
		// StartMove overload.
		Vector3 topos = new Vector3(original_pos.x,original_pos.y,original_pos.z);

		TweenPosition tween_pos = TweenPosition.Begin(this.gameObject,1f,topos);
		if(tween_pos != null)
		{
			tween_pos.method = UITweener.Method.Linear;
			tween_pos.Play(true);
			tween_pos.onFinished = StartMove;
		}
	}

	/// <summary>
	/// Attack the specified battle_data.
	/// </summary>
	/// <param name="battle_data">Battle data.</param>
	public void Attack(BattleTickData battle_data)
	{
		// One shot per entry in DefenseData; an empty array fires nothing and never reaches
		// AnimEndCallBack.
		attack_step = battle_data.DefenseData.Length;
		// Cancels a pending idle start so it cannot begin bobbing during the volley.
		StopCoroutine("StartMoveDelay");
		StartCoroutine("AttackCoroutine");
	}

	IEnumerator AttackCoroutine()
	{
		// Example: with 3 defenders, shots fire at 0, 0.4 and 0.8 s, and AttackAnim sees
		// attack_step as 2, 1 and 0. The last shot schedules the end callback 0.5 s later, at 1.3
		// s.
		while(attack_step > 0)
		{
			attack_step --;
			AttackAnim();
			SoundManager.PlayHowitzerFire();
			yield return new WaitForSeconds(0.4f);
		}
	}

	/// <summary>
	/// Attacks the anim.
	/// </summary>
	public void AttackAnim()
	{
		// The recoil target is 6 units below the current position, which may be mid-bob; MoveBack
		// then returns to original_pos, not to this start.
		Vector3 topos = new Vector3(transform.localPosition.x,transform.localPosition.y - 6,transform.localPosition.z);

		TweenPosition tween_pos = TweenPosition.Begin(this.gameObject,0.05f,topos);
		if(tween_pos != null)
		{
			tween_pos.method = UITweener.Method.Linear;
			tween_pos.Play(true);
			tween_pos.onFinished = MoveBack;
		}

		if(attack_step == 0)
		{
			// Only the final shot schedules the end callback.
			StartCoroutine("AttackCallbackDelay");
		}
		else
		{
			// On earlier shots any completion delegate on fire_anim is cleared; on the final shot
			// it is left untouched.
			now_matrix.fire_anim.animationCompleteDelegate = null;
		}

		// 播放
		now_matrix.TroopAnimation.Play(GetHowitzerAnimName(now_matrix.now_matrix_data.SoldierLevel));
		// The fire animation is set to 12 frames per second before each play.
		now_matrix.fire_anim.framesPerSecond = 12;
		// 播放炮火动画
		now_matrix.fire_anim.Play("howitzer_fire");
		// 播放尘土动画
		now_matrix.tank_smoke_anim.gameObject.SetActive(true);
		now_matrix.tank_smoke_anim.Play("tank/smoke");

		// Muzzle point relative to the unit's current position, set per side and level. A level
		// outside 1 to 5 leaves it at (0,0,0), which Fire then uses as the bullet start.
		Vector3 fire_pos = new Vector3();
		if(now_matrix.now_matrix_data.Attack)
		{
			if(now_matrix.now_matrix_data.SoldierLevel == 1)
			{
				fire_pos = transform.localPosition + new Vector3(38f,182.8f,0);
			}
			else if(now_matrix.now_matrix_data.SoldierLevel == 2)
			{
				fire_pos = transform.localPosition + new Vector3(39f,182.8f,0);
			}
			else if(now_matrix.now_matrix_data.SoldierLevel == 3)
			{
				fire_pos = transform.localPosition + new Vector3(41f,182.8f,0);
			}
			else if(now_matrix.now_matrix_data.SoldierLevel == 4)
			{
				fire_pos = transform.localPosition + new Vector3(41f,182.8f,0);
			}
			else if(now_matrix.now_matrix_data.SoldierLevel == 5)
			{
				fire_pos = transform.localPosition + new Vector3(41f,182.8f,0);
			}
		}
		else
		{
			if(now_matrix.now_matrix_data.SoldierLevel == 1)
			{
				fire_pos = transform.localPosition + new Vector3(72.5f,142f,0);
			}
			else if(now_matrix.now_matrix_data.SoldierLevel == 2)
			{
				fire_pos = transform.localPosition + new Vector3(71f,148f,0);
			}
			else if(now_matrix.now_matrix_data.SoldierLevel == 3)
			{
				fire_pos = transform.localPosition + new Vector3(74.4f,149.5f,0);
			}
			else if(now_matrix.now_matrix_data.SoldierLevel == 4)
			{
				fire_pos = transform.localPosition + new Vector3(71f,148f,0);
			}
			else if(now_matrix.now_matrix_data.SoldierLevel == 5)
			{
				fire_pos = transform.localPosition + new Vector3(71f,148f,0);
			}
		}

		if(now_matrix.now_matrix_data.Attack)
		{
			// The shell is an instance of the fire_bullet prefab, parented under left_root on the
			// Attack side and under right_root otherwise. Fire receives the same matrix data, so
			// its left_matrix follows this side too.
			GameObject child = NGUITools.AddChild(now_matrix.left_root,now_matrix.fire_bullet.gameObject);
			FireBullet fire_anim = child.GetComponent<FireBullet>();
			if(fire_anim != null)
			{
				child.GetComponent<FireBullet>().Fire(now_matrix.now_matrix_data,fire_pos);
			}
		}
		else
		{
			GameObject child = NGUITools.AddChild(now_matrix.right_root,now_matrix.fire_bullet.gameObject);
			FireBullet fire_anim = child.GetComponent<FireBullet>();
			if(fire_anim != null)
			{
				child.GetComponent<FireBullet>().Fire(now_matrix.now_matrix_data,fire_pos);
			}
		}
	}

	IEnumerator AttackCallbackDelay()
	{
		// Half a second after the final shot, passes the matrix to AnimEndCallBack if one is
		// registered.
		yield return new WaitForSeconds(0.5f);
		if(now_matrix.AnimEndCallBack != null)
		{
			now_matrix.AnimEndCallBack(now_matrix);
		}
	}

	/// <summary>
	/// Builds the troop animation name from side and level, so level 3 on the Attack side gives the
	/// level3 left clip. A level outside 1 to 5 returns an empty string.
	/// </summary>
	public string GetHowitzerAnimName(int level)
	{
		string animName = string.Empty;
		if(now_matrix.now_matrix_data.Attack)
		{
			if(level == 1)
			{
				animName = "howitzer/attack/level1/left";
			}
			else if(level == 2)
			{
				animName = "howitzer/attack/level2/left";
			}
			else if(level == 3)
			{
				animName = "howitzer/attack/level3/left";
			}
			else if(level == 4)
			{
				animName = "howitzer/attack/level4/left";
			}
			else if(level == 5)
			{
				animName = "howitzer/attack/level5/left";
			}
		}
		else
		{
			if(level == 1)
			{
				animName = "howitzer/attack/level1/right";
			}
			else if(level == 2)
			{
				animName = "howitzer/attack/level2/right";
			}
			else if(level == 3)
			{
				animName = "howitzer/attack/level3/right";
			}
			else if(level == 4)
			{
				animName = "howitzer/attack/level4/right";
			}
			else if(level == 5)
			{
				animName = "howitzer/attack/level5/right";
			}
		}
		return animName;
	}
}
