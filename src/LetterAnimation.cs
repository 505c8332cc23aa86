/*
 * Shows one letter tile from a sprite sheet by setting the material's main texture offset and
 * scale so only that tile is visible. Awake fixes the tile size and reads the starting row back
 * from the material. setLetter then chooses a tile, and either renderAnimation applies it or the
 * renderer is hidden.
 */
using UnityEngine;
[System.Serializable]
public class LetterAnimation : MonoBehaviour
{
	public int uvAnimationTileX = 8; 
	public int uvAnimationTileY = 8; 	
	
	private Vector2 spriteSize;
	private int spriteRow;
	private int spriteColumn;
	
	public void Awake() {
		spriteSize = new Vector2( 1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY );
		var offset = renderer.material.GetTextureOffset("_MainTex");
		// Converts the current vertical offset back into a row counted from the top, the inverse
		// of renderAnimation: with 8 rows, offset.y 0.875 gives round(8 - 7 - 1) = 0.
		spriteRow = (int)Mathf.Round(uvAnimationTileY - uvAnimationTileY * offset.y - 1);
		renderAnimation();
	}
	
	public void setLetter(string value) {
		value = value.ToUpper();
		switch (value) {
		case "A": spriteColumn = 0; spriteRow = 0; break;				
		case "B": spriteColumn = 1; spriteRow = 0; break;				
		case "C": spriteColumn = 2; spriteRow = 0; break;				
		case "D": spriteColumn = 3; spriteRow = 0; break;				
		case "E": spriteColumn = 4; spriteRow = 0; break;				
		case "F": spriteColumn = 5; spriteRow = 0; break;				
		case "G": spriteColumn = 6; spriteRow = 0; break;				
		case "H": spriteColumn = 7; spriteRow = 0; break;				
		case "I": spriteColumn = 0; spriteRow = 1; break;				
		case "J": spriteColumn = 1; spriteRow = 1; break;				
		case "K": spriteColumn = 2; spriteRow = 1; break;				
		case "L": spriteColumn = 3; spriteRow = 1; break;				
		case "M": spriteColumn = 4; spriteRow = 1; break;				
		case "N": spriteColumn = 5; spriteRow = 1; break;				
		case "O": spriteColumn = 6; spriteRow = 1; break;				
		case "P": spriteColumn = 7; spriteRow = 1; break;				
		case "Q": spriteColumn = 0; spriteRow = 2; break;				
		case "R": spriteColumn = 1; spriteRow = 2; break;				
		case "S": spriteColumn = 2; spriteRow = 2; break;				
		case "T": spriteColumn = 3; spriteRow = 2; break;				
		case "U": spriteColumn = 4; spriteRow = 2; break;				
		case "V": spriteColumn = 5; spriteRow = 2; break;				
		case "W": spriteColumn = 6; spriteRow = 2; break;				
		case "X": spriteColumn = 7; spriteRow = 2; break;				
		case "Y": spriteColumn = 0; spriteRow = 3; break;				
		case "Z": spriteColumn = 1; spriteRow = 3; break;				
		// Anything other than a single letter A to Z, including multi-character strings, sets the
		// column to -1, so the renderer is hidden below.
		default: spriteColumn = -1; spriteRow = 0; break;				
		}
		if (spriteColumn >= 0) {
			renderer.enabled = true;
			renderAnimation();
		} else {
			renderer.enabled = false;
		}
	}
	
	public void renderAnimation() {
		// Rows count down from the top of the texture while UV y counts up, hence 1 minus one tile
		// minus the row offsets; "C" (column 2, row 0) gives (0.25, 0.875) on an 8 by 8 sheet.
		var offset = new Vector2 (spriteColumn * spriteSize.x, 1 - spriteSize.y - (spriteRow * spriteSize.y) );

		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", spriteSize);
	}
}
