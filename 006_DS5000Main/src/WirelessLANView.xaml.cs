/*
 * Shows the wireless LAN access point state from a MainModel and turns it on or off on request.
 * Each UpdateDisplay call copies the model into the controls: SSID and password once, the on/off
 * switch every time, and the connection URL and QR code when the access point is on with a known
 * IP address. A click on the switch sends a set command through CommandManager. The adapter flag
 * saved during updates decides whether turning off is sent or refused with a dialog.
 */
using System;
using System.Windows;

namespace DS5000Main
{
    /// <summary>
    /// 無線動作ビュー
    /// </summary>
    public partial class WirelessLANView : IViewer
    {
        private string _ssid = string.Empty;
        private string _pass = string.Empty;
        private bool _acquiredSSIDAndPass = false;
        private bool _isWirelessAdapterConnected;
        private const string TURNOFF_MESSAGE = "Could not identify the wireless LAN adapter. Stop the wireless LAN.";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model"></param>
        public WirelessLANView(MainModel model)
        {
            // Controls must exist before UpdateDisplay writes to them.
            InitializeComponent();

            InitializeProcess(model);
            UpdateDisplay(model);
        }

        /// <summary>
        /// 一度だけの初期化処理
        /// </summary>
        /// <param name="model"></param>
        public void InitializeProcess(MainModel model)
        {
        }

        /// <summary>
        /// 画面更新
        /// </summary>
        /// <param name="model"></param>
        public void UpdateDisplay(MainModel model)
        {
            // SSID
            if (!_acquiredSSIDAndPass)
            {
                _ssid = model.SSID;
                _pass = model.WirelessPassword;
                // Both values must be non-empty, so this is retried on each update until they
                // arrive; after that the labels are never rewritten.
                _acquiredSSIDAndPass = !string.IsNullOrEmpty(_ssid) && !string.IsNullOrEmpty(_pass);
                if (_acquiredSSIDAndPass) {
                    SsidLabel.Content = _ssid;
                    PassLabel.Content = _pass;
                }
            }

            // ON/OFFスイッチ
            var oldOnOff = WiressLANOnOffSwitch.IsOn;
            WiressLANOnOffSwitch.IsOn = model.IsWirelessLanApOn;
            _isWirelessAdapterConnected = model.IsWirelessAdapterConnected;
            // The dialog appears only when the switch goes from on to off while the adapter is
            // missing, e.g. old on, model off, adapter false.
            if (oldOnOff && !WiressLANOnOffSwitch.IsOn && !_isWirelessAdapterConnected) {
                DS5000Methods.OpenMessageDialog(TURNOFF_MESSAGE, CommonDefine.MessageDialogType.OK);
            }

            // (2021/07/xx) 目的地となるIPアドレス＆URLを取得
            var v = model.IsWirelessLanApOn && !string.IsNullOrEmpty(model.WirelessIpAddress) ? Visibility.Visible : Visibility.Collapsed;
            // All three elements share one value, so the label, QR frame and URL show or hide
            // together.
            ConnectInfoLabel.Visibility = v;
            QrCodeBorder.Visibility = v;
            UrlLable.Visibility = v;

            UrlLable.Text = GetUrlDisplayString(model);

            // ↓↓↓↓↓↓(FTr)[19] QRCode for [R]
            UpdateQrCodeImage(model);
            // ↑↑↑↑↑↑(FTr)[19] QRCode for [R]
        }

        /// <summary>
        /// 画面切替時の準備
        /// </summary>
        public void PrepareDisplay()
        {
        }

        private void ToggleSwitch_Clicked(object sender, EventArgs e)
        {
            if (WiressLANOnOffSwitch.IsOn)
            {
                // The switch already holds the new state, so on means the user asked to start the
                // access point.
                CommandManager.GetInstance().ExecuteCommand("BraroLixSet", new string[] { ((int)SoltatoSetFunction.SetWirelessLanAccessPoint_ON).ToString() });
            }
            else {
                if (_isWirelessAdapterConnected)
                {
                    // Turning off is sent only while an adapter is connected; otherwise only the
                    // message is shown.
                    CommandManager.GetInstance().ExecuteCommand("BraroLixSet", new string[] { ((int)SoltatoSetFunction.SetWirelessLanAccessPoint_OFF).ToString() });
                } else
                {
                    DS5000Methods.OpenMessageDialog(TURNOFF_MESSAGE, CommonDefine.MessageDialogType.OK);
                }
            }
           
        }

        // (2021/07/xx) 目的地となるIPアドレス＆URLを取得 処理ここから
        private string GetUrlDisplayString(MainModel model) => GetUrlStringSub(model, str =>
        {
            // Expects a dotted address with at least four parts.
            var array = str.Split(".");
            return $"URL:{Environment.NewLine}http://{array[0]}.{array[1]}.{Environment.NewLine}{array[2]}.{array[3]}:{46999}/";
        });
        /// <summary>
        /// Single-line form, used as the QR code content.
        /// </summary>
        private string GetUrlString(MainModel model) => GetUrlStringSub(model, str => $"http://{str}:{46999}/");
        private string GetUrlStringSub(MainModel model, Func<string, string> func)
        {
            var ipAddr = model.WirelessIpAddress;
            if (string.IsNullOrEmpty(ipAddr)) {
                return string.Empty;
            }
            return func.Invoke(ipAddr);
        }

        // (2021/07/xx) 目的地となるIPアドレス＆URLを取得 処理ここまで

        // ↓↓↓↓↓↓(FTr)[19] QRCode for [R]

        // string対象を保存したいので寿命は長め
        private string _oldUrl = string.Empty;

        private void UpdateQrCodeImage(MainModel model)
        {
            // Nothing is done while the image is not visible.
            if (QrCodeImage.Visibility != Visibility.Visible)
            {
                return;
            }
            var url = GetUrlString(model);
            // The QR image is rebuilt only when the URL changes; an empty URL clears it.
            if(_oldUrl == url)
            {
                return;
            }
            if(string.IsNullOrEmpty(url))
            {
                QrCodeImage.Source = null;
            } else
            {
                // ここでQRCode.image
                QrCodeImage.Source = QRCodeHelper.GenerateQRCode(url);
            }
            // Saved so later updates with the same URL skip generation.
            _oldUrl = url;
        }

        // ↑↑↑↑↑↑(FTr)[19] QRCode for [R]
    }
}
