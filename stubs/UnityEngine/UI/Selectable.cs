// Stand-in for Unity's UI Selectable, Button, SpriteState and InputField, written for this project.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }

        public bool IsInteractable() => interactable;
    }

    public class Button : Selectable { }

    public struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
    }

    public class InputField : Selectable
    {
        string value = "";
        public string text { get => value; set => this.value = value ?? ""; }
    }
}
