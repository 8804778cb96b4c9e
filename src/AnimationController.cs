/*
 * Turns an animation-exit notification into a global completion message that carries the effect
 * name.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
	private void OnAnimationExit(string effectName)
	{
		Message.Send(MsgType.ANIMATION_PLAY_COMPLETE, effectName);
	}
}
