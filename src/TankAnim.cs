/*
 * Drives one battle unit's tank visuals on a BattleMatrix's GameObject. InitialData must run
 * first: it attaches or reuses the component, records the rest position and places the dust, smoke
 * and fire effects by side and SoldierLevel. StartMove bobs the tank after a random delay until
 * StopMove clears the move flag. Attack interrupts this with a short recoil, plays fire, smoke and
 * sound, and spawns a bullet under the side's root. After the recoil it tweens back to rest and
 * resumes bobbing, and half a second after Attack the matrix's AnimEndCallBack is invoked.
 */
using UnityEngine;
using System;
using System.Collections;

public class TankAnim : MonoBehaviour
{
	/// <summary>
	/// Rest position captured in InitialData; the bobbing tween and MoveBack both aim at it, so it
	/// must be set before StartMove or Attack.
	/// </summary>
	public Vector3 original_pos;
	public Vector3 fire_anim_pos;
	private BattleMatrix now_matrix;
    /// <summary>
    /// Gate checked by MoveAmim; StopMove clears it so any later restart, including the one queued
    /// by MoveBack after an attack, does nothing.
    /// </summary>
    public bool move;

	void Start ()
	{

	}
	
	void Update ()
	{
	
	}

	public static TankAnim InitialData(BattleMatrix matrix)
	{
		// Dust effects are enabled for every level, including levels outside 1 to 5 that the
		// branches below give no tuned position.
		matrix.dust_anim1.gameObject.SetActive(true);
		matrix.dust_anim2.gameObject.SetActive(true);
		// Reuses an existing TankAnim so repeated calls for the same matrix reconfigure one
		// component instead of stacking several.
		TankAnim anim_script = matrix.gameObject.GetComponent<TankAnim> ();
		if (anim_script == null) {
			anim_script = matrix.gameObject.AddComponent<TankAnim>();
		}
        anim_script.move = true;
		anim_script.original_pos = matrix.gameObject.transform.localPosition;
		anim_script.now_matrix = matrix;

        // Attack selects the facing: attacking units get effect offsets toward the upper right,
        // others are mirrored with the fire effect rotated and placed lower left. Levels 4 and 5
        // share positions on the attacking side.
        if (matrix.now_matrix_data.Attack)
        {
            if (matrix.now_matrix_data.SoldierLevel == 1)
            {
                matrix.dust_anim1.transform.localPosition = new Vector3(-3.2f, -15.9f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(-15.2f, -7.6f, 0f);
                matrix.tank_smoke_anim.transform.localPosition = new Vector3(-6.1f, -4.5f, 0f);

                matrix.fire_anim.transform.localPosition = new Vector3(85.6f, 54.4f, -1f);
            }
            else if (matrix.now_matrix_data.SoldierLevel == 2)
            {
                matrix.dust_anim1.transform.localPosition = new Vector3(-3.2f, -13.8f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(-15.2f, -4.83f, 0f);
                matrix.tank_smoke_anim.transform.localPosition = new Vector3(-8.9f, -2f, 0f);

                matrix.fire_anim.transform.localPosition = new Vector3(87.4f, 59.7f, -1f);
            }
            else if (matrix.now_matrix_data.SoldierLevel == 3)
            {
                matrix.dust_anim1.transform.localPosition = new Vector3(-3.2f, -15f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(-15.2f, -6.7f, 0f);
                matrix.tank_smoke_anim.transform.localPosition = new Vector3(-9.9f, -4.5f, 0f);

                matrix.fire_anim.transform.localPosition = new Vector3(84.6f, 58.4f, -1f);
            }
            else if (matrix.now_matrix_data.SoldierLevel == 4)
            {
                matrix.dust_anim1.transform.localPosition = new Vector3(0.7f, -16.9f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(-16.6f, -5f, 0f);
                matrix.tank_smoke_anim.transform.localPosition = new Vector3(-5f, -4.8f, 0f);
                matrix.fire_anim.transform.localPosition = new Vector3(94.4f, 58.8f, -1f);
            }
            else if (matrix.now_matrix_data.SoldierLevel == 5)
            {
                matrix.dust_anim1.transform.localPosition = new Vector3(0.7f, -16.9f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(-16.6f, -5f, 0f);
                
                matrix.tank_smoke_anim.transform.localPosition = new Vector3(-5f, -4.8f, 0f);
                matrix.fire_anim.transform.localPosition = new Vector3(94.4f, 58.8f, -1f);
            }
            else
            {
                // Unknown attacking levels put both dust effects at the parent's origin and leave
                // the smoke effect where it was.
                matrix.dust_anim1.transform.localPosition = new Vector3(0, 0, 0);
                matrix.dust_anim2.transform.localPosition = new Vector3(0, 0, 0);
                matrix.fire_anim.transform.localPosition = new Vector3(104f, 66f, -1f);
            }
        }
        else
        {
            if (matrix.now_matrix_data.SoldierLevel == 1)
            {
                matrix.dust_anim1.transform.localPosition = new Vector3(28.5f, 0, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(18.2f, 13.7f, 0f);

                matrix.tank_smoke_anim.transform.localPosition = new Vector3(18f, 2f, 0f);
                // Euler (180, 0, 128) flips the fire effect about x and turns it 128 degrees about
                // z; only this side sets a rotation, so attacking units keep whatever rotation the
                // fire effect already has.
                Quaternion rotation = new Quaternion();
                rotation.eulerAngles = new Vector3(180, 0, 128);
                matrix.fire_anim.transform.localRotation = rotation;
                matrix.fire_anim.transform.localPosition = new Vector3(-68f, -22.8f, -1f);
            }
            else if (matrix.now_matrix_data.SoldierLevel == 2)
            {
                matrix.dust_anim1.transform.localPosition = new Vector3(25.64f, 2.3f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(13f, 16.9f, 0f);

                matrix.tank_smoke_anim.transform.localPosition = new Vector3(16.7f, 4.3f, 0);
                Quaternion rotation = new Quaternion();//角度轉換
                rotation.eulerAngles = new Vector3(180, 0, 128);
                matrix.fire_anim.transform.localRotation = rotation;
                matrix.fire_anim.transform.localPosition = new Vector3(-78f, -21.7f, -1f);
            }
            else if (matrix.now_matrix_data.SoldierLevel == 3)
            {
                matrix.dust_anim1.transform.localPosition = new Vector3(25.6f, 0.7f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(13f, 15.3f, 0f);

                matrix.tank_smoke_anim.transform.localPosition = new Vector3(19.7f, 4.9f, 0);
                Quaternion rotation = new Quaternion();//角度轉換
                rotation.eulerAngles = new Vector3(180, 0, 128);
                matrix.fire_anim.transform.localRotation = rotation;
                matrix.fire_anim.transform.localPosition = new Vector3(-72.5f, -18.1f, -1f);
            }
            else if (matrix.now_matrix_data.SoldierLevel == 4)
            {
                matrix.dust_anim1.transform.localPosition = new Vector3(27.2f, -2.2f, -2);
                matrix.dust_anim2.transform.localPosition = new Vector3(17.2f, 16f, 0f);

                matrix.tank_smoke_anim.transform.localPosition = new Vector3(22.6f, 2.4f, 0);
                Quaternion rotation = new Quaternion();//角度轉換
                rotation.eulerAngles = new Vector3(180, 0, 128);
                matrix.fire_anim.transform.localRotation = rotation;
                matrix.fire_anim.transform.localPosition = new Vector3(-74.4f, -24.2f, -1f);
            }
            else if (matrix.now_matrix_data.SoldierLevel == 5)
            {
				matrix.dust_anim1.transform.localPosition = new Vector3(27.2f, -2.2f, -2);
				matrix.dust_anim2.transform.localPosition = new Vector3(17.2f, 16f, 0f);

				matrix.tank_smoke_anim.transform.localPosition = new Vector3(22.6f, 2.4f, 0);
                Quaternion rotation = new Quaternion();//角度轉換
                rotation.eulerAngles = new Vector3(180, 0, 128);
                matrix.fire_anim.transform.localRotation = rotation;
                matrix.fire_anim.transform.localPosition = new Vector3(-72.4f, -35f, -1f);
            }
            else
            {
                // Unknown defending levels only place and rotate the fire effect; dust and smoke
                // keep their previous positions.
                Quaternion rotation = new Quaternion();//角度轉換
                rotation.eulerAngles = new Vector3(180, 0, 128);
                matrix.fire_anim.transform.localRotation = rotation;
                matrix.fire_anim.transform.localPosition = new Vector3(-80f, -32f, -1f);
            }
        }
		return anim_script;
	}

	public void StartMove()
	{
        // Started by name so StopMove and Attack can cancel a start that is still waiting.
        StartCoroutine ("StartMoveDelay");
	}

	public void StopMove()
	{
		StopCoroutine ("StartMoveDelay");
		// Disabling the tween freezes the tank where it is rather than returning it to
		// original_pos.
		TweenPosition tween = GetComponent<TweenPosition> ();
		if(tween){
			tween.enabled = false;
		}
        move = false;
	}

	IEnumerator StartMoveDelay()
	{
		// Integer Random.Range(1, 10) gives 1 to 9, so the wait is 0.2 to 1.8 seconds in steps of
		// 0.2, which staggers tanks started together.
		float delay = UnityEngine.Random.Range(1, 10) * 0.2f;
		yield return new WaitForSeconds (delay);
		MoveAmim ();
	}

	public void MoveAmim()
    {
        if (!move)
            return;

        // Ping-pongs between the current position and 5 units below rest, 1.5 seconds each way,
        // until the tween is disabled or replaced.
        Vector3 dest_pos = new Vector3(original_pos.x,original_pos.y-5,original_pos.z);
        TweenPosition move_tween = TweenPosition.Begin(this.gameObject,1.5f,dest_pos);
        if(move_tween!=null)
        {
            move_tween.style=UITweener.Style.PingPong;
            move_tween.method=UITweener.Method.Linear;
            move_tween.Play(true);
        }
    }

	/// <summary>
	/// Tween-finish overload of StartMove: restarts bobbing at once, with no random delay, and only
	/// if move is still true.
	/// </summary>
	public void StartMove(UITweener tween)
	{
		MoveAmim ();
	}

    public void MoveBack(UITweener tween)
    {
        Vector3 dest_pos = new Vector3(original_pos.x, original_pos.y, original_pos.z);
        TweenPosition move_tween = TweenPosition.Begin(this.gameObject, 1f, dest_pos);
        if (move_tween != null)
        {
            move_tween.method = UITweener.Method.Linear;
            move_tween.Play(true);
            // Chaining the restart here means bobbing resumes only after the 1 second return to
            // rest completes.
            move_tween.onFinished = StartMove;
        }
    }

	public void Attack(BattleTickData battle_data)
    {
        StopCoroutine("StartMoveDelay");

        // Recoil is measured from the current, possibly mid-bob, position: 10 units down in 0.05
        // seconds, after which MoveBack returns to original_pos, not to this start.
        Vector3 dest_pos = new Vector3(transform.localPosition.x, transform.localPosition.y-10, transform.localPosition.z);
        TweenPosition move_tween = TweenPosition.Begin(this.gameObject, 0.05f, dest_pos);
        if (move_tween != null)
        {
            move_tween.method = UITweener.Method.Linear;
            move_tween.Play(true);
            move_tween.onFinished = MoveBack;
        }

        // Frame rate is set before each play so the fire animation runs at 12 frames per second
        // whatever it was before.
        now_matrix.fire_anim.framesPerSecond = 12;
        now_matrix.fire_anim.Play("tank_fire");

        now_matrix.tank_smoke_anim.gameObject.SetActive(true);
        now_matrix.tank_smoke_anim.Play("tank/smoke");

        SoundManager.PlayTankFire();

        // The end callback fires on a fixed 0.5 second timer, independent of the recoil and the
        // bullet.
        StartCoroutine("AttackCallbackDelay");

        // Muzzle point is the tank's current local position plus a per-side, per-level offset;
        // e.g. an attacking level 2 tank at (100, -5, 0) gives (152, 181, 0). Levels outside 1 to
        // 5 leave pos at (0, 0, 0).
        Vector3 pos = new Vector3();
        if (now_matrix.now_matrix_data.Attack)
        {
            if (now_matrix.now_matrix_data.SoldierLevel == 1)
            {
                pos = transform.localPosition + new Vector3(54f, 186f, 0);
            }
            else if (now_matrix.now_matrix_data.SoldierLevel == 2)
            {
                pos = transform.localPosition + new Vector3(52f, 186f, 0);
            }
            else if (now_matrix.now_matrix_data.SoldierLevel == 3)
            {
                pos = transform.localPosition + new Vector3(52f, 186f, 0);
            }
            else if (now_matrix.now_matrix_data.SoldierLevel == 4)
            {
                pos = transform.localPosition + new Vector3(54f, 186f, 0);
            }
            else if (now_matrix.now_matrix_data.SoldierLevel == 5)
            {
                pos = transform.localPosition + new Vector3(54f, 186f, 0);
            }
        }
        else
        {
            if (now_matrix.now_matrix_data.SoldierLevel == 1)
            {
                pos = transform.localPosition + new Vector3(62.5f, 163, 0);
            }
            else if (now_matrix.now_matrix_data.SoldierLevel == 2)
            {
                pos = transform.localPosition + new Vector3(64.5f, 177, 0);
            }
            else if (now_matrix.now_matrix_data.SoldierLevel == 3)
            {
                pos = transform.localPosition + new Vector3(65f, 172, 0);
            }
            else if (now_matrix.now_matrix_data.SoldierLevel == 4)
            {
                pos = transform.localPosition + new Vector3(62.5f, 176, 0);
            }
            else if (now_matrix.now_matrix_data.SoldierLevel == 5)
            {
                pos = transform.localPosition + new Vector3(59.5f, 176, 0);
            }
        }


        // The bullet is a copy of the matrix's fire_bullet added under left_root for attacking
        // units or right_root otherwise; Fire is skipped when the copy has no FireBullet.
        if (now_matrix.now_matrix_data.Attack)
        {
            GameObject clone = NGUITools.AddChild(now_matrix.left_root, now_matrix.fire_bullet.gameObject);
            FireBullet script = clone.GetComponent<FireBullet>();
            if (script != null)
            {
                clone.GetComponent<FireBullet>().Fire(now_matrix.now_matrix_data,pos);
            }
        }
        else
        {
            GameObject clone = NGUITools.AddChild(now_matrix.right_root, now_matrix.fire_bullet.gameObject);
            FireBullet script = clone.GetComponent<FireBullet>();
            if (script != null)
            {
                clone.GetComponent<FireBullet>().Fire(now_matrix.now_matrix_data, pos);
            }
        }


    }

	public void TankFireAnimMove(float move_time,GameObject fire_obj)
	{
		// fire_anim_pos is one field shared by all calls; the finish handler restores whatever
		// position the most recent call recorded.
		fire_anim_pos = fire_obj.transform.localPosition;
		Vector3 pos = fire_obj.transform.localPosition;
        if (now_matrix.now_matrix_data.Attack)
        {
			// Both sides use the same (200, 160, 0) offset.
			pos += new Vector3(200, 160, 0);
        }
        else
        {
			pos += new Vector3(200, 160, 0);
        }
		TweenPosition tween_pos = TweenPosition.Begin (fire_obj, move_time, pos);
		if (tween_pos != null) {
			// The move waits 0.2 seconds, travels the offset over move_time, then snaps back to
			// its start on finish.
			tween_pos.delay=0.2f;
			tween_pos.method = UITweener.Method.Linear;
			tween_pos.Play (true);
			tween_pos.onFinished = TankFireAnimMoveFinish;
		}
	}

	public void TankFireAnimMoveFinish(UITweener tween)
	{
		tween.gameObject.transform.localPosition = fire_anim_pos;
	}

	IEnumerator AttackCallbackDelay()
	{
		yield return new WaitForSeconds(0.5f);
		// The null check lets matrices without a listener still animate.
		if (now_matrix.AnimEndCallBack != null)
        {
			now_matrix.AnimEndCallBack(now_matrix);
		}
	}

}
