/*
 * Relays tk2d sprite frames whose event info is "AttackFinish" to AttackFinishCallback, passing
 * this BattleAnim. The handler is attached in Awake, so anim must already be assigned by then.
 */
using UnityEngine;

public class BattleAnim : MonoBehaviour
{
    public tk2dAnimatedSprite anim;

    public delegate void AttackFinishDelegate(BattleAnim from_anim);

    public AttackFinishDelegate AttackFinishCallback;

    // Use this for initialization
    void Awake()
    {
        anim.animationEventDelegate += AnimationEventDelegate;
    }

    // Update is called once per frame
    void Update()
    {

    }



    void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
		if(frame.eventInfo == "AttackFinish" && AttackFinishCallback != null)
        {
            AttackFinishCallback(this);
        }
    }

    public static  int i=0;
 

   
}
