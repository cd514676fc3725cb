using PictureWindow.Model;

namespace PictureWindow.ViewModel
{
	/// <summary>
	/// This class contains properties that a View can data bind to.
	/// <para>
	/// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
	/// </para>
	/// <para>
	/// You can also use Blend to data bind with the tool's support.
	/// </para>
	/// <para>
	/// See http://www.galasoft.ch/mvvm
	/// </para>
	/// </summary>
	public class ImagePropertiesViewModel : GalaSoft.MvvmLight.ViewModelBase
	{
		/// <summary>
		/// Initializes a new instance of the ImagePropertiesViewModel class.
		/// </summary>
		public ImagePropertiesViewModel()
		{
			// Placeholder labels shown until the first image loads. They are set before the
			// design-mode check so the designer shows them too.
			FullPath = "ファイル名";
			WidthPixel = "Width";
			HeightPixel = "Height";
			Dpi = 0;
			Scale = "Scale";
			Format = "Format";

			// Design mode
			if (IsInDesignMode)
			{
				Name = "Design Mode";
				return;
			}

			// MainModel.SetImagePath calls UpdateImage through this reference, so this view model
			// must exist before the first image is set.
			ViewModelLocator.ImagePropertiesViewModel = this;
			Name = "Wellcome to PictureWindow";
			InitializeCommand();    // 共通コマンド初期化

		}

		public override void Cleanup()
		{
			base.Cleanup();
		}

		/// <summary>
		/// 共通コマンドの初期化
		/// </summary>
		private void InitializeCommand()
		{
		}

		#region

		private string name;
		private string _fullPath;
		private string widthPixel;
		private string heightPixel;
		private double dpi;
		private string scale;
		private string format;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
				RaisePropertyChanged(() => Name);
			}
		}

		public string FullPath
		{
			get
			{
				return _fullPath;
			}
			set
			{
				_fullPath = value;
				RaisePropertyChanged("FullPath");
			}
		}

		public string WidthPixel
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

		public string HeightPixel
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

		public double Dpi
		{
			get
			{
				return dpi;
			}
			set
			{
				dpi = value;
				RaisePropertyChanged(() => Dpi);
			}
		}

		public string Scale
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

		public string Format
		{
			get
			{
				return format;
			}
			set
			{
				format = value;
				RaisePropertyChanged(() => Format);
			}
		}

		/// <summary>
		/// Copies the current entity into display strings. Does nothing while no image has been
		/// loaded.
		/// </summary>
		public void UpdateImage()
		{
			if (MainModel.ImageEntity != null)
			{
				Name = MainModel.ImageEntity.FileName;
				// An empty path falls back to the placeholder label.
				FullPath = MainModel.ImageEntity.FilePath == string.Empty ? "ファイル名" : MainModel.ImageEntity.FilePath;
				// Sizes are shown with a unit. For example, a width of 640 becomes "640px".
				WidthPixel = MainModel.ImageEntity.Width + "px";
				HeightPixel = MainModel.ImageEntity.Height + "px";
				Dpi = MainModel.ImageEntity.Dpi;
				// Scale follows ImageViewModel.Scale, in the same form as Commnads.Scale.
				Scale = (ViewModelLocator.ImageViewModel.Scale * 100).ToString() + "%";
				Format = MainModel.ImageEntity.PixelFormat;
			}
		}
		#endregion
	}
}
