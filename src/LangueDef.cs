/*
 * Maps a language code to that language's own name for display, as in the LangueWindow list. The
 * handled codes are the ones LangueTool can return. Any other code is logged as an error and
 * yields string.Empty, so the caller shows blank text.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LangueDef
{
    // 语种代码 和 文本 的 映射

    private static Dictionary<string, int> ll;

    public static string GetLangueName(string langueCode)
    {
        switch (langueCode)
        {
            case "en_US": return "English";           //英文
            case "zh_CN": return "简体中文";          //简体中文
            case "zh_TW": return "繁體中文";          //繁体中文
            case "pt": return "Português";  //葡萄牙语
            case "ru": return "русский язык";          //俄语
            case "ja": return "日本語";               //日语
            case "es": return "Español";              //西班牙语
            case "ko": return "한국어";            //韩语
            case "id": return "Indonesia";          //印尼语
            case "de": return "Deutsche";             //德语
            case "ms": return "Melayu";               //马来西亚语
            case "th": return "ไทย";               //泰语
            case "vi": return "Tiếng việt";           //越南语
            case "ar": return "العربية";           //阿拉伯语

            // Unknown codes fall through to the empty return below instead of throwing.
            default:
                Debug.LogError("@LangueDefine un handle langue name: " + langueCode);
                break;
        }

        return string.Empty;
    }
}
