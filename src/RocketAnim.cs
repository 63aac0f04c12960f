/*
 * Drives the attack effects of a rocket unit attached to a BattleMatrix. InitialData attaches or
 * reuses this component, clones the matrix's fire sprite animation twice, and places dust, soot
 * and fire effects by the unit's side (Attack flag) and SoldierLevel. StartMove then begins an
 * idle bobbing tween after a random delay. Attack holds the rocket in place for one second, then
 * chains MoveBack and, through it, back into bobbing, while parallel coroutines play fire, spawn
 * bullets, play sound and raise the end callback. InitialData must run before the other calls,
 * since they read now_matrix and original_pos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RocketAnim : MonoBehaviour {
    /// <summary>
    /// Local position captured in InitialData; the idle bob goes 5 units below it and MoveBack
    /// returns exactly here.
    /// </summary>
    public Vector3 original_pos;
    /// <summary>
    /// The matrix this component sits on; the coroutines read its side, level, bullet prefab,
    /// parent roots and end callback through it.
    /// </summary>
    BattleMatrix now_matrix;
    /// <summary>
    /// fire_anim1 is the matrix's own fire animation, while fire_anim2 and fire_anim3 are copies
    /// made in InitialData under the same fire_root.
    /// </summary>
    public UISpriteAnimation fire_anim1;
    public UISpriteAnimation fire_anim2;
    public UISpriteAnimation fire_anim3;

    /// <summary>
    /// Gate for MoveAmim. InitialData sets it true and StopMove sets it false, so a tween callback
    /// arriving after StopMove starts no new bob.
    /// </summary>
    public bool move;

    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Returns the rocket component for the matrix, adding one only if none exists, so repeated
    /// calls reuse it; each call still instantiates two more fire copies under fire_root. Effect
    /// placement is chosen by a per-side chain: levels 1 to 5 one by one, 100–110 and 111–120 as
    /// bands, and every other level falls to a final else.
    /// </summary>
    public static RocketAnim InitialData(BattleMatrix matrix) {
        // All three effects are switched on first; the banded and fallback level branches below
        // switch the two dust effects off again.
        matrix.soot_anim.gameObject.SetActive(true);
        matrix.dust_anim1.gameObject.SetActive(true);
        matrix.dust_anim2.gameObject.SetActive(true);
        RocketAnim rocket_anim = matrix.gameObject.GetComponent<RocketAnim>();
        if (rocket_anim == null) {
            rocket_anim = matrix.gameObject.AddComponent<RocketAnim>();
        }
        rocket_anim.move = true;
        rocket_anim.original_pos = matrix.gameObject.transform.localPosition;
        rocket_anim.now_matrix = matrix;
        rocket_anim.fire_anim1 = matrix.fire_anim;
        // Set on the source object before the two copies below are instantiated from it.
        rocket_anim.fire_anim1.framesPerSecond = 22;

        // Each copy is stopped at once, so it only plays when something calls Play on it.
        rocket_anim.fire_anim2 = NGUITools.AddChild(matrix.fire_root, matrix.fire_anim.gameObject).GetComponent<UISpriteAnimation>();
        rocket_anim.fire_anim2.Stop();
        rocket_anim.fire_anim3 = NGUITools.AddChild(matrix.fire_root, matrix.fire_anim.gameObject).GetComponent<UISpriteAnimation>();
        rocket_anim.fire_anim3.Stop();

        // Attacking side: effects sit at positive x offsets with no rotation. The defending branch
        // below mirrors them and flips the fire sprite.
        if (matrix.now_matrix_data.Attack) {
            if (matrix.now_matrix_data.SoldierLevel == 1) {
                matrix.dust_anim1.transform.localPosition = new Vector3(-2.5f, -14.4f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(-17, -6f, 0);
                matrix.soot_anim.transform.localPosition = new Vector3(-5, 9.5f, -2);

                rocket_anim.fire_anim1.transform.localPosition = new Vector3(31.6f, 58.6f, -3);
                rocket_anim.fire_anim2.transform.localPosition = new Vector3(31.6f, 58.6f, -3);
                rocket_anim.fire_anim3.transform.localPosition = new Vector3(31.6f, 58.6f, -3);
            } else if (matrix.now_matrix_data.SoldierLevel == 2) {
                matrix.dust_anim1.transform.localPosition = new Vector3(-2.8f, -21.37f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(-17, -6f, 0);
                matrix.soot_anim.transform.localPosition = new Vector3(-5, 9.5f, -2);

                rocket_anim.fire_anim1.transform.localPosition = new Vector3(48, 58, -3);
                rocket_anim.fire_anim2.transform.localPosition = new Vector3(48, 58, -3);
                rocket_anim.fire_anim3.transform.localPosition = new Vector3(48, 58, -3);
            } else if (matrix.now_matrix_data.SoldierLevel == 3) {
                matrix.dust_anim1.transform.localPosition = new Vector3(4.7f, -20.5f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(-12.2f, -9.3f, 0);
                matrix.soot_anim.transform.localPosition = new Vector3(-5, 9.5f, -2);

                rocket_anim.fire_anim1.transform.localPosition = new Vector3(40f, 62f, -3);
                rocket_anim.fire_anim2.transform.localPosition = new Vector3(40f, 62f, -3);
                rocket_anim.fire_anim3.transform.localPosition = new Vector3(40f, 62f, -3);
            } else if (matrix.now_matrix_data.SoldierLevel == 4) {
                matrix.dust_anim1.transform.localPosition = new Vector3(0.7f, -22.3f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(-17.4f, -12.3f, 0);
                matrix.soot_anim.transform.localPosition = new Vector3(-5, 9.5f, -2);

                rocket_anim.fire_anim1.transform.localPosition = new Vector3(56, 66, -3);
                rocket_anim.fire_anim2.transform.localPosition = new Vector3(56, 66, -3);
                rocket_anim.fire_anim3.transform.localPosition = new Vector3(56, 66, -3);
            } else if (matrix.now_matrix_data.SoldierLevel == 5) {
                matrix.dust_anim1.transform.localPosition = new Vector3(0.7f, -22.3f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(-17.4f, -12.3f, 0);
                matrix.soot_anim.transform.localPosition = new Vector3(-5, 9.5f, -2);

                rocket_anim.fire_anim1.transform.localPosition = new Vector3(56, 66, -3);
                rocket_anim.fire_anim2.transform.localPosition = new Vector3(56, 66, -3);
                rocket_anim.fire_anim3.transform.localPosition = new Vector3(56, 66, -3);
            } else if (matrix.now_matrix_data.SoldierLevel >= 100 && matrix.now_matrix_data.SoldierLevel <= 110) {
                matrix.dust_anim1.gameObject.SetActive(false);
                matrix.dust_anim2.gameObject.SetActive(false);
                matrix.soot_anim.transform.localPosition = new Vector3(-1, 20, -2);

                rocket_anim.fire_anim1.transform.localPosition = new Vector3(62, 82, -3);
                rocket_anim.fire_anim2.transform.localPosition = new Vector3(62, 82, -3);
                rocket_anim.fire_anim3.transform.localPosition = new Vector3(62, 82, -3);
            } else if (matrix.now_matrix_data.SoldierLevel > 110 && matrix.now_matrix_data.SoldierLevel <= 120) {
                matrix.dust_anim1.gameObject.SetActive(false);
                matrix.dust_anim2.gameObject.SetActive(false);
                matrix.soot_anim.transform.localPosition = new Vector3(-1, 20, -2);

                rocket_anim.fire_anim1.transform.localPosition = new Vector3(74, 92, -3);
                rocket_anim.fire_anim2.transform.localPosition = new Vector3(74, 92, -3);
                rocket_anim.fire_anim3.transform.localPosition = new Vector3(74, 92, -3);
            }
            else{
                matrix.dust_anim1.gameObject.SetActive(false);
                matrix.dust_anim2.gameObject.SetActive(false);
                matrix.soot_anim.transform.localPosition = new Vector3(-5, 9.5f, -2);

                rocket_anim.fire_anim1.transform.localPosition = new Vector3(56, 66, -3);
                rocket_anim.fire_anim2.transform.localPosition = new Vector3(56, 66, -3);
                rocket_anim.fire_anim3.transform.localPosition = new Vector3(56, 66, -3);
            }   
        } else {
            // Defending side: dust and soot move to positive x and the fire sprite is turned to
            // point the other way.
            if (matrix.now_matrix_data.SoldierLevel == 1) {
                matrix.dust_anim1.transform.localPosition = new Vector3(29.2f, -2.3f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(20.20f, 10.6f, 0);
                matrix.soot_anim.transform.localPosition = new Vector3(16, 21, -2);

                Quaternion rotation;
                rotation = new Quaternion();
                // Unity applies these Euler angles as Z, then X, then Y. A 180° turn about X
                // followed by 180° about Y equals 180° about Z, so the net result is the sprite
                // rotated 153° in the screen plane (180 − 27).
                rotation.eulerAngles = new Vector3(180, 180, -27);

                rocket_anim.fire_anim1.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-4, 19, -4);
                rocket_anim.fire_anim2.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-4, 19, -4);
                rocket_anim.fire_anim3.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-4, 19, -4);
            } else if (matrix.now_matrix_data.SoldierLevel == 2) {
                matrix.dust_anim1.transform.localPosition = new Vector3(29.2f, -2.3f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(20.2f, 10.6f, 0);
                matrix.soot_anim.transform.localPosition = new Vector3(16, 21, -2);

                Quaternion rotation;
                rotation = new Quaternion();
                rotation.eulerAngles = new Vector3(180, 180, -27);

                rocket_anim.fire_anim1.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-18, 9, -4);
                rocket_anim.fire_anim2.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-18, 9, -4);
                rocket_anim.fire_anim3.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-18, 9, -4);
            } else if (matrix.now_matrix_data.SoldierLevel == 3) {
                matrix.dust_anim1.transform.localPosition = new Vector3(28.24f, -5, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(20.2f, 10.6f, 0);
                matrix.soot_anim.transform.localPosition = new Vector3(16, 21, -2);

                Quaternion rotation;
                rotation = new Quaternion();
                rotation.eulerAngles = new Vector3(180, 180, -27);

                rocket_anim.fire_anim1.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-19, 15, -4);
                rocket_anim.fire_anim2.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-19, 15, -4);
                rocket_anim.fire_anim3.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-19, 15, -4);
            } else if (matrix.now_matrix_data.SoldierLevel == 4) {
                matrix.dust_anim1.transform.localPosition = new Vector3(28.24f, -4.44f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(20.2f, 10.6f, 0);
                matrix.soot_anim.transform.localPosition = new Vector3(16, 21, -2);

                Quaternion rotation;
                rotation = new Quaternion();
                rotation.eulerAngles = new Vector3(180, 180, -27);

                rocket_anim.fire_anim1.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-24, 10, -4);
                rocket_anim.fire_anim2.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-24, 10, -4);
                rocket_anim.fire_anim3.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-24, 10, -4);
            } else if (matrix.now_matrix_data.SoldierLevel == 5) {
                matrix.dust_anim1.transform.localPosition = new Vector3(28.24f, -4.44f, -2f);
                matrix.dust_anim2.transform.localPosition = new Vector3(20.2f, 10.6f, 0);
                matrix.soot_anim.transform.localPosition = new Vector3(16, 21, -2);

                Quaternion rotation;
                rotation = new Quaternion();
                rotation.eulerAngles = new Vector3(180, 180, -27);

                rocket_anim.fire_anim1.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-24, 10, -4);
                rocket_anim.fire_anim2.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-24, 10, -4);
                rocket_anim.fire_anim3.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-24, 10, -4);
            } else if (matrix.now_matrix_data.SoldierLevel >= 100 && matrix.now_matrix_data.SoldierLevel <= 110) {
                matrix.dust_anim1.gameObject.SetActive(false);
                matrix.dust_anim2.gameObject.SetActive(false);
                matrix.soot_anim.transform.localPosition = new Vector3(14, 33, -2);

                Quaternion rotation;
                rotation = new Quaternion();
                rotation.eulerAngles = new Vector3(180, 180, -27);

                rocket_anim.fire_anim1.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-22, 27, -4);
                rocket_anim.fire_anim2.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-22, 27, -4);
                rocket_anim.fire_anim3.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-22, 27, -4);
            } else if (matrix.now_matrix_data.SoldierLevel > 110 && matrix.now_matrix_data.SoldierLevel <= 120) {
                matrix.dust_anim1.gameObject.SetActive(false);
                matrix.dust_anim2.gameObject.SetActive(false);
                matrix.soot_anim.transform.localPosition = new Vector3(14, 33, -2);

                Quaternion rotation;
                rotation = new Quaternion();
                rotation.eulerAngles = new Vector3(180, 180, -27);

                rocket_anim.fire_anim1.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-65, 35, -4);
                rocket_anim.fire_anim2.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-65, 35, -4);
                rocket_anim.fire_anim3.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-65, 35, -4);
            }  else {
                matrix.dust_anim1.gameObject.SetActive(false);
                matrix.dust_anim2.gameObject.SetActive(false);
                matrix.soot_anim.transform.localPosition = new Vector3(16, 21, -2);

                Quaternion rotation;
                rotation = new Quaternion();
                rotation.eulerAngles = new Vector3(180, 180, -27);

                rocket_anim.fire_anim1.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-24, 10, -4);
                rocket_anim.fire_anim2.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-24, 10, -4);
                rocket_anim.fire_anim3.transform.localRotation = rotation;
                rocket_anim.fire_anim1.transform.localPosition = new Vector3(-24, 10, -4);
            }
        }

        return rocket_anim;
    }

    /// <summary>
    /// Started by name so that StopMove and Attack can cancel it with StopCoroutine by the same
    /// string. That string form only stops coroutines started by name.
    /// </summary>
    public void StartMove() {
        StartCoroutine("StartMoveDelay");
    }

    /// <summary>
    /// Cancels a pending delayed start, disables any running position tween and clears move. The
    /// rocket stays wherever the tween left it and is not returned to original_pos.
    /// </summary>
    public void StopMove() {
        StopCoroutine("StartMoveDelay");
        TweenPosition tween = this.GetComponent<TweenPosition>();
        if (tween) {
            tween.enabled = false;
        }
        move = false;
    }

    IEnumerator StartMoveDelay() {
        // Random.Range with int arguments excludes the maximum, so the factor is 1 to 9 and the
        // delay is 0.2 to 1.8 s in 0.2 s steps. Several rockets started together therefore bob out
        // of step.
        float delay = UnityEngine.Random.Range(1, 10) * 0.2f;
        yield return new WaitForSeconds(delay);
        MoveAmim();
    }

    /// <summary>
    /// Tweens from the current local position to 5 units below original_pos, linear, 1.5 s per leg,
    /// ping-ponging until the tween is disabled. Example: original y = 100 gives a bob between
    /// about 100 and 95.
    /// </summary>
    public void MoveAmim() {
        if (!move) {
            return;
        }
        Vector3 to_pos = new Vector3(original_pos.x, original_pos.y - 5, original_pos.z);
        TweenPosition tp = TweenPosition.Begin(this.gameObject, 1.5f, to_pos);
        if (tp != null) {
            tp.style = UITweener.Style.PingPong;
            tp.method = UITweener.Method.Linear;
            tp.Play(true);
        }
    }

    /// <summary>
    /// Overload with the tween-callback signature, so MoveBack can chain it through onFinished. The
    /// tween argument is ignored.
    /// </summary>
    public void StartMove(UITweener tween) {
        MoveAmim();
    }

    /// <summary>
    /// One-second linear return to original_pos. On finish it calls StartMove(UITweener), which
    /// resumes bobbing only if move is still true.
    /// </summary>
    public void MoveBack(UITweener tween) {
        Vector3 to_pos = new Vector3(original_pos.x, original_pos.y, original_pos.z);
        TweenPosition tp = TweenPosition.Begin(this.gameObject, 1f, to_pos);
        if (tp != null) {
            tp.method = UITweener.Method.Linear;
            tp.Play(true);
            tp.onFinished = StartMove;
        }
    }

    /// <summary>
    /// Cancels a pending delayed bob, then tweens to the rocket's own current position so it holds
    /// still for a second before MoveBack runs. Four coroutines give this timeline: fire at 0 and
    /// 0.4 s, sound 5 times from 0 to 0.48 s, bullets 6 times from 0 to 0.5 s, and the callback at
    /// 0.5 s.
    /// </summary>
    public void Attack(BattleTickData battle_data) {
        StopCoroutine("StartMoveDelay");
        // The target equals the current position, so this tween moves nothing; it only provides a
        // one-second wait that ends in MoveBack.
        Vector3 to_pos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        TweenPosition tp = TweenPosition.Begin(this.gameObject, 1f, to_pos);
        if (tp != null) {
            tp.Play(true);
            // Assigned after Play, which is fine because a one-second tween cannot finish during
            // the Play call itself.
            tp.onFinished = MoveBack;
        }
        StartCoroutine("StartFire");
        StartCoroutine("FireBullet");
        StartCoroutine("FireSound");
        StartCoroutine("AttackCallbackDelay");
    }

    /// <summary>
    /// Soot plays once; fire_anim1 is restarted twice, at 0 and 0.4 s.
    /// </summary>
    IEnumerator StartFire() {
        now_matrix.soot_anim.Play("rocket/soot");    
        int attack_step = 2;
        while (attack_step > 0) {
            fire_anim1.Play("rocket_fire");
            attack_step--;
            yield return new WaitForSeconds(0.4f);
        }
    }
    IEnumerator FireSound() {
        // Five rocket sounds at 0, 0.12, 0.24, 0.36 and 0.48 s.
        int attack_step = 5;
        while (attack_step > 0) {
            SoundManager.PlayRocketFire();
            attack_step--;
            yield return new WaitForSeconds(0.12f);
        }
    }

    /// <summary>
    /// basic_pos is the launch point: the rocket's current local position plus a side- and
    /// level-specific offset. Six bullets are then spawned 0.1 s apart, each from basic_pos shifted
    /// along x by a repeating three-step pattern.
    /// </summary>
    IEnumerator FireBullet() {
        Vector3 from_pos = transform.localPosition;
        Vector3 basic_pos = transform.localPosition;
        int attack_step = 6;
        if (now_matrix.now_matrix_data.Attack) {
            if (now_matrix.now_matrix_data.SoldierLevel == 1) {
                basic_pos = transform.localPosition + new Vector3(15.5f, 165, 0);
            } else if (now_matrix.now_matrix_data.SoldierLevel == 2) {
                basic_pos = transform.localPosition + new Vector3(20, 175, 0);
            } else if (now_matrix.now_matrix_data.SoldierLevel == 3) {
                basic_pos = transform.localPosition + new Vector3(18, 171, 0);
            } else if (now_matrix.now_matrix_data.SoldierLevel == 4) {
                basic_pos = transform.localPosition + new Vector3(20, 175, 0);
            } else if (now_matrix.now_matrix_data.SoldierLevel == 5) {
                basic_pos = transform.localPosition + new Vector3(20, 175, 0);
            } else if (now_matrix.now_matrix_data.SoldierLevel >= 100) {
                basic_pos = transform.localPosition + new Vector3(13, 195, 0);
            }
            else {
                basic_pos = transform.localPosition + new Vector3(20, 175, 0);
            }
        } else {
            if (now_matrix.now_matrix_data.SoldierLevel == 1) {
                basic_pos = transform.localPosition + new Vector3(104, 137, 0);
            } else if (now_matrix.now_matrix_data.SoldierLevel == 2) {
                basic_pos = transform.localPosition + new Vector3(104, 151, 0);
            } else if (now_matrix.now_matrix_data.SoldierLevel == 3) {
                basic_pos = transform.localPosition + new Vector3(113, 155, 0);
            } else if (now_matrix.now_matrix_data.SoldierLevel == 4) {
                basic_pos = transform.localPosition + new Vector3(110.5f, 157, 0);
            } else if (now_matrix.now_matrix_data.SoldierLevel == 5) {
                basic_pos = transform.localPosition + new Vector3(110.5f, 157, 0);
            } else if (now_matrix.now_matrix_data.SoldierLevel >= 100 && now_matrix.now_matrix_data.SoldierLevel <= 110) {
                basic_pos = transform.localPosition + new Vector3(120.5f, 152.1f, 0);
            } else if (now_matrix.now_matrix_data.SoldierLevel > 110 && now_matrix.now_matrix_data.SoldierLevel <= 120) {
                basic_pos = transform.localPosition + new Vector3(124, 163.6f, 0);
            }
            else {
                basic_pos = transform.localPosition + new Vector3(110.5f, 157, 0);
            }
        }
        while (attack_step > 0) {
            // attack_step counts 6 down to 1, so (attack_step - 1) % 3 runs 2, 1, 0, 2, 1, 0.
            // Attacking bullets start at x + 30, + 20, + 10, repeated twice; defending ones at −
            // 35, − 30, − 25. Every positive step hits one of the three cases, so from_pos is
            // always set.
            if ((attack_step - 1) % 3 == 2) {
                if (now_matrix.now_matrix_data.Attack) {
                    from_pos = basic_pos + new Vector3(30, 0, 0);
                } else {
                    from_pos = basic_pos + new Vector3(-35, 0, 0);
                }
            } else if ((attack_step - 1) % 3 == 1) {
                if (now_matrix.now_matrix_data.Attack) {
                    from_pos = basic_pos + new Vector3(20, 0, 0);
                } else {
                    from_pos = basic_pos + new Vector3(-30, 0, 0);
                }
            } else if ((attack_step - 1) % 3 == 0) {
                if (now_matrix.now_matrix_data.Attack) {
                    from_pos = basic_pos + new Vector3(10, 0, 0);
                } else {
                    from_pos = basic_pos + new Vector3(-25, 0, 0);
                }
            }

            if (now_matrix.now_matrix_data.Attack) {
                // Attacking bullets are parented under left_root and defending ones under
                // right_root. Fire receives the matrix data and the computed start point.
                GameObject child_obj = NGUITools.AddChild(now_matrix.left_root, now_matrix.fire_bullet.gameObject);
                FireBullet fb = child_obj.GetComponent<FireBullet>();
                if (fb != null) {
                    child_obj.GetComponent<FireBullet>().Fire(now_matrix.now_matrix_data, from_pos);
                }
            } else {
                GameObject child_obj = NGUITools.AddChild(now_matrix.right_root, now_matrix.fire_bullet.gameObject);
                FireBullet fb = child_obj.GetComponent<FireBullet>();
                if (fb != null) {
                    child_obj.GetComponent<FireBullet>().Fire(now_matrix.now_matrix_data, from_pos);
                }
            }            
            attack_step--;
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Invokes the matrix's end callback 0.5 s after Attack, while MoveBack's tween is still
    /// pending. The null check lets matrices with no listener skip the call.
    /// </summary>
    IEnumerator AttackCallbackDelay() {
        yield return new WaitForSeconds(0.5f);
        if (now_matrix.AnimEndCallBack != null) {
            now_matrix.AnimEndCallBack(now_matrix);
        }
    }
}
