/*
 * Drives the hover and firing animations of an aircraft unit on a battle grid. InitialData
 * attaches or reuses the component on a BattleMatrix object, records its resting position, copies
 * the matrix's fire animation into a second muzzle flash, and places both flashes by side and
 * SoldierLevel. StartMove waits a random pause and then starts a ping-pong bob below the resting
 * position. Attack cancels a pending start and holds the aircraft still for one second, after
 * which MoveBack returns it to rest and bobbing resumes. While that runs, FireBullet plays the two
 * flashes in turn and AttackCallbackDelay notifies the matrix. StopMove freezes the tween and
 * clears move, which blocks any later bob.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AircraftAnim : MonoBehaviour
{
    /// <summary>
    /// Resting local position, read by InitialData after the z change; both the bob target and
    /// MoveBack are measured from it.
    /// </summary>
    public Vector3 original_pos;
    /// <summary>
    /// left_anim is the matrix's own fire_anim and right_anim is a copy of it made in InitialData,
    /// so FireBullet has two muzzle flashes to play in turn.
    /// </summary>
    public UISpriteAnimation left_anim;
    public UISpriteAnimation right_anim;
    BattleMatrix now_matrix;
    /// <summary>
    /// Gate checked by MoveAmim: InitialData sets it true and StopMove clears it, after which no
    /// new bob tween starts.
    /// </summary>
    public bool move = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }




    /// <summary>
    /// Static setup that uses an existing AircraftAnim on the matrix's object or adds one, then
    /// wires it to that matrix and returns it.
    /// </summary>
    public static AircraftAnim InitialData(BattleMatrix matrix)
    {

        // Depth is forced to z -8 before original_pos is read, so the resting position and every
        // bob tween keep that depth.
        matrix.gameObject.transform.localPosition = new Vector3(matrix.gameObject.transform.localPosition.x, matrix.gameObject.transform.localPosition.y, -8f);
        AircraftAnim anim_script = matrix.gameObject.GetComponent<AircraftAnim>();
        if (anim_script == null)
        {
            anim_script = matrix.gameObject.AddComponent<AircraftAnim>();
        }
        anim_script.move = true;

        anim_script.original_pos = matrix.gameObject.transform.localPosition;

        anim_script.now_matrix = matrix;
        // Set on fire_anim before the copy below is made, so the cloned right flash is
        // instantiated with the same 150 frames per second.
        matrix.fire_anim.framesPerSecond = 150;
        anim_script.left_anim = matrix.fire_anim;
        // NGUITools.AddChild instantiates fire_anim's object as a new child of fire_root; Stop
        // keeps the copy idle until FireBullet plays it.
        anim_script.right_anim = NGUITools.AddChild(matrix.fire_root, matrix.fire_anim.gameObject).GetComponent<UISpriteAnimation>();
        anim_script.right_anim.Stop();




        // Placement depends on now_matrix_data.Attack and SoldierLevel; in every branch both
        // flashes get the same rotation and only their local offsets differ.
        if (matrix.now_matrix_data.Attack)
        {

            // On the attacking side every level uses a 26.5-degree z tilt, and levels 4, 5 and any
            // other level share the same offsets.
            if (matrix.now_matrix_data.SoldierLevel == 1)
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(0, 0, 26.5f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;

                anim_script.left_anim.transform.localPosition = new Vector3(55.5f, 33f, 0);
                anim_script.right_anim.transform.localPosition = new Vector3(72.9f, -1.3f, 0);

            }
            else if (matrix.now_matrix_data.SoldierLevel == 2)
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(0, 0, 26.5f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;
                anim_script.left_anim.transform.localPosition = new Vector3(53.3f, 33.7f, 0);
                anim_script.right_anim.transform.localPosition = new Vector3(75.7f, -7f, 0);

            }
            else if (matrix.now_matrix_data.SoldierLevel == 3)
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(0, 0, 26.5f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;
                anim_script.left_anim.transform.localPosition = new Vector3(52.3f, 39.6f, 0);
                anim_script.right_anim.transform.localPosition = new Vector3(74f, -3.5f, 0);

            }
            else if (matrix.now_matrix_data.SoldierLevel == 4)
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(0, 0, 26.5f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;
                anim_script.left_anim.transform.localPosition = new Vector3(46.1f, 52.3f, 0);
                anim_script.right_anim.transform.localPosition = new Vector3(69.4f, 5.8f, 0);

            }
            else if (matrix.now_matrix_data.SoldierLevel == 5)
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(0, 0, 26.5f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;
                anim_script.left_anim.transform.localPosition = new Vector3(46.1f, 52.3f, 0);
                anim_script.right_anim.transform.localPosition = new Vector3(69.4f, 5.8f, 0);

            }
            else
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(0, 0, 26.5f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;
                anim_script.left_anim.transform.localPosition = new Vector3(46.1f, 52.3f, 0);
                anim_script.right_anim.transform.localPosition = new Vector3(69.4f, 5.8f, 0);

            }
        }
        else
        {

            // The defending side flips the flashes with a -180 x rotation and a 153.5 z angle and
            // sets them at z 3; levels 4 and 5 share offsets, and any other level uses a 155 z
            // angle at z 0.
            if (matrix.now_matrix_data.SoldierLevel == 1)
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(-180, 0, 153.5f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;

                anim_script.left_anim.transform.localPosition = new Vector3(-51.2f, -34f, 3f);
                anim_script.right_anim.transform.localPosition = new Vector3(-37.4f, -61.8f, 3f);


            }
            else if (matrix.now_matrix_data.SoldierLevel == 2)
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(-180, 0, 153.5f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;

                anim_script.left_anim.transform.localPosition = new Vector3(-51.7f, -32.7f, 3f);
                anim_script.right_anim.transform.localPosition = new Vector3(-35.9f, -64.3f, 3f);


            }
            else if (matrix.now_matrix_data.SoldierLevel == 3)
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(-180, 0, 153.5f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;

                anim_script.left_anim.transform.localPosition = new Vector3(-57.9f, -20.5f, 3f);
                anim_script.right_anim.transform.localPosition = new Vector3(-38.5f, -59.3f, 3f);


            }
            else if (matrix.now_matrix_data.SoldierLevel == 4)
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(-180, 0, 153.5f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;

                anim_script.left_anim.transform.localPosition = new Vector3(-20, 12f, 3f);
                anim_script.right_anim.transform.localPosition = new Vector3(3f, -35, 3f);


            }
            else if (matrix.now_matrix_data.SoldierLevel == 5)
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(-180, 0, 153.5f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;

                anim_script.left_anim.transform.localPosition = new Vector3(-20, 12f, 3f);
                anim_script.right_anim.transform.localPosition = new Vector3(3f, -35, 3f);


            }
            else
            {
                Quaternion q1 = new Quaternion();
                q1.eulerAngles = new Vector3(-180, 0, 155f);
                anim_script.left_anim.transform.localRotation = q1;
                anim_script.right_anim.transform.localRotation = q1;

                anim_script.left_anim.transform.localPosition = new Vector3(-20, 12f, 0f);
                anim_script.right_anim.transform.localPosition = new Vector3(3f, -35, 0);

            }

        }
        return anim_script;
    }

    /// <summary>
    /// Bobbing starts only after StartMoveDelay's random pause; the coroutine is started by name so
    /// that StopMove and Attack can stop it by the same name.
    /// </summary>
    public void StartMove()
    {
        StartCoroutine("StartMoveDelay");
    }

    /// <summary>
    /// Cancels a pending delayed start, halts any running TweenPosition where it stands, and clears
    /// move so later MoveAmim calls, including the one chained after an attack, do nothing.
    /// </summary>
    public void StopMove()
    {
        StopCoroutine("StartMoveDelay");
        TweenPosition tp = this.GetComponent<TweenPosition>();
        if (tp)
        {
            tp.enabled = false;
        }
        move = false;
    }
    IEnumerator StartMoveDelay()
    {
        // The int overload of Random.Range excludes its upper bound, so the multiplier runs from 1
        // to 9 and the delay from 0.2 to 1.8 seconds.
        float delay = UnityEngine.Random.Range(1, 10) * 0.2f;
        yield return new WaitForSeconds(delay);
        MoveAmim();
    }
    /// <summary>
    /// Moves linearly back and forth between the current position and a point 5 units below
    /// original_pos, 1.5 seconds per leg; it returns at once when move is false.
    /// </summary>
    public void MoveAmim()
    {
        if (!move)
        {
            return;
        }

        Vector3 pos = new Vector3(original_pos.x, original_pos.y - 5, original_pos.z);
        TweenPosition tp = TweenPosition.Begin(this.gameObject, 1.5F, pos);
        if (tp != null)
        {
            tp.style = UITweener.Style.PingPong;
            tp.method = UITweener.Method.Linear;
            tp.Play(true);
        }
    }

    /// <summary>
    /// Its signature matches UITweener's finish callback so that MoveBack can chain it; it ignores
    /// the tween and only resumes bobbing, still subject to move.
    /// </summary>
    public void StartMove(UITweener tween)
    {
        MoveAmim();
    }
    /// <summary>
    /// Returns to original_pos in one second and then resumes bobbing through StartMove(UITweener);
    /// onFinished is assigned after Play, while the tween is already running.
    /// </summary>
    public void MoveBack(UITweener tween)
    {
        Vector3 pos = new Vector3(original_pos.x, original_pos.y, original_pos.z);
        TweenPosition tp = TweenPosition.Begin(this.gameObject, 1F, pos);
        if (tp != null)
        {

            tp.method = UITweener.Method.Linear;

            tp.Play(true);
            tp.onFinished = StartMove;
        }
    }
    /// <summary>
    /// Cancels a pending delayed start and then runs three things at once: a one-second tween whose
    /// target is the current position, which holds the aircraft still until MoveBack runs, plus
    /// FireBullet and AttackCallbackDelay.
    /// </summary>
    public void Attack(BattleTickData battle_data)
    {
        StopCoroutine("StartMoveDelay");
        Vector3 pos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);


        TweenPosition tp = TweenPosition.Begin(this.gameObject, 1F, pos);
        if (tp != null)
        {

            tp.Play(true);
            tp.onFinished = MoveBack;
        }

        StartCoroutine("FireBullet");

        StartCoroutine("AttackCallbackDelay");

    }

    /// <summary>
    /// Counts attack_step down from 2: step 2 plays the left flash and step 1 the right, each with
    /// a fire sound, 0.2 seconds apart. The loop ends after the second wait.
    /// </summary>
    IEnumerator FireBullet()
    {

        Vector3 from_pos = new Vector3();
        int attack_step = 2;
        while (attack_step > 0)
        {
            if (attack_step == 2)
            {
                left_anim.Play("aircraft_fire");
                SoundManager.PlayAirecraftFire();
            }
            else if (attack_step == 1)
            {
                right_anim.Play("aircraft_fire");
                SoundManager.PlayAirecraftFire();
            }

            attack_step--;
            yield return new WaitForSeconds(0.2f);

        }

    }

    /// <summary>
    /// Fires 0.5 seconds after Attack, independent of the tweens and FireBullet, so the matrix is
    /// called back before the one-second hold ends and MoveBack starts.
    /// </summary>
    IEnumerator AttackCallbackDelay()
    {
        yield return new WaitForSeconds(.5F);
        if (now_matrix.AnimEndCallBack != null)
        {
            now_matrix.AnimEndCallBack(now_matrix);
        }
    }
}
