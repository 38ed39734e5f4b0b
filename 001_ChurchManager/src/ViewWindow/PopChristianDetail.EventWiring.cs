/*
 * Wires the detail window's buttons, e-mail domain combo box, family, grade and duty grids and
 * year editors to their handlers during initialization. Several controls share a handler: all
 * three print buttons use button_Print_Click, and Reflash and ReWrite both use
 * button_Default_Reflash_Click. The grade and duty check columns get header templates from
 * CreateAllCheckHeaderTemplate, so clicking either header runs that grid's all-check handler.
 * Every subscription is made before the base call raises Initialized.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ChurchManager.ViewWindow
{
    public partial class PopChristianDetail : Window
    {
        /// <summary>
        /// For a XAML-loaded window this override runs when initialization ends, after
        /// InitializeComponent has assigned the named controls used below.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            // This subscription is made before base.OnInitialized raises Initialized, so
            // Window_Initialized still runs once, after all the other wiring.
            this.Initialized += Window_Initialized;

            button_Print_Baptism.Click += button_Print_Click;
            button_Print_Offering.Click += button_Print_Click;
            button_Print_ChristInfo.Click += button_Print_Click;
            button_Default_Reflash.Click += button_Default_Reflash_Click;
            button_Christ_SaveMody.Click += button_Christ_SaveMody_Click;
            button_Christ_SaveClose.Click += button_Christ_SaveClose_Click;
            button_Christ_SaveNew.Click += button_Christ_SaveNew_Click;
            button_Christ_SaveToAFamilyAdd.Click += button_Christ_SaveToAFamilyAdd_Click;
            button_Christ_Update.Click += button_Christ_Update_Click;
            button_Christ_UpdateToClose.Click += button_Christ_UpdateToClose_Click;
            button_Christ_FamilyAdd.Click += button_Christ_FamilyAdd_Click;
            button_Christ_Delete.Click += button_Christ_Delete_Click;
            // ReWrite reuses the Reflash handler, so both buttons do the same thing.
            button_Default_ReWrite.Click += button_Default_Reflash_Click;
            button_Default_Close.Click += button_Default_Close_Click;
            button_Christ_Address_Search.Click += button_Christ_Address_Search_Click;
            comboBox_CM_EMAIL_Domain.SelectionChanged += comboBox_CM_EMAIL_Domain_SelectionChanged;
            button_Apply_Grade.Click += button_Apply_Grade_Click;
            button_Apply_Duty.Click += button_Apply_Duty_Click;

            button_Add_Family.Click += button_Add_Family_Click;
            button_Del_Family.Click += button_Del_Family_Click;
            christFamilyList_TableView.FocusedRowHandleChanged += christFamilyList_TableView_FocusedRowHandleChanged;
            christFamilyList_TableView.MouseDoubleClick += christFamilyList_TableView_MouseDoubleClick;

            dateEdit_Add_LocalWarship_Year.EditValueChanged += dateEdit_AddonInfo_Year_EditValueChanged;
            dateEdit_BtnInfo_Reflash_LocalWarship_Year.Click += dateEdit_BtnInfo_Reflash_LocalWarship_Year_Click;

            dateEdit_Add_Attendance_Year.EditValueChanged += dateEdit_Add_Attendance_Year_EditValueChanged;
            dateEdit_BtnInfo_Reflash_Attendance_Year.Click += dateEdit_BtnInfo_Reflash_Attendance_Year_Click;

            dateEdit_Add_Offering_Year.EditValueChanged += dateEdit_Add_Offering_Year_EditValueChanged;
            dateEdit_BtnInfo_Reflash_Offering_Year.Click += dateEdit_BtnInfo_Reflash_Offering_Year_Click;

            button_Grade_del.Click += button_Grade_del_Click;
            tableView_Grade.CellValueChanged += tableView_Grade_CellValueChanged;
            // The header becomes a button, and its click runs the grade all-check handler rather
            // than any handler on the column.
            gridColumn_Grade_CHECKED.HeaderTemplate = CreateAllCheckHeaderTemplate(button_Grid_Grade_AllCheck_Click);

            button_Duty_Del.Click += button_Duty_Del_Click;
            tableView_duty.CellValueChanged += tableView_duty_CellValueChanged;
            CD_GRID_CHECKED.HeaderTemplate = CreateAllCheckHeaderTemplate(button_Grid_Duty_AllCheck_Click);

            // This call comes last because it raises Initialized, so every handler above is
            // attached first.
            base.OnInitialized(e);
        }

        /// <summary>
        /// The template's visual tree is a single Button, and AddHandler attaches clickHandler to
        /// each button created from this template.
        /// </summary>
        private static DataTemplate CreateAllCheckHeaderTemplate(RoutedEventHandler clickHandler)
        {
            FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button));
            button.AddHandler(ButtonBase.ClickEvent, clickHandler);
            return new DataTemplate { VisualTree = button };
        }
    }
}
