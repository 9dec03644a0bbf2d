/*
 * Moves a GUI texture's pixel inset left by speed pixels every updateRate frames. Once the texture
 * is a full width off, it jumps right by maxPage widths plus margins.
 */
using UnityEngine;

public class ScrollBG : MonoBehaviour
{
	public int speed	= 1;
	public int maxPage	= 2;
	public int updateRate	= 2;
	public int margin	= -1;

	private int counter		= 0;
	private Rect pos;
	
	void Start()
	{
		pos = guiTexture.pixelInset;
	}
	
	void Update()
	{
		if(counter == 0)
		{
			pos.x -= speed;
			counter = updateRate;
		}
			
		counter --;
		if(pos.x * -1 >= pos.width)
		{
			// Example: with width 100, margin −1, maxPage 2 and x −100, x becomes 99 × 2 + 0 =
			// 198.
			pos.x = ((pos.width+margin) * maxPage) + (pos.x + pos.width);
		}
		guiTexture.pixelInset = pos;
	}
}
