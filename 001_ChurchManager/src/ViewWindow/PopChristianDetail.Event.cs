/*
 * Two entry points start the window's data setup, and both first store the mode, the parent list,
 * the parent row and the optional member key. PopChristianDetail_Init runs the setup at once,
 * while Window_Initialized runs it only when bol_IsInitialzeEvent is already true.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using System.Data;


using FirebirdSql.Data.FirebirdClient;



using System.Data.Sql;
using System.Data.SqlClient;
using ChurchManager.Library;
using DevExpress.Utils;

namespace ChurchManager.ViewWindow {
    partial class PopChristianDetail : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        #region ==== < PopChristianDetail_Init > ====
        public void PopChristianDetail_Init(EmPageActMove argActMode, long?argCmSeq, DataTable argDtChristList, DataRow argDrChrist) {
            bol_IsInitialzeEvent = true;
            pageActMode = argActMode;
            dtParentChrist = argDtChristList;
            drParentChrist = argDrChrist;
            lgParentChrist = argCmSeq;
            mUser_Window_Initialzed_Event();
        }
        #endregion
        #region ==== < Window_Initialized > ====
        /// <summary>
        /// With the parameterless constructor the flag is false here, so this handler does nothing
        /// and setup waits for a PopChristianDetail_Init call.
        /// </summary>
        private void Window_Initialized(object sender, EventArgs e) {
            if (this.bol_IsInitialzeEvent == true) {
                mUser_Window_Initialzed_Event();
            }
        }
        #endregion
    }
}
