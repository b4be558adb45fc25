using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using ControlModule;
using System.Net;

namespace Brarolix
{
    /// <summary>
    /// Brarolixクラス.
    /// </summary>
    public class BrarolixApi : IDisposable
    {
        private TCPClient _tcpClient = null;
        private CheckIPAddressClient _checkIPAddressClient = null;
        /// <summary>
        /// Static: one lock for every instance in the process, so device calls across all
        /// BrarolixApi objects run one at a time.
        /// </summary>
        private static object lockObject = new object();
        /// <summary>
        /// Per-instance lock used only by BrarolixSetParallel. That call is not excluded by
        /// lockObject and can run on the same TCPClient while any other locked call is in progress.
        /// </summary>
        private object _lockObject = new object();

        /// <summary>
        /// Brarolixクラスのコンストラクタ.
        /// </summary>
        public BrarolixApi()
        {
            // Taken under the shared lock, so construction waits for device calls in progress on
            // other instances.
            lock (lockObject)
            {
                // クライアントの作成.
                _tcpClient = new TCPClient();
                _checkIPAddressClient = new CheckIPAddressClient();

                // デバッグトレース機能のステータスを取得.
                if (_tcpClient != null && _tcpClient.BrarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace0("CreateBrarolix.\n");
                }
            }
        }

        /// <summary>
        /// ソケットの開放.
        /// </summary>
        /// <param name="disposing">
        /// 呼出側 true、処分中 false
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Runs the same steps when called from the finalizer, and holds neither lock.
            if (!_disposedValue)
            {
                // デバッグトレース機能のステータスを取得.
                if (_tcpClient != null && _tcpClient.BrarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace1Str("DisposeBrarolix(TCPClient = %s).\n", _tcpClient.CurrentIPAddress);
                }

                // ソケットの開放.
                if (_tcpClient != null)
                {
                    _tcpClient.Disconnect();
                    // Every wrapper below dereferences _tcpClient, so any call after Dispose
                    // throws NullReferenceException.
                    _tcpClient = null;
                }

                // This only sets a flag; the search sockets are already closed at the end of each
                // search.
                _checkIPAddressClient.Dispose();

                _disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizerがオブジェクトをクリアすることを確実にします。
        /// </summary>
        ~BrarolixApi()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(ByVal disposing As Boolean) に記述します。
            Dispose(false);
        }

        #region IDisposable Support
        private bool _disposedValue;    // 重複する呼び出しを検出するには

        /// <summary>
        /// ソケットの開放.
        /// </summary>
        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(ByVal disposing As Boolean) に記述します。
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Netアドレスを検索する。
        /// </summary>
        /// <param name="ownIPAddress">自Netアドレス</param>
        /// <param name="serverInfoList">見つかったNetアドレス</param>
        public void SearchDS5000(IPAddress ownIPAddress, out List<ServerInformation> serverInfoList)
        {
            // Searches take no lock and do not block device calls. Two searches on the same
            // instance at once would clear and fill the same list. The port file can still
            // override 4242.
            _checkIPAddressClient.SearchUnit(ownIPAddress, 4242);
            // A fresh copy, so a later search does not change the list already handed back.
            serverInfoList = new List<ServerInformation>();

            foreach (var info in _checkIPAddressClient.ServerInformationList)
            {
                serverInfoList.Add(info);
            }
        }

        /// <summary>
        /// Netアドレスを検索する。
        /// </summary>
        /// <param name="ownIPAddress">自Netアドレス</param>
        /// <param name="portNumber">使用するポート番号</param>
        /// <param name="serverInfoList">見つかったNetアドレス</param>
        public void SearchDS5000(IPAddress ownIPAddress, int portNumber, out List<ServerInformation> serverInfoList)
        {
            _checkIPAddressClient.SearchUnit(ownIPAddress, portNumber);
            serverInfoList = new List<ServerInformation>();

            foreach (var info in _checkIPAddressClient.ServerInformationList)
            {
                serverInfoList.Add(info);
            }
        }

        /// <summary>
        /// DS-5000に接続する。
        /// </summary>
        /// <param name="newIPAddress">新しいIPAddress。</param>
        /// <param name="newPortNumber">新しいポート番号。</param>
        /// <param name="connectAppType">接続アプリケーション定数</param>
        /// <param name="appName">接続アプリケーション名</param>
        /// <returns>true: 成功 false: 失敗</returns>
        public bool ConnectDS5000(string newIPAddress, int newPortNumber, int connectAppType, string appName)
        {
            lock (lockObject)
            {
                // Connect shares the lock with every transfer, so it waits for any read or receive
                // in progress on any instance.
                return _tcpClient.ConnectDS5000(newIPAddress, newPortNumber, connectAppType, appName);
            }
        }

        /// <summary>
        /// _tcpClientのDisconnect()関数を指定します.
        /// </summary>
        public void DisconnectDS5000()
        {
            lock (lockObject)
            {
                _tcpClient.Disconnect();
            }
        }

        /// <summary>
        /// _tcpClientのConnected()関数を指定します.
        /// </summary>
        /// <returns>true: 接続中 false: 未接続</returns>
        public bool IsConnectedDS5000()
        {
            lock (lockObject)
            {
                return _tcpClient.Connected();
            }
        }

        /// <summary>
        /// ユニットの探索
        /// </summary>
        /// <param name="ownIPAddress">自Netアドレス</param>
        /// <returns>見つかったNetアドレスの個数</returns>
        public int SearchUnit(IPAddress ownIPAddress)
        {
            _checkIPAddressClient.SearchUnit(ownIPAddress, 4242);

            // Indices 0 to count-1 are valid for GetUnitIPAddress until the next search on this
            // instance.
            return _checkIPAddressClient.ServerInformationListCount;
        }

        /// <summary>
        /// ユニットの探索
        /// </summary>
        /// <param name="ownIPAddress">自Netアドレス</param>
        /// <param name="portNumber">使用するポート番号</param>
        /// <returns>見つかったNetアドレスの個数</returns>
        public int SearchUnit(IPAddress ownIPAddress, int portNumber)
        {
            _checkIPAddressClient.SearchUnit(ownIPAddress, portNumber);

            return _checkIPAddressClient.ServerInformationListCount;
        }

        /// <summary>
        /// DS-5000のIPアドレスを取得する。
        /// </summary>
        /// <param name="index">取得するインデックス</param>
        /// <param name="ipAddress">IPアドレスを追加するバッファ</param>
        /// <returns>成功:0, 失敗:-1</returns>
        public int GetUnitIPAddress(int index, StringBuilder ipAddress)
        {

            ServerInformation info;
            var result = _checkIPAddressClient.GetServerInformation(index, out info);
            if (result)
            {
                // Appends without clearing the buffer. A link-local IPv6 address prints with its
                // scope, e.g. "fe80::1%12".
                ipAddress.Append(info.IPAddress.ToString());
            }

            // Returns 0 on success, or -1 for an index outside the last search's results; the
            // buffer is left unchanged on -1.
            return result ? 0 : -1;
        }

        /// <summary>
        /// SoltatoLock関数を呼び出します.
        /// </summary>
        /// <returns>成功:0, 失敗他</returns>
        public int SoltaToLock()
        {
            lock (lockObject)
            {
                // The shared lock is held only for this call, not between SoltaToLock and
                // SoltaToUnLock.
                return _tcpClient.SoltaToLock();
            }
        }

        /// <summary>
        /// SoltatoUnLock関数を呼び出します.
        /// </summary>
        /// <returns>成功:0, 失敗他</returns>
        public int SoltaToUnLock()
        {
            lock (lockObject)
            {
                return _tcpClient.SoltaToUnLock();
            }
        }

        /// <summary>
        /// SoltatoInpShort関数を呼び出します.
        /// </summary>
        /// <param name="portOffset">ポート番号オフセット</param>
        /// <param name="datBuf">short配列</param>
        /// <param name="datLen">short配列の長さ</param>
        /// <returns>成功:0, 失敗他</returns>
        public int SoltaToInpShort(uint portOffset, [In, Out] short[] datBuf, int datLen)
        {
            lock (lockObject)
            {
                // datLen is passed through without being checked against datBuf.Length here.
                return _tcpClient.SoltaToInpShort(portOffset, datBuf, datLen);
            }
        }

        /// <summary>
        /// SoltatoOutpByte関数を呼び出します.
        /// </summary>
        /// <param name="portOffset">ポート番号オフセット</param>
        /// <param name="datBuf">byte配列</param>
        /// <param name="datLen">byte配列の長さ</param>
        /// <returns>成功:0, 失敗他</returns>
        public int SoltaToOutpByte(uint portOffset, [In] byte[] datBuf, int datLen)
        {
            lock (lockObject)
            {
                return _tcpClient.SoltaToOutpByte(portOffset, datBuf, datLen);
            }
        }

        /// <summary>
        /// SoltatoReceiveShort関数を呼び出します.
        /// </summary>
        /// <param name="datBuf">设置buffer</param>
        /// <param name="timeOutCount">maximum latency: ms</param>
        /// <returns>成功:ReceiveLength, 失敗:-1</returns>
        public int SoltaToReceiveShort(short[] datBuf, int timeOutCount)
        {
            lock (lockObject)
            {
                // The shared lock is held for the whole wait, so every other locked call on every
                // instance can stall for up to timeOutCount ms.
                return _tcpClient.SoltaToReceiveShort(datBuf, timeOutCount);
            }
        }

        /// <summary>
        /// SoltatoReceiveLong関数を呼び出します.
        /// </summary>
        /// <param name="datBuf">设置buffer</param>
        /// <param name="timeOutCount">maximum latency: ms</param>
        /// <returns>成功:ReceiveLength, 失敗:-1</returns>
        public int SoltaToReceiveLong(int[] datBuf, int timeOutCount)
        {
            lock (lockObject)
            {
                // Holds the shared lock for up to timeOutCount ms, as SoltaToReceiveShort does.
                return _tcpClient.SoltaToReceiveLong(datBuf, timeOutCount);
            }
        }

        /// <summary>
        /// SoltatoSet関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">名令buffer</param>
        /// <returns>成功:0, 失敗他</returns>
        public int SoltaToSet(ushort[] cmdBuf)
        {
            lock (lockObject)
            {
                return _tcpClient.SoltaToSet(cmdBuf);
            }
        }

        /// <summary>
        /// SoltatoReadShort関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">名令buffer</param>
        /// <param name="datBuf">设置buffer</param>
        /// <returns>成功:0, 失敗他</returns>
        public int SoltaToReadShort(ushort[] cmdBuf, short[] datBuf)
        {
            lock (lockObject)
            {
                return _tcpClient.SoltaToReadShort(cmdBuf, datBuf);
            }
        }

        /// <summary>
        /// SoltatoReadLong関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">名令buffer</param>
        /// <param name="datBuf">设置buffer</param>
        /// <returns>成功:0, 失敗他</returns>
        public int SoltaToReadLong(ushort[] cmdBuf, int[] datBuf)
        {
            lock (lockObject)
            {
                return _tcpClient.SoltaToReadLong(cmdBuf, datBuf);
            }
        }

        /// <summary>
        /// SoltatoReadFloat関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">名令buffer</param>
        /// <param name="datBuf">设置buffer</param>
        /// <returns>成功:0, 失敗他</returns>
        public int SoltaToReadFloat(ushort[] cmdBuf, float[] datBuf)
        {
            lock (lockObject)
            {
                return _tcpClient.SoltaToReadFloat(cmdBuf, datBuf);
            }
        }

        /// <summary>
        /// SoltatoWriteLong関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">名令buffer</param>
        /// <param name="datBuf">数据buffer</param>
        /// <returns>成功:0, 失敗他</returns>
        public int SoltaToWriteLong(ushort[] cmdBuf, int[] datBuf)
        {
            lock (lockObject)
            {
                return _tcpClient.SoltaToWriteLong(cmdBuf, datBuf);
            }
        }

        /// <summary>
        /// SoltatoWriteFloat関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">名令buffer</param>
        /// <param name="datBuf">数据buffer</param>
        /// <returns>成功:0, 失敗他</returns>
        public int SoltaToWriteFloat(ushort[] cmdBuf, float[] datBuf)
        {
            lock (lockObject)
            {
                return _tcpClient.SoltaToWriteFloat(cmdBuf, datBuf);
            }
        }

        /// <summary>
        /// SoltaToGetThroughputDataDirectDsp関数を呼び出します.
        /// </summary>
        /// <param name="retParam1">int型戻りパラメータ1</param>
        /// <param name="retParam2">flaot型戻りパラメータ2</param>
        /// <param name="retParam3">ULONGLONG型戻りパラメータ3</param>
        /// <param name="retParam4">ULONGLONG型戻りパラメータ4</param>
        /// <param name="retParam5">ULONGLONG型戻りパラメータ5</param>
        /// <param name="retParam6">int型戻りパラメータ6</param>
        /// <param name="retParam7">int型戻りパラメータ7</param>
        /// <returns>成功:0, 失敗他</returns>
        public int SoltaToGetThroughputDataDirectDsp(out int[] retParam1, out float[] retParam2, out ulong[] retParam3, out ulong[] retParam4, out uint[] retParam5, out int retParam6, out int retParam7)
        {
            lock (lockObject)
            {
                return _tcpClient.SoltaToGetThroughputDataDirectDsp(out retParam1, out retParam2, out retParam3, out retParam4, out retParam5, out retParam6, out retParam7);
            }
        }

        /// <summary>
        /// BrarolixSet関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">命令</param>
        /// <returns>成功:0, 失敗他</returns>
        public int BrarolixSet(int[] cmdBuf)
        {
            lock (lockObject)
            {
                return _tcpClient.BrarolixSet(cmdBuf);
            }
        }

        /// <summary>
        /// BrarolixSet関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">命令</param>
        /// <returns>成功:0, 失敗他</returns>
        public int BrarolixSetParallel(int[] cmdBuf)
        {
            lock (_lockObject)
            {
                // Same TCPClient call as BrarolixSet, but under the per-instance lock. It does not
                // wait for calls holding the shared lock. It does wait for another
                // BrarolixSetParallel on this instance.
                return _tcpClient.BrarolixSet(cmdBuf);
            }
        }

        /// <summary>
        /// BrarolixSetString関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">命令</param>
        /// <param name="newVal">新しい値</param>
        /// <returns>成功:0, 失敗他</returns>
        public int BrarolixSetString(int[] cmdBuf, string newVal)
        {
            lock (lockObject)
            {
                return _tcpClient.BrarolixSetString(cmdBuf, newVal);
            }
        }

        /// <summary>
        /// BrarolixReadInt32関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">命令</param>
        /// <param name="datBuf">int型データ</param>
        /// <returns>成功:0, 失敗他</returns>
        public int BrarolixReadInt32(int[] cmdBuf, int[] datBuf)
        {
            lock (lockObject)
            {
                return _tcpClient.BrarolixReadInt32(cmdBuf, datBuf);
            }
        }

        /// <summary>
        /// BrarolixReadUInt64関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">命令</param>
        /// <param name="datBuf">long型データ</param>
        /// <returns>成功:0, 失敗他</returns>
        public int BrarolixReadUInt64(int[] cmdBuf, ulong[] datBuf)
        {
            lock (lockObject)
            {
                return _tcpClient.BrarolixReadUInt64(cmdBuf, datBuf);
            }
        }

        /// <summary>
        /// BrarolixReadFloat関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">命令</param>
        /// <param name="datBuf">float型データ</param>
        /// <returns>成功:0, 失敗他</returns>
        public int BrarolixReadFloat(int[] cmdBuf, float[] datBuf)
        {
            lock (lockObject)
            {
                return _tcpClient.BrarolixReadFloat(cmdBuf, datBuf);
            }
        }

        /// <summary>
        /// BrarolixReadString関数を呼び出します.
        /// </summary>
        /// <param name="cmdBuf">命令</param>
        /// <param name="datBuf">文字列型データ参照</param>
        /// <returns>成功:0, 失敗他</returns>
        public int BrarolixReadString(int[] cmdBuf, ref string datBuf)
        {
            lock (lockObject)
            {
                return _tcpClient.BrarolixReadString(cmdBuf, ref datBuf);
            }
        }

        /// <summary>
        /// BrarolixGetThroughputDataDS3000関数を呼び出します.
        /// </summary>
        /// <param name="retParam1">DS-5000のstatic変数g_ArgCorrectTHRDATA</param>
        /// <param name="retParam2">DS-5000のstatic変数g_ArgCorrectTHRDATA</param>
        /// <param name="retParam3">DS-5000のstatic変数g_ArgCorrectTHRDATA</param>
        /// <param name="param1">g_DmaConstant</param>
        /// <param name="param2">g_PackageConstant</param>
        /// <returns>成功:0, 失敗他</returns>
        public int BrarolixGetThroughputDataDS3000(out int[] retParam1, out float[] retParam2, out uint[] retParam3, int param1, int param2)
        {
            lock (lockObject)
            {
                return _tcpClient.BrarolixGetThroughputDataDS3000(out retParam1, out retParam2, out retParam3, param1, param2);
            }
        }

        /// <summary>
        /// BrarolixGetThroughputData関数を呼び出します.
        /// </summary>
        /// <param name="retParam1">DS-5000のstatic変数g_ArgCorrectTHRDATA</param>
        /// <param name="retParam2">DS-5000のstatic変数g_ArgCorrectTHRDATA</param>
        /// <param name="retParam3">DS-5000のstatic変数g_ArgCorrectTHRDATA</param>
        /// <param name="retParam4">DS-5000のstatic変数g_ArgCorrectTHRDATA</param>
        /// <param name="retParam5">DS-5000のstatic変数g_ArgCorrectTHRDATA</param>
        /// <param name="retParam6">DS-5000のstatic変数g_ArgCorrectTHRDATA</param>
        /// <param name="retParam7">DS-5000のstatic変数g_ArgCorrectTHRDATA</param>
        /// <param name="param1">g_DmaConstant</param>
        /// <param name="param2">g_PackageConstant</param>
        /// <returns>成功:0, 失敗他</returns>
        public int BrarolixGetThroughputData(out int[] retParam1, out float[] retParam2, out ulong[] retParam3, out ulong[] retParam4, out uint[] retParam5, out int retParam6, out int retParam7, int param1, int param2)
        {
            lock (lockObject)
            {
                return _tcpClient.BrarolixGetThroughputData(out retParam1, out retParam2, out retParam3, out retParam4, out retParam5, out retParam6, out retParam7, param1, param2);
            }
        }


    }
}
