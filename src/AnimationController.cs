/*
 * Mirrors the avatar sprite to face the direction of horizontal input by negating its x scale,
 * with movingLeft holding the current facing so each change of direction flips it once.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationController : MonoBehaviour
{
	public bool movingLeft;
	public GameObject avatarSprite;
	public AnimationController()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Only strictly negative input turns left. Zero input skips both branches, so the last
		// facing stays.
		if (!(Input.GetAxis("Horizontal") >= 0))
		{
			if (!movingLeft)
			{
				Vector3 scale = avatarSprite.transform.localScale;
				scale.x = avatarSprite.transform.localScale.x * -1;
				avatarSprite.transform.localScale = scale;
			}
			movingLeft = true;
		}
		if (!(Input.GetAxis("Horizontal") <= 0))
		{
			if (movingLeft)
			{
				Vector3 scale = avatarSprite.transform.localScale;
				scale.x = avatarSprite.transform.localScale.x * -1;
				avatarSprite.transform.localScale = scale;
			}
			movingLeft = false;
		}
	}
}
