// Stand-in for WPFSpinLib's Spinner (a published spinner control, not to be had here): a plain
// control with nothing drawn. XAML names it without an assembly, so this file is compiled into
// ChurchManager itself.
namespace WPFSpinLib
{
    public class Spinner : System.Windows.Controls.Control { }
}
