/*
 * Plays a one-shot missile barrage. Fire activates the object, plays the background tween forward
 * and starts coroutines that each wait their own delay from that moment: the rocket animation,
 * five launch sounds, paired launches at 1.2, 1.4 and 1.6 seconds, the background revert at 2.0
 * and shutdown at 2.5. Each launch plays two of the six fire sprites, spawns a rocket at each
 * sprite that flies 500 units up and destroys itself, and restarts one shared white flash.
 */
using UnityEngine;
using System.Collections;

public class ShipMissileAnim : MonoBehaviour
{
	public GameObject rocket_bullet;
	public tk2dAnimatedSprite rocket_anim;
	public tk2dSprite flash_sprite;

	public tk2dAnimatedSprite fire_anim1;
	public tk2dAnimatedSprite fire_anim2;

	public tk2dAnimatedSprite fire_anim3;
	public tk2dAnimatedSprite fire_anim4;

	public tk2dAnimatedSprite fire_anim5;
	public tk2dAnimatedSprite fire_anim6;

	public TweenColor bg_tween;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Fire()
    {
        // The object is activated first because Unity cannot start coroutines on an inactive
        // GameObject.
        this.gameObject.SetActive(true);
        bg_tween.Play(true);

        StartCoroutine("RocketAnimDelay",0.2f);

        StartCoroutine("RocketAnimSound", 0.3f);

		StartCoroutine("FireAnim1Delay",1.2f);
		StartCoroutine("FireAnim2Delay",1.4f);
		StartCoroutine("FireAnim3Delay",1.6f);

        StartCoroutine("BlackRevertDelay",2.0f);
        StartCoroutine("CloseDelay",2.5f);
    }

	private void FireRocket(Vector3 from_pos)
    {
        // Pushes the rocket 20 units further along z on the sprite's own side of zero, e.g. z -1
        // becomes -21 and z 3 becomes 23; z exactly 0 becomes +20.
        if (from_pos.z < 0)
        {
            from_pos += new Vector3(0, 0, -20) ;
        }
        else
        {
            from_pos += new Vector3(0, 0, 20) ;
        }

		GameObject clone_obj = NGUITools.AddChild(this.gameObject, rocket_bullet);
        clone_obj.transform.localScale = new Vector3(0.5f, 0.5f,1f);
		clone_obj.transform.localPosition = from_pos;
        FireMoveRocket(clone_obj, 0.5f, from_pos);
		// Stopping by name before restarting keeps a single flash running, so the two rockets of a
		// pair give one flash, not two overlapping ones.
		StopCoroutine ("PlayFlashDelay");
		StartCoroutine ("PlayFlashDelay",0);
	}

	public void FireMoveRocket(GameObject rocket,float move_time,Vector3 from_pos)
	{
        Vector3 dest_pos = from_pos + new Vector3(0,500,0) ;
        TweenPosition move_tween = TweenPosition.Begin(rocket, move_time, dest_pos);
        if(move_tween!=null)
        {
            move_tween.method=UITweener.Method.Linear;
            move_tween.Play(true);
            move_tween.onFinished= MoveFinish;
        }

	}

    void MoveFinish(UITweener tween)
    {
        GameObject.Destroy(tween.gameObject);
    }

	IEnumerator RocketAnimDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		rocket_anim.Play ();
	}


    IEnumerator RocketAnimSound(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Five sounds 0.15 seconds apart, at 0.3 to 0.9 seconds after Fire, all before the first
        // launch at 1.2 seconds.
        int step = 5;
        while (step > 0)
        {
            SoundManager.PlayMissileOpen();
            step--;
            yield return new WaitForSeconds(0.15f);
        }

    }


	IEnumerator FireAnim1Delay(float delay)
	{
		yield return new WaitForSeconds(delay);
		fire_anim1.Play ();
		fire_anim2.Play ();
		FireRocket (fire_anim1.transform.localPosition);
		FireRocket (fire_anim2.transform.localPosition);
        SoundManager.PlayMissileFire();
	}

	IEnumerator FireAnim2Delay(float delay)
	{
		yield return new WaitForSeconds(delay);
		fire_anim3.Play ();
		fire_anim4.Play ();
		FireRocket (fire_anim3.transform.localPosition);
		FireRocket (fire_anim4.transform.localPosition);
        SoundManager.PlayMissileFire();
	}

	IEnumerator FireAnim3Delay(float delay)
	{
		yield return new WaitForSeconds(delay);
		fire_anim5.Play ();
		fire_anim6.Play ();
		FireRocket (fire_anim5.transform.localPosition);
		FireRocket (fire_anim6.transform.localPosition);
        SoundManager.PlayMissileFire();
	}


	IEnumerator PlayFlashDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		flash_sprite.color = new Color (1, 1, 1, 0);

		// Alpha rises 0, 0.1 … 0.9 as index counts 10 down to 1, then falls 1.0, 0.9 … 0.1 and
		// ends at 0: twenty steps of at least one frame each.
		int index = 10;
		while (index > 0) {
			float color_a = 1f - index * 0.1f;
			flash_sprite.color = new Color (1, 1, 1, color_a);
			index -= 1;
			yield return new WaitForSeconds(0.01f);
		}

		index = 10;
		while (index > 0) {
			float color_a = index * 0.1f;
			flash_sprite.color = new Color (1, 1, 1, color_a);
			index -= 1;
			yield return new WaitForSeconds(0.01f);
		}
		flash_sprite.color = new Color (1, 1, 1, 0);
	}

    IEnumerator BlackRevertDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        bg_tween.Play(false);
    }

	IEnumerator CloseDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
        // Resetting the rocket sprite to its first frame before deactivating makes the next Fire
        // start from that frame.
        rocket_anim.spriteId = rocket_anim.GetSpriteIdByName("missile/rocket/0");
		this.gameObject.SetActive (false);
	}


}
