using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One set of debug sounds, in the order music, die, star, jump, chain.
/// </summary>
[System.Serializable]
public class DebugSoundList {
    public List<AudioClip> sounds;
}
