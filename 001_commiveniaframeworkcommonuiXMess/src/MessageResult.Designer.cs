using System.ComponentModel;
using System.Windows.Forms;

namespace com.mivenia.framework.common.ui.XMessageBox
{
[TypeConverter(typeof(MessageResultTypeConverter))]
public enum MessageResult
{
Ok,
Cancel,
Yes,
No,
Abort,
Retry,
Ignore
}
}
