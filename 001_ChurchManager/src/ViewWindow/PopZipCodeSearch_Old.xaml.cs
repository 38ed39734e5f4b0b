/*
 * Searches a postal-code address table and returns the chosen row to the caller through an
 * ArrayList the caller passed in. The constructor binds the grid to the ZIPCODE_KOR table and puts
 * the first input item, if any, into the search box. A search runs from the button or the Enter
 * key: it clears the table and asks App.dbCmdHelper to fill the DataSet. Moving grid focus stores
 * the focused row and enables or disables the select button. A double-click or the select button
 * then writes the row's two zip parts and its address into the caller's output list and closes the
 * window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections;
using System.Data;
using System.Data.OleDb;

using ChurchManager.Library;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// PopZipCodeSearch_Old.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopZipCodeSearch_Old : Window
    {

        // DataSet
        private DsAddressZipCode dsAddress;
        /// <summary>
        /// Table inside dsAddress that the grid shows through its DefaultView, so clearing or
        /// filling this table changes the grid directly.
        /// </summary>
        private DataTable dtlAddress;

        /// <summary>
        /// Row that has grid focus, or null when no row has focus; only the focus-change handler
        /// sets it.
        /// </summary>
        private DataRow drCurrentAddress;


        // 입력, 반환 데이터
        public ArrayList aryZipCodeSearchData;
        /// <summary>
        /// The caller's own list object, not a copy, so the caller sees whatever mFill_Zipcode_Make
        /// writes here after the window closes.
        /// </summary>
        public ArrayList aryZipCodeOutputData;


        /// <summary>
        /// 생성자
        /// </summary>
        public PopZipCodeSearch_Old(ArrayList argArrayZipCodeSearchData, ArrayList argArrayZipCodeOutputData)
        {
            InitializeComponent();

            // DataSet
            dsAddress = new DsAddressZipCode();
            // Tables["ZIPCODE_KOR"] gives null if the DataSet has no table of that name, and then
            // the ItemsSource line below throws.
            dtlAddress = dsAddress.Tables["ZIPCODE_KOR"];

            this.drCurrentAddress = null;

            this.aryZipCodeSearchData = argArrayZipCodeSearchData;
            this.aryZipCodeOutputData = argArrayZipCodeOutputData;

            addressList_GridControl.ItemsSource = dtlAddress.DefaultView;

            // Only the first item is used for the prefill; a null list, an empty list or a blank
            // first item leaves the box empty.
            if (this.aryZipCodeSearchData != null && this.aryZipCodeSearchData.Count > 0 && !string.IsNullOrWhiteSpace(this.aryZipCodeSearchData[0].ToString()))
            {
                this.textBox_Search_Address.Text = this.aryZipCodeSearchData[0].ToString();
            }
            else
            {
                this.textBox_Search_Address.Text = "";
            }
            this.textBox_Search_Address.Focus();

        }



        // ==============================================================
        // 주소목록 셀렉트
        // ==============================================================
        private void mFill_Zipcode_Select()
        {
            try
            {
                // Single quotes are removed before the blank check, so input made only of quotes,
                // such as '' , counts as blank and no query runs.
                if (string.IsNullOrWhiteSpace(textBox_Search_Address.Text.Trim().Replace("'", "")))
                {
                    MessageBox.Show("검색할 주소를 입력하여 주세요");
                    textBox_Search_Address.Focus();
                    return;
                }

                ArrayList aryData = new ArrayList();
                aryData.Add(textBox_Search_Address.Text.Trim().Replace("'", ""));

                // Emptying the table first means the grid shows only the rows loaded for this
                // search term.
                dtlAddress.Clear();

                App.dbCmdHelper.fChrist_AddressZip_Pop_Select(dsAddress, aryData);

                
            }
            catch (Exception e)
            {
                // Any failure in the query lands here; the table has already been cleared, so the
                // grid stays empty.
                MessageBox.Show("주소 검색이 실패하였습니다. 화면을 닫으신후 다시 시도하여 주세요\n\n" + e.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// The output list is cleared before the null check, so a call with no selected row leaves
        /// the caller an empty list.
        /// </summary>
        private void mFill_Zipcode_Make()
        {
            // 우편번호 리스트를 초기화한다.
            aryZipCodeOutputData.Clear();

            if (this.drCurrentAddress == null)
            {
                MessageBox.Show("선택된 주소가 없습니다.  주소를 선택하여 주세요");
                return;
            }

            // Each column is read the same way: if it is null, DBNull or blank, an empty string
            // goes into the output list.
            string strZip3 = "";
            if (this.drCurrentAddress["GRID_ZIP_F"] != null && this.drCurrentAddress["GRID_ZIP_F"] != DBNull.Value && !string.IsNullOrWhiteSpace(this.drCurrentAddress["GRID_ZIP_F"].ToString()))
            {
                strZip3 = this.drCurrentAddress["GRID_ZIP_F"].ToString();
            }

            string strZip2 = "";
            if (this.drCurrentAddress["GRID_ZIP_L"] != null && this.drCurrentAddress["GRID_ZIP_L"] != DBNull.Value && !string.IsNullOrWhiteSpace(this.drCurrentAddress["GRID_ZIP_L"].ToString()))
            {
                strZip2 = this.drCurrentAddress["GRID_ZIP_L"].ToString();
            }

            string strZipAddress = "";
            if (this.drCurrentAddress["ZIPCODE"] != null && this.drCurrentAddress["ZIPCODE"] != DBNull.Value && !string.IsNullOrWhiteSpace(this.drCurrentAddress["ZIPCODE"].ToString()))
            {
                strZipAddress = this.drCurrentAddress["ADDRESS"].ToString();
            }

            aryZipCodeOutputData.Add(strZip3);
            aryZipCodeOutputData.Add(strZip2);
            aryZipCodeOutputData.Add(strZipAddress);


        }

        // 주소검색 버튼 클릭 이벤트.
        private void button_Search_Address_Click(object sender, RoutedEventArgs e)
        {
            // 입력값 체크.
            if (string.IsNullOrWhiteSpace(textBox_Search_Address.Text))
            {
                MessageBox.Show("검색할 주소를 입력하여 주세요");
                textBox_Search_Address.Focus();
                return;
            }

            // 주소목록 조회.
            this.mFill_Zipcode_Select();

        }


        // ==============================================================
        // 목록 전체 체크.
        // ==============================================================
        private void button_GridList_AllCheck_Click(object sender, RoutedEventArgs e)
        {
        }


        private void addressList_TableView_FocusedRowHandleChanged(object sender, DevExpress.Xpf.Grid.FocusedRowHandleChangedEventArgs e)
        {
            // With no focused row the select button is disabled, so the button cannot reach
            // mFill_Zipcode_Make without a row.
            if (addressList_GridControl.GetFocusedRow() == null)
            {
                this.drCurrentAddress = null;
                this.button_Select_Address.IsEnabled = false;
            }
            else
            {
                // The cast works because the grid is bound to a DataView, which gives DataRowView
                // items.
                this.drCurrentAddress = ((DataRowView)addressList_GridControl.GetFocusedRow()).Row;
                this.button_Select_Address.IsEnabled = true;
            }

        }


        // 그리드 목록 더블 클릭 함수.
        private void addressList_TableView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Same check and steps as the select button, so a double-click and a button press
            // return the same data.
            if (this.drCurrentAddress == null)
            {
                MessageBox.Show("선택된 주소가 없습니다. 적용할 주소를 선택하여 주세요");
                return;
            }

            mFill_Zipcode_Make();
            this.Close();
        }


        // ==============================================================
        // 선택 주소 넘기기 버튼.
        // ==============================================================
        private void button_Select_Address_Click(object sender, RoutedEventArgs e)
        {

            if (this.drCurrentAddress == null)
            {
                MessageBox.Show("선택된 주소가 없습니다. 적용할 주소를 선택하여 주세요");
                return;
            }

            mFill_Zipcode_Make();
            this.Close();
        }


        // ==============================================================
        // 이 화면 닫기 버튼.
        // ==============================================================
        private void button_Close_This_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


        // ==============================================================
        // 주소 지역
        // ==============================================================
        private void textBox_Search_Address_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter runs the same search as the button: the raw text is checked here, and
            // mFill_Zipcode_Select checks it again after quotes are removed.
            if (e.Key == Key.Return)
            {
                // 입력값 체크.
                if (string.IsNullOrWhiteSpace(textBox_Search_Address.Text))
                {
                    MessageBox.Show("검색할 주소를 입력하여 주세요");
                    textBox_Search_Address.Focus();
                    return;
                }

                // 주소목록 조회.
                this.mFill_Zipcode_Select();

                e.Handled = false;
            }
        }

    }
}
