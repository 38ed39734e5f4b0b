/*
 * Provides a finance side menu of six buttons whose clicks send navigation requests to a parent
 * FrameFinanceReporting. The parent must be attached through mUser_Set_MainFrame before clicks
 * have any effect. Until then, btn_Click returns without acting. Each button's CommandParameter,
 * a1 through a6, selects the page code passed to fn_Page_Navigate. Write-only properties let the
 * host set button captions and bold the current entry, using the same a1 to a6 keys.
 */
using System.Windows.Controls;
using System.Windows.Documents;

namespace ChurchManager.ViewWindow.Pages
{
    /// <summary>
    /// _13002_Menu_Finances.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class FinanceMenu : UserControl
    {
        /// <summary>
        /// Stays null until mUser_Set_MainFrame runs, and btn_Click checks it before navigating.
        /// </summary>
        FrameFinanceReporting frameParent = null;

        public FinanceMenu()
        {
            InitializeComponent();
        }

        internal void mUser_Set_MainFrame(FrameFinanceReporting getObjParent)
        {
            this.frameParent = getObjParent;
        }

        /// <summary>
        /// Shared handler for the menu buttons: the sender's CommandParameter string picks the
        /// page, so a3 navigates to 1308, and any key outside a1 to a6 falls to default and does
        /// nothing.
        /// </summary>
        private void btn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (frameParent == null) return;
            string sursor = ((Button)sender).CommandParameter.ToString();

            switch (sursor)
            {
                case "a1":
                    frameParent.fn_Page_Navigate("1302");
                    break;
                case "a2":
                    frameParent.fn_Page_Navigate("1307");
                    break;
                case "a3":
                    frameParent.fn_Page_Navigate("1308");
                    break;
                case "a4":
                    frameParent.fn_Page_Navigate("1309");
                    break;
                case "a5":
                    frameParent.fn_Page_Navigate("1311");
                    break;
                case "a6":
                    frameParent.fn_Page_Navigate("1312");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Write-only: each assignment bolds only the button that matches the key and leaves the
        /// other buttons' weight unchanged, so an unknown key changes nothing.
        /// </summary>
        public string m_focuse
        {
            set
            {
                switch (value)
                {
                    case "a1":
                        FinanceMenuButton1.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    case "a2":
                        FinanceMenuButton2.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    case "a3":
                        FinanceMenuButton3.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    case "a4":
                        FinanceMenuButton4.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    case "a5":
                        FinanceMenuButton5.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    case "a6":
                        FinanceMenuButton6.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Caption setters, one per button, each replacing that button's Content with the given
        /// string.
        /// </summary>
        public string m1_text
        {
            set { FinanceMenuButton1.Content = value; }
        }
        public string m2_text
        {
            set { FinanceMenuButton2.Content = value; }
        }
        public string m3_text
        {
            set { FinanceMenuButton3.Content = value; }
        }
        public string m4_text
        {
            set { FinanceMenuButton4.Content = value; }
        }
        public string m5_text
        {
            set { FinanceMenuButton5.Content = value; }
        }
        public string m6_text
        {
            set { FinanceMenuButton6.Content = value; }
        }
        public string m7_text
        {
            set { }
        }
    }
}
