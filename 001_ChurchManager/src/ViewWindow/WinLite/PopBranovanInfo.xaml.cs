/*
 * Shows a registration information window whose image_Version picture depends on the product
 * edition. Each of the three public init methods passes a fixed key to one shared helper, which
 * picks an embedded image and sets it as the source.
 */
using ChurchManager;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ChurchManager.ViewWindow.WinLite
{
    /// <summary>
    /// PopBranovanInfo.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopBranovanInfo : Window
    {
        public PopBranovanInfo()
        {
            InitializeComponent();
        }

        public void _init_LocalVersion()
        {
            this._init_process_version_info("local");
        }

        public void _init_LocalFreeVersion()
        {
            this._init_process_version_info("localfree");
        }

        public void _init_NewWorkVersion()
        {
            this._init_process_version_info("net");
        }

        /// <summary>
        /// "net" and "localfree" each have their own image. "local" and any unrecognised key fall
        /// through to the default local image.
        /// </summary>
        private void _init_process_version_info(string argVersion)
        {
            // The converter turns each pack resource string into an ImageSource that can be
            // assigned to the Image control.
            System.Windows.Media.ImageSourceConverter c = new ImageSourceConverter();

            switch (argVersion)
            {
                case "net":
                    this.image_Version.Source = (ImageSource)c.ConvertFromString("pack://application:,,,/Resource/Images/registration_network.png");
                    break;

                case "localfree":
                    this.image_Version.Source = (ImageSource)c.ConvertFromString("pack://application:,,,/Resource/Images/registration_local_Freev1.png");
                    break;

                default:
                    this.image_Version.Source = (ImageSource)c.ConvertFromString("pack://application:,,,/Resource/Images/registration_local_v1.png");
                    break;


            }
        }

    }
}
