/*
 * Resets its "Idle" animation to the first frame at the set speed whenever enabled. While the game
 * is running, it plays the animation each frame the player is within distance.
 */
using UnityEngine;

public class AniMap : MonoBehaviour
{
    public float distance = 300.0f;
    public float speedf = 1;
    void OnEnable()
    {
        animation["Idle"].speed = speedf;
        animation["Idle"].time = 0;
        animation.Play("Idle");
        // Sample applies the first-frame pose before Stop, so the object rests in that pose until
        // the player comes near.
        animation.Sample();
        animation.Stop();
    }
    // Update is called once per frame
    void Update()
    {
        if (Master.gameState == GameState.Running)
        {
            if (Vector3.Distance(this.transform.position, PlayerControl.self.transform.position) < distance)
            {
                animation.Play("Idle");
            }
        }
    }
}
