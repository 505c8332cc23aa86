using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ButtonAnimation : MonoBehaviour
{
	public int uvAnimationTileX;
	public int uvAnimationTileY;
	private Vector2 spriteSize;
	public int spriteRow;
	public int spriteColumn;
	private int startColumn;
	private bool selected;
	
	public ButtonAnimation()
	{
		uvAnimationTileX = 4;
		uvAnimationTileY = 4;
	}

	public virtual void Awake()
	{
		// The inspector-set column is the "off" frame, and the "on" frame is the next column to
		// its right.
		startColumn = spriteColumn;
		spriteSize = new Vector2(1f / uvAnimationTileX, 1f / uvAnimationTileY);
		renderAnimation();
	}

	public virtual void setState(string state)
	{
		// Once selected, any requested state is forced to "on" until setSelected("false").
		if (selected)
		{
			state = "on";
		}
		if (state == "on")
		{
			spriteColumn = startColumn + 1;
		}
		else if (state == "off")
		{
			spriteColumn = startColumn;
		}
		else
		{
			spriteColumn = startColumn;
		}
		renderAnimation();
	}

	public virtual void renderAnimation()
	{
		Vector2 offset = new Vector2(spriteColumn * spriteSize.x, 1f - spriteSize.y - spriteRow * spriteSize.y);
		base.renderer.material.SetTextureOffset("_MainTex", offset);
		base.renderer.material.SetTextureScale("_MainTex", spriteSize);
	}

	public virtual void setSelected(string isSelected)
	{
		if (isSelected == "true")
		{
			selected = true;
			setState("on");
		}
		else
		{
			selected = false;
			setState("off");
		}
	}
}
