/*
 * Serves one accepted TCP client: it reads length-prefixed command frames asynchronously, passes
 * each decoded command to CommandManager, and writes the filled-in command back as the reply.
 * Reads chain themselves: each completed read either waits for more bytes of the same frame, or
 * answers and starts the next read, so StartRead is needed only once after construction. Four
 * throughput commands are answered in their own framed layout with synchronous writes; all other
 * commands use the command's binary form and an asynchronous write. A zero-byte read or a socket
 * or IO error leads to Disconnect, which nulls the stream and socket so late callbacks and
 * ClientHandle see the closed state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Controls;
using NC = RenveLin;

namespace DS5000Main
{
    /// <summary>通信ハンドラクラス</summary>
    public class ClientHandler
    {
        /// <summary>
        /// Receives each raw read. It is sized in the constructor to the socket's receive buffer
        /// size, so one read yields at most that many bytes.
        /// </summary>
        private byte[] _buffer;
        /// <summary>
        /// Collects read pieces until a whole frame is present; it is emptied after each frame is
        /// taken out.
        /// </summary>
        private MemoryStream _recvStream = new MemoryStream();
        private Socket _socket;
        private NetworkStream _networkStream;
        /// <summary>
        /// Both delegates are created once in the constructor and reused for every BeginRead and
        /// BeginWrite.
        /// </summary>
        private AsyncCallback _callbackRead;
        private AsyncCallback _callbackWrite;

        /// <summary>
        /// Has two uses: the 12-byte size of the keep-alive settings block, and the data-length
        /// threshold below which a throughput reply goes out as one combined write.
        /// </summary>
        private const int SendMethodBoundaryDataLength = 12;
        private const int KEEPALIVE_WAITTIME = 2000;		          //接続無し検出経過時間(ms)
        private const int KEEPALIVE_INTERVALTIME = 500;		            //接続無し確認間隔(ms)


        /// <summary>Socketのハンドルを取得する</summary>
        public IntPtr ClientHandle
        {
            // Returns IntPtr.Zero once Disconnect has cleared the socket, so a caller can tell a
            // closed connection from an open one.
            get
            {
				//送信中に呼ばれると下記実行時例外が発生する可能性がある。
				//System.Exception があります
				//HResult=0x80004005
				//Message = "ハンドルが閉じられているか使用されていません"
				//
				//（DS3000では、通信に別スレッドを使用しているため、アプリケーション終了が遅くなる問題があった為codeReviewより処置を施した）

				//この処置は、IntPtr.Zero(null)を返す事で終了処置(Task分岐判定)に使用している。

				if (_socket == null) return IntPtr.Zero;
                return _socket.Handle;
            }
        }

        /// <summary>通信切断を検知した時のイベントハンドラ</summary>
        public event EventHandler Disconnected;

        /// <summary>接続しているアプリの種類を記録する</summary>
        public CommonDefine.ConnectAppType AppTypeValue { get; set; } = CommonDefine.ConnectAppType.None;

        /// <summary>コンストラクタ</summary>
        public ClientHandler(Socket socketForClient)
        {
            _socket = socketForClient;
            // Keep-alive is switched on first; the timings set below then apply to it, 2000 ms of
            // silence before probing and 500 ms between probes.
            _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            // Three 4-byte integers at offsets 0, 4 and 8: the on flag, then the idle time and the
            // probe interval in milliseconds.
            byte[] keepAliveValues = new byte[SendMethodBoundaryDataLength];
            BitConverter.GetBytes(1).CopyTo(keepAliveValues, 0);                        //VALUEパラメータ(ONにする)
            BitConverter.GetBytes(KEEPALIVE_WAITTIME).CopyTo(keepAliveValues, 4);       //接続無し検出経過時間
            BitConverter.GetBytes(KEEPALIVE_INTERVALTIME).CopyTo(keepAliveValues, 8);   //接続無し確認間隔

            if (OperatingSystem.IsWindows())
                _socket.IOControl(IOControlCode.KeepAliveValues, keepAliveValues, null);
            else    // Windows-only control code: elsewhere the same timing as TCP options, in whole seconds
            {
                // These options take whole seconds: 2000 / 1000 gives 2, and the 500 ms interval
                // cannot be expressed that way, so 1 second is used instead.
                _socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.TcpKeepAliveTime, KEEPALIVE_WAITTIME / 1000);
                _socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.TcpKeepAliveInterval, 1);
            }
            _buffer = new byte[_socket.ReceiveBufferSize];

            // The timeouts apply to synchronous calls on this stream, such as the Write calls in
            // WriteByteForThroughputData.
            _networkStream = new NetworkStream(socketForClient);
            _networkStream.ReadTimeout = 10000;     //10秒
            _networkStream.WriteTimeout = 10000;    //10秒

            _callbackRead = OnReadComplete;
            _callbackWrite = OnWriteComplete;
        }

        /// <summary>通信切断</summary>
        public void Disconnect()
        {
            try
            {
                // The stream is cleared before the socket, so a read or write callback still
                // pending finds null and returns without using it.
                _networkStream.Close();
                _networkStream = null;

                _socket.Close();
                Thread.Sleep(20);   // DS1000は、ただちに接続に来たDS3000_Twinをソケットを吸っていた、その対処(1000795)
                _socket = null;

                // The event is raised only when both closes succeed. A second call fails on the
                // null stream, the exception is swallowed, and listeners hear of the disconnect
                // once.
                Disconnected?.Invoke(this, new EventArgs());
            }
            catch (Exception) { }
        }

        /// <summary>通信読取り開始</summary>
        public void StartRead()
        {
            // OnReadComplete re-arms the read itself after every frame, so this starts the whole
            // receive loop.
            _networkStream.BeginRead(_buffer, 0, _buffer.Length, _callbackRead, null);
        }

        /// <summary>読み取り完了時のコールバック</summary>
        private void OnReadComplete(IAsyncResult ar)
        {
            try
            {
                // After Disconnect the stream is null, and a read that completes late does
                // nothing.
                if (_networkStream == null) return;

                int readBytes = _networkStream.EndRead(ar);

                if (readBytes > 0)                          //読取りデータあり
                {
                    // A command larger than one read arrives in pieces: they are joined until the
                    // length in its first 8 bytes is complete.
                    _recvStream.Write(_buffer, 0, readBytes);
                    // Frame rule: the first 8 bytes are an Int64 giving the length of the rest.
                    // For example, a header of 100 needs 108 bytes in total; with only 60 stored,
                    // another read starts and the stored bytes stay. GetBuffer lets the header be
                    // read without copying.
                    if (_recvStream.Length < 8 || _recvStream.Length < BitConverter.ToInt64(_recvStream.GetBuffer(), 0) + 8)
                    {
                        _networkStream.BeginRead(_buffer, 0, _buffer.Length, _callbackRead, null);
                        return;
                    }
                    // The accumulated bytes are passed on with the header included, and the stream
                    // is reset for the next frame.
                    byte[] _recvBuffer = _recvStream.ToArray();
                    _recvStream.SetLength(0);

                    NC.NetworkCommand _revCommand = new NC.NetworkCommand();
                    // A return of 0 means the bytes decoded into a command; any other value is
                    // sent back to the client as the reply.
                    int ret = _revCommand.PutBinary(_recvBuffer);

                    if (ret == 0)       //正常
                    {
                        // There is no result: the command object itself is filled with the
                        // return items that are sent back.
                        CommandManager.GetInstance().ExecuteCommand(_revCommand);

                        // When this command succeeds with first argument 105, compared as text,
                        // its second argument is parsed as the client's application type. The
                        // count and TryParse checks keep bad input from throwing.
                        if (_revCommand.Command == "BraroLixSetString")
                        {
                            if (_revCommand.ArgumentItemList.Count > 1
                                && _revCommand.ReturnItemList.Count > 0
                                && _revCommand.ArgumentItemList[0].Argument == 105.ToString()
                                && _revCommand.ReturnItemList[0].ReturnValue == "0"
                                && int.TryParse(_revCommand.ArgumentItemList[1].Argument, out int appType))
                            {
                                this.AppTypeValue = (CommonDefine.ConnectAppType)appType;
                            }
                        }


                        // A reply needs at least one return item, so an empty list gets a single 0
                        // item.
                        if (_revCommand.ReturnItemList.Count == 0)
                        {
                            CommandProcessor.AddReturnItem(_revCommand, 0); //ダミーデータ追加
                        }
                        WriteCommand(_revCommand);
                    }
                    else               //エラー:返事は返す
                    {
                        // The error reply is only the code as an 8-byte Int64, with no command
                        // around it.
                        WriteByte(BitConverter.GetBytes((long)ret));
                    }

                    //読取り再開始
                    _networkStream.BeginRead(_buffer, 0, _buffer.Length, _callbackRead, null);

                }
                else                                        //読取りデータが無し=切断
                {
                    // A read of zero bytes means the client closed its side.
                    Disconnect();
                }
            }
            catch (SocketException)
            {
                Disconnect();
            }
            catch (IOException)
            {
                Disconnect();
            }
        }

        /// <summary>クライアント側に結果送信準備</summary>
        private void WriteCommand(NC.NetworkCommand command)
        {
            // These four commands carry bulk buffers and get the layout of
            // WriteByteForThroughputData. Every other command is answered in its own binary
            // encoding.
            if (command.Command == "BraroLixGetThroughputData" || command.Command == "BraroLixGetThroughputDataDS3000" || command.Command == "SoltaToGetThroughputDataDirectDsp" || command.Command == "BraroLixExecuteBurstDataCheckLAN")
            {
                WriteByteForThroughputData(command);
            }
            else
            {
                command.GetBinary(out byte[] buffer);
                WriteByte(buffer);
            }
        }


        /// <summary>クライアント側に結果を送信する</summary>
        private void WriteByte(byte[] buffer)
        {
            // The write completes later in OnWriteComplete; the caller does not wait for it.
            _networkStream.BeginWrite(buffer, 0, buffer.Length, _callbackWrite, null);
        }

        /// <summary>
        /// Writes the reply synchronously: an 8-byte total length, a 4-byte value from
        /// ReturnItemList[0], then a 4-byte length and the bytes for each BufferItemList entry.
        /// ReturnItemList needs at least two numeric items, because the second one chooses the
        /// write path.
        /// </summary>
        private void WriteByteForThroughputData(NC.NetworkCommand command)
        {

            // The counted length leaves out the 8-byte prefix itself. Example: buffers of 100 and
            // 50 bytes give 4 + (4 + 100) + (4 + 50) = 162, so 170 bytes are sent.
            long length = 0;
            //count
            length += 4;
            for (int i = 0; i < command.BufferItemList.Count; i++)
            {
                //buffer.length
                length += 4;
                //buffer
                length += command.BufferItemList[i].Buffer.Length;
            }

            /*******
             *Command
             * length   4byte
             * count    4byte
                 * length   4byte        //command.bufferitemlist[0].buffer.length
                 * buffer   n-byte
             *******/


            /***********
            * 境界値よりdatalengthが小さい場合は、１回の送信で決める
            *************/
            if (int.Parse(command.ReturnItemList[1].ReturnValue) < SendMethodBoundaryDataLength)
            {
                //データが表示中分ならば
                /************************
                 * loopで以下の動作を行っていると、データを取りこぼす可能性有
                 * 一つのストリームにまとめて送信する
                *************************/
                byte[] binary = new byte[8 + length];

                int offset = 0;

                // GetBytes on a long yields 8 bytes, so the prefix fills offsets 0 to 7 and the
                // 4-byte value starts at 8.
                byte[] buffer = BitConverter.GetBytes(length);
                Buffer.BlockCopy(buffer, 0, binary, offset, buffer.Length);
                offset += buffer.Length;

                buffer = BitConverter.GetBytes(int.Parse(command.ReturnItemList[0].ReturnValue));
                Buffer.BlockCopy(buffer, 0, binary, offset, buffer.Length);
                offset += buffer.Length;

                for (int i = 0; i < command.BufferItemList.Count; i++)
                {
                    buffer = BitConverter.GetBytes(command.BufferItemList[i].Buffer.Length);
                    Buffer.BlockCopy(buffer, 0, binary, offset, buffer.Length);
                    offset += buffer.Length;

                    Buffer.BlockCopy(command.BufferItemList[i].Buffer, 0, binary, offset, command.BufferItemList[i].Buffer.Length);
                    offset += command.BufferItemList[i].Buffer.Length;
                }

                // The assembled reply goes out in a single Write call.
                _networkStream.Write(binary, 0, binary.Length);
            }
            else
            {
                //データ本体のサイズ送信
                byte[] buffer = BitConverter.GetBytes(length);
                // From here each field and each buffer is written by its own call, and no combined
                // array is built.
                _networkStream.Write(buffer, 0, buffer.Length);

                //戻り値送信
                buffer = BitConverter.GetBytes(int.Parse(command.ReturnItemList[0].ReturnValue));
                _networkStream.Write(buffer, 0, buffer.Length);

                //データ本体送信
                for (int i = 0; i < command.BufferItemList.Count; i++)
                {
                    //length
                    buffer = BitConverter.GetBytes(command.BufferItemList[i].Buffer.Length);
                    _networkStream.Write(buffer, 0, buffer.Length);

                    //buffer
                    _networkStream.Write(command.BufferItemList[i].Buffer, 0, command.BufferItemList[i].Buffer.Length);

                }
            }

        }

        /// <summary>書き込み完了時のコールバック</summary>
        private void OnWriteComplete(IAsyncResult ar)
        {
            if (_networkStream == null) return;
            // Completes the asynchronous write started in WriteByte; the check above skips this
            // after Disconnect.
            _networkStream.EndWrite(ar);    //書込み終了命令
        }
    }
}
