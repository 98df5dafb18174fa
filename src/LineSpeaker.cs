/// <summary>
/// Who says a dialog line; InterloperFacts.GetSpeakerName gives the shown name.
/// </summary>
public enum LineSpeaker
{
    None,
    Greg,
    Ruben,
    Mum,
    Dad,
    Grandpa,
    Sister,
    SisterBoyfriend,
    Emo,
    Aunt
}
