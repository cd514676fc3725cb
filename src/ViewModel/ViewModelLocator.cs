/*
  In App.xaml:
  <Application.Resources>
	  <vm:ViewModelLocator xmlns:vm="clr-namespace:PictureWindow.ViewModel"
									   x:Key="Locator" />
  </Application.Resources>
  
  In the View:
  DataContext="{Binding Source={StaticResource Locator}, Path=ViewModelName}"

  You can also use Blend to do all this with the tool's support.
  See http://www.galasoft.ch/mvvm
*/

using GalaSoft.MvvmLight;
using PictureWindow.Model;

namespace PictureWindow.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Set by each view model's own constructor, not by the locator. It is null until that view
        /// model has been created.
        /// </summary>
        public static PictureViewModel PictureViewModel
        {
            get;
            set;
        }
        public static ImageViewModel ImageViewModel
        {
            get;
            set;
        }

        public static ImagePropertiesViewModel ImagePropertiesViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public ViewModelLocator()
        {
        }

        /// <summary>
        /// Gets the Main property.
        /// </summary>
        /// <remarks>
        /// This property explicitly does not use a static field because static fields are shared between all instances of this class.In the View Model tools and plugins may use different instances of this class
        /// </remarks>
        public PictureViewModel Main
        {
            // CreateMain has an empty body, so this returns null until a PictureViewModel has been
            // constructed elsewhere.
            get
            {
                if (PictureViewModel == null)
                {
                    CreateMain();
                }

                return PictureViewModel;
            }
        }

        /// <summary>
        /// Mainプロパティに初期値が入っていれば初期化する
        /// </summary>
        public static void ClearMain()
        {
            // Cleanup of the main view model also cleans the image and properties view models.
            // After this, Main returns null until a new instance registers itself.
            if (PictureViewModel != null)
            {
                PictureViewModel.Cleanup();
                PictureViewModel = null;
            }
        }

        /// <summary>
        /// Mainプロパティの初期化
        /// </summary>
        public static void CreateMain()
        {
            /*
             * Mainコンストラクタで済んでいるのでしなくてよい
             * PictureModelから済んでいる可能性もあるので、この初期化方法はなくてもよい
             */
        }

        /// <summary>
        /// Goes through ClearMain, which does nothing while PictureViewModel is not set.
        /// </summary>
        public static void Cleanup()
        {
            ClearMain();
        }
    }
}
