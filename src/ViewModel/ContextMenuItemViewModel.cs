/*
 * Holds the bindable state of one context menu entry: its text, a numeric value, check state,
 * command, icon and enabled flag. Items holds child entries of the same type, so a menu can nest
 * to any depth. Each setter stores the value and raises PropertyChanged through the MVVM Light
 * base class, so bound menu items refresh. Label, Value and IsChecked raise only when the value
 * really differs and pass the old and new values without broadcasting. The other setters raise on
 * every assignment, even when the same value is assigned again.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace PictureWindow.ViewModel
{
    public class ContextMenuItemViewModel : ViewModelBase
    {
        #region Constructors
        public ContextMenuItemViewModel()
        {
            // In the designer the constructor stops here, so IsEnabled keeps its default of false
            // there.
            if (IsInDesignMode)
            {
                // Design mode
                return;
            }

            // At run time every new entry starts enabled, and callers have to turn it off
            // explicitly.
            IsEnabled = true;
        }
        #endregion

        #region Methods
        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion

        #region

        private string _label;
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                // The old value is captured before the comparison so the notification can carry
                // both values; broadcast is false, so nothing is sent to the messenger.
                var oldVal = _label;
                if (_label != value)
                {
                    _label = value;
                    RaisePropertyChanged(() => Label, oldVal, value, false);
                }
            }
        }

        private double _value;
        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                var oldVal = _value;
                // This is an exact double comparison: any difference, however small, raises a
                // notification, while assigning the same value raises none.
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(() => Value, oldVal, value, false);
                }
            }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                var oldVal = _isChecked;
                if (_isChecked != value)
                {
                    _isChecked = value;
                    RaisePropertyChanged(() => IsChecked, oldVal, value, false);
                }
            }
        }

        private bool _isCheckType;
        public bool IsCheckType
        {
            get
            {
                return _isCheckType;
            }
            set
            {
                // There is no equality check here, so even setting the same flag raises
                // IsCheckType again.
                _isCheckType = value;
                RaisePropertyChanged("IsCheckType");
            }
        }

        private ICommand _command;
        public ICommand Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
                RaisePropertyChanged("Command");
            }
        }

        /// <summary>
        /// Starts as an empty collection, so an entry with no children has an empty Items rather
        /// than null; replacing the collection through the setter raises Items so bindings pick up
        /// the new instance.
        /// </summary>
        private ObservableCollection<ContextMenuItemViewModel> _Items = new ObservableCollection<ContextMenuItemViewModel>();
        public ObservableCollection<ContextMenuItemViewModel> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
                RaisePropertyChanged("Items");
            }
        }
        public event NotifyCollectionChangedEventHandler PropertyChanging;

        private bool _isSeparator;
        public bool IsSeparator
        {
            get
            {
                return _isSeparator;
            }
            set
            {
                _isSeparator = value;
                RaisePropertyChanged("IsSeparator");
            }
        }
        private string _inputGestureText;
        public string InputGestureText
        {
            get
            {
                return _inputGestureText;
            }
            set
            {
                _inputGestureText = value;
                RaisePropertyChanged("InputGestureText");
            }
        }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }

        private Image _iconImage;
        public Image IconImage
        {
            get
            {
                return _iconImage;
            }
            set
            {
                _iconImage = value;
                RaisePropertyChanged("IconImage");
            }
        }

        private string _imagePath;
        public string ImagePath
        {
            get
            {
                return _imagePath;
            }
            set
            {
                _imagePath = value;
                RaisePropertyChanged("ImagePath");
            }
        }
        #endregion
    }
}
