/*
 * Code-behind for the main window. The constructor hooks ViewModelLocator.Cleanup to Closing, and
 * OnSourceInitialized attaches a KeyUp handler on v_Window. That handler maps Ctrl+W, Ctrl+Right
 * and Ctrl+Left to Commnads calls and moves the application's main window one unit per plain arrow
 * key. The Ctrl tests are checked first, so a Ctrl+Left or Ctrl+Right press runs its command and
 * does not also move the window.
 */
using System;
using System.Windows;
using PictureWindow.ViewModel;

namespace PictureWindow
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // The lambda ignores e.Cancel, so Cleanup runs on every Closing event.
            Closing += (s, e) => ViewModelLocator.Cleanup();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // OnSourceInitialized runs after the window's native handle exists; the handler is
            // attached after the base call.
            v_Window.KeyUp += v_Window_KeyUp;
        }

        private void v_Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Reacts on key release and tests only LeftCtrl, so RightCtrl+W falls through to no
            // branch at all.
            if (e.Key == System.Windows.Input.Key.W
                && System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl))
            {
                Commnads.Close();
            }
            else if (e.Key == System.Windows.Input.Key.Right
                && System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl))
            {
                Commnads.Next();
            }
            else if (e.Key == System.Windows.Input.Key.Left
                && System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl))
            {
                Commnads.Prev();
            }
            else if (e.Key == System.Windows.Input.Key.Left)         //Left
            {
                // Moves Application.Current.MainWindow by one device-independent unit, e.g. Left
                // 100 becomes 99. Ctrl+Up and Ctrl+Down have no Ctrl branch and so still move the
                // window.
                Application.Current.MainWindow.Left -= 1;
            }
            else if (e.Key == System.Windows.Input.Key.Up)      //Top
            {
                Application.Current.MainWindow.Top -= 1;
            }
            else if (e.Key == System.Windows.Input.Key.Right)   //Right
            {
                Application.Current.MainWindow.Left += 1;
            }
            else if (e.Key == System.Windows.Input.Key.Down)    //Bottom
            {
                Application.Current.MainWindow.Top += 1;
            }
        }

        private void TransformScale()
        {
            //メインウィンドウのサイズ変更
            System.Windows.Media.Animation.Storyboard sb = null;
            try
            {
                sb = v_Window.TryFindResource("ScaleSize_SB") as System.Windows.Media.Animation.Storyboard;
                sb.Begin();
            }
            catch (Exception)
            { }
            finally
            {
                sb = null;
            }
        }

        private void v_Window_DragOver(object sender, DragEventArgs e)
        { }

        private void bitmapImage_DownloadProgress(object sender, System.Windows.Media.Imaging.DownloadProgressEventArgs e)
        {
        }

        /// <summary>
        /// サムネイルの戻るイベントハンドラー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [Obsolete("ThumbButtonInfoのCommand（AppearCommand）が動作しないためイベントハンドラーを使用しています")]
        private void OnClickEventHnadler(object sender, EventArgs e)
        {
            // Passing true plays the visual-state transitions. The window is then activated to
            // bring it to the foreground.
            System.Windows.VisualStateManager.GoToState(v_PictureView, "Over", true);
            Application.Current.MainWindow.Activate();
        }
    }
}
