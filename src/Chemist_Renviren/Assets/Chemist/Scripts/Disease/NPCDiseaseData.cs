/// <summary>
/// Serializable class for NPC disease data that declares no fields.
/// </summary>
[System.Serializable]
public class NPCDiseaseData
{
}
