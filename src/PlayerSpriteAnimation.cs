/*
 * Plays short animations from a 4 by 8 sprite sheet. setAnimation selects a row and a run of
 * columns, and FixedUpdate steps through them. updateFrame chains each start sequence into its
 * follow-up and holds the last frame of finishing sequences, telling the Section object when the
 * victory dance has ended.
 */
using UnityEngine;
[System.Serializable]
public class PlayerSpriteAnimation : MonoBehaviour
{
	public int uvAnimationTileX = 4; 
	public int uvAnimationTileY = 8; 
	private int frameDelay = 3;
	
	private string state = "";

	private int columnsInSet;
	private int startColumn;
	private Vector2 spriteSize;
	private int spriteRow;
	private int spriteColumn;
	private int frameCount;
	
	public void Awake() {
		spriteSize = new Vector2( 1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY );

		setAnimation("idle");
		renderAnimation();
	}
	
	public void FixedUpdate() {
		updateAnimation();
	}
	
	public void setAnimation(string action) {
		// Repeated requests for the running animation are ignored, so calling this every frame
		// does not restart it; the initial empty state lets the idle call in Awake through.
		if (state == action) {
			return;
		}
		switch (action) {
		case "firedFinish": spriteRow = 3; startColumn = 0; columnsInSet = 1; break;
		case "firedStart": spriteRow = 2; startColumn = 2; columnsInSet = 2; break;
		case "victoryFinish": spriteRow = 2; startColumn = 0; columnsInSet = 2; break;
		case "victoryStart": spriteRow = 1; startColumn = 0; columnsInSet = 4; break;
		case "moving": spriteRow = 0; startColumn = 0; columnsInSet = 1; break;
		case "pushOff": spriteRow = 0; startColumn = 2; columnsInSet = 2; break;
		case "aiming": spriteRow = 0; startColumn = 1; columnsInSet = 1; break;
		case "idle": spriteRow = 0; startColumn = 0; columnsInSet = 1; break;
		default: spriteRow = 0; startColumn = 0; columnsInSet = 1; break;
		}
		
		frameCount = 0;
		spriteColumn = startColumn;
		
		state = action;
		renderAnimation();
	}
	
	public void updateAnimation() {
		// A new frame is shown once every frameDelay + 1 fixed steps, which is four with the
		// default delay.
		if (frameCount < frameDelay) {
			frameCount++;
		} else {
			frameCount = 0;
			renderAnimation();
			updateFrame();
		}
	}
	
	public void renderAnimation() {
		var offset = new Vector2 (spriteColumn * spriteSize.x, 1 - spriteSize.y - (spriteRow * spriteSize.y) );
		
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", spriteSize);
	}
	
	public void updateFrame() {
		spriteColumn++;
		if (spriteColumn >= startColumn + columnsInSet) {
			if (state == "victoryFinish") {
				spriteColumn = startColumn + columnsInSet - 1;
				// Sent each time the held last frame is passed again, so the Section object can
				// receive it more than once.
				GameObject.FindWithTag("Section").SendMessage("setPlayerFinishedVictoryDance");
			} else if (state == "firedFinish") {
				spriteColumn = startColumn + columnsInSet - 1;
			} else {
				switch (state) {
				case "firedStart": setAnimation("firedFinish"); break;
				case "victoryStart": setAnimation("victoryFinish"); break;
				case "pushOff": setAnimation("moving"); break;
				}
				spriteColumn = startColumn;
			}
		}
	}
}
