using System.Windows.Forms;

namespace com.mivenia.framework.common.ui.XMessageBox
{
public enum ButtonText
{
/// <summary>Returns the OK button.</summary>
Ok,
/// <summary>Returns the Cancel button.</summary>
Cancel,
/// <summary>Returns the Yes button.</summary>
Yes,
/// <summary>Returns the No button.</summary>
No,
/// <summary>Returns the Abort button.</summary>
Abort,
/// <summary>Returns the Retry button.</summary>
Retry,
/// <summary>Returns the Ignore button.</summary>
Ignore
}
}
