using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace com.mivenia.framework.common.ui.XMessageBox
{
    /// <summary>
    /// Converts a <see cref="MessageResult"/> from its name (any case) or from a button caption of the
    /// message box, and to <see cref="DialogResult"/>, <see cref="ButtonText"/> and string.
    /// </summary>
    public class MessageResultTypeConverter : EnumConverter
    {
        public MessageResultTypeConverter() : base(typeof(MessageResult))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            text = text.Trim();
            // German captions by their index; the English captions are the enum names
            int index = Array.FindIndex(XMessageBoxForm.DeButtonCaptions, c => string.Equals(c, text, StringComparison.OrdinalIgnoreCase));
            if (index >= 0)
                return (MessageResult)index;

            return Enum.Parse(typeof(MessageResult), text, true);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(DialogResult) || destinationType == typeof(ButtonText) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is MessageResult && (destinationType == typeof(DialogResult) || destinationType == typeof(ButtonText)))
                return Enum.Parse(destinationType, value.ToString(), true);

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
