/*
 * Holds one scrolling message; each takes the shared GameStatus counter's current value as its id,
 * then advances it.
 */
using UnityEngine;

// a scrolling bullet message
public class TextBullet {
	public int uid;
	public string text;
	public Rect rect;
	public Color color;
	public float speed;

	public TextBullet(string text1,Rect rect1,Color color1,float speed1){
		uid = GameStatus.currentTextBulletUid++;
		text = text1;
		rect = rect1;
		color = color1;
		speed = speed1;
	}
}
