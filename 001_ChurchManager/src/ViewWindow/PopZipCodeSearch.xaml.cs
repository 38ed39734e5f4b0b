/*
 * Shows a postcode search page in a browser control and hands the address the user picks back to
 * the caller. The page's script calls the scripting helper, which calls activePost on this window.
 * activePost copies the fields into the caller's address object and closes the window. If
 * navigation fails or activeClose is called, a message may be shown and the window closes without
 * touching the address.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ChurchManager.ViewWindow
{
    public partial class PopZipCodeSearch : Window, i_ScriptingHelper_DaumPost_CallBack
    {
        ScriptingHelper_DaumPost script_DaumPost;
        ScriptingHelper_DaumPost_Address daumPost_Address;

        public PopZipCodeSearch()
        {
            InitializeComponent();
        }

        /// <summary>Opens the postcode page; the address it picks is copied into argAddress.</summary>
        public PopZipCodeSearch(ref ScriptingHelper_DaumPost_Address argAddress) : this()
        {
            // Only this instance's fields are written later, so the caller sees the picked address
            // in the object it passed in.
            daumPost_Address = argAddress;
            script_DaumPost = new ScriptingHelper_DaumPost(this);
            // Set before Navigate so the loaded page's script can reach the helper through
            // window.external.
            wpost.ObjectForScripting = script_DaumPost;
            wpost.Navigate(App.Post_DaumAddress_URL);
        }

        

        void axBrowser_NavigateError(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel)
        {
            // The status code is compared as text, so only an exact "404" gets the page-missing
            // message; any other code gets the general connection message.
            if (StatusCode.ToString() == "404")
            {
                MessageBox.Show("인터넷 접속이 원활하지 않거나 페이지가 없습니다.\n인터넷 연결을 확인 하신후 다시 시도하여 주세요.");
            }
            else
            {
                MessageBox.Show("인터넷 접속이 원활하지 않습니다.\n인터넷 연결을 확인 하신후 다시 시도하여 주세요.");
            }

            this.Close();
        }

        void axBrowser_NavigateComplete2(object pDisp, ref object URL)
        {
            wpost.Focus();
        }
        

        public void activePost(ScriptingHelper_DaumPost_Address _CallBAck_Data)
        {
            // isEmpty turns false only on this path, so an address left with isEmpty true means
            // the user picked nothing.
            _CallBAck_Data.isEmpty = false;

            daumPost_Address.isEmpty = _CallBAck_Data.isEmpty;
            daumPost_Address.zonecode = _CallBAck_Data.zonecode;
            daumPost_Address.postcode1 = _CallBAck_Data.postcode1;
            daumPost_Address.postcode2 = _CallBAck_Data.postcode2;
            daumPost_Address.fullRoadAddr = _CallBAck_Data.fullRoadAddr;
            daumPost_Address.jibunAddress = _CallBAck_Data.jibunAddress;

            this.Close();
        }

        public void activeClose()
        {
            this.Close();
        }
    }
}
