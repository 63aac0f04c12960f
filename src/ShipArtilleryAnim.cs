/*
 * Plays a timed artillery salvo overlay. Fire activates the object, plays bg_tween forward and
 * schedules delayed coroutines: both guns at 0.1 s; both muzzle flashes, each with a sound, and
 * the ship at 0.7 s; bg_tween reversed at 1.6 s; at 2.0 s the guns are reset and the object is
 * hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShipArtilleryAnim : MonoBehaviour {
    public tk2dAnimatedSprite ship_anim;
    public tk2dAnimatedSprite gun_anim1;
    public tk2dAnimatedSprite fire_anim1;
    public tk2dAnimatedSprite gun_anim2;
    public tk2dAnimatedSprite fire_anim2;
    public TweenColor bg_tween;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void Fire() {
        gameObject.SetActive(true);
        bg_tween.Play(true);
        StartCoroutine("GunAnimDelay", 0.1f);
        StartCoroutine("Fire1AnimDelay", 0.7f);
        StartCoroutine("Fire2AnimDelay", 0.7f);
        StartCoroutine("ShipAnimDelay", 0.7f);
        StartCoroutine("BlackRevertDelay", 1.6f);
        StartCoroutine("CloseDelay", 2.0f);
    }

    IEnumerator GunAnimDelay(float delay) {
        yield return new WaitForSeconds(delay);
        gun_anim1.Play();
        gun_anim2.Play();
    }
    IEnumerator ShipAnimDelay(float delay) {
        yield return new WaitForSeconds(delay);
        ship_anim.Play();
    }
    IEnumerator Fire1AnimDelay(float delay) {
        yield return new WaitForSeconds(delay);
        fire_anim1.Play();
        SoundManager.PlayArtilleryFire();
    }
    IEnumerator Fire2AnimDelay(float delay) {
        yield return new WaitForSeconds(delay);
        fire_anim2.Play();
        SoundManager.PlayArtilleryFire();
    }
    IEnumerator BlackRevertDelay(float delay) {
        yield return new WaitForSeconds(delay);
        bg_tween.Play(false);
    }
    /// <summary>
    /// Resets both gun sprites to the named rest frame so the next Fire starts from it.
    /// Deactivating the object also stops any coroutine still running on it.
    /// </summary>
    IEnumerator CloseDelay(float delay) {
        yield return new WaitForSeconds(delay);
        gun_anim1.spriteId = gun_anim1.GetSpriteIdByName("artillery/gun/0");
        gun_anim2.spriteId = gun_anim2.GetSpriteIdByName("artillery/gun/0");
        gameObject.SetActive(false);
    }
}
