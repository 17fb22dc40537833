using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FenraNo.InputControls
{
    /// <summary>
    /// Text box that takes only whole numbers. Typed text goes through HandleTextInput and pasted
    /// text through checkPastedInput; both judge it with validateInputText, which subclasses
    /// override for other number formats.
    /// </summary>
    public class SiCIntOnlyTextBox : TextBox
    {
        public SiCIntOnlyTextBox()
        {
            DataObject.AddPastingHandler(this, checkPastedInput);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            HandleTextInput(e);
            base.OnPreviewTextInput(e);
        }

        protected virtual bool validateInputText(string inputText)
        {
            int intValue;
            return int.TryParse(inputText, NumberStyles.Integer, CultureInfo.CurrentCulture, out intValue);
        }

        /// <summary>
        /// Rejects typed text that is not a whole number.
        /// </summary>
        protected virtual void HandleTextInput(TextCompositionEventArgs e)
        {
            if (!validateInputText(e.Text))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Cancels a paste that is not text or not a whole number.
        /// </summary>
        protected virtual void checkPastedInput(object sender, DataObjectPastingEventArgs e)
        {
            if (!e.DataObject.GetDataPresent(typeof(string)) || !validateInputText(e.DataObject.GetData(typeof(string)).ToString()))
            {
                e.CancelCommand();
            }
        }
    }
}
