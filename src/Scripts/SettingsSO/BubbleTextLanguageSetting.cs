/// <summary>
/// Pairs a language code with a maximum character count for Inspector editing.
/// </summary>
[System.Serializable]
public class BubbleTextLanguageSetting
{
    public string languageCode;
    public int maxCharacter;
}
