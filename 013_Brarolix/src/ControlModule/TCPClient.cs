/*
 * Talks to a remote server over one IPv6 TCP socket. Each call is sent as a named command with
 * text arguments and an optional binary buffer, and a length-prefixed reply is read back.
 * ConnectDS5000 stores the target, replaces the socket and runs Connect, which sends a
 * BraroLixSetString handshake and maps a network share with net use. Command methods go through
 * ExecuteCommand, which calls SendAndReceiveData and decodes the reply into the shared
 * _networkCommand for callers to read. Because that object is replaced on every send, a reply must
 * be read before the next command. The DS3000 and standard throughput reads carry
 * _currentThroughputAddress, which advances per block.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Net;
using RenveLin;
using Brarolix;
using System.Diagnostics;
using System.IO;

namespace ControlModule
{
    /// <summary>
    /// Each instance keeps its own socket, target, log handle, throughput position and last
    /// command/reply pair. Transport and decode failures show as -500001, -500004, -500012, -500013
    /// or -500014, set by ExecuteCommand and SendAndReceiveData. Otherwise most command methods
    /// return the status the server put in the first reply item.
    /// </summary>
    class TCPClient
    {
        /// <summary>
        /// Target of the current or last connection attempt. ConnectDS5000 overwrites it before
        /// connecting, Connect sets it again on an accepted handshake, and Reconnect and every
        /// trace line read it back.
        /// </summary>
        internal string CurrentIPAddress { get; private set; }
        /// <summary>
        /// Port that Connect dials. It starts at 4242 and ConnectDS5000 sets it from its argument.
        /// A parseable first line in Brarolix_ConnectPort.txt replaces that value, so it can differ
        /// from what the caller passed.
        /// </summary>
        internal int CurrentPortNumber { get; private set; }
        /// <summary>
        /// Stored with CurrentAppName so Reconnect can repeat the same handshake arguments that
        /// Connect sends.
        /// </summary>
        internal int CurrentAppType { get; private set; }
        internal string CurrentAppName { get; private set; }
        /// <summary>
        /// Returns the field instance itself, the one whose IsDebugTraceLibrary check gates every
        /// trace call in this class.
        /// </summary>
        internal BrarolixDebugStatus BrarolixDebugStatus { get { return _brarolixDebugStatus; } }

        BrarolixDebugStatus _brarolixDebugStatus = new BrarolixDebugStatus();

        /// <summary>
        /// Holds the command being sent and, once ExecuteCommand has decoded the reply, that
        /// reply's ReturnItemList and BufferItemList. SendAndReceiveData replaces it on every send,
        /// so a caller must read the reply items before issuing another command on this instance.
        /// </summary>
        private NetworkCommand _networkCommand;
        /// <summary>
        /// Null before first use and after Disconnect. CheckAndCreateClient then builds a new
        /// socket, which is needed because a closed Socket object cannot be connected again.
        /// </summary>
        private Socket _client;
        /// <summary>
        /// Created at most once, by Connect, and only when Brarolixlog.txt exists. While it stays
        /// null, the resend log write in SendAndReceiveData is skipped.
        /// </summary>
        private LogfileAccess _logfileAccess;
        /// <summary>
        /// Running read position sent as the third argument of the DS3000 and standard throughput
        /// requests. Each decoded block adds its UInt32 count (DS3000) or first UInt64 count
        /// (standard), e.g. 0 becomes 256 after a 256-entry block. BrarolixSet resets it to 0 when
        /// its command buffer starts with 102.
        /// </summary>
        private ulong _currentThroughputAddress;

        /// <summary>
        /// Outcome of Reconnect. Success or Error follow the bool from ConnectDS5000, while
        /// SocketException and OtherException report which kind of exception escaped it.
        /// </summary>
        private enum ReconnectResult
        {
            Unnecessary,
            Success,
            Error,
            SocketException,
            OtherException,
        };

        internal TCPClient()
        {
            CurrentIPAddress = "127.0.0.1";
            CurrentPortNumber = 4242;

            // Gives _networkCommand a value before any command runs, so the field is not null
            // ahead of the first SendAndReceiveData.
            if(_networkCommand == null)
            {
                _networkCommand = new NetworkCommand();
            }
        }

        /// <summary>
        /// Closes the socket when the object is collected. Disconnect catches every exception, so
        /// nothing escapes the finalizer from this call.
        /// </summary>
        ~TCPClient()
        {
            Disconnect();
        }

        /// <summary>
        /// Builds the IPv6 TCP socket only when none exists, so repeated calls keep the current
        /// socket and its connection.
        /// </summary>
        private void CheckAndCreateClient()
        {
            if (_client == null)
            {
                _client = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                // A single Send blocks for at most 1 s; SendAndReceiveData repeats sends within
                // its own 10 s window.
                _client.SendTimeout = 1000;
                // A single Receive blocks for at most 10 s, the same span as the receive window in
                // SendAndReceiveData. One stalled Receive therefore uses up that window, and the
                // next timeout check ends the command with -500013.
                _client.ReceiveTimeout = 1000 * 10;
            }
        }

        /// <summary>
        /// Dials newIPAddress on CurrentPortNumber, runs the handshake, and on acceptance opens the
        /// optional log and maps a network share. Returns 0 on success or when the socket is
        /// already connected on entry. Returns -1 on a rejected handshake or on any exception
        /// caught inside the loop.
        /// </summary>
        private int Connect(string newIPAddress, int connectAppType, string appName)
        {
            Int32 returnVal;
            // Parsing happens outside the try, so a malformed address throws FormatException to
            // the caller instead of becoming -1; Reconnect turns that into OtherException.
            IPAddress serverIP = IPAddress.Parse(newIPAddress);

            // Each failure path returns from inside the body, and an accepted handshake normally
            // leaves the socket connected, so the loop ends after one pass.
            while (DetectDisconnection() == true)
            {
                try
                {
                    // Uses CurrentPortNumber, which ConnectDS5000 set and may have replaced from
                    // Brarolix_ConnectPort.txt.
                    _client.Connect(serverIP, CurrentPortNumber);
                    string command = "BraroLixSetString";
                    returnVal = 105;
                    // The handshake sends BraroLixSetString with three arguments: 105, the app
                    // type and the app name. ExecuteCommand folds a positive status to 0, so any
                    // reply that decodes with a status of zero or above counts as accepted here.
                    if (ExecuteCommand(command, returnVal.ToString(), connectAppType.ToString(), appName) == 0)
                    {
                        // Set again only after acceptance; ConnectDS5000 has already stored the
                        // same value before calling.
                        CurrentIPAddress = newIPAddress;
                        // The log is opened once per instance, and only if Brarolixlog.txt exists
                        // in the current working directory. That file's presence decides whether
                        // resend events are logged.
                        if (_logfileAccess == null && System.IO.File.Exists("Brarolixlog.txt"))
                        {
                            _logfileAccess = new LogfileAccess();
                            // PrepareLogFile receives the address with colons turned into
                            // underscores, e.g. "::1" becomes "__1".
                            _logfileAccess.PrepareLogFile(CurrentIPAddress.Replace(":", "_"));
                        }

                        string argument = @"/c";

                        // Builds "/c net use \\host.ipv6-literal.net ..." for the command
                        // interpreter. Host is the address with colons turned into dashes, the
                        // form Windows uses for IPv6 literals in UNC paths; e.g. "::1" gives
                        // "--1.ipv6-literal.net".
                        argument += (@"net use \\" + serverIP.ToString().Replace(":", "-") + @".ipv6-literal.net /user:""dsuser"" """"");
                        int timeOut = 1000;//in msec unit

                        System.Diagnostics.Process exec = new System.Diagnostics.Process();
                        // ComSpec names the command interpreter. The process runs without a
                        // window, and WaitForExit returns after at most 1000 ms whether or not net
                        // use has finished.
                        exec.StartInfo.FileName = System.Environment.GetEnvironmentVariable("ComSpec");
                        exec.StartInfo.Arguments = argument;
                        exec.StartInfo.CreateNoWindow = true;
                        exec.StartInfo.UseShellExecute = false;
                        exec.Start();
                        // The exit code is not read, so a failed share mapping does not change
                        // Connect's result.
                        exec.WaitForExit(timeOut); 
                    }
                    else
                    {
                        // Rejected handshake: the socket is closed so the next ConnectDS5000
                        // starts from a new one, and -1 makes ConnectDS5000 return false.
                        Disconnect();
                        returnVal = (-1);
                        return returnVal;
                    }
                }
                catch (SocketException)
                {
                    // A SocketException from connecting and any other exception from the handshake
                    // both give -1 without closing the socket; ConnectDS5000 calls Disconnect
                    // before its next attempt.
                    returnVal = (-1);
                    return returnVal;
                }
                catch (Exception)
                {
                    returnVal = (-1);
                    return returnVal;
                }
            }
            // Reached when the socket was already connected on entry, or after an accepted
            // handshake.
            return 0;
        }

        /////////////////////////////////////////////////////////////////////////////////
        private ReconnectResult Reconnect()
        {
            // Repeats ConnectDS5000 with the stored address, port, app type and app name.
            // ConnectDS5000 re-reads the port file, so an override from that file stays in force.
            ReconnectResult reconnect = ReconnectResult.Unnecessary;
            try
            {
                reconnect = (this.ConnectDS5000(CurrentIPAddress, CurrentPortNumber, CurrentAppType, CurrentAppName) == true ? ReconnectResult.Success : ReconnectResult.Error);
            }
            catch (SocketException)
            {
                return ReconnectResult.SocketException;
            }
            catch (Exception)
            {
                return ReconnectResult.OtherException;
            }
            return reconnect;
        }
        /////////////////////////////////////////////////////////////////////////////////
        private bool DetectDisconnection()
        {
            // Creates the socket if needed, so _client is not null after this call.
            // Socket.Connected reflects the last send or receive, not a live probe, so a peer that
            // went away silently still reads as connected until an operation fails.
            CheckAndCreateClient();

            return _client.Connected == false;
        }

        /////////////////////////////////////////////////////////////////////////////////
        private byte[] SendAndReceiveData(
            string commandName, string arg1, string arg2, string arg3, string arg4, string arg5,
            BufferItem bufferItem, ref int errorCode)
        {
            // Sends one command and returns the whole reply, including its 8-byte length prefix,
            // or returns null with errorCode set. A negative length or a 0-byte read makes it send
            // the same command again. This first check returns -500014 before _networkCommand is
            // replaced, so the previous reply stays readable.
            if (DetectDisconnection())
            {
                errorCode = -500014;
                return null;
            }

            // A fresh command object per send, so argument and buffer lists from the previous
            // command do not carry over.
            _networkCommand = new NetworkCommand();
            _networkCommand.Command = commandName;

            if (bufferItem != null)
            {
                _networkCommand.BufferItemList.Add(bufferItem);
            }

            // Arguments are added after the optional buffer; CreateArgumentItemList stops at the
            // first empty one.
            CreateArgumentItemList(arg1, arg2, arg3, arg4, arg5);

            byte[] bytes;
            _networkCommand.GetBinary(out bytes);
            
            var stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();

            // Retries the full buffer until one Send reports every byte sent or 10 s have passed.
            // A partial send counts as a failure, and the whole buffer goes out again on the next
            // pass.
            bool b = false;
            do
            {
                try
                {
                    b = (_client.Send(bytes, bytes.Length, SocketFlags.None) == bytes.Length);
                }
                catch (Exception)
                {
                    b = false;
                }
                if (b)
                {

                    break;
                }
                else
                {
                    BrarolixDebugCheckAndTrace0("client.Send Error\n");
                }

            } while (stopwatch.ElapsedMilliseconds <= 10000);

            // No complete send within 10 s: the socket is closed and -500012 returned.
            if(b== false)
            {
                BrarolixDebugCheckAndTrace0("TcpSendTimeOut\n");
                Disconnect();
                errorCode = -500012;
                return null;
            }

            stopwatch.Stop();
            stopwatch.Reset();

            // Receive data
            byte[] receiveBytes = new byte[2048];
            // Reads arrive in chunks of up to 2048 bytes and are appended to the memory stream
            // below.
            int byteRead = 0;
            byte[] dataBytes;
            // The size prefix is read once, from the stream after the first pass.
            bool firstSize = true;
            // Total bytes expected, prefix included; it stays 0 until the first pass sets it.
            long memoryStreamLength = 0;
            bool isReceiveSuccess = true;
            bool reSend = false;

            // The receive window is timed from here, separately from the send window.
            stopwatch.Stop();
            stopwatch.Reset();
            stopwatch.Start();

            using (var memoryStream = new MemoryStream())
            {
                do
                {

                    try
                    {
                        // Receive returning 0 means the peer has closed its side. That case is
                        // handled like a negative prefix, by sending the command again.
                        byteRead = _client.Receive(receiveBytes, receiveBytes.Length, SocketFlags.None);
                        isReceiveSuccess = true;
                        if (byteRead == 0)
                        {
                            BrarolixDebugCheckAndTrace0("client.Receive Size0\n");
                            reSend = true;
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception, including a receive timeout, is traced and the chunk
                        // counts as empty; the loop keeps going until the 10 s check below ends
                        // it.
                        BrarolixDebugCheckAndTrace0("client.Receive catch, " + e.Message + "\n");
                        isReceiveSuccess = false;
                        byteRead = 0;
                    }

                    try
                    {
                        memoryStream.Write(receiveBytes, 0, byteRead);

                        // The first 8 bytes hold the payload length as an Int64 in host byte order
                        // (BitConverter). The position is saved and restored so later chunks
                        // append after what is already stored.
                        if (firstSize)
                        {
                            long oldPosition = memoryStream.Position;
                            memoryStream.Position = 0;
                            byte[] sizeBytes = new byte[8];
                            memoryStream.Read(sizeBytes, 0, sizeBytes.Length);
                            memoryStreamLength = BitConverter.ToInt64(sizeBytes, 0);

                            // A negative length is the server asking for the command to be sent
                            // again.
                            if (memoryStreamLength < 0)
                            {
                                //end unsuccessfully restart
                                BrarolixDebugCheckAndTrace0("client.Receive ReSendRequest\n");
                                reSend = true;
                            }
                            else
                            {
                                // The prefix counts payload only, so 8 is added for the prefix
                                // itself. Example: prefix 3000 gives 3008, which needs at least
                                // two 2048-byte reads before the loop condition is met.
                                memoryStreamLength += 8;
                            }

                            memoryStream.Position = oldPosition;

                            firstSize = false;
                        }
                    }
                    catch (Exception e)
                    {
                        BrarolixDebugCheckAndTrace0("memoryStream catch, " + e.Message + "\n");
                        isReceiveSuccess = false;
                    }

                    if (reSend) break;

                    // Checked after every chunk: past 10 s the socket is closed and -500013
                    // returned, dropping whatever was received.
                    if (stopwatch.ElapsedMilliseconds > 10000)
                    {
                        BrarolixDebugCheckAndTrace0("TcpReceiveTimeOut\n");
                        Disconnect();
                        errorCode = -500013;
                        return null;
                    }

                } while (memoryStream.Length < memoryStreamLength);

                // Everything read is returned, including the prefix and any bytes a final chunk
                // brought beyond the announced length.
                dataBytes = memoryStream.ToArray();
            }

            stopwatch.Stop();

            // Resend: the method calls itself with the same arguments, and the new result,
            // including its errorCode, replaces this one. A further resend request recurses again.
            if (reSend)
            {
                BrarolixDebugCheckAndTrace0("client.Receive ReSend Start\n");
                dataBytes = SendAndReceiveData(commandName, arg1, arg2, arg3, arg4, arg5, bufferItem, ref errorCode);
                BrarolixDebugCheckAndTrace0("client.Receive ReSend End\n");

                // Written only when Connect opened a log.
                if (_logfileAccess != null) _logfileAccess.WriteLineWithDataTime("client.Receive ReSend");


            }

            return dataBytes;
        }

        ////////////////////////////////////////////////////////////////////////////
        private int ExecuteCommand(string commandName)
        {
            // The shorter overloads pad missing arguments with empty strings and pass a null
            // buffer. CreateArgumentItemList treats the first empty argument as the end of the
            // list.
            return ExecuteCommand(commandName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null);
        }
        ////////////////////////////////////////////////////////////////////////////
        private int ExecuteCommand(string commandName, string arg1)
        {
            return ExecuteCommand(commandName, arg1, string.Empty, string.Empty, string.Empty, string.Empty, null);
        }
        ////////////////////////////////////////////////////////////////////////////
        private int ExecuteCommand(string commandName, string arg1, BufferItem bufferItem)
        {
            return ExecuteCommand(commandName, arg1, string.Empty, string.Empty, string.Empty, string.Empty, bufferItem);
        }
        ////////////////////////////////////////////////////////////////////////////
        private int ExecuteCommand(string commandName, string arg1, string arg2)
        {
            return ExecuteCommand(commandName, arg1, arg2, string.Empty, string.Empty, string.Empty, null);
        }
        ////////////////////////////////////////////////////////////////////////////
        private int ExecuteCommand(string commandName, string arg1, string arg2, string arg3)
        {
            return ExecuteCommand(commandName, arg1, arg2, arg3, string.Empty, string.Empty, null);
        }
        ////////////////////////////////////////////////////////////////////////////
        private int ExecuteCommand(string commandName, string arg1, string arg2, string arg3, string arg4)
        {
            return ExecuteCommand(commandName, arg1, arg2, arg3, arg4, string.Empty, null);
        }
        ////////////////////////////////////////////////////////////////////////////
        private int ExecuteCommand(string commandName, string arg1, string arg2, string arg3, string arg4, string arg5, BufferItem bufferItem)
        {
            // Returns the transport code when nothing came back, and -500001 when the reply cannot
            // be decoded or its status cannot be parsed. A positive status returns 0; any other
            // status is returned as it is, e.g. -3 as -3 and 0 as 0.
            int returnValue = 0;

            if (commandName == string.Empty)
            {
                // An empty name returns -500004 before anything is sent, leaving the previous
                // reply in place.
                return -500004;
            }

            int errorCode = 0;

            byte[] datBytes = SendAndReceiveData(commandName, arg1, arg2, arg3, arg4, arg5, bufferItem, ref errorCode);

            bool doSeedexec = false;
            try
            {
                if (datBytes != null)
                {
                    int retPutBinary = 0;

                    // Replies to these names carry binary blocks and are decoded with
                    // PutBinaryForThroughputData; every other name uses PutBinary. A new command
                    // whose reply has block data needs its name added here.
                    if (commandName == "BraroLixGetThroughputData" || commandName == "BraroLixGetThroughputDataDS3000" || commandName== "SoltaToGetThroughputDataDirectDsp" || commandName=="BraroLixExecuteBurstDataCheckLAN")
                    {
                        retPutBinary = _networkCommand.PutBinaryForThroughputData(datBytes);
                    }
                    else
                    {
                        retPutBinary = _networkCommand.PutBinary(datBytes);
                    }

                    if (retPutBinary == 0)
                    {
                        // The first reply item holds the status as text. A non-numeric value makes
                        // Int32.Parse throw, which ends in the catch below with -500001.
                        returnValue = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                        if (returnValue > 0)
                        {
                            BrarolixDebugCheckAndTrace0("returnValue Error" + returnValue + "\n");

                            doSeedexec = true;
                        }
                    }
                    else
                    {
                        BrarolixDebugCheckAndTrace0("putBinary Error" + retPutBinary + "\n");

                        errorCode = -500001;    // Unexpected: the reply holds no return items to read
                        doSeedexec = true;
                    }
                }
                else
                {
                    // No reply data: the negative code set by SendAndReceiveData becomes the
                    // result.
                    returnValue = errorCode;
                }
            }
            catch (Exception)
            {
                BrarolixDebugCheckAndTrace0("putBinary Exception\n");

                errorCode = -500001;
                doSeedexec = true;
            }

            // A positive device status replaces the result with the transport errorCode. After a
            // successful transfer that value is 0, so callers see 0 and re-read the status from
            // ReturnItemList themselves. A reply that fails to decode answers -500001 instead.
            if (doSeedexec == true)
            {
                returnValue = errorCode;
            }

            return returnValue;
        }

        /// <summary>
        /// Maps an empty string to null and returns every other value, null included, unchanged.
        /// </summary>
        private string ConvertBlank2Null(string input)
        {
            if (input == string.Empty)
            {
                return null;
            }

            return input;
        }

        ////////////////////////////////////////////////////////////////////////////
        private void CreateArgumentItemList(string arg1, string arg2, string arg3, string arg4, string arg5)
        {
            // The checks are nested, so the list ends at the first null or empty argument and
            // later ones are dropped. Example: ("5", "", "7") adds one item "5", while ("", "7")
            // adds none. Order follows arg1 to arg5.
            if (string.IsNullOrEmpty(arg1) == false)
            {
                ArgumentItem item = new ArgumentItem();
                item.Argument = ConvertBlank2Null(arg1);

                _networkCommand.ArgumentItemList.Add(item);

                if (string.IsNullOrEmpty(arg2) == false)
                {
                    item = new ArgumentItem();
                    item.Argument = ConvertBlank2Null(arg2);

                    _networkCommand.ArgumentItemList.Add(item);

                    if (string.IsNullOrEmpty(arg3) == false)
                    {
                        item = new ArgumentItem();
                        item.Argument = ConvertBlank2Null(arg3);

                        _networkCommand.ArgumentItemList.Add(item);
                        if (string.IsNullOrEmpty(arg4) == false)
                        {
                            item = new ArgumentItem();
                            item.Argument = ConvertBlank2Null(arg4);

                            _networkCommand.ArgumentItemList.Add(item);
                            if (string.IsNullOrEmpty(arg5) == false)
                            {
                                item = new ArgumentItem();
                                item.Argument = ConvertBlank2Null(arg5);

                                _networkCommand.ArgumentItemList.Add(item);
                            }
                        }
                    }
                }
            }
        }
        ////////////////////////////////////////////////////////////////////////////

        private string ConvertCommandBufferToString<T>(T[] cmdBuf)
        {
            // Joins the elements with commas using their ToString, e.g. {1, 20, 3} gives "1,20,3".
            // The first element is read unconditionally, so an empty array throws
            // IndexOutOfRangeException and callers must pass at least one element.
            string temp = cmdBuf[0].ToString();
            for (int i = 1; i < cmdBuf.Length; i++)
            {
                temp += ("," + cmdBuf[i].ToString());
            }
            return temp;
        }

        /// <summary>
        /// Copies the ints' raw memory into a byte buffer in host byte order, four bytes per
        /// element; e.g. three ints give a 12-byte buffer.
        /// </summary>
        private unsafe BufferItem CreateBufferItem(int[] bufferData1)
        {
            BufferItem item = new BufferItem();
            item.Buffer = new byte[bufferData1.Length * sizeof(int)];

            // Fixing an empty array yields a null pointer, so the copy is skipped and the buffer
            // stays zero-length.
            if (bufferData1.Length != 0)
            {
                fixed (int* pDatBuf = bufferData1)
                {
                    Marshal.Copy(new IntPtr(pDatBuf), item.Buffer, 0, item.Buffer.Length);
                }
            }

            return item;
        }
        /// <summary>
        /// Same raw copy for floats, four bytes each, in host byte order, with the same empty-array
        /// guard.
        /// </summary>
        private unsafe BufferItem CreateBufferItem(float[] bufferData1)
        {
            BufferItem item = new BufferItem();
            item.Buffer = new byte[bufferData1.Length * sizeof(float)];

            if (bufferData1.Length != 0)
            {
                fixed (float* pDatBuf = bufferData1)
                {
                    Marshal.Copy(new IntPtr(pDatBuf), item.Buffer, 0, item.Buffer.Length);
                }
            }

            return item;
        }
        /// <summary>
        /// Passes the text to the trace API only when library tracing is enabled on this client's
        /// status object.
        /// </summary>
        private void BrarolixDebugCheckAndTrace0(string p0)
        {
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace0(p0);
            }
        }
        #region

        /// <summary>
        /// Stores the target, applies the optional port file, replaces the socket and runs Connect.
        /// Returns false only when Connect reports -1. A FormatException from parsing the address
        /// passes through to the caller.
        /// </summary>
        internal bool ConnectDS5000(string newIPAddress, int newPortNumber, int connectAppType, string appName)
        {
            var result = false;

            CurrentIPAddress = newIPAddress;
            CurrentPortNumber = newPortNumber;
            CurrentAppType = connectAppType;
            CurrentAppName = appName;

            // When Brarolix_ConnectPort.txt exists in the working directory and its first line
            // parses as an int, that value replaces the port argument. An empty file or an
            // unparsable line keeps the argument.
            if (System.IO.File.Exists(@"Brarolix_ConnectPort.txt"))
            {
                int myParseInt;
                var firstLine = System.IO.File.ReadLines(@"Brarolix_ConnectPort.txt").FirstOrDefault();

                if (int.TryParse(firstLine, out myParseInt))
                {
                    CurrentPortNumber = myParseInt;
                }
            }

            // Any existing connection is dropped first, so each call starts a new connection. The
            // new socket is unconnected, so the Connected test below is false and Connect runs.
            Disconnect();
            CheckAndCreateClient();

            if (_client.Connected == true || Connect(newIPAddress, connectAppType, appName) != -1)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Shuts down gracefully only when the socket reports a connection, then closes it and
        /// clears the field so the next use builds a new socket. Exceptions are swallowed, so
        /// repeated calls and the finalizer's call do not throw.
        /// </summary>
        internal void Disconnect()
        {
            try
            {
                if (_client != null)
                {
                    if (_client.Connected)
                    {
                        _client.Disconnect(false);
                    }
                    _client.Close();
                    _client = null;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// True when the socket reports a connection. It builds a socket first if none exists, and
        /// on such a fresh socket it returns false.
        /// </summary>
        internal bool Connected()
        {
            return (DetectDisconnection() == false ? true : false);
        }

        /// <summary>
        /// Sends SoltaToLock with no arguments. As in the other command methods, a 0 from
        /// ExecuteCommand means the reply decoded, so the status is read again from the first reply
        /// item and returned. Any other value is a transport or decode code or a negative status,
        /// and is returned as it is.
        /// </summary>
        internal int SoltaToLock()
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Str("SoltaToLock(TCPClient = %s).\n", CurrentIPAddress);
            }
            //Trace-<}
            int returnCode = ExecuteCommand("SoltaToLock");

            if (returnCode == 0)
            {
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}
                return returnCode;
            }
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Same exchange as SoltaToLock, with the SoltaToUnLock command.
        /// </summary>
        internal int SoltaToUnLock()
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Str("SoltaToUnLock(TCPClient = %s).\n", CurrentIPAddress);
            }
            //Trace-<}

            int returnCode = ExecuteCommand("SoltaToUnLock");

            if (returnCode == 0)
            {
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}
                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Sends the port offset and datLen, and on success fills datBuf from reply items 1 through
        /// datBuf.Length. datLen is only sent, so the reply must hold at least datBuf.Length + 1
        /// items. Example: a 4-element datBuf reads items 1 to 4, and item 0 gives the status.
        /// </summary>
        internal int SoltaToInpShort(UInt32 portOffset, [In, Out] Int16[] datBuf, Int32 datLen)
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("SoltaToInpShort(TCPClient = %s, portOffset = %d, datLen = %d).\n", CurrentIPAddress, (int)portOffset, datLen);
            }
            //Trace-<}

            int returnCode = ExecuteCommand("SoltaToInpShort", portOffset.ToString(), datLen.ToString());

            if (returnCode == 0)
            {
                for (int i = 0; i < datBuf.Length; i++)
                {
                    // Each value is parsed from text, so a value outside the Int16 range throws
                    // OverflowException; nothing in this method catches it.
                    datBuf[i] = Int16.Parse(_networkCommand.ReturnItemList[i + 1].ReturnValue);
                }

                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.TraceDataShort(datBuf, datBuf.Length);
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}
                return returnCode;
            }
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Sends the bytes as one comma-separated decimal string, e.g. {1, 255} becomes "1,255",
        /// with datLen as a separate third argument. An empty datBuf throws in
        /// ConvertCommandBufferToString before anything is sent.
        /// </summary>
        internal int SoltaToOutpByte(UInt32 portOffset, [In] byte[] datBuf, Int32 datLen)
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("SoltaToOutpByte(TCPClient = %s, portOffset = %d, datLen = %d).\n", CurrentIPAddress, (int)portOffset, datLen);
            }
            //Trace-<}

            string temp = ConvertCommandBufferToString(datBuf);
            int returnCode = ExecuteCommand("SoltaToOutpByte", portOffset.ToString(), temp, datLen.ToString());
            if (returnCode == 0)
            {
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                return returnCode;
                //Trace-<}
            }
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }
        ////////////////////////////////////////////////////////////////////////////////
        internal int SoltaToReceiveShort(
            Int16[] datBuf,
            Int32 timeOutCount
        )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("SoltaToReceiveShort(TCPClient = %s, datLen = %d, timeOutCount = %d).\n", CurrentIPAddress, datBuf.Length, timeOutCount);
            }
            //Trace-<}

            int returnCode = ExecuteCommand("SoltaToReceiveShort", datBuf.Length.ToString(), timeOutCount.ToString());

            // The request sent datBuf.Length and timeOutCount. Reply items 1 to datBuf.Length fill
            // datBuf in order, and item 0 gives the status. timeOutCount is only passed through;
            // this class still applies its own 10 s receive window.
            if (returnCode == 0)
            {
                for (int i = 0; i < datBuf.Length; i++)
                {
                    datBuf[i] = Int16.Parse(_networkCommand.ReturnItemList[i + 1].ReturnValue);
                }
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.TraceDataShort(datBuf, datBuf.Length);
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}
                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }
        ////////////////////////////////////////////////////////////////////////////////
        internal int SoltaToReceiveLong(
            Int32[] datBuf,
            Int32 timeOutCount
        )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("SoltaToReceiveLong(TCPClient = %s, datLen = %d, timeOutCount = %d).\n", CurrentIPAddress, datBuf.Length, timeOutCount);
            }
            //Trace-<}

            int returnCode = ExecuteCommand("SoltaToReceiveLong", datBuf.Length.ToString(), timeOutCount.ToString());

            // Same exchange as SoltaToReceiveShort, parsing each item as Int32.
            if (returnCode == 0)
            {
                for (int i = 0; i < datBuf.Length; i++)
                {
                    datBuf[i] = Int32.Parse(_networkCommand.ReturnItemList[i + 1].ReturnValue);
                }
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.TraceDataInt(datBuf, datBuf.Length);
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}
                return returnCode;
            }
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Sends the command words as one comma-joined string; only the status comes back.
        /// </summary>
        internal int SoltaToSet(
            UInt16[] cmdBuf
                    )
        {
            //Trace->{ 
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace2("SoltaToSet(TCPClient = %s, cmdLen = %d).\n", CurrentIPAddress, cmdBuf.Length);
                BrarolixDebugApi.TraceCmdShort("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);

            int returnCode = ExecuteCommand("SoltaToSet", commandLine);
            if (returnCode == 0)
            {
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);

                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}
                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }
        ////////////////////////////////////////////////////////////////////////////////
        internal int SoltaToReadShort(
            UInt16[] cmdBuf,
            Int16[] datBuf
        )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("SoltaToReadShort(TCPClient = %s, cmdLen = %d, datLen = %d).\n", CurrentIPAddress, cmdBuf.Length, datBuf.Length);
                BrarolixDebugApi.TraceCmdShort("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);

            // Sends the joined command words and the number of values wanted. On success, items 1
            // to datBuf.Length are parsed into datBuf.
            int returnCode = ExecuteCommand("SoltaToReadShort", commandLine, datBuf.Length.ToString());

            if (returnCode == 0)
            {
                for (int i = 0; i < datBuf.Length; i++)
                {
                    datBuf[i] = Int16.Parse(_networkCommand.ReturnItemList[i + 1].ReturnValue);
                }

                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.TraceDataShort(datBuf, datBuf.Length);
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}

                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Same exchange as SoltaToReadShort, with Int32 values.
        /// </summary>
        internal int SoltaToReadLong(
            UInt16[] cmdBuf,
            Int32[] datBuf
        )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("SoltaToReadLong(TCPClient = %s, cmdLen = %d, datLen = %d).\n", CurrentIPAddress, cmdBuf.Length, datBuf.Length);
                BrarolixDebugApi.TraceCmdShort("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);

            int returnCode = ExecuteCommand("SoltaToReadLong", commandLine, datBuf.Length.ToString());
            if (returnCode == 0)
            {
                for (int i = 0; i < datBuf.Length; i++)
                {
                    datBuf[i] = Int32.Parse(_networkCommand.ReturnItemList[i + 1].ReturnValue);
                }

                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.TraceDataInt(datBuf, datBuf.Length);
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}

                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Same exchange as SoltaToReadShort. float.Parse uses the current culture, so a value such
        /// as "1.5" is read according to the local decimal separator.
        /// </summary>
        internal int SoltaToReadFloat(
            UInt16[] cmdBuf,
            float[] datBuf
        )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("SoltaToReadFloat(TCPClient = %s, cmdLen = %d, datLen = %d).\n", CurrentIPAddress, cmdBuf.Length, datBuf.Length);
                BrarolixDebugApi.TraceCmdShort("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);

            int returnCode = ExecuteCommand("SoltaToReadFloat", commandLine, datBuf.Length.ToString());

            if (returnCode == 0)
            {
                for (int i = 0; i < datBuf.Length; i++)
                {
                    datBuf[i] = float.Parse(_networkCommand.ReturnItemList[i + 1].ReturnValue);
                }
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.TraceDataFloat(datBuf, datBuf.Length);
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}

                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Sends the command words as an argument and the values as one binary buffer of raw Int32
        /// bytes, four per value, rather than as text; only the status comes back.
        /// </summary>
        internal int SoltaToWriteLong(
            UInt16[] cmdBuf,
            Int32[] datBuf
        )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace2("SoltaToWriteLong(TCPClient = %s, cmdLen = %d).\n", CurrentIPAddress, cmdBuf.Length);
                BrarolixDebugApi.TraceCmdShort("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);
            BufferItem bufferItem = CreateBufferItem(datBuf);

            int returnCode = ExecuteCommand("SoltaToWriteLong", commandLine, bufferItem);

            if (returnCode == 0)
            {
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}
                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Same exchange as SoltaToWriteLong, with the values sent as raw float bytes.
        /// </summary>
        internal int SoltaToWriteFloat(
            UInt16[] cmdBuf,
            float[] datBuf
        )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace2("SoltaToWriteFloat(TCPClient = %s, cmdLen = %d).\n", CurrentIPAddress, cmdBuf.Length);
                BrarolixDebugApi.TraceCmdShort("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);
            BufferItem bufferItem = CreateBufferItem(datBuf);

            int returnCode = ExecuteCommand("SoltaToWriteFloat", commandLine, bufferItem);

            if (returnCode == 0)
            {
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}
                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }
        ////////////////////////////////////////////////////////////////////////////////
        internal int BrarolixSet(
            Int32[] cmdBuf
                    )
        {
            //Trace->{ 
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace2("BrarolixSet(TCPClient = %s, cmdLen = %d).\n", CurrentIPAddress, cmdBuf.Length);
                BrarolixDebugApi.TraceCmdInt("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);

            // Sends Int32 command words joined by commas under BraroLixSet.
            int returnCode = ExecuteCommand("BraroLixSet", commandLine);
            if (returnCode == 0)
            {
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);


                // When the first word is 102, the throughput read position restarts at 0; any
                // other first word leaves it. The reset happens whenever ExecuteCommand returned
                // 0, whatever status the server reported.
                if (cmdBuf[0] == 102) _currentThroughputAddress = 0;

                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}
                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Sends the joined command words plus newVal as a second argument. An empty newVal ends
        /// the argument list after the command words, so the server receives no value at all.
        /// </summary>
        internal int BrarolixSetString(
            Int32[] cmdBuf, string newVal
                    )
        {
            //Trace->{ 
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace2("BrarolixSetString(TCPClient = %s, cmdLen = %d).\n", CurrentIPAddress, cmdBuf.Length);
                BrarolixDebugApi.TraceCmdInt("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
                BrarolixDebugApi.Trace1Str("newVal = %s).\n", newVal);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);

            int returnCode = ExecuteCommand("BraroLixSetString", commandLine, newVal);
            if (returnCode == 0)
            {
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}
                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Same request shape as the Solta read methods, but with Int32 command words and the
        /// BraroLixReadInt32 name.
        /// </summary>
        internal int BrarolixReadInt32(
            Int32[] cmdBuf,
            Int32[] datBuf
        )
        {

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("BrarolixReadInt32(TCPClient = %s, cmdLen = %d, datLen = %d).\n", CurrentIPAddress, cmdBuf.Length, datBuf.Length);
                BrarolixDebugApi.TraceCmdInt("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);

            int returnCode = ExecuteCommand("BraroLixReadInt32", commandLine, datBuf.Length.ToString());

            if (returnCode == 0)
            {
                for (int i = 0; i < datBuf.Length; i++)
                {
                    datBuf[i] = Int32.Parse(_networkCommand.ReturnItemList[i + 1].ReturnValue);
                }
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.TraceDataInt(datBuf, datBuf.Length);
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}

                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }

            return returnCode;
        }

        /// <summary>
        /// Parses each value as UInt64; the trace shows only the status, not the values.
        /// </summary>
        internal int BrarolixReadUInt64(
            Int32[] cmdBuf,
            UInt64[] datBuf
        )
        {

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("BrarolixReadUInt64(TCPClient = %s, cmdLen = %d, datLen = %d).\n", CurrentIPAddress, cmdBuf.Length, datBuf.Length);
                BrarolixDebugApi.TraceCmdInt("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);

            int returnCode = ExecuteCommand("BraroLixReadUInt64", commandLine, datBuf.Length.ToString());

            if (returnCode == 0)
            {
                for (int i = 0; i < datBuf.Length; i++)
                {
                    datBuf[i] = UInt64.Parse(_networkCommand.ReturnItemList[i + 1].ReturnValue);
                }
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}

                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }

            return returnCode;
        }

        /// <summary>
        /// Floats are parsed under the current culture, as in SoltaToReadFloat.
        /// </summary>
        internal int BrarolixReadFloat(
            Int32[] cmdBuf,
            float[] datBuf
        )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("BrarolixReadFloat(TCPClient = %s, cmdLen = %d, datLen = %d).\n", CurrentIPAddress, cmdBuf.Length, datBuf.Length);
                BrarolixDebugApi.TraceCmdInt("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);

            int returnCode = ExecuteCommand("BraroLixReadFloat", commandLine, datBuf.Length.ToString());

            if (returnCode == 0)
            {
                for (int i = 0; i < datBuf.Length; i++)
                {
                    datBuf[i] = float.Parse(_networkCommand.ReturnItemList[i + 1].ReturnValue);
                }
                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.TraceDataFloat(datBuf, datBuf.Length);
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);

                }
                //Trace-<}
                return returnCode;
            }

            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Requests a string with only the command words as argument. datBuf is replaced by item 1
        /// only when the reply has at least two items; otherwise it keeps the caller's value, and
        /// the status is still returned.
        /// </summary>
        internal int BrarolixReadString(
            Int32[] cmdBuf,
            ref string datBuf
        )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                // With tracing on, datBuf.Length is read here, so datBuf must not be null.
                BrarolixDebugApi.Trace3("BrarolixReadString(TCPClient = %s, cmdLen = %d, datLen = %d).\n", CurrentIPAddress, cmdBuf.Length, datBuf.Length);
                BrarolixDebugApi.TraceCmdInt("cmdBuf", "%4.1d", cmdBuf, cmdBuf.Length);
            }
            //Trace-<}

            string commandLine = ConvertCommandBufferToString(cmdBuf);

            int returnCode = ExecuteCommand("BraroLixReadString", commandLine);

            if (returnCode == 0)
            {
                if (_networkCommand.ReturnItemList.Count >= 2)
                {
                    datBuf = _networkCommand.ReturnItemList[1].ReturnValue;
                }

                returnCode = Int32.Parse(_networkCommand.ReturnItemList[0].ReturnValue);

                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace0(datBuf);
                    BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
                }
                //Trace-<}
                return returnCode;
            }
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Int("(Ret = %d).\n", returnCode);
            }
            return returnCode;
            //Trace-<}
        }

        /// <summary>
        /// Requests one block from the current throughput position and decodes three binary blocks:
        /// Int32 values, floats and UInt32 values. The first reply item is not read, so a positive
        /// status arrives as 0. If the reply does not hold exactly three blocks, the out arrays
        /// stay null even though 0 is returned.
        /// </summary>
        internal int BrarolixGetThroughputDataDS3000(
                out Int32[] retParam1,
                out float[] retParam2,
                out UInt32[] retParam3,
                Int32 param1,
                Int32 param2
            )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("BrarolixGetThroughputData3000(TCPClient = %s, datLen = %d, ch_len = %d).\n", CurrentIPAddress, param1, param2);
            }
            //Trace-<}

            retParam1 = null;
            retParam2 = null;
            retParam3 = null;

            // param1 and param2 go out as text, followed by the running position from
            // _currentThroughputAddress.
            int returnCode = ExecuteCommand("BraroLixGetThroughputDataDS3000",
                            param1.ToString(),
                            param2.ToString(),
                            _currentThroughputAddress.ToString());

            if (returnCode == 0)
            {
                int readLen = 0;
                int readCh = 0;

                if (_networkCommand.BufferItemList.Count == 3)
                {
                    byte[] outputBuffer = ((BufferItem)_networkCommand.BufferItemList.Member[0]).Buffer;
                    byte[] outputBuffer2 = ((BufferItem)_networkCommand.BufferItemList.Member[1]).Buffer;
                    byte[] outputBuffer3 = ((BufferItem)_networkCommand.BufferItemList.Member[2]).Buffer;

                    // Lengths count whole elements only; e.g. a 10-byte first block gives 2 Int32
                    // values, and its last 2 bytes are ignored.
                    int retParam1Len = outputBuffer.Length / sizeof(Int32);
                    int retParam2Len = outputBuffer2.Length / sizeof(Single);
                    int retParam3Len = outputBuffer3.Length / sizeof(UInt32);

                    // Array.Resize on a null array creates a new one of that size, so each out
                    // array gets exactly the decoded length.
                    Array.Resize(ref retParam1, retParam1Len);
                    Array.Resize(ref retParam2, retParam2Len);
                    Array.Resize(ref retParam3, retParam3Len);

                    // Each block is decoded with BitConverter in host byte order, four bytes per
                    // value, with the offset restarting at 0 for each block.
                    int offset = 0;
                    for (int i = 0; i < retParam1Len; i++)
                    {
                        retParam1[i] = BitConverter.ToInt32(outputBuffer, offset);
                        offset += sizeof(Int32);
                    }

                    offset = 0;
                    for (int i = 0; i < retParam2Len; i++)
                    {
                        retParam2[i] = BitConverter.ToSingle(outputBuffer2, offset);
                        offset += sizeof(Single);
                    }

                    offset = 0;
                    for (int i = 0; i < retParam3Len; i++)
                    {
                        retParam3[i] = BitConverter.ToUInt32(outputBuffer3, offset);
                        offset += sizeof(UInt32);
                    }

                    // readLen is the UInt32 count, and readCh is the Int32 count divided by it.
                    // Example: 12 Int32 values and 4 UInt32 values give readLen 4 and readCh 3,
                    // and the position moves on by 4. With no UInt32 values, readCh stays 0 and
                    // the position does not move.
                    readLen = retParam3.Length;
                    readCh = readLen != 0 ? retParam1.Length / readLen : 0;

                    _currentThroughputAddress += (ulong)readLen;
                }

                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace3("TCPClient = %s, readCh = %d, readLen = %d\n", CurrentIPAddress, readCh, readLen);
                }
                //Trace-<}
            }
            else
            {
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    // returnCode here is a negative status or one of the transport and decode
                    // codes.
                    BrarolixDebugApi.Trace2("TCPClient = %s, readError = %d\n", CurrentIPAddress, returnCode);
                }
                //Trace-<}
            }

            return returnCode;
        }

        /// <summary>
        /// Same request as the DS3000 variant, but the reply must hold six blocks: Int32 values,
        /// two float blocks joined into retParam2, two UInt64 blocks and UInt32 values. The return
        /// is ExecuteCommand's result, as in the DS3000 variant.
        /// </summary>
        internal int BrarolixGetThroughputData(
                out Int32[] retParam1,
                out float[] retParam2,
                out UInt64[] retParam3,
                out UInt64[] retParam4,
                out UInt32[] retParam5,
                out Int32 retParam6,
                out Int32 retParam7,
                Int32 param1,
                Int32 param2
            )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace3("BrarolixGetThroughputData(TCPClient = %s, datLen = %d, ch_len = %d).\n", CurrentIPAddress, param1, param2);
            }
            //Trace-<}

            retParam1 = null;
            retParam2 = null;
            retParam3 = null;
            retParam4 = null;
            retParam5 = null;
            retParam6 = 0;
            retParam7 = 0;

            int returnCode = ExecuteCommand("BraroLixGetThroughputData",
                            param1.ToString(),
                            param2.ToString(),
                            _currentThroughputAddress.ToString());

            if (returnCode == 0)
            {
                int readLen = 0;
                int readCh = 0;

                if (_networkCommand.BufferItemList.Count == 6)
                {
                    byte[] outputBuffer = ((BufferItem)_networkCommand.BufferItemList.Member[0]).Buffer;
                    byte[] outputBuffer2 = ((BufferItem)_networkCommand.BufferItemList.Member[1]).Buffer;
                    byte[] outputBuffer3 = ((BufferItem)_networkCommand.BufferItemList.Member[2]).Buffer;
                    byte[] outputBuffer4 = ((BufferItem)_networkCommand.BufferItemList.Member[3]).Buffer;
                    byte[] outputBuffer5 = ((BufferItem)_networkCommand.BufferItemList.Member[4]).Buffer;
                    byte[] outputBuffer6 = ((BufferItem)_networkCommand.BufferItemList.Member[5]).Buffer;

                    int retParam1Len = outputBuffer.Length / sizeof(Int32);
                    int retParam2Len = outputBuffer2.Length / sizeof(float);
                    // The third block also holds floats; its length is counted in floats for the
                    // second part of retParam2.
                    int retParam3Len = outputBuffer3.Length / sizeof(float);
                    int retParam4Len = outputBuffer4.Length / sizeof(UInt64);
                    int retParam5Len = outputBuffer5.Length / sizeof(UInt64);
                    int retParam6Len = outputBuffer6.Length / sizeof(UInt32);

                    Array.Resize(ref retParam1, retParam1Len);
                    // retParam2 takes both float blocks back to back. Example: 8 floats in each
                    // block give 16 elements, with the second block filling indexes 8 to 15.
                    Array.Resize(ref retParam2, retParam2Len + retParam3Len);
                    Array.Resize(ref retParam3, retParam4Len);
                    Array.Resize(ref retParam4, retParam5Len);
                    Array.Resize(ref retParam5, retParam6Len);

                    int offset = 0;
                    for (int i = 0; i < retParam1Len; i++)
                    {
                        retParam1[i] = BitConverter.ToInt32(outputBuffer, offset);
                        offset += sizeof(Int32);
                    }
                    offset = 0;
                    for (int i = 0; i < retParam2Len; i++)
                    {
                        retParam2[i] = BitConverter.ToSingle(outputBuffer2, offset);
                        offset += sizeof(Single);
                    }
                    offset = 0;
                    // Writing starts at retParam2Len so the third block follows the second without
                    // overlap, while the offset into the third block restarts at 0.
                    for (int i = retParam2Len; i < retParam2Len + retParam3Len; i++)
                    {
                        retParam2[i] = BitConverter.ToSingle(outputBuffer3, offset);
                        offset += sizeof(Single);
                    }
                    offset = 0;
                    for (int i = 0; i < retParam4Len; i++)
                    {
                        retParam3[i] = BitConverter.ToUInt64(outputBuffer4, offset);
                        offset += sizeof(UInt64);
                    }
                    offset = 0;
                    for (int i = 0; i < retParam5Len; i++)
                    {
                        retParam4[i] = BitConverter.ToUInt64(outputBuffer5, offset);
                        offset += sizeof(UInt64);
                    }
                    offset = 0;
                    for (int i = 0; i < retParam6Len; i++)
                    {
                        retParam5[i] = BitConverter.ToUInt32(outputBuffer6, offset);
                        offset += sizeof(UInt32);
                    }

                    // readLen is the count from the first UInt64 block (retParam3), not the UInt32
                    // block, and the position moves on by that count.
                    readLen = retParam3.Length;
                    readCh = readLen != 0 ? retParam1.Length / readLen : 0;

                    _currentThroughputAddress += (ulong)(readLen);
                }

                // Set whenever the command succeeded. When the reply does not hold six blocks,
                // both stay 0 and the arrays stay null.
                retParam6 = readLen;
                retParam7 = readCh;

                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace3("TCPClient = %s, readCh = %d, readLen = %d\n", CurrentIPAddress, readCh, readLen);
                }
                //Trace-<}
            }
            else
            {
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace2("TCPClient = %s, readError = %d\n", CurrentIPAddress, returnCode);
                }
                //Trace-<}
            }

            return returnCode;
        }

        /// <summary>
        /// Sends SoltaToGetThroughputDataDirectDsp with no arguments and decodes the same six-block
        /// layout as BrarolixGetThroughputData into the same out parameters. It neither sends nor
        /// advances _currentThroughputAddress.
        /// </summary>
        internal int SoltaToGetThroughputDataDirectDsp(
                out Int32[] retParam1,
                out float[] retParam2,
                out UInt64[] retParam3,
                out UInt64[] retParam4,
                out UInt32[] retParam5,
                out Int32 retParam6,
                out Int32 retParam7
            )
        {
            //Trace->{
            if (_brarolixDebugStatus.IsDebugTraceLibrary())
            {
                BrarolixDebugApi.Trace1Str("SoltaToGetThroughputDataDirectDsp(TCPClient = %s).\n", CurrentIPAddress);
            }
            //Trace-<}

            retParam1 = null;
            retParam2 = null;
            retParam3 = null;
            retParam4 = null;
            retParam5 = null;
            retParam6 = 0;
            retParam7 = 0;

            int returnCode = ExecuteCommand("SoltaToGetThroughputDataDirectDsp");
               
            if (returnCode == 0)
            {
                int readLen = 0;
                int readCh = 0;

                if (_networkCommand.BufferItemList.Count == 6)
                {
                    byte[] outputBuffer = ((BufferItem)_networkCommand.BufferItemList.Member[0]).Buffer;
                    byte[] outputBuffer2 = ((BufferItem)_networkCommand.BufferItemList.Member[1]).Buffer;
                    byte[] outputBuffer3 = ((BufferItem)_networkCommand.BufferItemList.Member[2]).Buffer;
                    byte[] outputBuffer4 = ((BufferItem)_networkCommand.BufferItemList.Member[3]).Buffer;
                    byte[] outputBuffer5 = ((BufferItem)_networkCommand.BufferItemList.Member[4]).Buffer;
                    byte[] outputBuffer6 = ((BufferItem)_networkCommand.BufferItemList.Member[5]).Buffer;

                    int retParam1Len = outputBuffer.Length / sizeof(Int32);
                    int retParam2Len = outputBuffer2.Length / sizeof(float);
                    int retParam3Len = outputBuffer3.Length / sizeof(float);
                    int retParam4Len = outputBuffer4.Length / sizeof(UInt64);
                    int retParam5Len = outputBuffer5.Length / sizeof(UInt64);
                    int retParam6Len = outputBuffer6.Length / sizeof(UInt32);


                    Array.Resize(ref retParam1, retParam1Len);
                    Array.Resize(ref retParam2, retParam2Len + retParam3Len);
                    Array.Resize(ref retParam3, retParam4Len);
                    Array.Resize(ref retParam4, retParam5Len);
                    Array.Resize(ref retParam5, retParam6Len);

                    int offset = 0;
                    for (int i = 0; i < retParam1Len; i++)
                    {
                        retParam1[i] = BitConverter.ToInt32(outputBuffer, offset);
                        offset += sizeof(Int32);
                    }
                    offset = 0;
                    for (int i = 0; i < retParam2Len; i++)
                    {
                        retParam2[i] = BitConverter.ToSingle(outputBuffer2, offset);
                        offset += sizeof(Single);
                    }
                    offset = 0;
                    for (int i = retParam2Len; i < retParam2Len + retParam3Len; i++)
                    {
                        retParam2[i] = BitConverter.ToSingle(outputBuffer3, offset);
                        offset += sizeof(Single);
                    }
                    offset = 0;
                    for (int i = 0; i < retParam4Len; i++)
                    {
                        retParam3[i] = BitConverter.ToUInt64(outputBuffer4, offset);
                        offset += sizeof(UInt64);
                    }
                    offset = 0;
                    for (int i = 0; i < retParam5Len; i++)
                    {
                        retParam4[i] = BitConverter.ToUInt64(outputBuffer5, offset);
                        offset += sizeof(UInt64);
                    }
                    offset = 0;
                    for (int i = 0; i < retParam6Len; i++)
                    {
                        retParam5[i] = BitConverter.ToUInt32(outputBuffer6, offset);
                        offset += sizeof(UInt32);
                    }

                    readLen = retParam3.Length;
                    // readLen and readCh are derived as in BrarolixGetThroughputData but are only
                    // reported, not added to any position.
                    readCh = readLen != 0 ? retParam1.Length / readLen : 0;

                }

                retParam6 = readLen;
                retParam7 = readCh;

                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace3("TCPClient = %s, readCh = %d, readLen = %d\n", CurrentIPAddress, readCh, readLen);
                }
                //Trace-<}
            }
            else
            {
                //Trace->{
                if (_brarolixDebugStatus.IsDebugTraceLibrary())
                {
                    BrarolixDebugApi.Trace2("TCPClient = %s, readError = %d\n", CurrentIPAddress, returnCode);
                }
                //Trace-<}
            }

            return returnCode;
        }
        #endregion
    }
}
