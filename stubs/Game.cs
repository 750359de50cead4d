// Stand-in for the game's Trap and Sound.
using UnityEngine;

public class Trap : MonoBehaviour
{
    public bool trapStart, trapActive, trapTriggered, enemyInvestigate;

    public virtual void Start() { }

    public virtual void Update() { }
}

public class Sound
{
    public bool playing;

    /// <summary>
    /// Only stores the flag; fade and pitch arguments are ignored.
    /// </summary>
    public void PlayLoop(bool playing, float fadeIn, float fadeOut, float pitch) => this.playing = playing;
}
