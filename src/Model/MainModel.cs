using System;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.IO;
using System.Windows;

using PictureWindow.ViewModel;

namespace PictureWindow.Model
{
	/// <summary>
	/// デリゲータを使用して、MainModelのイベントをViewModelにアナウンスするためのクラス
	/// </summary>
	internal class MainModel
	{
		#region Delegates

		/// <summary>
		/// イベントハンドラのインターフェイス
		/// </summary>
		/// <param name="sender">通知する側.(引数として受け取る必要ないが、規約上含まれている)</param>
		/// <param name="e">別途必要な情報</param>
		public delegate void ImagePathChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e);
		#endregion

		#region

		/// <summary>
		/// 画像イメージの情報関係のイベント
		/// </summary>
		public static event ImagePathChangedHandler ImagePathChangedEvent;
		#endregion

		#region

		/// <summary>
		/// 画像情報
		/// </summary>
		public static ImageFileEntity ImageEntity
		{
			get;
			set;
		}
		/// <summary>
		/// 画像ディレクトリ情報
		/// </summary>
		public static ImageDirectory DirectoryEntity
		{
			get;
			set;
		}
		#endregion

		/// <summary>
		/// 指定された画像のソースを読み込み、
		/// 設定に画像と同じ名前が保存されていれば、その設定で画像を表示する。
		/// </summary>
		/// <param name="imgPath">画像パス</param>
		/// <param name="isResource">リソースを使用するか</param>
		public static void SetImagePath(string imgPath, bool isResource = false)
		{
			// 指定された画像ファイルがあるかどうかチェック
			if (File.Exists(imgPath) || isResource)
			{
				// Decoding the bitmap is what proves the file is an image. On failure a warning is
				// shown and the method returns with no folder scan, no properties update and no
				// event.
				try
				{
					// RelativeOrAbsolute lets the same call take both a file path and the pack URI
					// of the default image.
					var uriSource = new Uri(imgPath, UriKind.RelativeOrAbsolute);
					var bitmapImage = new BitmapImage(uriSource);

					// 画像情報保存
					if (ImageEntity == null)
					{
						// One entity is kept and overwritten in place for each new image.
						ImageEntity = new ImageFileEntity();
					}
					ImageEntity.SetImageProperties(bitmapImage);
				}
				catch (Exception exception)
				{
					var message = "これは画像ファイルではありません。\n画像ファイルを選択して下さい。" +
								"\n[" + exception.Message + "]";
					MessageBox.Show(message, "Exception", MessageBoxButton.OK, MessageBoxImage.Warning);
					return;
				}
			}
			else
			{
				// A missing file changes nothing: the previous image, folder list and index stay.
				return;
			}

			// ディレクトリーに格納している画像を保存
			if (DirectoryEntity == null)
			{
				DirectoryEntity = new ImageDirectory();
			}
			DirectoryEntity.SetDirectory(imgPath);

			// ImagePropertiesViewModel更新
			ViewModelLocator.ImagePropertiesViewModel.UpdateImage();

			// イベントを外部にアナウンス
			OnImagePathChanged();
		}

		/// <summary>
		/// ImagePathChangedイベント発生
		/// </summary>
		static void OnImagePathChanged()
		{
			// Raised with ImageEntity as sender. The null check covers the case where no handler
			// has subscribed yet.
			if (ImagePathChangedEvent != null)
			{
				ImagePathChangedEvent(ImageEntity, new PropertyChangedEventArgs("Image"));
			}
		}
	}
}
