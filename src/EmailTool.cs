using System;
using UnityEngine;

/// <summary>
/// Hands a mail to the system's mail app through a mailto link.
/// </summary>
public static class EmailTool
{
    public static void SendEmailCross(string mailto, string subject, string body)
    {
        Application.OpenURL(mailto + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
    }

    public static string EmailSubject()
    {
        return GameText.EMAIL_SUBJECT + " (" + Application.identifier + ")";
    }

    public static string EmailBody()
    {
        return "\n\n----\nDevice: " + SystemInfo.deviceModel + "\nOS: " + SystemInfo.operatingSystem + "\nLanguage: " + LangueModel.inst.langueCode;
    }
}
