using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow.PrintTemplate
{
    /// <summary>Baptism certificate: the caller fills the text blocks, Print sends the page to a printer.</summary>
    public partial class PopPrint_Certificate_Baptism : Window
    {
        public PopPrint_Certificate_Baptism()
        {
            InitializeComponent();
        }

        private void button_Print_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == true)
            {
                printDialog.PrintVisual(border_PrintArea, "세례증서");
            }
        }

        private void button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
