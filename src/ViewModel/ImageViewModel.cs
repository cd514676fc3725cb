/*
 * Holds what the image view binds to: the source path, pixel size, scale, opacity and stretch
 * mode. At run time it registers itself in ViewModelLocator and subscribes to
 * MainModel.ImagePathChangedEvent. Each successful MainModel.SetImagePath then copies the new path
 * and size into these properties.
 */
using System.Windows;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using PictureWindow.ViewModel;
using PictureWindow.Model;

namespace PictureWindow.ViewModel
{
    public class ImageViewModel : ViewModelBase
	{

		#region Fields

		private RelayCommand _loadedCommand = null;

		private string imgSrcPath;
		private double scale;
		private double opacity;
		private double widthPixel;
		private double heightPixel;
		private Stretch imageStretch;

		#endregion

		#region Constructors
		public ImageViewModel()
		{
			// Designモード
			if (IsInDesignMode)
			{
				// Fixed values give the designer a 250 by 250 preview at 100 percent scale.
				Scale = 1.0;
				WidthPixel = 250.0;
				HeightPixel = 250.0;
				return;
			}

			ViewModelLocator.ImageViewModel = this;
			InitializeCommand();    // 共通コマンド初期化

			// MainModelにイベントハンドラを登録
			MainModel.ImagePathChangedHandler handler = (object sender, System.ComponentModel.PropertyChangedEventArgs e) =>
			{
				// MainModel raises this event only after it has stored the new ImageEntity and
				// called ImagePropertiesViewModel.UpdateImage, so the properties panel is
				// refreshed before this view.
				ImgSrcPath = MainModel.ImageEntity.FilePath;

				if (MainModel.ImageEntity != null)
				{
					WidthPixel = MainModel.ImageEntity.Width;
					HeightPixel = MainModel.ImageEntity.Height;
				}
			};

			MainModel.ImagePathChangedEvent += handler;

			Opacity = 1.0;
			// ImagePropertiesViewModel.UpdateImage multiplies Scale by 100 for display, so 1.0
			// shows as 100%.
			Scale = 1.0;
		}
		#endregion

		#region Methods
		public override void Cleanup()
		{
			base.Cleanup();
		}
		#endregion

		#region Commands

		/// <summary>
		/// 共通コマンドの初期化
		/// </summary>
		private void InitializeCommand()
		{
			_loadedCommand = new RelayCommand(OnLoadedCommandExcec);
		}

		/*
		 * イメージ読み込みイベントをキャッチ
		 */
		public RelayCommand LoadedCommand
		{
			get { return _loadedCommand; }
		}
		private void OnLoadedCommandExcec()
		{
		}

		#endregion

		#region

		public string ImgSrcPath
		{
			get
			{
				return imgSrcPath;
			}
			set
			{
				// A null path is ignored, and the previous path stays bound with no notification.
				if (value != null)
				{
					imgSrcPath = value;
					RaisePropertyChanged(() => ImgSrcPath);
				}
			}
		}

		public double Scale
		{
			get
			{
				return scale;
			}
			set
			{
				scale = value;
				RaisePropertyChanged(() => Scale);
			}
		}

		public double Opacity
		{
			get
			{
				return opacity;
			}
			set
			{
				opacity = value;
				RaisePropertyChanged(() => Opacity);
			}
		}

		public double WidthPixel
		{
			get
			{
				return widthPixel;
			}
			set
			{
				widthPixel = value;
				RaisePropertyChanged(() => WidthPixel);
			}
		}

		public double HeightPixel
		{
			get
			{
				return heightPixel;
			}
			set
			{
				heightPixel = value;
				RaisePropertyChanged(() => HeightPixel);
			}
		}

		public Stretch ImageStretch
		{
			get
			{
				return imageStretch;
			}
			set
			{
				imageStretch = value;
				RaisePropertyChanged(() => ImageStretch);
			}
		}
		#endregion

		#region public method
		/// <summary>
		/// 透明度を変更する
		/// </summary>
		/// <param name="value">透明度</param>
		public void SetOpacity(double value)
		{
			Opacity = value;
		}
		#endregion

		#region

		internal void ChangeFullScreenState(bool value)
		{
			// true fits the image into the view while keeping its aspect ratio (Uniform); false
			// shows it at its own pixel size (None).
			if (value)
			{
				// 全画面
				ImageStretch = Stretch.Uniform;
			}
			else
			{
				// 等倍
				ImageStretch = Stretch.None;
			}
		}
		#endregion
	}
}
