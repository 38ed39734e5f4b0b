/*
 * Attaches the main window's event handlers once the window has initialized. Window load and
 * close, the menu buttons, the three theme-colour buttons, ribbon page switches and tab closes on
 * two dock containers are each pointed at a handler defined elsewhere in the partial class. The
 * menu buttons share one navigation handler, and both dock containers share one close handler.
 */
using System;

namespace ChurchManager.ViewWindow{
    public partial class MainFrameWindow{

        #region ◇◆ イベント:レイアウトのイベント接続 ◆◇
        /// <summary>
        /// Subscribing here, after base initialization, means the named controls from the markup
        /// already exist, and the Loaded event, which comes later, is still caught.
        /// </summary>
        protected override void OnInitialized(EventArgs e){
            base.OnInitialized(e);

            DxMainFrameWindow.Loaded += DxMainFrameWindow_Loaded;
            DxMainFrameWindow.Closing += DXRibbonWindow_Closing;

            //メニューボタン
            btnMainHome.ItemClick += btnMoveSubContent;
            // This and the other menu buttons all feed the same handler, so a button missing from
            // this list gets no navigation from this method, and adding one twice would run the
            // handler twice per click.
            btnAbout.ItemClick += btnMoveSubContent;
            btnSubBar_Home_Dashboard.ItemClick += btnMoveSubContent;
            btnSubChristianManage.ItemClick += btnMoveSubContent;
            btnSubChristianSetup.ItemClick += btnMoveSubContent;
            btnSubAdminManageLocalWorship.ItemClick += btnMoveSubContent;
            btnSubAdminManageAttendance.ItemClick += btnMoveSubContent;
            btnSubFinanceOfferingManage.ItemClick += btnMoveSubContent;
            btnSubFinanceImportManage.ItemClick += btnMoveSubContent;
            btnSubFinanceExpendManage.ItemClick += btnMoveSubContent;
            btnSubBar_OfferingStatistic.ItemClick += btnMoveSubContent;
            btnSubBar_OfferingChristianList.ItemClick += btnMoveSubContent;
            btnSubBar_IncomStatistic.ItemClick += btnMoveSubContent;
            btnSubBar_PaymentStatistic.ItemClick += btnMoveSubContent;
            btnSubFinanceSetup.ItemClick += btnMoveSubContent;
            btnSubFinanceReport.ItemClick += btnMoveSubContent;
            btnSubFinanceStatistic.ItemClick += btnMoveSubContent;
            btnSubChristianStatistic.ItemClick += btnMoveSubContent;
            btnSubBar_Pastor_localTot.ItemClick += btnMoveSubContent;
            btnSubSmsSender.ItemClick += btnMoveSubContent;
            btnSubSmsSendHistory.ItemClick += btnMoveSubContent;
            btnSubSmsCharge.ItemClick += btnMoveSubContent;
            btnSubBudgetManage.ItemClick += btnMoveSubContent;
            btnSubSetupManager.ItemClick += btnMoveSubContent;
            btnSubSetupUserManager.ItemClick += btnMoveSubContent;
            btnSubSetup.ItemClick += btnMoveSubContent;
            btnSubSetupConnect.ItemClick += btnMoveSubContent;
            btnSubBuyToShop.ItemClick += btnMoveSubContent;
            btnSubBuyToShopS.ItemClick += btnMoveSubContent;
            btnSubBar_Info.ItemClick += btnMoveSubContent;
            btnSubBar_HomePage.ItemClick += btnMoveSubContent;
            btnSubBar_Remote.ItemClick += btnMoveSubContent;
            btnSubBar_Help.ItemClick += btnMoveSubContent;
            btnSubBar_Exit.ItemClick += btnMoveSubContent;
            btnSubBar_Shop.ItemClick += btnMoveSubContent;
            btnSubBar_CsHome.ItemClick += btnMoveSubContent;

            //テーマ色ボタン
            btn_T1.ItemClick += btn_T_ItemClick;
            // The theme buttons likewise share a single handler with the first theme button.
            btn_T2.ItemClick += btn_T_ItemClick;
            btn_T3.ItemClick += btn_T_ItemClick;

            mainRibbon.SelectedPageChanged += mainRibbon_SelectedPageChanged;

            //タブを閉じる
            DockContainerChristian.DockItemClosed += DockContainerChristian_DockItemClosed;
            // The setup container reuses the handler named after the Christian container, so
            // closing a tab in either runs the same code.
            DockContainerSetup.DockItemClosed += DockContainerChristian_DockItemClosed;
        }
        #endregion
    }
}
