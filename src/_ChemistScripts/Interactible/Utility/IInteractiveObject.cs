/// <summary>
/// Contract for objects the main character can select, trigger, query and interact with.
/// </summary>
public interface IInteractiveObject
{
    void Interact(MainCharacter chara);

    void SelectInteractible(bool selected);

    void OnTriggerEnter();

    void OnTriggerExit();

    bool IsInteractable();

    string GetInteractionID();

    string GetName();
}
