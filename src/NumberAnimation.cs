/*
 * Shows one digit tile from a sprite sheet row, using the same offset arithmetic as the letter
 * display, with setDigit choosing the column.
 */
using UnityEngine;
[System.Serializable]
public class NumberAnimation : MonoBehaviour
{
	public int uvAnimationTileX = 8; 
	public int uvAnimationTileY = 8; 	
	
	private Vector2 spriteSize;
	private int spriteRow;
	private int spriteColumn;
	
	public void Awake() {
		spriteSize = new Vector2( 1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY );
		var offset = renderer.material.GetTextureOffset("_MainTex");
		spriteRow = (int)Mathf.Round(uvAnimationTileY - uvAnimationTileY * offset.y - 1);
		renderAnimation();
	}
	
	public void setDigit(string value) {
		// Digits map to the column one lower, so "3" shows column 2 and "0" gives -1, which hides
		// the renderer; a non-numeric string throws from int.Parse.
		spriteColumn = int.Parse(value) - 1;
		if (spriteColumn >= 0) {
			renderer.enabled = true;
			renderAnimation();
		} else {
			renderer.enabled = false;
		}
	}
	
	public void renderAnimation() {
		var offset = new Vector2 (spriteColumn * spriteSize.x, 1 - spriteSize.y - (spriteRow * spriteSize.y) );

		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", spriteSize);
	}
}
