using System.Windows.Controls;
using System.Windows.Input;

namespace ChurchManager.Library
{
    /// <summary>A text box that takes only what OverInputNumaric accepts as number input.</summary>
    public class OverNumberTextBox : TextBox
    {
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !OverInputNumaric.AreAllValidNumeric(e.Text);
            base.OnPreviewTextInput(e);
        }
    }
}
