/*
 * Holds the shared localised string table and the purchase helpers. SystemLanguageControl replaces
 * the table and fills it from a Turkish or English XML resource, chosen by the device language,
 * with any other language falling back to English. Keys come from each child element's name
 * attribute and values from its inner text.
 */
using System.Collections;
using UnityEngine;

public class GeneralSettings : MonoBehaviour
{
    public static string LanguageFolder = "Languages/";
    public static Hashtable languageList;

    public static void SystemLanguageControl()
    {
        languageList = new Hashtable();

        string dil = Application.systemLanguage.ToString();

        if (dil == "Turkish")
        {
            ReadXML(LanguageFolder + "Turkish");
        }
        else
        {
            ReadXML(LanguageFolder + "English");
        }
    }

    static void ReadXML(string filepath)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(filepath);
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        // With no resolver, external entities and DTDs referenced by the file are not fetched.
        doc.XmlResolver = null;
        doc.LoadXml(textAsset.text);

        // the child nodes of the root element
        System.Xml.XmlNodeList nodeList;
        // the root XmlElement
        System.Xml.XmlElement root = doc.DocumentElement;
        // Parse the whole root Element.
        nodeList = root.ChildNodes;

        foreach (System.Xml.XmlNode node in nodeList)
        {
            // Hashtable.Add throws on a repeated key, so each name must appear once per file.
            // Every child node must be an element with a name attribute.
            languageList.Add(node.Attributes["name"].Value, node.InnerText);
        }
    }

    public static void BuyItem()
    {
        SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase("noads");
    }

    public static void InitSdks()
    {
        SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
    }
}
