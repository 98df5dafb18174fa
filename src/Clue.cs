/*
 * Asset holding a clue's text and the brother it concerns; Register reports it to the running
 * Game's ClueManager, which ignores repeats.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Clue", menuName = "Interloper/Clue")]
public class Clue : ScriptableObject
{
    [SerializeField]
    private string _clueText;

    [SerializeField]
    private PlayerCharacter _associatedCharacter;

    public string ClueText => _clueText;

    public PlayerCharacter AssociatedCharacter => _associatedCharacter;

    public void Register() { Game.Instance.ClueManager.Register(this); }
}
