/*
 * Animates a sprite sheet by sliding the material's texture window to one cell per frame step,
 * reading cells left to right from the top row and looping.
 */
using UnityEngine;

public class SpriteAnimation : MonoBehaviour
{
	public Renderer target;
	public int columns = 4;
	public int rows = 4;
	public float framesPerSecond = 10;

	float elapsed;

	void Update()
	{
		Renderer sheet = target ? target : GetComponent<Renderer>();
		if (!sheet || columns < 1 || rows < 1)
			return;

		elapsed += Time.deltaTime;
		int index = (int)(elapsed * framesPerSecond) % (columns * rows);

		Vector2 size = new Vector2(1f / columns, 1f / rows);
		sheet.material.mainTextureScale = size;
		// Example: on a 4 × 4 sheet, index 5 gives offset (0.25, 0.5), the second cell of the
		// second row from the top.
		sheet.material.mainTextureOffset = new Vector2((index % columns) * size.x, 1f - (index / columns + 1) * size.y);
	}
}
