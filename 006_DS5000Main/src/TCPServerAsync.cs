/*
 * Listens for PC-app connections on the model's connect port on every IPv6 address, starting in
 * the constructor. An accept loop hands each socket to its own ClientHandler and reports that app
 * type's disconnect to the model. Dispose stops the listener, which ends the loop.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace DS5000Main
{
    /// <summary>PCアプリとの通信サーバ（IPv6 TCP、接続ポート）</summary>
    public class TCPServerAsync : IDisposable
    {
        private TcpListener _listener;
        private MainModel _mainModel;
        private bool _disposedValue;

        /// <summary>コンストラクタ：接続ポートで待ち受けを開始する</summary>
        public TCPServerAsync(MainModel mainModel)
        {
            _mainModel = mainModel;
            _listener = new TcpListener(IPAddress.IPv6Any, _mainModel.ConnectPort);
            _listener.Start();
            AcceptClients();
        }

        /// <summary>接続を受け付け、接続ごとに通信ハンドラの読取りを開始する</summary>
        private async void AcceptClients()
        {
            while (!_disposedValue)
            {
                Socket socket;
                try
                {
                    socket = await _listener.AcceptSocketAsync();
                }
                catch (Exception)
                {
                    break;      // Dispose で待ち受け停止
                }

                ClientHandler handler = new ClientHandler(socket);
                // The handler is captured, so the disconnect reports the AppTypeValue it holds
                // when the event fires.
                handler.Disconnected += (sender, e) => _mainModel.UpdateDisconnectStatus(handler.AppTypeValue);
                handler.StartRead();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                // The flag is set before Stop, so the loop sees it when the pending accept fails.
                _disposedValue = true;
                _listener.Stop();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
