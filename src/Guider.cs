/*
 * Scene singleton holding the guide-completion flag: Awake sets current and calls deserialize,
 * OnDestroy calls serialize before clearing current, and the ISaveIntoFile members supply the file
 * path and the flag as the data.
 */
using UnityEngine;
using System.IO;

public class Guider : MonoBehaviour, ISaveIntoFile
{

    public static Guider current;
    public GuideFlag flag;

    protected void Awake()
    {
        current = this;
        this.deserialize();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    protected void OnDestroy()
    {
        this.serialize();
        current = null;
    }

    #region ISaveIntoFile implementation

    public string getFilePath()
    {
        // Creates UserCache under persistentDataPath on first use; the file is named Guide.
        string dir = Application.persistentDataPath + "/UserCache/";
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        return dir + "Guide";
    }

    public object serializableData
    {
        get
        {
            return this.flag;
        }
        set
        {
            // Any value other than a GuideFlag or null throws on the cast.
            this.flag = (GuideFlag)value;
        }
    }

    #endregion

    [System.Serializable]
    public class GuideFlag
    {
        public bool completeGuide;
    }
}
