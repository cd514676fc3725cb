/*
 * Chooses the style for each context-menu entry from its view model, giving entries flagged as
 * separators the SeparatorStyle resource and all others MenuItemStyle.
 */
using System.Windows;
using PictureWindow.ViewModel;
using System.Windows.Controls;

namespace PictureWindow.Styles
{
    /// <summary>
    /// スタイルセレクタ(ContextMenuで使用）
    /// </summary>
    class ContextMenuStylesSelector : StyleSelector
    {
        /// <summary>
        /// ContextMenu上のスタイルの切り替え
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            ContextMenuItemViewModel vm = item as ContextMenuItemViewModel;

            if (vm.IsSeparator)
            {
                // FindResource searches upward from the container through its element tree and
                // then the application resources, and throws if the key is found nowhere, so both
                // keys must be defined in one of those places.
                return element.FindResource("SeparatorStyle") as Style;
            }

            return element.FindResource("MenuItemStyle") as Style;
        }
    }
}
