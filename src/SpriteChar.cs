/*
 * Sets this object's SpriteRenderer to the glyph numbered idx, found by name among the sprites
 * loaded from "Sprites/font8x8".
 */
using UnityEngine;

public class SpriteChar : MonoBehaviour {

	public void SetChar(int idx)
	{
		string spritename = "font8x8_2_0_0_" + idx;
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		Sprite[] sprites = Resources.LoadAll<Sprite>("Sprites/font8x8");


		Sprite sprite = System.Array.Find(
			                sprites,
			                sprite2 => sprite2.name.Equals(spritename));
		spriteRenderer.sprite = sprite;
	}
}
