/*
 * Drives a character's legacy Animation component by clip name. playAnimByName plays clips whose
 * name starts with "death" or contains "reload" once; for any other clip it sets the component's
 * wrap mode to Loop. It cross-fades in both cases. Update then polls isPlaying each frame to
 * report the end of a reload and to retry the last looping clip until it is playing.
 */
using UnityEngine;

public class GangsterAnimNew : MonoBehaviour {

    private string preAimName;

    private bool bReload = false;

    private bool bTest = false;

    private AnimationState shoot;
	// Use this for initialization
	void Start () {
        animation.Stop();
        animation.wrapMode = WrapMode.Loop;
    }
	
	// Update is called once per frame
	void Update () {
        // Once-mode clips stop by themselves, so isPlaying turning false marks the reload's end,
        // and clearing the flag sends the message only once.
        if (bReload && !animation.isPlaying)
        {
            SendMessage("ReloadComplete");
            bReload = false;
        }

        if (bTest)
        {
            if (!animation.isPlaying)
            {
                animation.CrossFade(preAimName);
            }
            else
            {
                bTest = false;
            }
        }
    }

    public void playAnimByName(string animName)
    {
        preAimName = animName;
        bReload = false;
        if (animName.StartsWith("death") || animName.Contains("reload"))
        {
            if (animName.Contains("reload"))
            {
                animation[animName].wrapMode = WrapMode.Once;

                animation.CrossFade(animName);
                bReload = true;
            }
            else
            {
                animation[animName].wrapMode = WrapMode.Once;
                animation.CrossFade(animName);
            }
            bTest = false;
        }
        else
        {
            animation.wrapMode = WrapMode.Loop;
            animation.CrossFade(animName);
            bTest = true;
        }
    }
}
