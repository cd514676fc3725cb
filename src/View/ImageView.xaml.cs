/*
 * Code-behind for the image display control. It reads the design-mode property's default value. In
 * the designer it shows the v_BlendDesingModeImage placeholder. At run time it hides the
 * placeholder and sets nearest-neighbor scaling on v_Image, so enlarged pixels stay as hard
 * blocks; for example, at 500% each source pixel becomes a 5×5 square.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PictureWindow.ViewModel;

namespace PictureWindow.View
{
    /// <summary>
    /// ImageView.xaml の相互作用ロジック
    /// </summary>
    public partial class ImageView : UserControl
    {
        public ImageView()
        {
            InitializeComponent();

            DependencyProperty prop = System.ComponentModel.DesignerProperties.IsInDesignModeProperty;
            bool isDesignMode = (bool)System.ComponentModel.DependencyPropertyDescriptor.FromProperty(prop, typeof(FrameworkElement)).Metadata.DefaultValue;

            if (isDesignMode)
                //BlendのDesignTime用表示
                v_BlendDesingModeImage.Visibility = Visibility.Visible;
            else
            {
                v_BlendDesingModeImage.Visibility = Visibility.Collapsed;
                RenderOptions.SetBitmapScalingMode(v_Image, BitmapScalingMode.NearestNeighbor);
            }
        }
    }
}
