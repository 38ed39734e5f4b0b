/*
 * A popup window whose only action is a button that passes a fixed web address to the operating
 * system to open.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow.WinLite
{
  public partial class Pop_LimitDate_End_Info:Window
  {
    public Pop_LimitDate_End_Info()
    {
      InitializeComponent();
    }
    #region Event - (button_Excute) Click
    private void button_Excute_Click
    (
       object sender
      ,System.Windows.RoutedEventArgs e
    )
    {
      // The address goes to Process.Start, and this window stays open afterward because nothing
      // here closes it.
      Process.Start("https://www.vendor.example");
    }
    #endregion
  }
}
