using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ArrowAnimation : MonoBehaviour
{
	public int uvAnimationTileX;
	public int uvAnimationTileY;
	private Vector2 spriteSize;
	private int spriteRow;
	private int spriteColumn;
	
	public ArrowAnimation()
	{
		uvAnimationTileX = 3;
		uvAnimationTileY = 5;
	}

	public virtual void Awake()
	{
		// Each tile covers 1/3 of the width and 1/5 of the height with the default 3x5 sheet.
		spriteSize = new Vector2(1f / uvAnimationTileX, 1f / uvAnimationTileY);
	}

	/// <summary>
	/// Power 0..100 picks one of five rows in steps of 20, and one of three columns by how far
	/// below the band top it is. For example 45 gives row 2, remainder 15, column 0.
	/// </summary>
	public virtual void setAnimation(string powerStr)
	{
		float power = UnityBuiltins.parseFloat(powerStr);
		float belowBandTop;
		if (!(power > 20))
		{
			spriteRow = 0;
			belowBandTop = 20 - power;
		}
		else if (!(power > 40))
		{
			spriteRow = 1;
			belowBandTop = 40 - power;
		}
		else if (!(power > 60))
		{
			spriteRow = 2;
			belowBandTop = 60 - power;
		}
		else if (!(power > 80))
		{
			spriteRow = 3;
			belowBandTop = 80 - power;
		}
		else
		{
			spriteRow = 4;
			belowBandTop = 100 - power;
		}
		// The bands are 20 wide, so 6.6 and 13.2 split each band roughly into thirds. A power near
		// the band top lands in column 2.
		if (!(belowBandTop > 6.6f))
		{
			spriteColumn = 2;
		}
		else if (!(belowBandTop > 13.2f))
		{
			spriteColumn = 1;
		}
		else
		{
			spriteColumn = 0;
		}
		renderAnimation();
	}

	public virtual void renderAnimation()
	{
		// V runs bottom-up in UV space, so row 0 sits at the top: the offset is 1 minus one tile
		// minus row tiles.
		Vector2 offset = new Vector2(spriteColumn * spriteSize.x, 1f - spriteSize.y - spriteRow * spriteSize.y);
		base.renderer.material.SetTextureOffset("_MainTex", offset);
		base.renderer.material.SetTextureScale("_MainTex", spriteSize);
	}
}
