/// <summary>
/// The text ids the code shows, each read through LangueModel; an id without a text shows itself.
/// </summary>
public static class GameText
{
    /// <summary>
    /// Every text below is looked up through here; for example, GAME_UNLOCK_TIP reads the id
    /// "GAME_UNLOCK_TIP".
    /// </summary>
    public static string _(string id)
    {
        return LangueModel.inst.Translation(id);
    }

    /// <summary>
    /// Each property looks its text up again on every read, so after LangueModel.Init loads another
    /// language, the same property returns the new text.
    /// </summary>
    public static string COMMON_16 { get { return _("COMMON_16"); } }
    public static string IAP_FAIL_TIP { get { return _("IAP_FAIL_TIP"); } }
    public static string COIN_NOT_ENOUGH { get { return _("COIN_NOT_ENOUGH"); } }
    public static string RATE_US_TIP { get { return _("RATE_US_TIP"); } }
    public static string EXTEND_GAME_TIP { get { return _("EXTEND_GAME_TIP"); } }
    public static string TRY_GAME_TIP { get { return _("TRY_GAME_TIP"); } }
    public static string GAME_UNLOCK_TIP { get { return _("GAME_UNLOCK_TIP"); } }
    public static string MODE_UNLOCK_TIP { get { return _("MODE_UNLOCK_TIP"); } }
    public static string SEVEN_REWARD_TIP { get { return _("SEVEN_REWARD_TIP"); } }
    public static string LEVEL_TIP { get { return _("LEVEL_TIP"); } }
    public static string EMAIL_SUBJECT { get { return _("EMAIL_SUBJECT"); } }

    public static string GameModeName(GameMode mode)
    {
        // Builds the id from the enum name, so HARD gives "MODE_HARD" and DEF gives "MODE_DEF".
        return _("MODE_" + mode);
    }
}
