/*
 * Turns WASD keys and one-finger swipes into player gestures, but only while the game runs outside
 * SinglePlankBridge mode or during the guide. For a swipe, the first touch frame stores the start
 * point, and later frames test the finger's travel against angle and length thresholds.
 */
using UnityEngine;

public class Scoll : MonoBehaviour {
	
	private Vector2 mouse = Vector2.zero;
	private Vector2 mouseUp = Vector2.up;
	/// <summary>
	/// Dot threshold: 0.7 is the cosine of about 45.6°, so travel within that angle of straight up
	/// or down counts as vertical.
	/// </summary>
	private float angleValue = 0.7f;
	private float length = 20;
	
	private bool active = true;
	// Update is called once per frame
	void Update () {
		
		if((Master.gameState == GameState.Running && Master.gameMode != GameMode.SinglePlankBridge) || PlayerData.self.isGuide)
		{
			if(Input.GetKeyDown(KeyCode.A))
			{
				PlayerControl.self.SetGestureId(Gesture.left);
			}
			else if(Input.GetKeyDown(KeyCode.W))
			{
				PlayerControl.self.SetGestureId(Gesture.up);
			}
			else if(Input.GetKeyDown(KeyCode.S))
			{
				PlayerControl.self.SetGestureId(Gesture.down);
			}
			else if(Input.GetKeyDown(KeyCode.D))
			{
				PlayerControl.self.SetGestureId(Gesture.right);
			}
			
			int touchCount = Input.touchCount;
			// Lifting all fingers clears the start point and re-arms detection for the next swipe.
			if(touchCount == 0)
			{
				mouse = Vector2.zero;
				active = true;
				return;
			}
			
			// active drops to false after a gesture fires, so each touch yields at most one
			// gesture; two or more fingers are ignored.
			if(touchCount == 1 && active)
			{
				Touch t = Input.GetTouch(0);
				if(mouse != Vector2.zero)
				{
					Vector2 mouseMove = t.position;
					// Example: a start of (100,100) and a current point of (105,140) give a dot
					// near 0.99, and the 40 pixel rise beats length 20, so up fires.
					float dot = Vector2.Dot(mouseUp,(mouseMove-mouse).normalized);
					if(dot >= angleValue)
					{
						if(mouseMove.y - mouse.y >= length)
						{
							PlayerControl.self.SetGestureId(Gesture.up);
							active = false;
						}
					}
					else if(dot <= -angleValue)
					{
						if(mouse.y - mouseMove.y >= length)
						{
							PlayerControl.self.SetGestureId(Gesture.down);
							active = false;
						}
					}
					else if(dot > -angleValue && dot < angleValue)
					{
						if(mouse.x - mouseMove.x >= length)
						{
							PlayerControl.self.SetGestureId(Gesture.left);
							active = false;
						}
						else if(mouseMove.x - mouse.x >= length)
						{
							PlayerControl.self.SetGestureId(Gesture.right);
							active = false;
						}
					}
				}
				else
				{
					mouse = t.position;
				}
			}
		}
	}
}
