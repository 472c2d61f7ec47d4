namespace GameCenter.MainWindowObjcet
{
    /// <summary>
    /// The looks that MainItem.setStyle gives a button.
    /// </summary>
    public enum FunctionStyle
    {
        MenuItem, Close, TempUnit, UtilityClose, instanctPlay, PlaySave, BaseButton
    }
}
