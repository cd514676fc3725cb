/*
 * Returns the SeparatorItmeTemplate resource for context-menu items whose IsSeparator is true.
 * Every other item, or a non-view-model item, gets null, which leaves template choice to WPF.
 */
using System.Windows;
using System.Windows.Controls;
using PictureWindow.ViewModel;

namespace PictureWindow.Styles
{
    class ContextMenuItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            ContextMenuItemViewModel menuItemVM = item as ContextMenuItemViewModel;

            if (menuItemVM != null && menuItemVM.IsSeparator)
                return element.FindResource("SeparatorItmeTemplate") as DataTemplate;

            return null;
        }
    }
}
