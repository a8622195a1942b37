/*
 * Spawns a row of bar objects from the AudioObject prefab at start, then each frame reads the
 * attached AudioSource's spectrum and sets each bar's height from one spectrum bin. Start must run
 * before Update so AudioObjects is filled, and bar i reads bin i, so NumberOfAudioObjects must not
 * exceed numberOfSamples.
 */
using UnityEngine;

public class AudioVisualizer : MonoBehaviour
{
    public GameObject AudioObject;
    public int NumberOfAudioObjects = 50;
    public float heightModifier; 
    public int numberOfSamples = 1024;
    public FFTWindow fftwindow;
    public float lerpTime = 3;
    float timer;
    int MusicOffsetLeft = 3;
    public float AudioThreshold = 5;
    public float Amplitude = 2;
    Transform[] AudioObjects;
    public float xOffset;
    public float yOffset;
    public float zOffset;

    void Start() { 
        AudioObjects = new Transform[NumberOfAudioObjects];
        for (int counter = 0; counter < NumberOfAudioObjects; counter++ )
        {
            GameObject audioBar = Instantiate(AudioObject);
            // Bars sit side by side by their own width, e.g. width 0.5 puts bar 4 at x 2 plus
            // xOffset.
            audioBar.transform.position = new Vector3((counter * audioBar.transform.localScale.x) + xOffset, audioBar.transform.position.y + yOffset, audioBar.transform.position.z + zOffset);
            AudioObjects[counter] = audioBar.transform;
        }
    }

   void Update () 
   {
       float[] spectrum = new float[numberOfSamples];

       GetComponent<AudioSource>().GetSpectrumData(spectrum, 0, fftwindow);
       for(int counter = 0; counter < AudioObjects.Length; counter++)
       {       
          // A bin value of 0.02 with heightModifier 100 gives a target height of 2.
          float scaleY = spectrum[counter] * heightModifier;
          float scaleYLerp;    
           	
          // Mathf.Lerp clamps its factor to 0..1, so any lerpTime of 1 or more sets the bar
          // straight to scaleY.
          scaleYLerp = Mathf.Lerp(AudioObjects[counter].localScale.y, scaleY, lerpTime);
      
            AudioObjects[counter].localScale = new Vector3(AudioObjects[counter].localScale.x, scaleYLerp, AudioObjects[counter].localScale.z);
       }
   }
}
