/*
 * Base class for journal pages. Each virtual member does nothing, so subclasses override only what
 * they need.
 */
using UnityEngine;

public class JournalInfo : MonoBehaviour
{
	public virtual void Init(){}
	public virtual void Set(int _id, bool _newContent = false){ }
	public virtual void Refresh() { }

	public virtual int GetJournalInfoDataCount{get{ return 0; }	}
}
