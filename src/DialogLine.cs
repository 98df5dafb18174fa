/*
 * A spoken line and its speaker; SpeakerName is looked up per speaker.
 */
using System;

[Serializable]
public class DialogLine
{
    public LineSpeaker Speaker;
    public string Text;

    public string SpeakerName => InterloperFacts.GetSpeakerName(Speaker);
}
