using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BossSpriteAnimation : MonoBehaviour
{
	public int uvAnimationTileX;
	public int uvAnimationTileY;
	private Vector2 spriteSize;
	private int spriteRow;
	private int spriteColumn;
	private int frameCount;
	private int frameDelay;
	private string state;
	private int columnsInSet;
	private int startColumn;
	private bool canAnimate;
	
	public BossSpriteAnimation()
	{
		uvAnimationTileX = 4;
		uvAnimationTileY = 8;
		frameDelay = 6;
		state = string.Empty;
		canAnimate = true;
	}

	public virtual void Awake()
	{
		spriteSize = new Vector2(1f / uvAnimationTileX, 1f / uvAnimationTileY);
		setAnimation("walk");
		renderAnimation();
	}

	public virtual void FixedUpdate()
	{
		if (canAnimate)
		{
			updateAnimation();
		}
	}

	public virtual void stopAnimation()
	{
		canAnimate = false;
	}

	/// <summary>
	/// Setting the current state again returns early, so a repeated call does not restart the
	/// animation.
	/// </summary>
	public virtual void setAnimation(string action)
	{
		if (state == action)
		{
			return;
		}
		if (action == "fire")
		{
			spriteRow = 3;
			startColumn = 0;
			columnsInSet = 4;
		}
		else if (action == "walk")
		{
			spriteRow = 0;
			startColumn = 0;
			columnsInSet = 4;
		}
		else
		{
			spriteRow = 0;
			startColumn = 0;
			columnsInSet = 4;
		}
		frameCount = 0;
		spriteColumn = startColumn;
		state = action;
		renderAnimation();
	}

	public virtual void updateAnimation()
	{
		// One frame step happens every frameDelay+1 fixed updates, so 7 with the default of 6.
		if (frameCount < frameDelay)
		{
			frameCount++;
		}
		else
		{
			frameCount = 0;
			renderAnimation();
			updateFrame();
		}
	}

	public virtual void renderAnimation()
	{
		Vector2 offset = new Vector2(spriteColumn * spriteSize.x, 1f - spriteSize.y - spriteRow * spriteSize.y);
		base.renderer.material.SetTextureOffset("_MainTex", offset);
		base.renderer.material.SetTextureScale("_MainTex", spriteSize);
	}

	public virtual void updateFrame()
	{
		spriteColumn++;
		if (spriteColumn >= startColumn + columnsInSet)
		{
			// Fire walks rows 3,4,5, and after row 3 only one column per row is shown. Past row 5
			// it holds the last frame and notifies the section, and it repeats that notice each
			// later step.
			if (state == "fire")
			{
				spriteRow++;
				if (spriteRow > 5)
				{
					spriteRow--;
					spriteColumn = startColumn + columnsInSet - 1;
					GameObject.FindWithTag("Section").SendMessage("setBossFinshedFireDance", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					columnsInSet = 1;
				}
				spriteColumn = startColumn;
			}
			else if (state == "walk")
			{
				// Walk plays row 0 across four columns, then rows 1 and 2 one column each, then
				// loops.
				spriteRow++;
				if (spriteRow > 2)
				{
					spriteRow = 0;
					columnsInSet = 4;
				}
				else
				{
					columnsInSet = 1;
				}
				spriteColumn = startColumn;
			}
		}
	}
}
