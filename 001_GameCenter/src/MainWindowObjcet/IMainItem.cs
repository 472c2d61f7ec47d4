namespace GameCenter.MainWindowObjcet
{
    /// <summary>
    /// The focus looks that MainItem.IsFocus switches between.
    /// </summary>
    public interface IMainItem
    {
        void SetFocus_True();

        void SetFocus_False();
    }
}
