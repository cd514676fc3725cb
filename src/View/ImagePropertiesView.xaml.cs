/*
 * Code-behind for the image properties control; the constructor only loads its XAML content.
 */
using System.Windows.Controls;
using PictureWindow.ViewModel;
using PictureWindow.Utility;

namespace PictureWindow.View
{ 
    /// <summary>
    /// ImagePropertiesView.xaml の相互作用ロジック
    /// </summary>
    public partial class ImagePropertiesView : UserControl
    {
        public ImagePropertiesView()
        {
            InitializeComponent();
        }
    }
}
