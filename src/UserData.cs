/// <summary>
/// The user's settings; music and sound are on at first.
/// </summary>
[System.Serializable]
public class UserData {
    public bool MusicOn = true;
    public bool SoundOn = true;
}
