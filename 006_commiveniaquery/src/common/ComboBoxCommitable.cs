using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.mivenia.query.common
{
    /// <summary>
    /// A ComboBox that asks SelectedIndexChanging before a new index is committed; a handler that
    /// sets Cancel keeps the old index, and SelectedIndexChanged is not raised.
    /// </summary>
    public class ComboBoxCommitable : ComboBox
    {
        private int _committedIndex = -1;
        private bool _restoring;

        public event CancelEventHandler SelectedIndexChanging;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (_restoring)
                return;
            if (SelectedIndex != _committedIndex && SelectedIndexChanging != null)
            {
                var args = new CancelEventArgs();
                SelectedIndexChanging(this, args);
                if (args.Cancel)
                {
                    _restoring = true;
                    try
                    {
                        SelectedIndex = _committedIndex;
                    }
                    finally
                    {
                        _restoring = false;
                    }
                    return;
                }
            }
            _committedIndex = SelectedIndex;
            base.OnSelectedIndexChanged(e);
        }
    }
}
