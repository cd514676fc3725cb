/*
 * Static commands that act on the main window and on view models reached through ViewModelLocator,
 * with MainModel holding the current image path and the directory list. Opening, moving to the
 * next or previous image and showing an image all go through MainModel.SetImagePath, and the
 * menu-driven paths then update the context menu. The private isDrag flag is the one piece of
 * state shared between methods here: ResizeMode sets it from the picture view model, and DragMove
 * reads it to decide whether the window may be moved. Opacity also writes its state to the
 * application settings.
 */
using System.Windows;
using System.Windows.Forms;
using PictureWindow.Properties;
using PictureWindow.Model;
using System.Windows.Media;
using Application = System.Windows.Application;

namespace PictureWindow.ViewModel
{
    /// <summary>
    /// コマンドクラス
    /// </summary>
    class Commnads
    {
        /// <summary>ドラッグ機能</summary>
        private static bool isDrag;
        /// <summary>
        /// 透明度切り替え
        /// </summary>
        public static void Opacity()
        {
            // Only an opacity of exactly 1.0 counts as opaque. Any other value switches back to
            // fully opaque, so repeated calls alternate between 1.0 and 0.5. The setting and the
            // menu check mark follow each switch.
            if (ViewModelLocator.ImageViewModel.Opacity == 1.0)
            {
                ViewModelLocator.ImageViewModel.SetOpacity(0.5);
                Settings.Default.IsOpacity = true;
                ViewModelLocator.PictureViewModel.ContextMenuViewModel.UpdateOpacityItem(true);
            }
            else
            {
                ViewModelLocator.ImageViewModel.SetOpacity(1.0);
                Settings.Default.IsOpacity = false;
                ViewModelLocator.PictureViewModel.ContextMenuViewModel.UpdateOpacityItem(false);
            }
        }

        /// <summary>
        /// 最前面切り替え
        /// </summary>
        public static void MostTop()
        {
            // Toggles Topmost, so each call reverses the previous one.
            if (Application.Current.MainWindow.Topmost)
            {
                Application.Current.MainWindow.Topmost = false;
            }
            else
            {
                Application.Current.MainWindow.Topmost = true;
            }
        }

        /// <summary>座標初期化</summary>
        public static void LeftTop()
        {
            // Puts the window's top-left corner at screen coordinates 0,0 without changing its
            // size or state.
            Application.Current.MainWindow.Top = 0;
            Application.Current.MainWindow.Left = 0;
        }

        /// <summary>
        /// フルスクリーン切り替え
        /// </summary>
        public static void FullScreen()
        {
            // Both branches tell the image view model whether the picture fits the window.
            if (Application.Current.MainWindow.WindowState == WindowState.Maximized)
            {
                // Leaving full screen only restores the normal state and does not move the window
                // back.
                Application.Current.MainWindow.WindowState = WindowState.Normal;
                ViewModelLocator.ImageViewModel.ChangeFullScreenState(false);
            }
            else
            {
                // The window is hidden while it is maximized and moved to 0,0, so those steps are
                // not drawn, and it is shown again before the view model is told about full
                // screen.
                Application.Current.MainWindow.Visibility = Visibility.Hidden;
                Application.Current.MainWindow.WindowState = WindowState.Maximized;
                Application.Current.MainWindow.Top = 0;
                Application.Current.MainWindow.Left = 0;
                Application.Current.MainWindow.Visibility = Visibility.Visible;
                ViewModelLocator.ImageViewModel.ChangeFullScreenState(true);
            }
        }

        /// <summary>
        /// 画像を開く(コンテキストメニューの開くリンク)
        /// </summary>
        public static void Open()
        {
            // Each filter entry is a display name followed by semicolon-separated patterns,
            // separated by a pipe character, so the first entry accepts all six extensions
            // together.
            OpenFileDialog frmOpenFileDlg = new OpenFileDialog();

            //タイトル
            frmOpenFileDlg.Title = "表示する画像を選択して下さい";
            //ディレクトリは前回の場所
            frmOpenFileDlg.RestoreDirectory = true;
            //拡張子
            frmOpenFileDlg.Filter = "画像ファイル|*.bmp;*.jpg;*.jpeg;*.tif;*.gif;*.png|" +
                       "BMPファイル|*.bmp|" +
                       "JPEGファイル|*.jpg;*.jpeg|" +
                       "TIFFファイル|*.tif|" +
                       "GIFファイル|*.gif|" +
                       "PNGファイル|*.png";

            //存在するファイル名のみか
            frmOpenFileDlg.CheckFileExists = true;
            //存在するパスのみか
            frmOpenFileDlg.CheckPathExists = true;
            //複数ファイル選択
            frmOpenFileDlg.Multiselect = false;

            // Cancelling leaves the current image as it is. After a file is chosen, the context
            // menu image list is rebuilt once the new path has been set.
            if (frmOpenFileDlg.ShowDialog() == DialogResult.OK)
            {
                MainModel.SetImagePath(frmOpenFileDlg.FileName, false);
                ViewModelLocator.PictureViewModel.ContextMenuViewModel.UpdateImageList();
            }

        }

        /// <summary>プリント</summary>
        public static void Print()
        {
            // The page handler is attached before the dialog is shown. Printing starts only if the
            // user confirms, and the dialog's chosen printer settings apply through the shared
            // document.
            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();

            pd.PrintPage += pd_PrintPage;

            PrintDialog pdi = new PrintDialog();
            pdi.Document = pd;
            if (pdi.ShowDialog() == DialogResult.OK)
            {
                pd.Print();
            }
        }

        /// <summary>プリントページ印刷時処理</summary>
        private static void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The image is read again from the current file path at print time and stretched to
            // fill the margin rectangle. Disposing it releases the lock on the file that
            // Image.FromFile holds.
            string path = MainModel.ImageEntity.FilePath;
            
            // イメージを取得する
            using (System.Drawing.Image bmp = System.Drawing.Image.FromFile(path))
            {
                // 画像を描画する
                e.Graphics.DrawImage(bmp, e.MarginBounds);
                // 次ページの印刷を行うか指定する
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// 終了(コンテキストメニューの終了)
        /// </summary>
        public static void Close()
        {
            // Closing the main window normally ends a WPF application.
            Application.Current.MainWindow.Close();
        }
        

        /// <summary>
        /// 画像を開く
        /// </summary>
        /// <param name="imagePath"></param>
        public static void Show(string imagePath)
        {
            // Unlike Open, this neither rebuilds nor updates the context menu.
            MainModel.SetImagePath(imagePath, false);
        }

        /// <summary>
        /// ウィンドウ表示中にドラッグ可能にする
        /// </summary>
        public static void DragMove()
        {
            // 画像ドラッグモードの場合はウィンドウを移動しない
            if (!isDrag)
            {
                // WPF's DragMove must be called while the left mouse button is held down.
                Application.Current.MainWindow.DragMove();
            }
        }

        /// <summary>
        /// 次の画像
        /// </summary>
        public static void Next()
        {
            MoveImageListIndex(true);
        }

        /// <summary>
        /// 前の画像
        /// </summary>
        public static void Prev()
        {
            MoveImageListIndex(false);
        }

        /// <summary>
        /// 画像の倍率を設定する
        /// </summary>
        public static void Scale(double scale)
        {
            // A scale of 1.5 shows as "150%".
            ViewModelLocator.ImageViewModel.Scale = scale;
            ViewModelLocator.ImagePropertiesViewModel.Scale = (scale * 100).ToString() + "%";
        }

        /// <summary>
        /// 画像もしくはウィンドウをサイズ変更できるようにする
        /// </summary>
        public static void ResizeMode()
        {
            // Flips the view model's flag and writes it back, keeping the static isDrag in step
            // for DragMove.
            isDrag = ViewModelLocator.PictureViewModel.IsDragImage;
            isDrag = !isDrag;
            ViewModelLocator.PictureViewModel.IsDragImage = isDrag;
        }

        /// <summary>
        /// 画像一覧のインデックスを移動させる
        /// </summary>
        /// <param name="isNext"></param>
        public static void MoveImageListIndex(bool isNext)
        {
            // With an empty directory nothing happens. At either end of the list the call is
            // ignored: Next checks HasNext, and Prev requires SelectIndex above 0. Each move loads
            // the new file and then marks it as selected in the context menu.
            if (MainModel.DirectoryEntity.HasItems)
            {
                if (isNext)
                {
                    if (MainModel.DirectoryEntity.HasNext())
                    {
                        string filePath = MainModel.DirectoryEntity.Next();
                        MainModel.SetImagePath(filePath, false);
                        ViewModelLocator.PictureViewModel.ContextMenuViewModel.UpdateSelectedImageItem(filePath);
                    }
                }
                else
                {
                    if (0 < MainModel.DirectoryEntity.SelectIndex)
                    {
                        string filePath = MainModel.DirectoryEntity.Prev();
                        MainModel.SetImagePath(filePath, false);
                        ViewModelLocator.PictureViewModel.ContextMenuViewModel.UpdateSelectedImageItem(filePath);
                    }
                }
            }
        }
    }
}
