using UnityEngine;
using System.Collections;

/// <summary>
/// Flips a GUI texture between the first two frames of heartArray. Frame 1 is held for
/// contractedTime and frame 0 for the rest of each beat.
/// </summary>
public class AnimatedHeartBeats : MonoBehaviour {

    private float contractedTime = .01f;			// Time between contracted deactivation and dilated activation.

    private float heartRate = 85f/60f;				// beats / second
    /// <summary>
    /// Set in Start to 60/85 - 0.01 ≈ 0.696 s, so one frame-0 plus frame-1 cycle takes 60/85 ≈
    /// 0.706 s.
    /// </summary>
    private float dilatedTime;						// Time between dilated deactivation and contracted activation.

    public GUITexture heartScreen;					// the GUI object used to present the heart animation (HeartBeat)
    public Texture2D[] heartArray;					// the animation frames used to beat the heart
    private int index;								// animation frame index
    public bool beating = true;						// allows to beat or not the heart (the whole animation can be decentivated this way)
    // Use this for initialization
    void Start () {
        // we compute the remaining time from the beat time minus the contracted activation time (diastole phase)
        dilatedTime = 1f/heartRate - contractedTime; // systole time (total)
        StartCoroutine(updateTiling());
    }

    IEnumerator updateTiling()
    {
        // beating is checked only between waits. Once it is false the coroutine ends, and setting
        // it true again does not restart it.
        while (beating) {
            // bounce the hearth animation frame
            index++;
            // index starts at 0 and is raised first, so the first frame shown is heartArray[1],
            // held for contractedTime.
            if (index >= 2) {
                index = 0;
            }
            heartScreen.texture = heartArray [index];
            // wait depending on the animation frame, the system is in systole or in diastole
            float waitTime;
            if (index == 0) {
                    waitTime = dilatedTime; // a complete beating
            }
            else{
                    waitTime = contractedTime; // a half beating
            }
            yield return new WaitForSeconds(waitTime);// modify animation speed
            } // beating loop
            yield break;
        } // update tiling
} // class AnimatedHeartBeats

/// <summary>
/// Same timing as AnimatedHeartBeats, but the frame goes into the main texture of textPresenter's
/// material, so textPresenter needs a Renderer.
/// </summary>
public class AnimatedHeartTextures : MonoBehaviour {

    public GameObject textPresenter;				// the game object used to present the animation (using its texture)
    private float contractedTime = .01f;			// Time between contracted deactivation and dilated activation.

    private float heartRate = 85f/60f;				// beats / second (frecuency)
    private float dilatedTime;						// Time between dilated deactivation and contracted activation.

    public Texture[] heartArray;					// the animation frames used to beat the heart
    private int index;								// animation frame index
    public bool beating = true;						// allows to beat or not the heart (the whole animation can be decentivated this way)
    // Use this for initialization
    void Start () {
        // we compute the remaining time from the beat time minus the contracted activation time (diastole phase)
        dilatedTime = 1f/heartRate - contractedTime; // systole time (total)
        StartCoroutine(updateTiling());
    }

    IEnumerator updateTiling()
    {
        while (beating) {
            // bounce the hearth animation frame
            index++;
            if (index >= 2) {
                index = 0;
            }
            textPresenter.renderer.material.SetTexture("_MainTex", heartArray [index]);
            print("Beat233");
            // wait depending on the animation frame, the system is in systole or in diastole
            float waitTime;
            if (index == 0) {
                waitTime = dilatedTime; // a complete beating
            }
            else{
                waitTime = contractedTime; // a half beating
            }
            yield return new WaitForSeconds(waitTime);// modify animation speed.
        } // beating loop
        yield break;
    } // update tiling
} // class AnimatedHeartTextures
