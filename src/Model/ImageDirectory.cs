using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace PictureWindow.Model
{
	/// <summary>
	/// 選択された画像のディレクトリーを取得して格納する
	/// </summary>
	class ImageDirectory
	{
		#region Fields
		private List<string> _items = new List<string>();
		private int _imageListIndex;
		private bool _hasItems;
		private int _selectIndex;
		#endregion

		#region Properties
		/// <summary>
		/// 格納した画像情報
		/// </summary>
		public List<string> Items
		{
			get { return _items; }
		}

		/// <summary>
		/// 格納された情報があるか
		/// </summary>
		public bool HasItems
		{
			get
			{
				return _hasItems;
			}
		}

		/// <summary>
		/// 現在選択されている情報
		/// </summary>
		public int SelectIndex
		{
			get
			{
				return _selectIndex;
			}
			set
			{
				// Indexes below zero or at or above the count are ignored and the old index is kept.
				if (0 <= value && value < _items.Count)
				{
					_selectIndex = value;
				}
			}
		}
		#endregion

		#region Constractur
		public ImageDirectory()
		{
		}
		#endregion

		#region Method
		/// <summary>
		/// 指定された画像の情報を格納
		/// </summary>
		public void SetDirectory(string imgSrc)
		{
			// 選択中のフォルダは入っているはずなので検索
			_hasItems = false;
			// Cleared first, so a failed scan leaves an empty list with HasItems false.
			_items.Clear();

			try
			{
				var filePath = Path.GetDirectoryName(imgSrc);

				// 選択中のフォルダは絶対あるはずだが、念の為
				if (Directory.Exists(filePath))
				{
					// GetFiles lists only this folder, not subfolders.
					var imgList = new List<string>(Directory.GetFiles(filePath));

					// 画像のみフィルターして格納
					_items = filterImageFile(imgList);

					// インデックス設定
					if (_items.Contains(imgSrc))
					{
						// IndexOf matches the exact string, so imgSrc must be spelled as GetFiles
						// returns it. If no entry matches, SelectIndex keeps its previous value.
						SelectIndex = _items.IndexOf(imgSrc);
					}

					// 複数格納されているか
					if (_items.Count > 1)
					{
						// HasItems means at least two images, that is, something to browse to. A
						// single image counts as none.
						_hasItems = true;
					}
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// 拡張子が画像用のファイルのみ抜き出す
		/// </summary>
		List<string> filterImageFile(List<string> imageList)
		{
			// Extensions are lowercased before comparing, so ".PNG" and ".png" both match.
			var filterdList = new List<string>();

			// Linqで取得
			var query = from item in imageList
						where
						(
						Path.HasExtension(item) && new FileInfo(item).Extension.ToLower() == ".png" ||
						new FileInfo(item).Extension.ToLower() == ".jpg" ||
						new FileInfo(item).Extension.ToLower() == ".jpeg" ||
						new FileInfo(item).Extension.ToLower() == ".bmp" ||
						new FileInfo(item).Extension.ToLower() == ".gif" ||
						new FileInfo(item).Extension.ToLower() == ".ico" ||
						new FileInfo(item).Extension.ToLower() == ".tif" ||
						new FileInfo(item).Extension.ToLower() == ".tiff")
						select item;

			foreach (var file in query)
			{
				filterdList.Add(file);
			}
			return filterdList;
		}

		/// <summary>
		/// 次ファイルがあるかどうか
		/// </summary>
		public bool HasNext()
		{
			// True only while a later entry exists. With 3 items, index 1 gives true and index 2
			// gives false.
			if (SelectIndex + 1 < _items.Count)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 次のファイルを返す
		/// </summary>
		public string Next()
		{
			// At the last entry the setter ignores the increment, so the same file is returned
			// again. Check HasNext first.
			SelectIndex = SelectIndex + 1;
			return _items[SelectIndex];

		}

		/// <summary>
		/// 前のファイルを返す
		/// </summary>
		public string Prev()
		{
			// At the first entry the setter ignores the decrement, so the same file is returned
			// again.
			SelectIndex = SelectIndex - 1;
			return _items[SelectIndex];
		}
		#endregion
	}
}
