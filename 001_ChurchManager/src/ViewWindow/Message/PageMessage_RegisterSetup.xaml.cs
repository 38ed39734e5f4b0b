/*
 * Drives a WPF page where a church sets up its message-service account. It shows the business and
 * contact details held in a shared link-user object, lets the user edit them, and either registers
 * a new service member or links an existing one. The page takes its link-user and service objects
 * from the main message page, found through the App content collection, so edits here change the
 * same instances that page uses. Page_Initialized reloads stored data through the main page, fills
 * blanks from the first CUSTOMER_MEMBER row when the account is not registered, clears the inputs
 * and then refills them from the object. The register and connect flows validate the form, call
 * the remote service, mark the object registered, save it through App.dbCmdHelper and then rerun
 * Page_Initialized to refresh the view.
 */
namespace ChurchManager.ViewWindow.Message
{
    /// <summary>
    /// PageMessage_RegisterSetup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageMessage_RegisterSetup : System.Windows.Controls.Page
    {
        /// <summary>
        /// Main message page, resolved in the constructor. Its load routine and data objects are
        /// reused here, so it must already be in the App content collection before this page is
        /// built.
        /// </summary>
        PageMessage_Main pageMain;
        /// <summary>
        /// Service client taken from the main page. It makes the member check, ID check, join and
        /// company lookup calls.
        /// </summary>
        ChurchManager.Message.Message_Popbill msg_popbill;
        /// <summary>
        /// Link-user record shared with the main page. Every field on this page is read from and
        /// written back into this object, and its Is_Registed flag decides which buttons and state
        /// text are shown.
        /// </summary>
        ChurchManager.Message.Message_Popbill_LinkUser msg_LinkUser;
                
        /// <summary>
        /// InitializeComponent runs first so the named controls exist before Page_Initialized
        /// writes to them. The shared objects are picked up before that call because it reads
        /// msg_LinkUser throughout.
        /// </summary>
        public PageMessage_RegisterSetup()
        {
            InitializeComponent();

            pageMain = App._Contents_Get_ClassCollection("PageMessage_Main") as PageMessage_Main;
            msg_popbill = pageMain.msg_popBill;
            msg_LinkUser = pageMain.msg_LinkUser;
            
            Page_Initialized();
        }

        
        /// <summary>
        /// Rebuilds the whole view from stored data. It is called again after a successful register
        /// or connect, so the new state replaces what the user typed.
        /// </summary>
        private void Page_Initialized()
        {
            // Lets the main page run its own setup first, then reloads the link-user data through
            // it.
            pageMain.Page_Initialized();

            f_fill_Get_LDB_LinkUser_Info();
            // A registered record is written straight back to the database, and only the connect
            // button stays visible.
            if (msg_LinkUser.Is_Registed)
            {
                f_fill_Set_LDB_LinkUser_Info();
                button_reg_panel_open.Visibility = System.Windows.Visibility.Collapsed;
                button_connect_panel_open.Visibility = System.Windows.Visibility.Visible; 
            }
            else
            {
                button_reg_panel_open.Visibility = System.Windows.Visibility.Visible;
                button_connect_panel_open.Visibility = System.Windows.Visibility.Visible; 

                // For an unregistered record, blank fields are prefilled: the church name from
                // App.customerChurch and the rest from the first CUSTOMER_MEMBER row. A field that
                // already holds text is left as is, and nothing is prefilled when the table has no
                // rows. For example, an empty Addr takes C_ADDRESS from row 0, while a filled
                // CorpName keeps its value.
                if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows.Count > 0)
                {
                    if(string.IsNullOrWhiteSpace( msg_LinkUser.CorpName ))
                    {
                        msg_LinkUser.CorpName = App.customerChurch;
                    }
                    if( string.IsNullOrWhiteSpace( msg_LinkUser.Addr))
                    {
                        msg_LinkUser.Addr = App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_ADDRESS"].ToString();
                    }
                    if (string.IsNullOrWhiteSpace(msg_LinkUser.c_tel))
                    {
                        msg_LinkUser.c_tel = App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_TEL_NO"].ToString();
                    }
                    if (string.IsNullOrWhiteSpace(msg_LinkUser.ContactName))
                    {
                        msg_LinkUser.ContactName = App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_MANAGER"].ToString();
                    }
                    if (string.IsNullOrWhiteSpace(msg_LinkUser.ContactEmail))
                    {
                        msg_LinkUser.ContactEmail = App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_ADDON_VAR1"].ToString();
                    }
                }
            }

            // These steps must stay in this order. The reset blanks every control and collapses
            // both panels, and the fill step then writes the object's values over the blanks.
            mUser_Collection_Init();            
            mUser_Import_InputData_Init();
            
            f_Fill_Message_User_Info();
        }

        /// <summary>
        /// Delegates to the main page, which loads the stored link-user data into the shared
        /// object.
        /// </summary>
        void f_fill_Get_LDB_LinkUser_Info()
        {
            pageMain.f_fill_Get_LDB_LinkUser_Info();
        }

        /// <summary>
        /// Writes the current shared object to the database through the same App.dbCmdHelper call
        /// that f_Update_S1_Info uses.
        /// </summary>
        void f_fill_Set_LDB_LinkUser_Info()
        {
            App.dbCmdHelper.auth_LinkUser_Certi_Update(msg_LinkUser);
        }

        void mUser_Collection_Init()
        {
            
        }
        
        /// <summary>
        /// Resets every input and display control to empty and collapses both the register and
        /// connect panels, so each reload starts with the panels closed.
        /// </summary>
        void mUser_Import_InputData_Init()
        {
            textEdit_reg_CropNum.Text = "";
            textEdit_reg_CropName.Text = "";
            textEdit_reg_CeoName.Text = "";
            textEdit_reg_BizType.Text = "";
            textEdit_reg_BizClass.Text = "";
            textEdit_reg_Tel.Text = "";
            textEdit_reg_Addr.Text = "";
            textEdit_reg_cName.Text = "";
            textEdit_reg_cTel.Text = "";
            textEdit_reg_cEmail.Text = "";

            image_CropRegPic.Source = null;
            textBox_reg_CropRegPic_Url.Text = "";
            
            textBlock_registed_id.Text = "";                   //사용자Id : 서버 동록시 왼쪽항목 채움
            textBlock_msg_state.Text = "-";                    //가입상태 : 서버 동록시 왼쪽항목 채움
            
            // The login ID is split into a fixed prefix field and a user part, which
            // f_Register_LinkUser joins. The prefix is restored on every reset.
            textEdit_reg_ID_Mark.Text = "dv_";
            textEdit_reg_ID.Text = "";                         //로그인ID
            PasswordBoxEdit_reg_PWD.Text = "";                 //비밀번호

            textEdit_Connect_ID.Text = "";                      //연결할 로그인ID
            PasswordBoxEdit_Connect_PWD.Text = "";              //연결할 비밀번호

            stackPanel_Connect.Visibility = System.Windows.Visibility.Collapsed;
            stackPanel_Regust.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Copies the shared object's fields into the form controls. The company phone box shows
        /// c_tel, and the contact phone box shows ContactTEL.
        /// </summary>
        void f_Fill_Message_User_Info()
        {
            textEdit_reg_CropNum.Text = msg_LinkUser.CorpNum;
            textEdit_reg_CropName.Text = msg_LinkUser.CorpName;
            textEdit_reg_CeoName.Text = msg_LinkUser.CEOName;
            textEdit_reg_BizType.Text = msg_LinkUser.BizType;
            textEdit_reg_BizClass.Text = msg_LinkUser.BizClass;
            textEdit_reg_Tel.Text = msg_LinkUser.c_tel;
            textEdit_reg_Addr.Text = msg_LinkUser.Addr;
            textEdit_reg_cName.Text = msg_LinkUser.ContactName;
            textEdit_reg_cTel.Text = msg_LinkUser.ContactTEL;
            textEdit_reg_cEmail.Text = msg_LinkUser.ContactEmail;

            // Stored image bytes are decoded into a bitmap. OnLoad caching makes the decoder read
            // the whole stream during EndInit, which lets the MemoryStream be disposed at the end
            // of the using block while the image stays visible.
            if (msg_LinkUser.c_img != null)
            {
                using (System.IO.MemoryStream oMemStrm = new System.IO.MemoryStream(msg_LinkUser.c_img))
                {
                    System.Windows.Media.Imaging.BitmapImage bitmap = new System.Windows.Media.Imaging.BitmapImage();

                    bitmap.BeginInit();
                    bitmap.StreamSource = oMemStrm;
                    bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                    bitmap.EndInit();

                    image_CropRegPic.Source = bitmap;
                }
            }
            else
            {
                image_CropRegPic.Source = null;
            }

            textBlock_registed_id.Text = msg_LinkUser.ID;
            // The file path box is cleared because the image now comes from stored bytes, not from
            // a picked file.
            textBox_reg_CropRegPic_Url.Text = "";

            // An unregistered record shows the not-in-use state and suggests App.customerID as the
            // user part of the new login ID. A registered record shows the in-use state.
            if (msg_LinkUser.Is_Registed == false)
            {
                textBlock_msg_state.Text = "미사용";
                textEdit_reg_ID.Text = ChurchManager.App.customerID;
            }
            else
            {
                textBlock_msg_state.Text = "사용중";
            }
        }

        /// <summary>
        /// 입력 값 체크
        /// </summary>
        /// <returns></returns>
        bool f_Check_S1_Info()
        {
            // Checks fields in screen order and stops at the first failure, showing a message and
            // moving focus to that field. Minimum trimmed lengths are: business number 10; church
            // name 1; CEO name, business type and class 2; phone 1; address 12; contact name,
            // phone and email 1. A 9-digit business number fails here, while a 10-digit one
            // passes.
            if (textEdit_reg_CropNum.Text.Trim().Length < 10)
            {
                System.Windows.MessageBox.Show("사업자번호를 입력하여 주세요.");
                textEdit_reg_CropNum.Focus();
                return false;
            }
            if (textEdit_reg_CropName.Text.Trim().Length < 1)
            {
                System.Windows.MessageBox.Show("교회명(사명)을 입력하여 주세요.");
                textEdit_reg_CropName.Focus();
                return false;
            }
            if (textEdit_reg_CeoName.Text.Trim().Length < 2)
            {
                System.Windows.MessageBox.Show("대표자명을 입력하여 주세요.");
                textEdit_reg_CeoName.Focus();
                return false;
            }
            if (textEdit_reg_BizType.Text.Trim().Length < 2)
            {
                System.Windows.MessageBox.Show("업태를 입력하여 주세요.");
                textEdit_reg_BizType.Focus();
                return false;
            }
            if (textEdit_reg_BizClass.Text.Trim().Length < 2)
            {
                System.Windows.MessageBox.Show("종목를 입력하여 주세요.");
                textEdit_reg_BizClass.Focus();
                return false;
            }
            if (textEdit_reg_Tel.Text.Trim().Length < 1)
            {
                System.Windows.MessageBox.Show("전화번호를 입력하여 주세요.");
                textEdit_reg_Tel.Focus();
                return false;
            }
            if (textEdit_reg_Addr.Text.Trim().Length < 12)
            {
                System.Windows.MessageBox.Show("주소를 입력하여 주세요.");
                textEdit_reg_Addr.Focus();
                return false;
            }
            if (textEdit_reg_cName.Text.Trim().Length < 1)
            {
                System.Windows.MessageBox.Show("담당자명을 입력하여 주세요.");
                textEdit_reg_cName.Focus();
                return false;
            }
            if (textEdit_reg_cTel.Text.Trim().Length < 1)
            {
                System.Windows.MessageBox.Show("담당자 전화번호를 입력하여 주세요.");
                textEdit_reg_cTel.Focus();
                return false;
            }
            if (textEdit_reg_cEmail.Text.Trim().Length < 1)
            {
                System.Windows.MessageBox.Show("담당자 이메일주소를 입력하여 주세요.");
                textEdit_reg_cEmail.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 페이지의 정보를 DB에 업데이트 함
        /// </summary>
        /// <returns></returns>
        bool f_Update_S1_Info(bool is_GetValue_update)
        {
            // When is_GetValue_update is true, the form is copied into the shared object first.
            // When it is false, the object is saved as it stands, as the register flow does after
            // setting ID, CorpNum and Is_Registed itself.
            if (is_GetValue_update == true)
            {
                msg_LinkUser.CorpNum = textEdit_reg_CropNum.Text.Trim();
                msg_LinkUser.CorpName = textEdit_reg_CropName.Text.Trim();
                msg_LinkUser.CEOName = textEdit_reg_CeoName.Text.Trim();
                msg_LinkUser.BizType = textEdit_reg_BizType.Text.Trim();
                msg_LinkUser.BizClass = textEdit_reg_BizClass.Text.Trim();
                msg_LinkUser.Addr = textEdit_reg_Addr.Text.Trim();
                msg_LinkUser.ContactName = textEdit_reg_cName.Text.Trim();
                msg_LinkUser.ContactTEL = textEdit_reg_cTel.Text.Trim();
                msg_LinkUser.ContactEmail = textEdit_reg_cEmail.Text.Trim();

                msg_LinkUser.c_tel = textEdit_reg_Tel.Text.Trim();

                // The displayed image is re-encoded as JPEG and kept as bytes in c_img. With no
                // image shown, c_img is set to null. The cast expects a BitmapImage, which is what
                // both the fill step and the attach button put into the control.
                if (image_CropRegPic.Source != null)
                {
                    System.Windows.Media.Imaging.BitmapImage bitmap = image_CropRegPic.Source as System.Windows.Media.Imaging.BitmapImage;
                    System.Windows.Media.Imaging.JpegBitmapEncoder encoder = new System.Windows.Media.Imaging.JpegBitmapEncoder();
                    encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmap));
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
                        encoder.Save(ms);
                        msg_LinkUser.c_img = ms.ToArray();
                    }
                }
                else
                {
                    msg_LinkUser.c_img = null;
                }
            }

            // Any positive row count from the database helper counts as success. Zero or a
            // negative value returns false.
            int isUpdate = -1;
            isUpdate = ChurchManager.App.dbCmdHelper.auth_LinkUser_Certi_Update(msg_LinkUser);
            if (isUpdate > 0) return true; else return false;
        }

        /// <summary>
        /// 서비스 신규가입
        /// </summary>
        void f_Register_LinkUser()
        {
            // The business number is checked again with an upper bound: 1 to 10 characters, digits
            // only. Together with f_Check_S1_Info, which the button handler runs first, this
            // leaves exactly 10 digits; an 11-digit entry passes the first check but stops here.
            string newStr = "";
            
            newStr = textEdit_reg_CropNum.Text.Trim();
            if (newStr.Length <= 0 || newStr.Length >= 11)
            {
                System.Windows.MessageBox.Show("사업자번호를 확인하여 주세요.");
                textEdit_reg_CropNum.Focus();
                return;
            }

            System.Text.RegularExpressions.Regex _regex = new System.Text.RegularExpressions.Regex(@"^[0-9]+$");
            if (_regex.IsMatch(newStr) == false)
            {
                System.Windows.MessageBox.Show("사업자번호는 숫자 이어야 합니다.");
                textEdit_reg_CropNum.Focus();
                return;
            }

            

            string id, pwd;

            // The full ID is the prefix field plus the trimmed user part, and it must be 6 to 50
            // characters long. For example, the three-character prefix plus a user part of "abc"
            // gives 6 characters and passes.
            id = textEdit_reg_ID_Mark.Text + textEdit_reg_ID.Text.Trim();
            pwd = PasswordBoxEdit_reg_PWD.Password.ToString().Trim();

            if (id.Length <= 5 || id.Length >= 51)
            {
                System.Windows.MessageBox.Show("아이디를 입력하여 주세요.");
                textEdit_reg_ID.Focus();
                return;
            }
            // The password must be 6 to 50 characters of letters or digits only. Edge spaces are
            // trimmed, but an inner space or any symbol fails the regex.
            if (pwd.Length <= 5 || pwd.Length >= 51)
            {
                System.Windows.MessageBox.Show("비밀번호를 입력하여 주세요.");
                PasswordBoxEdit_reg_PWD.Focus();
                return;
            }

            System.Text.RegularExpressions.Regex _regex2 = new System.Text.RegularExpressions.Regex(@"^[a-zA-Z0-9]+$");
            if (_regex2.IsMatch(pwd) == false)
            {
                System.Windows.MessageBox.Show("비밀번호는 영문 숫자 조합이어야 합니다.");
                return;
            }

            // Remote checks run in order. A positive code from the member check means the business
            // number has already joined, and the user is pointed to account linking. A positive
            // code from the ID check means the ID is taken. Only after both pass is the shared
            // object given the new ID and business number.
            try
            {
                //가입여부 확인
                Popbill.Response isMemeber = msg_popbill.CheckIsMember(newStr, msg_LinkUser.LinkID);
                if (isMemeber.code > 0)
                {
                    System.Windows.MessageBox.Show("이미 가입된 사업자 입니다. '문자서비스 계정연결을 이용하여 주세요.");
                    textEdit_reg_ID.Focus();
                    return;
                }

                //ID 중복 확인
                Popbill.Response isID = msg_popbill.CheckID(id);
                if (isID.code > 0)
                {
                    System.Windows.MessageBox.Show("사용중인 ID입니다. 다른 ID를 입력하여 주세요.");
                    textEdit_reg_ID.Focus();
                    return;
                }

                msg_LinkUser.ID = id;
                msg_LinkUser.CorpNum = newStr;

                //신규가입 넘기기
                Popbill.JoinForm jform = new Popbill.JoinForm();
                jform.ID = msg_LinkUser.ID;                         //팝빌회원 아이디
                jform.PWD = pwd;                                    //비밀번호
                jform.LinkID = msg_LinkUser.LinkID;                 //링크아이디
                jform.CorpNum = msg_LinkUser.CorpNum;               //사업자번호
                jform.CEOName = msg_LinkUser.CEOName;               //대표자성명
                jform.CorpName = msg_LinkUser.CorpName;             //상호
                jform.Addr = msg_LinkUser.Addr;                     //주소
                jform.BizType = msg_LinkUser.BizType;               //업태
                jform.BizClass = msg_LinkUser.BizClass;             //종목

                jform.ContactName = msg_LinkUser.ContactName;       //담당자명
                jform.ContactEmail = msg_LinkUser.ContactEmail;     //담당자 이메일
                jform.ContactTEL = msg_LinkUser.ContactTEL;         //연락처
                jform.ContactHP = msg_LinkUser.ContactHP;           //휴대폰
                jform.ContactFAX = msg_LinkUser.ContactFAX;        //팩스번호

                //회원가입 호출
                try
                {
                    Popbill.Response result = msg_popbill.JoinMember(jform);
                    if (result.code != 1)
                    {
                        System.Windows.MessageBox.Show("서비스 가입에 실폐하였습니다. 확인후 다시 시도하여 주세요.\n" + result.message);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("서비스 가입에 실폐하였습니다. 확인후 다시 시도하여 주세요.\n\n" + ex.Message);
                    return;
                }

                // After a successful join, the record is marked registered and saved without
                // rereading the form, so the ID and business number set above are kept.
                msg_LinkUser.Is_Registed = true;
                f_Update_S1_Info(false);
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show("에러입니다.\n" + ex, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }


            // Reached only when every step above succeeded, since each failure path returns. The
            // reload switches the page to its registered state before the confirmation appears.
            Page_Initialized();
            System.Windows.MessageBox.Show("서비스 가입이 완료 되입습니다. 발신번호 등록후 서비스를 이용하실수 있습니다.", "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information); 
        }

        /// <summary>
        /// 계정 연결
        /// </summary>
        void f_AddLink_LinkUser()
        {
            // Validates the business number and credentials the same way as registration. The
            // difference is that the ID is read as typed in the connect panel, with no prefix
            // added.
            string newStr = "";

            newStr = textEdit_reg_CropNum.Text.Trim();
            if (newStr.Length <= 0 || newStr.Length >= 11)
            {
                System.Windows.MessageBox.Show("연결할 사업자번호를 확인하여 주세요.");
                textEdit_reg_CropNum.Focus();
                return;
            }

            System.Text.RegularExpressions.Regex _regex = new System.Text.RegularExpressions.Regex(@"^[0-9]+$");
            if (_regex.IsMatch(newStr) == false)
            {
                System.Windows.MessageBox.Show("연결할 사업자번호는 숫자 이어야 합니다.");
                textEdit_reg_CropNum.Focus();
                return;
            }

            string id, pwd;

            id = textEdit_Connect_ID.Text.ToString().Trim();
            pwd = PasswordBoxEdit_Connect_PWD.Password.ToString().Trim();

            if (id.Length <= 5 || id.Length >= 51)
            {
                System.Windows.MessageBox.Show("연결할 아이디를 입력하여 주세요.");
                textEdit_Connect_ID.Focus();
                return;
            }
            if (pwd.Length <= 5 || pwd.Length >= 51)
            {
                System.Windows.MessageBox.Show("연결할 비밀번호를 입력하여 주세요.");
                PasswordBoxEdit_Connect_PWD.Focus();
                return;
            }

            System.Text.RegularExpressions.Regex _regex2 = new System.Text.RegularExpressions.Regex(@"^[a-zA-Z0-9]+$");
            if (_regex2.IsMatch(pwd) == false)
            {
                System.Windows.MessageBox.Show("연결할 비밀번호는 영문 숫자 조합이어야 합니다.");
                return;
            }

            // Linking mirrors joining: a member-check code below 1 means the business number has
            // no account to link to, so the flow stops.
            try
            {
                //ID 검증 - 가입안된 사용자인경우
                Popbill.Response isMemeber = msg_popbill.CheckIsMember(newStr, msg_LinkUser.LinkID);
                if (isMemeber.code  < 1)
                {
                    System.Windows.MessageBox.Show("가입된 사업자번호가 아닙니다. 사업자번호를 확인하여 주세요.\n" + isMemeber.message, "[ERROR]", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return;
                }
            }
            catch(System.Exception ex)
            {
                System.Windows.MessageBox.Show("계정연결에 실패하였습니다. 메시지를 확인하여 주세요\n" + ex.Message, "[ERROR]", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }

            try
            {
                // The company name the service holds for this number and ID must equal the trimmed
                // church name in the form exactly. Any difference, including case or inner
                // spacing, stops the link.
                Popbill.CorpInfo linkInfo = msg_popbill.GetCorpInfo(newStr, id);
                if (linkInfo.corpName != textEdit_reg_CropName.Text.Trim())
                {
                    System.Windows.MessageBox.Show("회사명(교회명)이 상이합니다. 올바른 회사명을 입력하여 주세요.", "[ERROR]", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return;
                }

                // ID and Is_Registed are set only after the name matches. The form values are then
                // copied in and saved by passing true.
                msg_LinkUser.ID = id;
                msg_LinkUser.Is_Registed = true;
                
                f_Update_S1_Info(true);
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show("계정연결에 실패하였습니다. 메시지를 확인하여 주세요\n" + ex.Message, "[ERROR]", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }
            Page_Initialized();
            System.Windows.MessageBox.Show("계정연결이 완료되었습니다. 발신번호 등록후 이용하여 주세요.", "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
        }


        /// <summary>
        /// Disables the page while the modal dialog is open and re-enables it afterwards. A chosen
        /// file's path is shown and loaded as the preview. Cancelling leaves FileName empty, so the
        /// current image stays. The picked file becomes stored bytes only later, when
        /// f_Update_S1_Info re-encodes the shown image.
        /// </summary>
        private void button_reg_CropRegPic_Attach_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Configure open file dialog box
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.AutoUpgradeEnabled = true;
            dlg.AddExtension = true;
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = "jpg"; // Default file extension
            dlg.Title = "사업자사본 이미지 선택";
            dlg.Filter = "이미지 파일(*.jpg; *.jpeg; *.gif; *.bmp; *.png)|*.jpg;*.jpeg;*.gif;*.bmp;*.png"; // Filter files by extension
            dlg.SupportMultiDottedExtensions = false;
            dlg.Multiselect = false;

            this.IsEnabled = false;

            // Show open file dialog box
            dlg.ShowDialog();

            // Process open file dialog box results
            if (!string.IsNullOrWhiteSpace(dlg.FileName))
            {
                // Open document
                textBox_reg_CropRegPic_Url.Text = dlg.FileName;
                image_CropRegPic.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(dlg.FileName));
            }

            this.IsEnabled = true;
        }

        /// <summary>
        /// Saves the form only after validation passes. The confirmation appears only when the
        /// database helper reports at least one updated row.
        /// </summary>
        private void button_Save_S1_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            bool isPass = f_Check_S1_Info();
            if (false == isPass) return;

            bool isOk = f_Update_S1_Info(true);
            if (isOk == true)
            {
                System.Windows.MessageBox.Show("저장 완료 되었습니다.");
            }
        }

        /// <summary>
        /// Saves the validated form into the shared object and the database before registering, so
        /// f_Register_LinkUser can build the join form from the object.
        /// </summary>
        private void button_Regist_LinkUser_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            bool isPass = f_Check_S1_Info();
            if (false == isPass) return;

            f_Update_S1_Info(true);
            f_Register_LinkUser();
        }

        /// <summary>
        /// The connect flow saves the form itself after the company name check, so no save is done
        /// here.
        /// </summary>
        private void button_connect_Click(object sender, System.Windows.RoutedEventArgs e)
        {            
            bool isPass = f_Check_S1_Info();
            if (false == isPass) return;
            f_AddLink_LinkUser();
        }

        /// <summary>
        /// Hides the register panel. Otherwise the panel is collapsed only by the reset step in
        /// Page_Initialized.
        /// </summary>
        private void button_Default_Hidde_Regist_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            stackPanel_Regust.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the register panel and puts the cursor in the login ID user part.
        /// </summary>
        private void button_reg_panel_open_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            stackPanel_Regust.Visibility = System.Windows.Visibility.Visible;
            textEdit_reg_ID.Focus();
        }

        /// <summary>
        /// Hides the connect panel and moves focus to the connect ID box.
        /// </summary>
        private void button_Default_Hidde_Connect_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            stackPanel_Connect.Visibility = System.Windows.Visibility.Collapsed;
            textEdit_Connect_ID.Focus();
        }

        /// <summary>
        /// Shows the connect panel, where the existing account's ID and password are entered.
        /// </summary>
        private void button_connect_panel_open_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            stackPanel_Connect.Visibility = System.Windows.Visibility.Visible;
        }
    }
}
