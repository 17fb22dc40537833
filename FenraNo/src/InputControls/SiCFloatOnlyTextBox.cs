using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FenraNo.InputControls
{
    /// <summary>
    /// Text box that takes only decimal numbers in the current culture's format. DataText carries
    /// the value from a binding and keeps the caret where it was when that value changes.
    /// </summary>
    public class SiCFloatOnlyTextBox : SiCIntOnlyTextBox
    {
        public static readonly DependencyProperty DataTextProperty =
            DependencyProperty.RegisterAttached(
                "DataText",
                typeof(string),
                typeof(SiCFloatOnlyTextBox),
                new FrameworkPropertyMetadata(string.Empty, DataTextPropertyChanged, DataTextCoerceValue));

        /// <summary>
        /// Set only while DataTextPropertyChanged writes Text, so OnTextChanged can tell that an
        /// update came from data and not from typing.
        /// </summary>
        private bool _dataTextChange;
        private int _carretIndex = 0;

        /// <summary>
        /// The order matters here: a data-driven change restores the caret saved by the last user
        /// edit and skips the base handling, while a user edit saves the caret after the base has
        /// run.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (_dataTextChange)
            {
                //reset carret index if it was change and the textchange was called from data update
                CaretIndex = _carretIndex;
                return;
            }

            base.OnTextChanged(e);
            // Saved after the base handling so that any caret movement from the base is included.
            _carretIndex = CaretIndex;
        }


        [AttachedPropertyBrowsableForChildren]
        public static string GetDataText(DependencyObject obj)
        {
            return (string)obj.GetValue(DataTextProperty);
        }

        public static void SetDataText(DependencyObject obj, string value)
        {
            obj.SetValue(DataTextProperty, value);
        }

        private static void DataTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {

            // A null value and any control that is not this type are ignored, so Text is left as
            // it was.
            var control = sender as SiCFloatOnlyTextBox;
            if (control != null && (args.NewValue != null))
            {
                // ignore the event if the old and new values are the same float value
                var newValue = (string)args.NewValue;

                float newfloatvalue = 0.0f;
                float oldfloatvalue = 0.0f;
                // NumberStyles.Any with the current culture takes group separators, currency
                // symbols and exponents. With a comma decimal separator, "1,5" and "1,50" both
                // parse to 1.5.
                var Newresult = float.TryParse(newValue, NumberStyles.Any, CultureInfo.CurrentCulture, out newfloatvalue);
                var Oldresult = float.TryParse(control.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out oldfloatvalue);


                // When both texts parse to the same float, Text is left as typed. This stops the
                // binding round trip from turning "1,50" back into "1,5" while the user is still
                // editing.
                if (Newresult && Oldresult && (newfloatvalue.Equals(oldfloatvalue)))
                {
                    return;
                }

                // The flag covers only the synchronous TextChanged raised by SetCurrentValue.
                // SetCurrentValue leaves any binding on Text in place.
                control._dataTextChange = true;
                control.SetCurrentValue(TextProperty, newValue);
                control._dataTextChange = false;
            }
        }

        private static object DataTextCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        protected override bool validateInputText(string inputText)
        {
            float floatvalue;
            // Input is accepted only if the whole string parses under the current culture.
            return float.TryParse(inputText, NumberStyles.Any, CultureInfo.CurrentCulture, out floatvalue);
        }

        /// <summary>
        /// Validates numeric input (only real number values are accepted)
        /// </summary>
        /// <param name="e"></param>
        protected override void HandleTextInput(TextCompositionEventArgs e)
        {
            // The separator check tests "," and "." by text, whatever the culture. A second
            // separator of either kind is rejected, so "1.2," cannot be typed.
            if (e.Text.Equals(",") || e.Text.Equals("."))
            {
                if (Text.Contains(",") || Text.Contains("."))
                {
                    e.Handled = true;
                }
            }
            else
            {
                // Any other single character has to parse as a number by itself. In practice this
                // means digits, though culture sign characters can also get through.
                if (!validateInputText(e.Text))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Validates pasting action (only real number values are accepted)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void checkPastedInput(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                var paste = e.DataObject.GetData(typeof(string)).ToString();
                // The paste is checked one character at a time. A character that is no number by
                // itself, such as a separator or a sign, passes when the whole paste parses as a
                // number; the single-separator rule that applies to typing is not used here.
                foreach (var c in paste)
                {
                    if (!validateInputText(c.ToString()) && !validateInputText(paste))
                    {
                        e.CancelCommand();
                        return;
                    }
                }
            }
            else
            {
                // Anything that is not text, such as images or files, cancels the paste.
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Precondition: index must lie within Text. Null or whitespace-only Text gives false, and
        /// an index out of range throws.
        /// </summary>
        public bool HasDecimalSeparatorOnIndex(int index)
        {
            var result = false;
            if (!string.IsNullOrWhiteSpace(Text))
            {
                // Convert.ToChar throws if the culture's decimal separator is longer than one
                // character.
                var decimalSeparator = Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                if (Text[index].Equals(decimalSeparator))
                {
                    result = true;
                }
            }
            return result;
        }
    }

}
