using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GoalAnimation : MonoBehaviour
{
	public int uvAnimationTileX;
	public int uvAnimationTileY;
	private Vector2 spriteSize;
	private int spriteRow;
	private int spriteColumn;
	private int frameCount;
	private int frameDelay;
	
	public GoalAnimation()
	{
		uvAnimationTileX = 8;
		uvAnimationTileY = 8;
	}

	public virtual void Awake()
	{
		spriteSize = new Vector2(1f / uvAnimationTileX, 1f / uvAnimationTileY);
		renderAnimation();
	}

	public virtual void FixedUpdate()
	{
		updateAnimation();
	}

	public virtual void updateAnimation()
	{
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
		// The goal loops the first four rows of the 8x8 sheet, 32 frames. frameDelay stays 0, so
		// it advances every fixed update.
		if (spriteColumn >= uvAnimationTileX)
		{
			spriteColumn = 0;
			spriteRow++;
			if (spriteRow > 3)
			{
				spriteRow = 0;
			}
		}
	}
}
