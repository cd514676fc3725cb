/*
 * Code-behind for the picture view, which the constructor registers with the default MVVM Light
 * Messenger for two message types. DragSetting handles bool property-change messages. For
 * "IsDragImage" it sets DraggableExtender's CanDrag on v_ImageView to the new value. It also
 * attaches or detaches three preview mouse handlers on that element to match.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using PictureWindow.Utility;
using System.Windows.Media.Effects;

namespace PictureWindow.View
{ 
    /// <summary>
    /// PictureView.xaml の相互作用ロジック
    /// </summary>
    public partial class PictureView : UserControl
    {
        #region Constructors

        public PictureView()
        {
            InitializeComponent();

            Messenger.Default.Register<object>(this, ShowMessage);
            // Both registrations use this control as recipient, so the handlers stay reachable
            // through the Messenger while registered.
            Messenger.Default.Register<PropertyChangedMessage<bool>>(this, DragSetting);
        }

        #endregion

        private void ShowMessage(object msg)
        {
            MessageBox.Show("Messenger");
        }

        #region Message Methods

        /// <summary>
        /// 画像の移動チェックがされたら実行される
        /// </summary>
        /// <param name="message"></param>
        public void DragSetting(PropertyChangedMessage<bool> message)
        {
            // Any other property name is ignored, so unrelated bool broadcasts pass through.
            if (message.PropertyName == "IsDragImage")
            {
                DraggableExtender.SetCanDrag(v_ImageView, message.NewValue);

                if (message.NewValue)
                {
                    // Each true message adds the handlers again. Two true messages in a row attach
                    // each one twice, and a single false then removes only one copy.
                    v_ImageView.PreviewMouseDown += v_ImageView_PreviewMouseDown;
                    v_ImageView.PreviewMouseUp += v_ImageView_PreviewMouseUp;
                    v_ImageView.PreviewMouseMove += v_ImageView_PreviewMouseMove;
                }
                else
                {
                    // Removing a handler that was never attached has no effect, so a false message
                    // arriving first changes nothing here.
                    v_ImageView.PreviewMouseDown -= v_ImageView_PreviewMouseDown;
                    v_ImageView.PreviewMouseUp -= v_ImageView_PreviewMouseUp;
                    v_ImageView.PreviewMouseMove -= v_ImageView_PreviewMouseMove;
                }
            }
        }

        private void v_ImageView_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void v_ImageView_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void v_ImageView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }

        #endregion
    }
}
