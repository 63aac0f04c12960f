/*
 * Drives one bullet sprite from creation to removal. Fire sends an outgoing shot away from its
 * shooter, and BeFired sends an incoming shot onto a target. Both choose a sprite name, sprite
 * rotation, start point and flight time from the shooter's SoldierID. Each path ends in a Move
 * helper that starts a linear TweenPosition on this object and hooks MoveFinish, so the object
 * destroys itself when the flight ends. The left_matrix field is written only by Fire and read
 * only by the howitzer and rocket helpers, so those helpers depend on Fire having run first.
 */
using UnityEngine;

public class FireBullet : MonoBehaviour {
	/// <summary>
	/// Child sprite that gets the per-shot sprite name and angle; this object's own transform
	/// carries the position and scale.
	/// </summary>
	public UISprite bullet_sprite;

	/// <summary>
	/// Copy of the shooter's Attack flag, taken at the top of Fire; it chooses the flight offset in
	/// FireHowitzerMoveBullet and FireRocketMoveBullet.
	/// </summary>
	bool left_matrix;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Launches an outgoing shot from obj_pos in the parent's local space. Tank and Airplane shots
	/// rise straight up, while Howitzer and Rocket shots take a side-dependent diagonal. Any other
	/// SoldierID matches no branch, so no sprite, position or tween is set and MoveFinish is not
	/// hooked.
	/// </summary>
	public void Fire(BattleMatrixData matrix_data, Vector3 obj_pos)
	{
		left_matrix = matrix_data.Attack;
		// Half size on x and y; BeFired applies the same scale.
		transform.localScale = new Vector3(0.5f,0.5f,1);
		if(matrix_data.SoldierID == (int)SoldierSystem.SoldierType.Tank)
		{
			if(matrix_data.Attack)
			{
				bullet_sprite.spriteName = "tank_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,88);
				bullet_sprite.gameObject.transform.localRotation = r;
				transform.localPosition = obj_pos;

			}	
			else
			{
				bullet_sprite.spriteName = "tank_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,88);
				bullet_sprite.gameObject.transform.localRotation = r;
				transform.localPosition = obj_pos;
			}
		
			// Tank shells travel 100 units upward in 0.06 s, the quickest outgoing flight here;
			// both sides use the same sprite setup.
			FireHorizontalMoveBullet(0.06f);
		}

		else if(matrix_data.SoldierID == (int)SoldierSystem.SoldierType.Airplane)
		{
			if(matrix_data.Attack)
			{
				bullet_sprite.spriteName = "aircraft_bullet";
				bullet_sprite.MakePixelPerfect();
				transform.localPosition = obj_pos;
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,50);
				bullet_sprite.gameObject.transform.localRotation = r;
			}
			else
			{
				bullet_sprite.spriteName = "aircraft_bullet";
				bullet_sprite.MakePixelPerfect();
				transform.localPosition = obj_pos;
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,50);
				bullet_sprite.gameObject.transform.localRotation = r;
			}

			// Airplane shots use the same straight climb as tanks but take 0.15 s.
			FireHorizontalMoveBullet(0.15f);
		}

		else if(matrix_data.SoldierID == (int)SoldierSystem.SoldierType.Howitzer)
		{
			if(matrix_data.Attack)
			{
				bullet_sprite.spriteName = "howitzer_fire_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,100);
				bullet_sprite.gameObject.transform.localRotation = r;
				// The Attack-side howitzer shot starts 4 right and 5 up from obj_pos and flies for
				// 0.15 s. The other side starts at obj_pos itself and takes 0.5 s for its longer
				// offset.
				transform.localPosition = obj_pos + new Vector3(4f,5f,0);
				FireHowitzerMoveBullet(0.15f);
			}
			else
			{
				bullet_sprite.spriteName = "howitzer_fire_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,71);
				bullet_sprite.gameObject.transform.localRotation = r;
				transform.localPosition = obj_pos;
				FireHowitzerMoveBullet(0.5f);
			}
		}

		else if(matrix_data.SoldierID == (int)SoldierSystem.SoldierType.Rocket)
		{
			if(matrix_data.Attack)
			{
				bullet_sprite.spriteName = "rocket_fire_bullet";
				bullet_sprite.MakePixelPerfect();
				transform.localPosition = obj_pos;
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,100);
				bullet_sprite.gameObject.transform.localRotation = r;
			}
			else
			{
				bullet_sprite.spriteName = "rocket_fire_bullet";
				bullet_sprite.MakePixelPerfect();
				transform.localPosition = obj_pos;
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,65);
				bullet_sprite.gameObject.transform.localRotation = r;
			}

			// Both rocket sides share one duration; only the sprite angle, 100 or 65 degrees,
			// differs before the flight.
			FireRocketMoveBullet(0.15f);
		}
	}

	/// <summary>
	/// Moves the bullet 100 units up from where it now stands, so transform.localPosition must be
	/// set before the call. Example: starting at (10,20,0) with 0.06, it reaches (10,120,0) after
	/// 0.06 s and is then destroyed.
	/// </summary>
	public void FireHorizontalMoveBullet(float move_time)
	{
		Vector3 to_pos = transform.localPosition + new Vector3(0,100,0);
		TweenPosition tween_pos = TweenPosition.Begin(this.gameObject,move_time,to_pos);
		if(tween_pos != null)
		{
			tween_pos.method = UITweener.Method.Linear;
			tween_pos.Play(true);
			// Assigning rather than adding the handler replaces any earlier onFinished on this
			// tween, leaving MoveFinish as its finish action.
			tween_pos.onFinished = MoveFinish;
		}
	}

	/// <summary>
	/// Adds a side-dependent offset to the current position: (-15,100) when left_matrix is true,
	/// otherwise (140,388). Example: starting at (0,0,0) on the non-Attack side, the target is
	/// (140,388,0).
	/// </summary>
	public void FireHowitzerMoveBullet(float move_time)
	{
		Vector3 to_pos = transform.localPosition;
		if(left_matrix)
		{
			to_pos += new Vector3(-15,100,0);
		}
		else
		{
			to_pos += new Vector3(140,388,0);
		}

		TweenPosition tween_pos = TweenPosition.Begin(this.gameObject,move_time,to_pos);
		if(tween_pos != null)
		{
			tween_pos.method = UITweener.Method.Linear;
			tween_pos.Play(true);
			tween_pos.onFinished = MoveFinish;
		}
	}

	/// <summary>
	/// Works like the howitzer helper but uses a non-Attack offset of (150,328); it also reads
	/// left_matrix, which Fire sets.
	/// </summary>
	public void FireRocketMoveBullet(float move_time)
	{
		Vector3 to_pos = transform.localPosition;

		if(left_matrix)
		{
			to_pos += new Vector3(-15f,100,0);
		}
		else
		{
			to_pos += new Vector3(150f,328f,0);
		}

		TweenPosition tween_pos = TweenPosition.Begin(this.gameObject,move_time,to_pos);
		if(tween_pos != null)
		{
			tween_pos.method = UITweener.Method.Linear;
			tween_pos.Play(true);
			tween_pos.onFinished = MoveFinish;
		}
	}

	/// <summary>
	/// Plays an incoming shot that lands near obj_pos. The shooter's SoldierID chooses the sprite
	/// and flight time, and the target's Attack flag chooses the angle and landing offset. to_pos
	/// starts at (1000,1000,0), and every matched branch overwrites it. An unmatched SoldierID
	/// destroys the object at once instead.
	/// </summary>
	public void BeFired(BattleMatrixData from_matrix_data,BattleMatrixData to_matrix_data,Vector3 obj_pos)
	{
		transform.localScale = new Vector3(0.5f,0.5f,1);
		Vector3 to_pos = new Vector3(1000,1000,0);
		if(from_matrix_data.SoldierID == (int)SoldierSystem.SoldierType.Tank)
		{
			if(to_matrix_data.Attack)
			{
				bullet_sprite.spriteName = "tank_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(180,0,91);
				bullet_sprite.gameObject.transform.localRotation = r;
				to_pos = obj_pos + new Vector3(56,154,0);
			}	
			else
			{
				bullet_sprite.spriteName = "tank_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,268);
				bullet_sprite.gameObject.transform.localRotation = r;
				to_pos = obj_pos + new Vector3(57,149,0);
			}
			
			// The start point for tank shots is set inside BeFiredHorizontalMoveBullet, 100 units
			// above to_pos.
			BeFiredHorizontalMoveBullet(0.06f,to_pos);
		}

		else if(from_matrix_data.SoldierID == (int)SoldierSystem.SoldierType.Airplane)
		{
			if(to_matrix_data.Attack)
			{
				bullet_sprite.spriteName = "aircraft_bullet";
				bullet_sprite.MakePixelPerfect();
				to_pos = obj_pos + new Vector3(55,250,0);
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,-90);
				bullet_sprite.gameObject.transform.localRotation = r;
			}
			else
			{
				bullet_sprite.spriteName = "aircraft_bullet";
				bullet_sprite.MakePixelPerfect();
				to_pos = obj_pos + new Vector3(50,350,0);
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,-90);
				bullet_sprite.gameObject.transform.localRotation = r;
			}
			
			BeFiredHorizontalMoveBullet(0.1f,to_pos);
		}

		else if(from_matrix_data.SoldierID == (int)SoldierSystem.SoldierType.Howitzer)
		{
			if(to_matrix_data.Attack)
			{
				bullet_sprite.spriteName = "howitzer_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,300);
				bullet_sprite.gameObject.transform.localRotation = r;
				to_pos = obj_pos + new Vector3(43,174,0);
				// Arcing shots set their start point relative to the landing point. Example:
				// obj_pos (0,0,0) gives to_pos (43,174,0) and a start of (-3,254,0), so the shell
				// drops down and to the right.
				transform.localPosition = to_pos + new Vector3(-46,80,0);

				BeFiredHowizterMoveBullet(0.05f,to_pos);
			}
			else
			{
				bullet_sprite.spriteName = "howitzer_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,180,342);
				bullet_sprite.gameObject.transform.localRotation = r;
				to_pos = obj_pos + new Vector3(50,110,0);
				// On this side the shell comes in from the right. With obj_pos (0,0,0), to_pos is
				// (50,110,0) and the start is (150,140,0).
				transform.localPosition = to_pos + new Vector3(100,30,0);

				BeFiredHowizterMoveBullet(0.05f,to_pos);
			}
		}

		else if(from_matrix_data.SoldierID == (int)SoldierSystem.SoldierType.Rocket)
		{
			if(to_matrix_data.Attack)
			{
				bullet_sprite.spriteName = "rocket_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,300);
				bullet_sprite.gameObject.transform.localRotation = r;
				to_pos = obj_pos + new Vector3(40,164,0);
				transform.localPosition = to_pos + new Vector3(-50,80,0);

				// Rocket, fleet and territory shots reuse the howitzer mover, which tweens
				// straight from the start point set here to to_pos.
				BeFiredHowizterMoveBullet(0.08f,to_pos);
			}
			else
			{
				bullet_sprite.spriteName = "rocket_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,180,342);
				bullet_sprite.gameObject.transform.localRotation = r;	
				to_pos = obj_pos + new Vector3(89,123,0);
				transform.localPosition = to_pos + new Vector3(100,30,0);

				BeFiredHowizterMoveBullet(0.08f,to_pos);
			}
		}

		else if(from_matrix_data.SoldierID == (int)SoldierSystem.SoldierType.Fleet)
		{
			if(to_matrix_data.Attack)
			{
				bullet_sprite.spriteName = "fleet_rocket";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,-116.5f);
				bullet_sprite.gameObject.transform.localRotation = r;
				to_pos = obj_pos + new Vector3(6,165,0);
				transform.localPosition = to_pos + new Vector3(-160,75,0);

				BeFiredHowizterMoveBullet(0.12f,to_pos);
			}
			else
			{
				bullet_sprite.spriteName = "fleet_rocket";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,64.5f);
				bullet_sprite.gameObject.transform.localRotation = r;	
				to_pos = obj_pos + new Vector3(100,109,0);
				transform.localPosition = to_pos + new Vector3(200,-85,0);
				
				BeFiredHowizterMoveBullet(0.15f,to_pos);
			}
		}

		else if(from_matrix_data.SoldierID == (int)SoldierSystem.SoldierType.Territory)
		{
			// Territory shots reuse the howitzer sprite, angles and duration. In the Attack-target
			// case the landing and start offsets shift slightly; the other case matches the
			// howitzer one exactly.
			if(to_matrix_data.Attack)
			{
				bullet_sprite.spriteName = "howitzer_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,0,300);
				bullet_sprite.gameObject.transform.localRotation = r;
				to_pos = obj_pos + new Vector3(36,161,0);
				transform.localPosition = to_pos + new Vector3(-50,80,0);
				
				BeFiredHowizterMoveBullet(0.05f,to_pos);
			}
			else
			{
				bullet_sprite.spriteName = "howitzer_bullet";
				bullet_sprite.MakePixelPerfect();
				Quaternion r = new Quaternion();
				r.eulerAngles = new Vector3(0,180,342);
				bullet_sprite.gameObject.transform.localRotation = r;
				to_pos = obj_pos + new Vector3(50,110,0);
				transform.localPosition = to_pos + new Vector3(100,30,0);
				
				BeFiredHowizterMoveBullet(0.05f,to_pos);
			}
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Places the bullet 100 units above to_pos and drops it straight onto to_pos, overwriting any
	/// start position the caller set.
	/// </summary>
	public void BeFiredHorizontalMoveBullet(float move_time,Vector3 to_pos)
	{
		transform.localPosition = to_pos + new Vector3(0,100,0);

		TweenPosition tween_pos = TweenPosition.Begin(this.gameObject,move_time,to_pos);
		if(tween_pos != null)
		{
			tween_pos.method = UITweener.Method.Linear;
			tween_pos.Play(true);
			tween_pos.onFinished = MoveFinish;
		}
	}

	/// <summary>
	/// Tweens from the current position to to_pos, so the caller must set transform.localPosition
	/// first.
	/// </summary>
	public void BeFiredHowizterMoveBullet(float move_time,Vector3 to_pos)
	{
		TweenPosition tween_pos = TweenPosition.Begin(this.gameObject,move_time,to_pos);
		if(tween_pos != null)
		{
			tween_pos.method = UITweener.Method.Linear;
			tween_pos.Play(true);
			tween_pos.onFinished = MoveFinish;
		}
	}

	/// <summary>
	/// Finish handler for every flight tween in this class; destroying the GameObject here means
	/// the bullet lives only as long as its flight.
	/// </summary>
	void MoveFinish(UITweener tween)
	{
		Destroy(gameObject);
	}
}
