// Stand-in for the RTVoice plug-in (Crosstales.RTVoice): no speech device here, so Speak logs the
// line it would say and keeps it in Speaker.Spoken. The device has no voices (Speaker.Voices is
// empty) unless a test adds some.
using System.Collections.Generic;
using Crosstales.RTVoice.Model;
using Crosstales.RTVoice.Model.Enum;
using UnityEngine;

namespace Crosstales.RTVoice.Model.Enum
{
    public enum Gender { UNKNOWN, MALE, FEMALE }
}

namespace Crosstales.RTVoice.Model
{
    public class Voice
    {
        public string Name;
        public string Culture;
        public Gender Gender;

        public override string ToString() => Name + " (" + Culture + ")";
    }
}

namespace Crosstales.RTVoice.Demo
{
    public class GUISpeech
    {
        public static float Volume = 1f;
    }
}

namespace Crosstales.RTVoice
{
    public delegate void SpeakComplete();

    public static class Speaker
    {
        public static bool isCustomMode { get; set; }
        public static bool isMaryMode { get; set; }

        /// <summary>The voices of the speech device.</summary>
        public static readonly List<Voice> Voices = new List<Voice>();

        /// <summary>Every line spoken, in order.</summary>
        public static readonly List<string> Spoken = new List<string>();

        public static void Silence() => Debug.Log("[voice] silence");

        public static void Speak(string text, AudioSource source = null, Voice voice = null, bool speakImmediately = true,
            float rate = 1, float pitch = 1, float volume = 1)
        {
            Spoken.Add(text);
            Debug.Log("[voice] " + (voice == null ? "" : voice.Name + ": ") + text);
        }

        /// <summary>The index-th voice of the culture (the first when out of range), else the first of the fallback culture, else null.</summary>
        public static Voice VoiceForCulture(string culture, int index = 0, string fallbackCulture = "en", bool isFuzzy = true)
        {
            List<Voice> voices = VoicesForCulture(culture, isFuzzy);
            if (voices.Count == 0)
            {
                voices = VoicesForCulture(fallbackCulture, isFuzzy);
                index = 0;
            }
            if (voices.Count == 0)
                return null;
            return index >= 0 && index < voices.Count ? voices[index] : voices[0];
        }

        public static List<Voice> VoicesForGender(Gender gender) => Voices.FindAll(v => v.Gender == gender);

        static List<Voice> VoicesForCulture(string culture, bool isFuzzy)
        {
            if (string.IsNullOrEmpty(culture))
                return new List<Voice>();
            string c = Norm(culture);
            return Voices.FindAll(v => isFuzzy ? Norm(v.Culture).StartsWith(c) : Norm(v.Culture) == c);
        }

        static string Norm(string culture) => (culture ?? "").Replace('_', '-').ToLowerInvariant();
    }
}
