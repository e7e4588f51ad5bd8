/*
 * Edits the address of the Zusi connection, tests it and saves it, and tells the owner whether the
 * form values in DataManager changed while the dialog was open. A connection test resolves the
 * host and opens a TCP connection on a pool thread, then posts its result back to the UI thread
 * through the dispatcher. IsCheckRunning locks the test and save commands while a test runs.
 * Loaded takes a snapshot of the train-info fields and the paper format, and Closing compares them
 * with the current values to decide whether to raise FormularSettingChanged.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Input;
using System.Net.Sockets;
using System.Net;
using System.Threading.Tasks;
using System.Linq;
using ZusiFahrpultLib.Zusi3;
using ZusiZugvorbereiter.Data;

namespace ZusiZugvorbereiter.Dialogs
{
    public partial class SettingsDlg : Window
    {
        /// <summary>
        /// Snapshot taken in SettingsDlg_Loaded and compared in SettingsDlg_Closing; these fields
        /// are not written anywhere else.
        /// </summary>
        private string _initialBetriebsstelle;
        private string _initialConductor;
        private string _initialDestinationPoint;
        private WagenlistePaperFormat _initialPaperFormat;
        private string _initialShippingPoint;

        #region Commands

        /// <summary>
        /// Routed commands bound in the constructor; the first argument is the text the bound
        /// controls show.
        /// </summary>
        public static readonly RoutedUICommand CommandTest = new RoutedUICommand("Verbindung testen", "CommandTest", typeof(SettingsDlg));
        public static readonly RoutedUICommand CommandSave = new RoutedUICommand("Speichern", "CommandSave", typeof(SettingsDlg));

        #endregion

        #region Events

        /// <summary>
        /// Raised at most once per close, and only if one of the snapshotted form values differs
        /// from its current value.
        /// </summary>
        public event EventHandler FormularSettingChanged;
        #endregion


        #region DependencyPropertys
        /// <summary>
        /// A read-only dependency property: bindings can read it, but only code holding the private
        /// key, that is this class, can set it.
        /// </summary>
        private static readonly DependencyPropertyKey _checkResultKey = DependencyProperty.RegisterReadOnly(nameof(CheckResult), typeof(string), typeof(SettingsDlg), new PropertyMetadata(String.Empty));
        public static readonly DependencyProperty CheckResultProperty = _checkResultKey.DependencyProperty;
        [Bindable(true, BindingDirection.OneWay)]
        public string CheckResult
        {
            get { return (string)GetValue(CheckResultProperty); }
            private set { SetValue(_checkResultKey, value); }
        }

        private static readonly DependencyPropertyKey _checkResultColorKey = DependencyProperty.RegisterReadOnly(nameof(CheckResultColor), typeof(Brush), typeof(SettingsDlg), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty CheckResultColorProperty = _checkResultColorKey.DependencyProperty;
        [Bindable(true, BindingDirection.OneWay)]
        public Brush CheckResultColor
        {
            get { return (Brush)GetValue(CheckResultColorProperty); }
            private set { SetValue(_checkResultColorKey, value); }
        }

        /// <summary>
        /// Unlike the read-only properties above, this has a public setter; both CanExecute
        /// handlers read it to disable testing and saving while a test runs.
        /// </summary>
        public static readonly DependencyProperty IsCheckRunningProperty = DependencyProperty.Register(nameof(IsCheckRunning), typeof(bool), typeof(SettingsDlg), new PropertyMetadata(false));
        [Bindable(true, BindingDirection.OneWay)]
        public bool IsCheckRunning
        {
            get { return (bool)GetValue(IsCheckRunningProperty); }
            set { SetValue(IsCheckRunningProperty, value); }
        }

        private static readonly DependencyPropertyKey _messageKey = DependencyProperty.RegisterReadOnly(nameof(Message), typeof(string), typeof(SettingsDlg), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty MessageProperty = _messageKey.DependencyProperty;
        [Bindable(true, BindingDirection.OneWay)]
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            private set { SetValue(_messageKey, value); }
        }

        private static readonly DependencyPropertyKey _messageColorKey = DependencyProperty.RegisterReadOnly(nameof(MessageColor), typeof(Brush), typeof(SettingsDlg), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty MessageColorProperty = _messageColorKey.DependencyProperty;
        [Bindable(true, BindingDirection.OneWay)]
        public Brush MessageColor
        {
            get { return (Brush)GetValue(MessageColorProperty); }
            private set { SetValue(_messageColorKey, value); }
        }

        public static readonly DependencyProperty ZusiHostProperty = DependencyProperty.Register(nameof(ZusiHost), typeof(string), typeof(SettingsDlg), new PropertyMetadata(string.Empty));
        [Bindable(true, BindingDirection.TwoWay)]
        public string ZusiHost
        {
            get { return (string)GetValue(ZusiHostProperty); }
            set { SetValue(ZusiHostProperty, value); }
        }

        /// <summary>
        /// A value of 0 makes the connection test use ZusiService.DefaultPort, but OnSave stores
        /// the 0 unchanged.
        /// </summary>
        public static readonly DependencyProperty ZusiPortProperty = DependencyProperty.Register(nameof(ZusiPort), typeof(int), typeof(SettingsDlg), new PropertyMetadata(0));
        [Bindable(true, BindingDirection.TwoWay)]
        public int ZusiPort
        {
            get { return (int)GetValue(ZusiPortProperty); }
            set { SetValue(ZusiPortProperty, value); }
        }
        #endregion

        public SettingsDlg()
        {
            InitializeComponent();
            // Each binding pairs an Execute handler with a CanExecute handler; WPF re-runs the
            // CanExecute handlers when CommandManager requeries.
            CommandBindings.Add(new CommandBinding(CommandTest, OnCheckConnection, OnCanCheckConnection));
            CommandBindings.Add(new CommandBinding(CommandSave, OnSave, OnCanSave));

            // Loaded must run before Closing so that the snapshot exists when Closing compares it.
            Closing += SettingsDlg_Closing;
            Loaded += SettingsDlg_Loaded;
        }

        private void OnCancel(object sender, ExecutedRoutedEventArgs e)
        {
            // Setting DialogResult closes a dialog opened with ShowDialog.
            DialogResult = false;
        }

        /// <summary>
        /// Host and port are read here on the UI thread, because dependency properties may only be
        /// read on their owner's thread. The blocking parse, lookup and connect then run in
        /// Task.Run.
        /// </summary>
        private async void OnCheckConnection(object sender, ExecutedRoutedEventArgs e)
        {
            // For example, a port of 0 becomes ZusiService.DefaultPort and a port of 5000 is used
            // as given.
            int port = ZusiPort == 0 ? ZusiService.DefaultPort : ZusiPort;
            string host = this.ZusiHost;

            MessageColor = Brushes.Black;
            Message = "Ein Verbindungsversuch wird gestartet...";
            IsCheckRunning = true;
            await Task.Run(() =>
            {
                Socket socket = null;
                try
                {
                    IPEndPoint endPoint;
                    // check if the host is an IP 
                    try
                    {
                        // IPAddress.Parse throws on text such as a host name, and the catch then
                        // does a DNS lookup instead.
                        IPAddress address = IPAddress.Parse(host);
                        endPoint = new IPEndPoint(address, port);
                    }
                    catch
                    {
                        // GetHostEntry throws if the name cannot be resolved, and that exception
                        // goes to the outer catch and becomes the message shown.
                        IPHostEntry hostEntry = Dns.GetHostEntry(host);
                        // Only IPv4 results of a name lookup are kept; the socket below is created
                        // for the family of the chosen address.
                        var addresses = hostEntry.AddressList.Where(a => a.AddressFamily == AddressFamily.InterNetwork);
                        if (!addresses.Any())
                            throw new ArgumentException("Der angegebene Hostname '" + host + "' kann nicht aufgelöst werden.");
                        // The first IPv4 address of the lookup is used; the other addresses are
                        // not tried.
                        endPoint = new IPEndPoint(addresses.ElementAt(0), port);
                    }

                    socket = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    // Connect blocks until it connects or throws. The test only proves that the
                    // connection opens, since nothing is sent and the finally block disposes the
                    // socket.
                    socket.Connect(endPoint);
                    // Dependency properties must be set on the UI thread, so results are posted
                    // through the dispatcher rather than set from the pool thread.
                    App.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CheckResult = "erfolgreich getestet";
                        CheckResultColor = Brushes.Green;
                        IsCheckRunning = false;
                    }));
                }
                catch (Exception ex)
                {
                    // ex is captured by the closure, so the exception text becomes the Message
                    // shown in red.
                    App.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CheckResult = "Test fehlgeschlagen";
                        CheckResultColor = Brushes.Red;
                        Message = ex.Message;
                        MessageColor = Brushes.Red;
                    }));
                }
                finally
                {
                    socket?.Dispose();
                }
            });
        }

        private void OnCanCheckConnection(object sender, CanExecuteRoutedEventArgs e)
        {
            // An empty host disables the test. TbxHost_TextChanged forces a requery so that this
            // re-evaluates as the user types.
            e.CanExecute = !string.IsNullOrEmpty(ZusiHost) && !IsCheckRunning;
        }

        private void OnSave(object sender, ExecutedRoutedEventArgs e)
        {
            // Only host and port are persisted; the form values checked at Closing are not saved
            // here.
            Properties.Settings.Default.ZusiHost = ZusiHost;
            Properties.Settings.Default.ZusiPort = ZusiPort;
            Properties.Settings.Default.Save();

            // Setting DialogResult to true closes the dialog, which raises Closing and its change
            // check.
            DialogResult = true;
        }

        private void OnCanSave(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !IsCheckRunning;
        }

        private void BtnClosePopup_Click(object sender, RoutedEventArgs e)
        {
            // Clearing IsCheckRunning re-enables the test and save commands through their
            // CanExecute handlers.
            IsCheckRunning = false;
        }

        private void TbxHost_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }

        private void TbxPort_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // PreviewTextInput runs before the text is inserted, so marking it handled drops any
            // character that is not a digit.
            e.Handled = !IsNumericOrEmpty(e.Text);
        }

        private void TbxPort_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // A paste is allowed only when it is text made up only of digits; any other clipboard
            // format is cancelled as well.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                if (!IsNumericOrEmpty(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        private static bool IsNumericOrEmpty(string text)
        {
            // Null or empty text counts as valid. For "12a" the loop returns false at 'a'.
            // char.IsNumber also accepts Unicode numerals outside 0 to 9.
            if (!string.IsNullOrEmpty(text))
            {
                foreach (char character in text)
                {
                    if (!char.IsNumber(character))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void SettingsDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // string.Compare returns 0 when both values are null, so a field that stays null
            // counts as unchanged, while null compared with any string counts as changed.
            if (string.Compare(_initialBetriebsstelle, DataManager.Instance.TrainInfo.Betriebsstelle) != 0 ||
                string.Compare(_initialConductor, DataManager.Instance.TrainInfo.Conductor) != 0 ||
                string.Compare(_initialDestinationPoint, DataManager.Instance.TrainInfo.DestinationPoint) != 0 ||
                _initialPaperFormat != DataManager.Instance.PaperFormat ||
                string.Compare(_initialShippingPoint, DataManager.Instance.TrainInfo.ShippingPoint) != 0)
            {
                FormularSettingChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void SettingsDlg_Loaded(object sender, RoutedEventArgs e)
        {
            // These values are read once, after the window has loaded, so changes made while the
            // dialog is open show up as differences at Closing.
            _initialBetriebsstelle = DataManager.Instance.TrainInfo.Betriebsstelle;
            _initialConductor = DataManager.Instance.TrainInfo.Conductor;
            _initialDestinationPoint = DataManager.Instance.TrainInfo.DestinationPoint;
            _initialPaperFormat = DataManager.Instance.PaperFormat;
            _initialShippingPoint = DataManager.Instance.TrainInfo.ShippingPoint;
        }
    }
}
