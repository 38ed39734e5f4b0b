/*
 * Splash window that DevExpress drives through ISplashScreen. Progress and SetProgressState set
 * the progress bar. CloseSplashScreen starts the "board" storyboard, and the window closes only
 * when that storyboard's Completed event fires.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Core;

namespace ChurchManager.ViewWindow
{
    public partial class SplashScreenWindow : Window, ISplashScreen
    {
        // The storyboard is a resource; x:Name in resources makes no field.
        private System.Windows.Media.Animation.Storyboard board { get { return (System.Windows.Media.Animation.Storyboard)Resources["board"]; } }

        public SplashScreenWindow()
        {
            InitializeComponent();
            board.Completed += OnAnimationCompleted;
        }

        public void Progress(double value)
        {
            progressBar.Value = value;
        }

        public void CloseSplashScreen()
        {
            // This only starts the closing animation, and OnAnimationCompleted does the actual
            // Close.
            board.Begin(this);
        }

        public void SetProgressState(bool isIndeterminate)
        {
            progressBar.IsIndeterminate = isIndeterminate;
        }

        private void OnAnimationCompleted(object sender, EventArgs e)
        {
            // This detaches from the resource storyboard before closing, so a later Completed
            // cannot call Close again.
            board.Completed -= OnAnimationCompleted;
            this.Close();
        }
    }
}
