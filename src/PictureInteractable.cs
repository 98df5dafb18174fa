/*
 * Shows a picture overlay and locks the player who interacted. Escape, while the picture is
 * showing, hides it and gives control back to that player. Unlike the one-time Patricia
 * interaction, this can be repeated.
 */
using UnityEngine;

public class PictureInteractable : InteractableMonoBehaviour
{
    [SerializeField]
    private GameObject _picture;

    private Player _interactedPlayer;

    public override void Interact(Player player){
         _interactedPlayer = player;
         _interactedPlayer.Lock();

         Debug.Log("HELLP");
         _picture.SetActive(true);
    }


    void Awake()
    {
        _picture.SetActive(false);
    }

    void Update()
    {
        if (_picture.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            _interactedPlayer.StartControlling();
            _picture.SetActive(false);
            
        }
    }
}
