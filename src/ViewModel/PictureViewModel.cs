/*
 * Drives the main window by wiring its load, close, click, double click, drag, drop and appear
 * events to commands and loading the picture to show. Images are loaded through
 * MainModel.SetImagePath, which updates the shared image and folder state and notifies the other
 * view models. The context menu's image list is refreshed after that. At run time the constructor
 * registers the instance in ViewModelLocator and builds the context menu before the commands.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using PictureWindow.ViewModel;
using PictureWindow.Model;

namespace PictureWindow.ViewModel
{
	public class PictureViewModel : ViewModelBase
	{
		#region Fields

		private RelayCommand<RoutedEventArgs> _loadedCommand = null;
		private RelayCommand _closeCommand = null;
		private RelayCommand<MouseButtonEventArgs> _clickCommand = null;
		private RelayCommand<MouseButtonEventArgs> _doubleClickCommand = null;
		private RelayCommand<System.Windows.DragEventArgs> _dropCommand = null;
		private RelayCommand<KeyEventArgs> _keyUpCommand = null;
		private RelayCommand<MouseButtonEventArgs> _dragCommand = null;
		private RelayCommand _appearCommand = null;
		private bool isDragImage = false;

		#endregion

		#region Properties

		public ContextMenuViewModel ContextMenuViewModel
		{
			get;
			set;
		}

		#endregion

		#region Constructors

		public PictureViewModel()
			: base(Messenger.Default)
		{
			// In the designer nothing is created, so the commands and ContextMenuViewModel stay
			// null.
			if (IsInDesignMode)
			{
				return;
			}

			ViewModelLocator.PictureViewModel = this;
			IsDragImage = false;
			ContextMenuViewModel = new ContextMenuViewModel();
			this.InitializeCommand();    // 共通コマンド初期化
        }

        #endregion

        #region Methods
        public override void Cleanup()
        {
            // Also cleans up the two view models held in ViewModelLocator;
            // ViewModelLocator.ClearMain reaches this before it drops its own reference.
            base.Cleanup();
            ViewModelLocator.ImageViewModel.Cleanup();
            ViewModelLocator.ImagePropertiesViewModel.Cleanup();
        }

        public  void CreateMain()
        {

        }
		#endregion

		#region Commands

		/// <summary>
		/// 共通コマンドの初期化
		/// </summary>
		private void InitializeCommand()
		{
			_loadedCommand = new RelayCommand<RoutedEventArgs>(OnLoadedCommandExcec);
			_closeCommand = new RelayCommand(OnCloseCommandExcec);
			_dropCommand = new RelayCommand<DragEventArgs>(OnDropCommandExcec);
			_dragCommand = new RelayCommand<MouseButtonEventArgs>(OnDragCommandExcec);
			_clickCommand = new RelayCommand<MouseButtonEventArgs>(OnClickCommandExcec);
			_doubleClickCommand = new RelayCommand<MouseButtonEventArgs>(OnDoubleClickCommandExcec);
			_appearCommand = new RelayCommand(OnAppearCommandExcec);
		}

		/*
		 * MainWindow表示
		 */
		public RelayCommand<RoutedEventArgs> LoadedCommand
		{
			get { return _loadedCommand; }
		}
		private void OnLoadedCommandExcec(RoutedEventArgs e)
		{
			ContextMenuViewModel.SetContextMenu();

			var args = Environment.GetCommandLineArgs();
			var isShortcut = false;

			// Only the first argument that exists as a file and does not end in .exe is opened,
			// and the rest are ignored; the extension test is case-sensitive.
			foreach (var arg in args)
			{
				if (new FileInfo(arg).Extension != ".exe" && File.Exists(arg))
				{
					this.SetImagePath(arg);
					isShortcut = true;
					break;
				}
			}

			if (!isShortcut)
			{
				// File.Exists is false for a pack URI, so isResource true lets MainModel load the
				// bundled default image; this path skips the window placement and image list
				// refresh done in SetImagePath.
				MainModel.SetImagePath("pack://application:,,,/Assets/DefultImage.png", true);
			}
		}

		/*
		 * MainWindow閉じる
		 */
		public RelayCommand CloseCommand
		{
			get { return _closeCommand; }
		}
		private void OnCloseCommandExcec()
		{
			App.Current.MainWindow.Close();
		}

		/*
		 * MainWindowクリック
		 */
		public RelayCommand<MouseButtonEventArgs> ClickCommand
		{
			get { return _clickCommand; }
		}
		private void OnClickCommandExcec(MouseButtonEventArgs e)
		{
			Commnads.Opacity();
		}

		/*
		 * MainWindowダブルクリック
		 */
		public RelayCommand<MouseButtonEventArgs> DoubleClickCommand
		{
			get { return _doubleClickCommand; }
		}
		private void OnDoubleClickCommandExcec(MouseButtonEventArgs e)
		{
			Commnads.Opacity();
		}

		/*
		 * ドロップイベントをキャッチ
		 */
		public RelayCommand<DragEventArgs> DropCommand
		{
			get { return _dropCommand; }
		}
		private void OnDropCommandExcec(DragEventArgs e)
		{
			// GetData returns null when the drop carries no files, for example dragged text; only
			// the first of several dropped files is opened.
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			if (files != null && files.Length > 0)
			{
				SetImagePath(files[0]);
			}
		}

		/*
		 * KeyUpをキャッチ
		 */
		public RelayCommand<KeyEventArgs> KeyUpCommand
		{
			get { return _keyUpCommand; }
		}

		/*
		 * MainWindowドラッグ
		 */
		public RelayCommand<MouseButtonEventArgs> DragCommand
		{
			get { return _dragCommand; }
		}
		private void OnDragCommandExcec(MouseButtonEventArgs e)
		{
			Commnads.DragMove();
		}

		/*
		 * Appear
		 */
		public RelayCommand AppearCommand
		{
			get { return _appearCommand; }
		}
		private void OnAppearCommandExcec()
		{
			MessageBox.Show("ok");
			MessengerInstance.Send(new MessageBase(this));
		}

		#endregion

		#region

		private void SetImagePath(string imagePath)
		{
			App.Current.MainWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			// UpdateImageList still runs after MainModel returns early for a missing file, and in
			// that case the folder list from the previous image is unchanged.
			MainModel.SetImagePath(imagePath);

			// リスト更新通知
			ContextMenuViewModel.UpdateImageList();
		}

		#endregion

		#region

		public bool IsDragImage
		{
			get
			{
				return isDragImage;
			}
			set
			{
				var oldValue = isDragImage;
				isDragImage = value;
				// broadcast is true, so along with PropertyChanged a message carrying the old and
				// new values is sent through MessengerInstance; the constructor's assignment of
				// false raises it too.
				RaisePropertyChanged(() => IsDragImage, oldValue, value, true);
			}
		}
		#endregion
	}
}
