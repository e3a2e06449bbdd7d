using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;
using RotaryHeart.Lib.SerializableDictionary;

/// <summary>
/// ins is set in Awake with no duplicate check, so the last instance to wake is the one kept.
/// </summary>
public class DummyXMLManager : MonoBehaviour
{
    // Singleton instance.
    public static DummyXMLManager ins;

    public DummyDatabase newDummyDB;

    void Awake()
    {
        // Register the singleton
        ins = this;

    }

    /// <summary>
    /// Writes a new TestClass to dummyDB.xml with XmlSerializer.
    /// </summary>
    public void SaveItem()
    {
        TestClass testObject = new TestClass();

        // set the serializer to know to serialize the ItemDatabase type.
        XmlSerializer serializer = new XmlSerializer(typeof(TestClass));

        // prepare the file stream, naming the file correctly, and setting the filemode to create. this ensures a new file will always be written.
        FileStream stream = new FileStream(Application.persistentDataPath + "dummyDB.xml", FileMode.Create);

        // pass the database class to the XmlSerializer.
        serializer.Serialize(stream, testObject);

        // close the stream and ensure disk flush.
        stream.Close();
    }
}

/// <summary>
/// Public fields, so both Unity and XmlSerializer pick them up.
/// </summary>
[System.Serializable]
public class DummyEntry
{
    public string newString;

    public float ssssdttg;

    public int newInt;
    public float newFloat;


    public Vector3 newvectorthree;
    
}

[System.Serializable]
public class Entry
{
    // ただset value
    public int someKey;
    public string someValue;

    // セーブする時に、一つの構造を持っているデータのひとつをキーとして扱って、もう一つはバリューとして扱いましょう

    public Entry() { }
    /// <summary>
    /// XmlSerializer needs the parameterless constructor above. This one is for code.
    /// </summary>
    public Entry(int key, string value)
    {
        someKey = key;
        someValue = value;
    }
}

[System.Serializable]
public class DummyDatabase
{
    public List<Entry> newlist = new List<Entry>();
}

public class SomeClass
{
    public int somethingInt;
    public List<string> someStingList;

    public TestEnum testenum;


    /// <summary>
    /// XmlSerializer needs this public parameterless constructor. Without [Serializable], Unity
    /// does not serialize this class.
    /// </summary>
    public SomeClass() {}

    public SomeClass(int someInt, List<string> someListString, TestEnum _tesenum)
    {
        somethingInt = someInt;
        someStingList = someListString;
        testenum = _tesenum;
    }
}

/// <summary>
/// These Key/Value types use auto-properties. Unity's serializer ignores properties, so only
/// property-based serializers such as XmlSerializer see these members.
/// </summary>
[System.Serializable]
public class SerializeTest
{
    public int Key {get;set;}
    public List<SomeClass> Value {get;set;}
}
[System.Serializable]
public class SerializeTest2
{
    public GlobalEnum.FieldID Key {get;set;}
    public ResourcesCollectionPerDay Value {get;set;}
}

[System.Serializable]
public class SerializeTest3
{
    public int Key {get;set;}
    public string Value {get;set;}
}


[System.Serializable]
public class SerializeTest4
{
    public int Key {get;set;}
    public string Value {get;set;}
    public int angka {get;set;}
    public string bilangan {get;set;}
}

/// <summary>
/// Has no members, so SaveItem writes only a root element.
/// </summary>
[System.Serializable]
public class TestClass
{
}
