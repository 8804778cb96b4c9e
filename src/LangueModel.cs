/*
 * Holds the active language code and its translations. The code comes from PlayerPrefs or, when
 * none is saved, from the system default. Init loads two text assets for that code: one is parsed
 * into a dictionary used by Translation, and the other is handed to FairyGUI as the UI string
 * source. ChangeLangue only records and saves a new code, so its texts appear only after Init runs
 * again.
 */
using FairyGUI;
using System.Collections.Generic;
using UnityEngine;

public sealed class LangueModel
{
    private static readonly LangueModel _inst;

    public const string PREFS_KEY_LANGUE = "langue_code";

    public string langueCode { get; private set; }

    //多语言文本的 代码 对 文本 的 映射
    private Dictionary<string, string> _dicCodeText = new Dictionary<string, string>();

    static LangueModel()
    {
        _inst = new LangueModel();
    }

    private LangueModel()
    {
        langueCode = PlayerPrefs.GetString(PREFS_KEY_LANGUE, LangueTool.GetSystemDefaultLangue());
    }

    public static LangueModel inst
    {
        get { return _inst; }
    }

    public void Init()
    {
        LoadLangueText();
        LoadUIText();
    }

    private void LoadLangueText()
    {
        AssetManager.LoadTextAsset("Langue/" + langueCode + "_code", (TextAsset textAsset) =>
        {
            if (textAsset == null)
            {
                Debug.LogError("un find langue code text @" + langueCode);
                return;
            }

            // Cleared before refilling, so a second Init replaces the texts rather than merging
            // them. Add still throws if two elements share the same original attribute.
            _dicCodeText.Clear();

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(textAsset.text);

            // LastChild skips an XML declaration that would be the first child. Each element's
            // first child value becomes the text, and its original attribute becomes the key.
            System.Xml.XmlNode root = xmlDoc.LastChild;

            foreach (System.Xml.XmlNode child in root.ChildNodes)
            {
                if (child.NodeType != System.Xml.XmlNodeType.Element)
                {
                    continue;
                }

                var node = (System.Xml.XmlElement)child;

                var val = node.FirstChild.Value;
                var key = node.HasAttribute("original") ? node.GetAttribute("original") : string.Empty;

                _dicCodeText.Add(key, val);
            }
        });
    }

    private void LoadUIText()
    {
        AssetManager.LoadTextAsset("Langue/" + langueCode + "_ui", (TextAsset textAsset) =>
        {
            if (textAsset == null)
            {
                Debug.LogError("un find langue ui text @" + langueCode);
                return;
            }

            var xml = new FairyGUI.Utils.XML(textAsset.text);

            //参考FUI的翻译文档 http://www.fairygui.com/docs/i18n#u4F7F_u7528_u7A0B_u5E8F_u5F85_u7FFB_u8BD1_u6587_u672C_28_u4E8C_u9009_u4E00_29
            UIPackage.SetStringsSource(xml);
        });
    }

    /// <summary>
    /// Returns the given string unchanged when no translation is loaded, including before the load
    /// callback has run.
    /// </summary>
    public string Translation(string original)
    {
        if (_dicCodeText.ContainsKey(original))
        {
            return _dicCodeText[original];
        }

        return original;
    }

    public void ChangeLangue(string langueCode)
    {
        if (this.langueCode.Equals(langueCode))
        {
            return;
        }

        this.langueCode = langueCode;
        PlayerPrefs.SetString(PREFS_KEY_LANGUE, langueCode);
    }
}
