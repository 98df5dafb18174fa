/*
 * Records each distinct clue once and ignores repeats. It raises ClueRegistered for every new
 * clue, and AllCluesGathered when the number of distinct clues equals the count given to the
 * constructor.
 */
using System;
using System.Collections.Generic;

public class ClueManager
{
    public event Action<Clue> ClueRegistered;

    public event Action AllCluesGathered;

    private HashSet<Clue> _clues;

    private int _clueCount;

    public ClueManager(int clueCount)
    {
        _clues = new HashSet<Clue>(clueCount);
        _clueCount = clueCount;
    }

    public void Register(Clue clue)
    {
        if(_clues.TryGetValue(clue, out var _))
        {
            return;
        }

        _clues.Add(clue);
        ClueRegistered(clue);

        if(_clues.Count == _clueCount)
        {
            AllCluesGathered();
        }
    }
}
