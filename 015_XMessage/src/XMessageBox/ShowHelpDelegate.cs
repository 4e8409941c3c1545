namespace com.mivenia.framework.common.ui.XMessageBox
{
    /// <summary>
    /// Shows the help for a topic of the message box.
    /// </summary>
    public delegate void ShowHelpDelegate(string topic);
}
