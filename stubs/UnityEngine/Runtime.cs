// Stands in for Unity: time, input, application requests, random numbers and audio. The example
// sets the time and the keys each frame and carries out the requests.
using System.Collections.Generic;
using FftSharp;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, realtimeSinceStartup;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static float horizontal;
        // The buttons and keys pressed in this frame, by name ("Jump", "Escape").
        public static readonly HashSet<string> down = new HashSet<string>();

        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
    }

    public static class Application
    {
        public static bool quitRequested;
        public static int levelToLoad = -1;
        public static int loadedLevel;

        public static void Quit() => quitRequested = true;
        public static void LoadLevel(int index) => levelToLoad = index;
    }

    public static class Random
    {
        // Seeded once, so that a run with the same keys repeats.
        static readonly System.Random generator = new System.Random(1);

        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public enum FFTWindow { Rectangular }

    public class AudioSource : Component
    {
        // The music (one channel) and its sample rate; playback follows the game clock and wraps.
        public float[] music;
        public int rate;

        // The magnitude spectrum of the last 2 * samples.Length samples played: bin i stands for
        // the frequency i * (rate / 2) / samples.Length. A rectangular window leaves them as they are.
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            int n = samples.Length * 2, end = (int)((long)(Time.realtimeSinceStartup * rate) % music.Length);
            var block = new double[n];
            for (int i = 0; i < n; i++) block[i] = music[((end - n + i) % music.Length + music.Length) % music.Length];
            double[] magnitude = FFT.Magnitude(FFT.Forward(block));
            for (int i = 0; i < samples.Length; i++) samples[i] = (float)magnitude[i];
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
