/*
 * Holds a field ID, board type and index, set by the constructor or copied by Clone and read back
 * through getter-only properties.
 */
using UnityEngine;

[System.Serializable]
public class QuestTypeData
{
    GlobalEnum.FieldID fieldID;
    string boardType;
    string index;

	public QuestTypeData(){}
	public QuestTypeData(GlobalEnum.FieldID fieldID, string boardType, string index)
	{
        this.fieldID = fieldID;
		this.boardType = boardType;
		this.index = index;
	}

	/// <summary>
	/// Copies all three values from data, replacing the current ones.
	/// </summary>
	public void Clone(QuestTypeData data)
	{
		this.fieldID = data.fieldID;
		this.boardType = data.boardType;
		this.index = data.index;
	}

	public GlobalEnum.FieldID GetFieldID {get {return fieldID;}}
	public string GetBoardType {get {return boardType;}}
	public string GetIndex {get {return index;}}
}
