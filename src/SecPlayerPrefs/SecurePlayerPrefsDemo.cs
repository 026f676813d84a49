/*
 * Shows two ways to store data with SecurePlayerPrefs: single typed values, written and then read
 * back and logged, and a whole object through SecureDataManager. The manager turns an object into
 * UTF-8 XML and stores it as a string under its key. Reading works only through the constructor,
 * which loads the stored object or a new default one, and Get then returns that cached copy. Save
 * does not refresh the cache, so the demo builds a second manager after saving to read the object
 * back.
 */
using UnityEngine;
using SecPlayerPrefs;


public class SecurePlayerPrefsDemo : MonoBehaviour {


    void Start () {

        // Save
        SecurePlayerPrefs.SetFloat("float", 0.1f);
        SecurePlayerPrefs.SetBool("bool", true);
        SecurePlayerPrefs.SetInt("int", 100);
        SecurePlayerPrefs.SetString("string", "amazing!");


        // Get
        Debug.Log(SecurePlayerPrefs.GetFloat("float"));
        Debug.Log(SecurePlayerPrefs.GetBool("bool"));
        Debug.Log(SecurePlayerPrefs.GetInt("int"));
        Debug.Log(SecurePlayerPrefs.GetString("string"));



        // Save with object
        SecureplayerPrefsDemoClass secureplayerPrefsDemoClass = new SecureplayerPrefsDemoClass();
        // Constructing this already loads whatever is stored under "name", but the demo only uses
        // this manager to save.
        SecureDataManager<SecureplayerPrefsDemoClass> secureDataManager = new SecureDataManager<SecureplayerPrefsDemoClass>("name");

        secureplayerPrefsDemoClass.incremental = true;
        secureplayerPrefsDemoClass.playID = "tester";
        secureplayerPrefsDemoClass.type = 10;


        secureDataManager.Save(secureplayerPrefsDemoClass);


        // A new manager is needed here because Get returns the object loaded in the constructor,
        // and the first manager was built before Save.
        SecureDataManager<SecureplayerPrefsDemoClass> secureDataManagerTest = new SecureDataManager<SecureplayerPrefsDemoClass>("name");
        secureplayerPrefsDemoClass = secureDataManagerTest.Get();

        Debug.Log(secureplayerPrefsDemoClass.incremental);
        Debug.Log(secureplayerPrefsDemoClass.type);
        Debug.Log(secureplayerPrefsDemoClass.playID);
    }
}




/// <summary>
/// XmlSerializer writes the public get/set properties below and needs the public parameterless
/// constructor.
/// </summary>
[System.Serializable]
public class SecureplayerPrefsDemoClass
{
    /// <summary>
    /// These are the values Load returns when nothing is stored under the key yet.
    /// </summary>
    public SecureplayerPrefsDemoClass()
    {
        playID = string.Empty;
        type = 0;
        incremental = false;
    }

    #region ################## GAME DATA ########################
    public string playID {get; set;}
    public int type {get; set;}
    public bool incremental {get; set;}
    #endregion

}






namespace SecPlayerPrefs
{
    using UnityEngine;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;


    /// <summary>
    /// The new() constraint lets Load build a fresh T when the key is missing.
    /// </summary>
    public class SecureDataManager<T> where T:new()
    {

        /// <summary>
        /// Set only in the constructor; Save stores its argument but leaves this field unchanged.
        /// </summary>
        private T stats;
        /// <summary>
        /// The constructor's filename argument is used as the SecurePlayerPrefs key, not as a path.
        /// </summary>
        private string key;



        public SecureDataManager(string filename)
        {
            key = filename;
            stats = Load();
        }



        public T Get()
        {
            return stats;
        }




        private T Load()
        {
            if (!SecurePlayerPrefs.HasKey(key))
                return default(T) == null ? new T() : default(T);

            string xml = SecurePlayerPrefs.GetString(key);
            // Stored text that is not valid XML for T makes XmlSerializer throw an
            // InvalidOperationException here.
            return DeserializeObject(xml);
        }




        public void Save(T stats)
        {
            string xml = SerializeObject(stats);

            SecurePlayerPrefs.SetString(key, xml);
            SecurePlayerPrefs.Save();
        }



        /// <summary>
        /// Serialize an object.
        /// </summary>
        /// <param name="pObject">Object to serialize.</param>
        /// <returns>A string that represents Serialized object.</returns>
        private string SerializeObject(T pObject)
        {
            MemoryStream memoryStream = new MemoryStream();
            XmlSerializer xs = new XmlSerializer(typeof(T));
            // The writer's UTF-8 encoding matches the UTF-8 used by both conversion helpers, so
            // the XML round-trips through the stored string.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            xs.Serialize(xmlTextWriter, pObject);
            return UTF8ByteArrayToString(memoryStream.ToArray());
        }


        /// <summary>
        /// Reconstruct an object from an XML string
        /// </summary>
        /// <param name="pXmlizedString">A string that represent serialized object.</param>
        /// <returns>A copy of an object.</returns>
        private T DeserializeObject(string pXmlizedString)
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));
            MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // With no resolver, the reader does not fetch external resources that the XML refers
            // to.
            readerSettings.XmlResolver = null;
            return (T)xs.Deserialize(XmlReader.Create(memoryStream, readerSettings));
        }


        /// <summary>
        /// Convert from UTF8 byteArray to a string.
        /// </summary>
        /// <param name="characters">An byte array that need to be converted.</param>
        /// <returns>A string converted from an byte array.</returns>
        private static string UTF8ByteArrayToString(byte[] characters)
        {
            // A default UTF8Encoding replaces invalid byte sequences with U+FFFD instead of
            // throwing.
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetString(characters);
        }


        /// <summary>
        /// Convert an string to an UTF8 byteArray
        /// </summary>
        /// <param name="pXmlString">A string that need to be converted.</param>
        /// <returns>A converted byte array.</returns>
        private static byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(pXmlString);
        }
    }

}
