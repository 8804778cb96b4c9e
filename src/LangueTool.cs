/*
 * Chooses a default language code from the device's system language, returning codes that match
 * those in LangueDef and LangueWindow. Both the generic and the simplified Chinese values map to
 * zh_CN. Unlisted languages fall back to English, except that a Malaysian country code selects
 * Malay.
 */
using UnityEngine;

public static class LangueTool
{
    public static string GetSystemDefaultLangue()
    {
        // The initial value is only a placeholder; every branch of the switch assigns a code
        // before the return.
        string langueCode = "en_US";

        //注意 前端 接收 到的 语种 代码 必须要 和 服务器 的 语种 对应
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                langueCode = "zh_CN";
                break;

            case SystemLanguage.ChineseTraditional:
                langueCode = "zh_TW";
                break;

            case SystemLanguage.Portuguese:
                langueCode = "pt";
                break;

            case SystemLanguage.Russian:
                langueCode = "ru";
                break;

            case SystemLanguage.Japanese:
                langueCode = "ja";
                break;

            case SystemLanguage.Spanish:
                langueCode = "es";
                break;

            case SystemLanguage.Korean:
                langueCode = "ko";
                break;

            case SystemLanguage.Indonesian:
                langueCode = "id";
                break;

            case SystemLanguage.German:
                langueCode = "de";
                break;

            case SystemLanguage.Thai:
                langueCode = "th";
                break;

            case SystemLanguage.Vietnamese:
                langueCode = "vi";
                break;

            case SystemLanguage.Arabic:
                langueCode = "ar";
                break;

            default:
                {
                    // 系统语言没有马来语，所以用马来的国家代码来判定
                    string countryCode = LocalUtil.CurFixedCountryCode;
                    // The match is exact and case-sensitive: only the string MY selects Malay, and
                    // any other value, including a lowercase one, gives en_US.
                    if (countryCode == "MY")
                    {
                        langueCode = "ms";
                    }
                    else
                    {
                        langueCode = "en_US";       // 其他语言未适配时，默认给英文
                    }
                    break;
                }
        }

        return langueCode;
    }
}
