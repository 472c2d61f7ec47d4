namespace GameCenter
{
    /// <summary>
    /// The shift-mode panel that Tab_SysInfo hosts.
    /// </summary>
    public interface Tab_SysInfoShiftModeInterFace
    {
        bool IsStopBW { get; set; }

        /// <summary>
        /// 重新載入模式
        /// </summary>
        void ReSetShiftMode();
    }
}
