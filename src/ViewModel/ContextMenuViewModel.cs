/*
 * Builds and maintains the bound context-menu model. SetContextMenu appends to MenuItems: a size
 * submenu of seven scale choices, toggle items, command items wired to Commnads methods, an
 * image-list submenu and separators. The size choices act as a radio group. Any IsChecked change
 * on one calls Commnads.Scale with its Value and then leaves only that item checked, guarded by
 * _changingProperty. UpdateImageList rebuilds the image-list submenu from
 * MainModel.DirectoryEntity. UpdateSelectedImageItem, MenuItem_Click and UpdateOpacityItem keep
 * check marks in step with the shown image and opacity state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Media;
using System.IO;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.ObjectModel;
using PictureWindow.Model;

namespace PictureWindow.ViewModel
{
    public class ContextMenuViewModel : ViewModelBase
    {
        /// <summary>
        /// True only while ChangeEnlargementRate rewrites the size check marks. While true,
        /// OnSizeItemPropertyChanged ignores IsChecked notifications, so the forced unchecks do not
        /// each trigger another Scale call.
        /// </summary>
        private bool _changingProperty = false;         //プロパティが変更過程にあるか

        #region Properties

        private ObservableCollection<ContextMenuItemViewModel> _menuItems = new ObservableCollection<ContextMenuItemViewModel>();

        /// <summary>
        /// The setter raises no notification, so a replaced collection reaches bindings only after
        /// a later RaisePropertyChanged("MenuItems").
        /// </summary>
        public ObservableCollection<ContextMenuItemViewModel> MenuItems
        {
            get { return _menuItems; }
            set { _menuItems = value; }
        }

        /// <summary>
        /// モードアイテム
        /// </summary>
        private ContextMenuItemViewModel _sizeListItem = new ContextMenuItemViewModel();

        /// <summary>
        /// Parent of the image-list submenu; its Items are cleared and refilled by each
        /// UpdateImageList call.
        /// </summary>
        private ContextMenuItemViewModel _imageListItem = new ContextMenuItemViewModel();

        /// <summary>
        /// Replaced by the item built in AddOpacity. Before SetContextMenu runs, UpdateOpacityItem
        /// sets the check on this detached instance.
        /// </summary>
        private ContextMenuItemViewModel _opacityItem = new ContextMenuItemViewModel();

        #endregion

        #region Constructors and Additem methods

        private ContextMenuItemViewModel _currentImageListItem = new ContextMenuItemViewModel();

        public ContextMenuViewModel()
        {
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        /// <summary>
        /// Each Add call fixes the on-screen order, top to bottom. Call this once: a second call
        /// appends every item again and adds a second set of scale choices to the size submenu.
        /// </summary>
        public void SetContextMenu()
        {
            // 拡大縮小
            _sizeListItem.Label = "サイズ変更";
            _sizeListItem.IconImage = CreateIconImage("/Assets/Icon/ResizeHS.png");

            // The parent is added before its children. The children still show up because the Add
            // methods below fill this same object's Items.
            MenuItems.Add(_sizeListItem);

            // Scale choices are listed from largest to smallest, so 500% is at the top of the
            // submenu.
            AddFiveTimesSize();         //500%
            AddThreeTimesSize();        //300%
            AddTwoTimesSize();          //200%
            AddNormalImageSize();       //100%
            AddThreeQuartersImageSize();//75%
            AddHalfImageSize();         //50%
            AddOneQuartersItemSize();   //25%
            
            // 最前面
            MenuItems.Add(new ContextMenuItemViewModel { IsSeparator = true });
            AddOpacity();

            AddMostTop();               //最前面に表示

            // モード
            AddResizeMode();

            // Left Top
            AddLeftTop();

            // Full Screen
            AddFullScreen();

            MenuItems.Add(new ContextMenuItemViewModel { IsSeparator = true });
            AddOpen();          //開く
            AddImageList();     //画像リスト

            AddPrint();         //印刷

            MenuItems.Add(new ContextMenuItemViewModel { IsSeparator = true });
            AddClose();         //終了

            // Notifies bindings once after the whole menu is built.
            RaisePropertyChanged("MenuItems");
        }

        /// <summary>
        /// 拡大縮小（５００％）
        /// </summary>
        private void AddFiveTimesSize()
        {
            ContextMenuItemViewModel fiveTimesSize = new ContextMenuItemViewModel();
            fiveTimesSize.Label = "500%";
            fiveTimesSize.Value = 5d;
            fiveTimesSize.IsCheckType = true;
            // Subscribing routes every IsChecked change on this item, including the user's own
            // click, through OnSizeItemPropertyChanged.
            fiveTimesSize.PropertyChanged += OnSizeItemPropertyChanged;

            _sizeListItem.Items.Add(fiveTimesSize);
        }

        /// <summary>
        /// 拡大縮小（３００％）
        /// </summary>
        private void AddThreeTimesSize()
        {
            ContextMenuItemViewModel threeTimesSize = new ContextMenuItemViewModel();
            threeTimesSize.Label = "300%";
            threeTimesSize.Value = 3d;
            threeTimesSize.IsCheckType = true;
            threeTimesSize.PropertyChanged += OnSizeItemPropertyChanged;
            _sizeListItem.Items.Add(threeTimesSize);
        }

        /// <summary>
        /// 拡大縮小（200%）
        /// </summary>
        private void AddTwoTimesSize()
        {
            ContextMenuItemViewModel twoTimesSize = new ContextMenuItemViewModel();
            twoTimesSize.Label = "200%";
            twoTimesSize.Value = 2d;
            twoTimesSize.IsCheckType = true;
            twoTimesSize.PropertyChanged += OnSizeItemPropertyChanged;
            _sizeListItem.Items.Add(twoTimesSize);
        }

        /// <summary>
        /// 拡大縮小（100%）
        /// </summary>
        private void AddNormalImageSize()
        {
            ContextMenuItemViewModel normalSize = new ContextMenuItemViewModel();
            normalSize.Label = "100%";
            normalSize.Value = 1d;
            normalSize.InputGestureText = "Ctrl+1";
            normalSize.IsCheckType = true;
            // 100% starts checked. The flag is set before the handler is attached on the next
            // line, so the initial check does not call Commnads.Scale.
            normalSize.IsChecked = true;
            normalSize.PropertyChanged += OnSizeItemPropertyChanged;
            _sizeListItem.Items.Add(normalSize);
        }

        /// <summary>
        /// 拡大縮小（75%）
        /// </summary>
        private void AddThreeQuartersImageSize()
        {
            ContextMenuItemViewModel threeQuartersSize = new ContextMenuItemViewModel();
            threeQuartersSize.Label = "75%";
            threeQuartersSize.Value = 0.75;
            threeQuartersSize.IsCheckType = true;
            threeQuartersSize.PropertyChanged += OnSizeItemPropertyChanged;
            _sizeListItem.Items.Add(threeQuartersSize);
        }

        /// <summary>
        /// 拡大縮小（50%）
        /// </summary>
        private void AddHalfImageSize()
        {
            ContextMenuItemViewModel halfSize = new ContextMenuItemViewModel();
            halfSize.Label = "50%";
            halfSize.Value = 0.5;
            halfSize.IsCheckType = true;
            halfSize.PropertyChanged += OnSizeItemPropertyChanged;
            _sizeListItem.Items.Add(halfSize);
        }

        /// <summary>
        /// 拡大縮小（25%）
        /// </summary>
        private void AddOneQuartersItemSize()
        {
            ContextMenuItemViewModel oneQuartersSize = new ContextMenuItemViewModel();
            oneQuartersSize.Label = "25%";
            oneQuartersSize.Value = 0.25;
            oneQuartersSize.IsCheckType = true;
            oneQuartersSize.PropertyChanged += OnSizeItemPropertyChanged;
            _sizeListItem.Items.Add(oneQuartersSize);
        }

        /// <summary>
        /// 最前面
        /// </summary>
        private void AddMostTop()
        {
            ContextMenuItemViewModel alwaysTopItem = new ContextMenuItemViewModel();
            alwaysTopItem.Label = "最前面";
            alwaysTopItem.IconImage = CreateIconImage("/Assets/Icon/BringToFrontHS.png");
            alwaysTopItem.InputGestureText = "Ctrl+M";
            alwaysTopItem.IsCheckType = true;
            // No field keeps this item, so nothing in this class updates its IsChecked later.
            alwaysTopItem.IsChecked = false;
            alwaysTopItem.Command = new RelayCommand(Commnads.MostTop);

            MenuItems.Add(alwaysTopItem);
        }

        /// <summary>
        /// 透明化アイテム
        /// </summary>
        private void AddOpacity()
        {
            ContextMenuItemViewModel opacityItem = new ContextMenuItemViewModel();
            opacityItem.Label = "透過";
            opacityItem.InputGestureText = "Ctrl+T";
            opacityItem.IsCheckType = true;
            opacityItem.IsChecked = false;
            opacityItem.Command = new RelayCommand(Commnads.Opacity);

            MenuItems.Add(opacityItem);
            // The item is kept so UpdateOpacityItem can set its check mark when the opacity state
            // changes by another route.
            _opacityItem = opacityItem;
        }

        /// <summary>
        /// リサイズモード
        /// </summary>
        private void AddResizeMode()
        {
            ContextMenuItemViewModel resizeModeItem = new ContextMenuItemViewModel();
            resizeModeItem.Label = "Resize Mode";
            resizeModeItem.IconImage = CreateIconImage("/Assets/Icon/AppWindow.png");
            resizeModeItem.InputGestureText = "Ctrl+R";
            resizeModeItem.IsCheckType = true;
            resizeModeItem.IsChecked = false;
            resizeModeItem.IsEnabled = true;
            resizeModeItem.Command = new RelayCommand(Commnads.ResizeMode);

            MenuItems.Add(resizeModeItem);
        }

        /// <summary>
        /// Left Top
        /// </summary>
        private void AddLeftTop()
        {
            ContextMenuItemViewModel leftTopItem = new ContextMenuItemViewModel();
            leftTopItem.Label = "LeftTop";
            leftTopItem.IconImage = CreateIconImage("/Assets/Icon/LeftTop.png");
            // No IsCheckType is set, so this entry has no check state.
            leftTopItem.Command = new RelayCommand(Commnads.LeftTop);

            MenuItems.Add(leftTopItem);
        }

        /// <summary>
        /// フルスクリーン表示
        /// </summary>
        private void AddFullScreen()
        {
            ContextMenuItemViewModel fsItem = new ContextMenuItemViewModel();
            fsItem.Label = "FullScreen";
            fsItem.IconImage = CreateIconImage("/Assets/Icon/FullScreen.png");
            fsItem.IsCheckType = true;
            fsItem.IsChecked = false;
            fsItem.IsEnabled = true;
            fsItem.InputGestureText = "Ctrl+F";
            fsItem.Command = new RelayCommand(Commnads.FullScreen);

            MenuItems.Add(fsItem);
        }

        /// <summary>
        /// 開く
        /// </summary>
        private void AddOpen()
        {
            ContextMenuItemViewModel openItem = new ContextMenuItemViewModel();
            openItem.Label = "開く...";
            openItem.IconImage = CreateIconImage("/Assets/Icon/Open.png");
            openItem.InputGestureText = "Ctrl+O";
            openItem.Command = new RelayCommand(Commnads.Open);

            MenuItems.Add(openItem);
        }
        
        /// <summary>
        /// 画像リスト
        /// </summary>
        private void AddImageList()
        {
            // Starts disabled; UpdateImageList enables it once the directory has items.
            _imageListItem.IsEnabled = false;
            _imageListItem.IconImage = CreateIconImage("/Assets/Icon/List_BulletsHS.png");
            _imageListItem.Label = "画像リスト";

            MenuItems.Add(_imageListItem);
        }

        /// <summary>
        /// 印刷
        /// </summary>
        private void AddPrint()
        {
            ContextMenuItemViewModel printItem = new ContextMenuItemViewModel();
            printItem.Label = "印刷...";
            printItem.IconImage = CreateIconImage("/Assets/Icon/Print.png");
            printItem.InputGestureText = "Ctrl+P";
            printItem.Command = new RelayCommand(Commnads.Print);

            MenuItems.Add(printItem);
        }

        /// <summary>
        /// 終了
        /// </summary>
        private void AddClose()
        {
            ContextMenuItemViewModel closeItem = new ContextMenuItemViewModel();
            closeItem.Label = "終了";
            closeItem.IconImage = CreateIconImage("/Assets/Icon/Close.png");
            closeItem.InputGestureText = "Ctrl+W";
            closeItem.Command = new RelayCommand(Commnads.Close);

            MenuItems.Add(closeItem);
        }

        #endregion

        #region Event methods

        /// <summary>
        /// サイズ変更メニューが変更されたら実行される
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSizeItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to other properties, such as Label, are ignored.
            if (e.PropertyName == "IsChecked")
            {
                // Unchecking also arrives here. Clicking the already checked 200% item sets it
                // false, then ChangeEnlargementRate calls Scale(2) and checks it again, so a size
                // choice cannot be left unchecked.
                if (!_changingProperty)
                {
                    ContextMenuItemViewModel item = sender as ContextMenuItemViewModel;
                    ChangeEnlargementRate(item);
                }
            }
        }

        private void ChangeEnlargementRate(ContextMenuItemViewModel sender)
        {
            //拡大率変更（終わると再描画）
            Commnads.Scale(sender.Value);

            // Raises the guard so the loop below and the final re-check do not re-enter this
            // method through OnSizeItemPropertyChanged.
            _changingProperty = true;

            // The loop unchecks every choice, including the sender, and the next line re-checks
            // only the sender, leaving exactly one checked.
            foreach (ContextMenuItemViewModel item in _sizeListItem.Items)
                item.IsChecked = false;

            sender.IsChecked = true;
            _changingProperty = false;
        }

        #endregion

        #region Create Method

        /// <summary>
        /// Builds a new 16×16 Image for each call. A WPF element can have only one parent, so each
        /// menu item needs its own instance.
        /// </summary>
        private static Image CreateIconImage(string imagePath)
        {
            BitmapImage bitmap = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));

            Image image = new Image();
            image.Source = bitmap;
            // Fill with a fixed 16×16 size ignores the source's aspect ratio; for example, a 32×24
            // icon is drawn squeezed to 16×16.
            image.Stretch = Stretch.Fill;
            image.Width = 16;
            image.Height = 16;

            return image;
        }

        #endregion

        /// <summary>
        /// 表示する画像リスト 
        /// </summary>
        public void UpdateImageList()
        {
            // Clearing first makes repeated calls rebuild the list rather than append to it.
            _imageListItem.Items.Clear();
            _imageListItem.IsEnabled = MainModel.DirectoryEntity.HasItems;

            if (MainModel.DirectoryEntity.HasItems)
            {
                for (int i = 0; i < MainModel.DirectoryEntity.Items.Count; ++i)
                {
                    string path = MainModel.DirectoryEntity.Items[i];

                    // The label shows only the file name, e.g. "C:\pics\a.png" gives "a.png". The
                    // full path stays in ImagePath for matching in UpdateSelectedImageItem.
                    ContextMenuItemViewModel item = new ContextMenuItemViewModel 
                    { 
                        Label = System.IO.Path.GetFileName(path), 
                        ImagePath = path
                    };

                    // The generic command expects its parameter to be the clicked MenuItem, which
                    // MenuItem_Click reads.
                    item.Command = new RelayCommand<MenuItem>(MenuItem_Click);

                    _imageListItem.Items.Add(item);
                }

                // Precondition: SelectIndex must lie in 0..Count-1 of DirectoryEntity.Items,
                // because the submenu was just filled with one entry per item.
                _currentImageListItem = _imageListItem.Items[MainModel.DirectoryEntity.SelectIndex];
                // Every other entry is new and unchecked, so only the selected image starts
                // checked.
                _currentImageListItem.IsChecked = true;
            }
        }

        /// <summary>
        /// チェックを入れ替える
        /// </summary>
        /// <param name="imagePath"></param>
        public void UpdateSelectedImageItem(string imagePath)
        {
            for (int i = 0; i < _imageListItem.Items.Count; ++i)
            {
                ContextMenuItemViewModel item = _imageListItem.Items[i];

                // String == is an ordinal, case-sensitive comparison, so "C:\a.png" does not match
                // "c:\a.png". A path that matches no entry leaves every entry unchecked.
                if (imagePath == item.ImagePath)
                    item.IsChecked = true;
                else
                    item.IsChecked = false;
            }
        }

        /// <summary>
        /// ContextMenuの画像リストの項目がクリックされた場合。
        /// </summary>
        /// <param name="sender"></param>
        private void MenuItem_Click(MenuItem sender)
        {
            // The ToolTip text is taken as the entry's full path, the same value compared against
            // ImagePath in UpdateSelectedImageItem.
            string imagePath = sender.ToolTip.ToString();
            Commnads.Show(imagePath);

            UpdateSelectedImageItem(imagePath);
        }

        public void UpdateOpacityItem(bool isChecked)
        {
            // The opacity item has no PropertyChanged handler here, so this sets only the check
            // mark and does not run Commnads.Opacity.
            _opacityItem.IsChecked = isChecked;
        }
    }
}
