/*
 * Shared game constants: the sprite sorting orders for controlled and following characters, and
 * the mapping from a LineSpeaker value to the name shown on screen.
 */
using System;

public static class InterloperFacts
{
    /// <summary>
    /// The controlled order is one higher than the following order, so the controlled character
    /// draws in front when the two overlap.
    /// </summary>
    public const int OrderInLayerControlled = 100;

    public const int OrderInLayerFollowing = 99;

    public static string GetSpeakerName(LineSpeaker speaker)
    {
        // None gives an empty string, and any value not listed throws; some shown names differ
        // from their enum names.
        return speaker switch
        {
            LineSpeaker.None => string.Empty,
            LineSpeaker.Greg => "Greg",
            LineSpeaker.Ruben => "Ruben",
            LineSpeaker.Mum => "Mum",
            LineSpeaker.Dad => "Dad",
            LineSpeaker.Grandpa => "Grandpa",
            LineSpeaker.Sister => "Bella",
            LineSpeaker.SisterBoyfriend => "Eric",
            LineSpeaker.Emo => "Purejoy",
            LineSpeaker.Aunt => "Aunt",
            _ => throw new Exception($"Unknown speaker {speaker}")
        };
    }
}
