/*
 * Discovers units by sending a short UDP message to an IPv6 multicast group and collecting replies
 * for a brief window. SearchUnit picks the port, clears earlier results, then calls
 * SendBroadcastMessage, which sends and hands off to ListenMessage. There, OnReceive adds one
 * ServerInformation for each reply it accepts. The results stay in a list that the properties and
 * GetServerInformation read until the next SearchUnit. Sockets are opened and closed inside each
 * call, so Dispose only sets its flag.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;

namespace Brarolix
{
    /// <summary>
    /// サーバ探索クラス
    /// </summary>
    public class CheckIPAddressClient : IDisposable
    {
        private bool _disposedValue;    // 重複する呼び出しを検出するには

        /// <summary>
        /// 待ち受けポート番号
        /// </summary>
        internal int CurrentPortNumber { get; private set; }

        /// <summary>
        /// サーバー情報リストGetter.
        /// </summary>
        public IEnumerable<ServerInformation> ServerInformationList
        {
            // Iterates the live list lazily. BrarolixApi.SearchDS5000 copies it into a new list.
            get
            {
                foreach (var serverInformation in _serverInformationList)
                {
                    yield return serverInformation;
                }
            }
        }

        /// <summary>
        /// サーバー情報リストの要素数を返します.
        /// </summary>
        public int ServerInformationListCount
        {
            get { return _serverInformationList.Count; }
        }

        /// <summary>
        /// サーバー情報リスト
        /// </summary>
        private List<ServerInformation> _serverInformationList = new List<ServerInformation>();

        /// <summary>
        /// CheckIPAddressClientコンストラクタ
        /// </summary>
        public CheckIPAddressClient()
        {
            CurrentPortNumber = 4242;
        }

        /// <summary>
        /// このインスタンスで使用しているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                _disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizerがオブジェクトをクリアすることを確実にします。
        /// </summary>
        ~CheckIPAddressClient()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(ByVal disposing As Boolean) に記述します。
            Dispose(false);
        }

        #region IDisposable Support

        /// <summary>
        /// クリーンアップ アプリケーション定義のタスク
        /// </summary>
        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(ByVal disposing As Boolean) に記述します。
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// ユニットの探索
        /// </summary>
        /// <param name="ownIpAddress">ブロードキャストを行うネットワークのIPアドレス</param>
        /// <param name="portNumber">ポート番号</param>
        public void SearchUnit(IPAddress ownIpAddress, int portNumber = 4242)
        {
            CurrentPortNumber = portNumber;

            int port;
            // Only the first line of the file in the working directory is read. If it parses as an
            // int, it replaces the portNumber argument for both sending and listening.
            if (File.Exists("Brarolix_ConnectPort.txt") && int.TryParse(File.ReadLines("Brarolix_ConnectPort.txt").FirstOrDefault(), out port))
            {
                CurrentPortNumber = port;
            }

            // Cleared before every search, so results never build up across searches.
            _serverInformationList.Clear();

            // ブロードキャストによるUnitの検索
            SendBroadcastMessage(ownIpAddress, "0");
        }

        /// <summary>
        /// サーバー情報リストから情報を取得.
        /// </summary>
        /// <param name="index">リストインデックス</param>
        /// <param name="unitInfo">Unit情報</param>
        /// <returns>true: 成功, false: 失敗</returns>
        public bool GetServerInformation(int index, out ServerInformation unitInfo)
        {
            var result = false;
            // Negative or too-large indexes fail; for example, with 2 entries, index 2 returns
            // false.
            if (index >= 0 && _serverInformationList.Count > index)
            {
                unitInfo = _serverInformationList[index];
                result = true;
            }
            else
            {
                // On failure the out value has a null address, so callers must check the return
                // value first, as GetUnitIPAddress does.
                unitInfo = new ServerInformation(null, String.Empty, String.Empty);
            }

            return result;
        }

        /// <summary>
        /// 特定ネットワークに対してブロードキャストメッセージを送信する.
        /// </summary>
        /// <param name="ownIpAddress">ブロードキャストを行うネットワークのIPアドレス</param>
        /// <param name="message">送信するメッセージ</param>
        private void SendBroadcastMessage(IPAddress ownIpAddress, string message)
        {
            // The sending socket is bound to the caller's own address on the search port, which
            // picks the interface the message leaves from.
            UdpClient udp = new UdpClient(new IPEndPoint(ownIpAddress, CurrentPortNumber));

            var sendBytes = Encoding.UTF8.GetBytes(message);

            // IPV6のmulticast用IPアドレス
            var address = IPAddress.Parse("FF02::1");
            // IPV6アドレスを直接指定するとlink-local（FE80~）になってしまうので注意

            udp.Connect(new IPEndPoint(address, CurrentPortNumber));
            udp.Send(sendBytes, sendBytes.Length);
            // Closed before ListenMessage opens a new socket on the same port number.
            udp.Close();

            ListenMessage();
        }

        /// <summary>
        /// ユニットからの返答を待つ.
        /// </summary>
        private void ListenMessage()
        {
            // Listens on the IPv6 any-address on the search port, so replies sent to that port on
            // the host are received.
            var udp = new UdpClient(CurrentPortNumber, AddressFamily.InterNetworkV6);
            udp.Client.ReceiveTimeout = 200;

            Stopwatch sw = new Stopwatch();
            sw.Start();

            // A receive timeout raises SocketException, which is swallowed. This is how the loop
            // normally ends once units stop replying.
            try
            {
                // Two limits end the loop: each Receive waits at most 200 ms, and no new Receive
                // starts after 500 ms. For example, replies at 100 ms and 250 ms followed by
                // silence make the third Receive time out near 450 ms. A Receive started just
                // before 500 ms can stretch the window toward 700 ms.
                while (sw.ElapsedMilliseconds <= 500)
                {
                    IPEndPoint endPoint = null;
                    var byteData = udp.Receive(ref endPoint);
                    OnReceive(byteData, endPoint);
                }
            }
            catch (SocketException)
            {
                // nop.
            }
            finally
            {
                udp.Close();
            }
        }

        /// <summary>
        /// ユニットからのレスポンスを解析し、サーバーリストに詰める.
        /// </summary>
        /// <param name="byteData">受信データ</param>
        /// <param name="endPoint">送信元アドレス</param>
        private void OnReceive(byte[] byteData, IPEndPoint endPoint)
        {
            var message = Encoding.UTF8.GetString(byteData);
            var splitData = message.Split(',');
            // Replies are comma-separated, and only those whose first field is "0" are used. For
            // example, "0,A,B" adds an entry holding the sender's address, A and B. "0,A" fails
            // the length check, and fields after the third are ignored.
            if (splitData[0] != "0")
                return;

            if (splitData.Length >= 3)
            {
                var serverInformation = new ServerInformation(endPoint.Address, splitData[1], splitData[2]);
                // Duplicates are kept, so a unit that replies twice appears twice.
                _serverInformationList.Add(serverInformation);
            }
        }
    }
}
