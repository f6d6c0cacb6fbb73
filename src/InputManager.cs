/*
 * Holds the movement and action flags that gameplay code reads. In editor-test mode they are
 * polled from the keyboard and axes every frame. Otherwise the on-screen button handlers set them
 * on press and clear them on release.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputManager : MonoBehaviour
{
    public bool editorTest;
    [HideInInspector]
    public float horizontal;
    [HideInInspector]
    public float vertical;
    public bool use;
    public bool run;
    public bool walk;
    public bool backWalk;
    public bool jump;

    private AudioManager audioManager;

    public void Start()
    {
        audioManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<AudioManager>();
    }

    /// <summary>
    /// Disabling the component stops Update. The public button handlers can still be called
    /// directly.
    /// </summary>
    public void gameOver()
    {
        enabled = false;
    }
    public void Update()
    {
        // Each frame in this mode the axis values are overwritten, so any value a button handler
        // set is replaced.
        if (editorTest)
        {
            horizontal = Input.GetAxis("Horizontal");
            vertical = Input.GetAxis("Vertical");

            if (vertical > 0)
            {
                walk = true;
                backWalk = false;
            }
            if (vertical < 0)
            {
                backWalk = true;
                walk = false;
            }
            // GetAxis is smoothed, so the exact-zero case is reached only once the axis has
            // settled back to rest.
            if (vertical == 0)
            {
                walk = false;
                backWalk = false;
            }

            jump = Input.GetButton("Jump");
            run = Input.GetKey(KeyCode.LeftShift);

            use = Input.GetKey(KeyCode.E);
        }
    }

    // Button functions
    public void BtnLeftDown()
    {
        horizontal = -1f;
    }
    public void BtnLeftUp()
    {
        horizontal = 0;
    }

    public void BtnRightDown()
    {
        horizontal = 1f;
    }
    public void BtnRightUp()
    {
        horizontal = 0;
    }

    public void BtnForwardDown()
    {
        vertical = 1f;
        walk = true;
        backWalk = false;
        // Only forward movement starts the walking sound, looped by the true argument, and
        // BtnForwardUp stops it. Backward movement plays no sound.
        audioManager.playSoundEffect(SoundEffects.HorseWalkingEffect, true);
    }
    public void BtnForwardUp()
    {
        vertical = 0;
        walk = false;
        backWalk = false;

        audioManager.stopSoundWalking();
    }
    public void BtnBackwardDown()
    {
        vertical = -1f;
        walk = false;
        backWalk = true;
    }
    public void BtnBackwardUp()
    {
        vertical = 0;
        walk = false;
        backWalk = false;
    }
    /// <summary>
    /// Sprint is a forward press with run set, and its release clears both.
    /// </summary>
    public void BtnForwardSpeedDown()
    {
        BtnForwardDown();
        run = true;
    }
    public void BtnForwardSpeedUp()
    {
        BtnForwardUp();
        run = false;
    }
    public void BtnUseDown()
    {
        use = true;
    }
    public void BtnUseUp()
    {
        use = false;
    }
}
