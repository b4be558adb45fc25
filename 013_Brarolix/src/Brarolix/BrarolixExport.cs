using System;
using System.Net;
using System.Text;
using System.Runtime.InteropServices;
using RGiesecke.DllExport;

namespace Brarolix
{
    //BrarolixManageまたはVBWrapperから呼び出されるAPI定義
    public class BrarolixExport
    {
        /// <summary>
        /// Hands the caller a new instance. Every other export takes that instance as its first
        /// argument, so it must stay alive until Dispose is called.
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static BrarolixApi CreateBrarolix()
        {
			return new BrarolixApi();
        }
        
        /// <summary>
        /// Ends the use of an instance made by CreateBrarolix. Do not pass it to any export after
        /// this.
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static void Dispose(BrarolixApi soltato)
        {
			soltato.Dispose();
        }
        
        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     Establish a connection with a DS5000 machine.
        /// Descriptive Example:
        ///     bool connectDS5000 = ConnectDS5000(soltato, AdrsIPString.Text, Convert.ToInt32(TxtPort.Text), 1, "");
        /// Parameter Outline:
        ///     newIPAddress:
        ///         Specify IP Address of a machine which you want to connect with.
        ///         Connecting DS5000 IP Address can be designated. (ex."172.16.0.10")
        ///     newPortNumber:
        ///         Port number of destination for connection. Normally it is 4000.
        ///     connectAppType:
        ///         1) When a user controls it through network
        ///         2) When another application controls it directly 
        ///     appName:("")
        ///         When the connection from a network is permitted, send an application name in string.
        ///         If you connect it with the same application, the character string which has been sent first becomes valid.
        /// Return value:
        ///     true:
        ///         Connection normal termination
        ///     false:
        ///         Connection error
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static bool ConnectDS5000(BrarolixApi soltato, string newIPAddress, int newPortNumber, int connectAppType, string appName)
        {
			return soltato.ConnectDS5000(newIPAddress, newPortNumber, connectAppType, appName);
        }

        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     To cut a communication line with a DS5000 machine
        /// Descriptive Example:
        ///     DisconnectDS5000(soltato);
        /// Parameter Outline:()
        /// Return value:
        ///     None
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static void DisconnectDS5000(BrarolixApi soltato)
        {
			soltato.DisconnectDS5000();
        }

        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     Retrieving an IP Address from ds in the same network 
        ///     You can use it only by an administrator authorized application.
        /// Descriptive Example:
        ///     none
        /// Parameter Outline:
        ///     strOwnIPAddress:
        ///         IP address of the computer where DS-HS812 connected.
        ///         Specify IP address where DS is connected.
        /// Return value:
        ///     >=0
        ///         Number of sets of IP addresses of DS made retrieving
        ///     <0
        ///         When respective error occur, respective negative value returns.
        ///		-1:Invalid IP address string
        ///		-2:Error in network initialization
        ///		-3:Error related to starting of thread
        ///		-4:Error related to transfering retrieving packet
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int SearchUnit(BrarolixApi soltato, string strOwnIPAddress)
        {
            int ret = 0;
            IPAddress ipAddress;
            // IPAddress.TryParse also accepts forms other than dotted IPv4. Only a string it
            // cannot parse gives -1 here, before any network work; other negative codes come from
            // the instance.
            if (IPAddress.TryParse(strOwnIPAddress, out ipAddress))
            {	// Conversion OK.
				ret = soltato.SearchUnit(ipAddress);
            }
            else
            {
                ret = -1;
            }
            return ret;
        }

        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     Retrieving an IP Address from ds in the same network 
        ///     You can use it only by an administrator authorized application.
        /// Descriptive Example:
        ///     none
        /// Parameter Outline:
        ///     strOwnIPAddress:
        ///         IP address of the computer where DS-HS812 connected.
        ///         Specify IP address where DS is connected.
        ///     portNumber:
        ///         Number of port to be used for transmitting search packet
        /// Return value:
        ///     >=0
        ///         Number of sets of IP addresses of DS made retrieving
        ///     <0
        ///         When each error occur, each negative value returns.
        ///		-1:Invalid IP address string
        ///		-2:Error in network initialization
        ///		-3:Error related to starting of thread
        ///		-4:Error related to transfering retrieving packet
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int SearchUnitSpecifiedPort(BrarolixApi soltato, string strOwnIPAddress, int portNumber)
        {
            int ret = 0;
            IPAddress ipAddress;
            // Same rule as SearchUnit: -1 is produced locally for an unparsable string, and
            // portNumber is passed on unchecked.
            if (IPAddress.TryParse(strOwnIPAddress, out ipAddress))
            {
                ret = soltato.SearchUnit(ipAddress, portNumber);
            }
            else
            {
                ret = -1;
            }
            return ret;
        }

        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     Getting the IP Address of a DS within a specified Index.
        ///     When retrieving it for the first time, the IP address of the DS header will be sent back.
        /// Descriptive Example:
        ///     none
        /// Parameter Outline:
        ///     index:
        ///         Designate of how many IP addresses were made retrieving.
        ///         0 for starters.
        ///     ipAddress:
        ///         It stores IP Address at an address designated for DS made retrieving.
        ///         Period information will be stored as character string.(ex."172.16.0.30")
        /// Return value:
        ///     Less than respective value means that there will be an error.
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int GetUnitIPAddress(BrarolixApi soltato, int index, StringBuilder ipAddress)
        {
			return soltato.GetUnitIPAddress(index, ipAddress);
        }

        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     Locks the DS driver.
        ///     The DS driver provides an Exclusive Control by using mutex objects.
        ///     That mutex object has been intended for the exclusive control between
        ///     threads in a button handler or for the exclusive control between the 
        ///     DS program and the DS driver.
        ///     The DS driver is locked except when this function is applied.
        ///     Use this function only to execute exclusive-control 
        ///     processing between multiple functions of the DS driver.
        ///     Use this function within a pair with the function SoltaToUnLock.
        ///     Only the program that generated the lock can unlock it.
        /// Descriptive Example:
        ///     none
        /// Parameter Outline:
        ///     none
        /// Return value:
        ///     0==OK
        ///	   <0==NG
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int SoltaToLock(BrarolixApi soltato)
        {
			return soltato.SoltaToLock();
        }

        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     Unlocks the DS driver.
        ///     Use this function within a pair with the function SoltaToLock.
        ///     Only the program that generated the lock can unlock it.
        /// Descriptive Example:
        ///     none
        /// Parameter Outline:
        ///     none
        /// Return value:
        ///     0==OK
        ///	   <0==NG
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int SoltaToUnLock(BrarolixApi soltato)
        {
			return soltato.SoltaToUnLock();
        }

        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Function:
        ///     Issues the command to the DS.
        /// Descriptive Example:
        ///     SoltaToSet(soltato, CMDBUF, CMDLENGTH);
        /// Parameter Outline:
        ///     cmdPtr:
        ///         Command Information         
        ///     cmdLen:
        ///         Command length 
        /// Return value:
        ///     0==OK
        ///	   <0==NG
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int SoltaToSet(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen)
        {
			// SoltaTo* commands are 16-bit words, while Brarolix* commands below are 32-bit words.
			// cmdPtr must point to at least cmdLen elements of the matching width.
			return soltato.SoltaToSet(CopyToUInt16Array(cmdPtr, cmdLen));
        }

        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     Gets data with 16-bit format from the DS.
        /// Descriptive Example:
        ///     SoltaToReadShort(soltato, CMDBUF, CMDLENGTH, out tmpBuf, LENGTH);
        /// Parameter OutLine:
        ///     cmdPtr:
        ///         Command Information
        ///     cmdLen:
        ///         Command length
        ///     datBuf:
        ///         Get Data
        ///     datLen:
        ///         Get Data Length
        /// Return value:
        ///     0==OK
        ///	   <0==NG
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int SoltaToReadShort(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen, out short[] datBuf, int datLen)
        {
            // datLen reaches the instance only as the length of this freshly allocated array. The
            // array is always created, even if the read then fails.
            datBuf = new short[datLen];
			return soltato.SoltaToReadShort(CopyToUInt16Array(cmdPtr, cmdLen), datBuf);
		}

		/// <summary>
		/// 【製品用】（ユーザー・リリース版のＤＬＬ）
		/// 【Help in English】
		/// Description:
		///     Gets data with 32-bit format from the DS.
		/// Descriptive Example:
		///     SoltaToReadLong(soltato, CMDBUF, CMDLENGTH, out tmpBuf, LENGTH);
		/// Parameter OutLine:
		///     cmdPtr:
		///         Command Information
		///     cmdLen:
		///         Command length
		///     datBuf:
		///         Get Data
		///     datLen:
		///         Get Data Length
		/// Return value:
		///     0==OK
		///	   <0==NG
		/// </summary>
		[DllExport(CallingConvention.StdCall)]
        public static int SoltaToReadLong(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen, out int[] datBuf, int datLen)
        {
            // As in SoltaToReadShort, the requested count is carried only by the array length.
            datBuf = new int[datLen];
			return soltato.SoltaToReadLong(CopyToUInt16Array(cmdPtr, cmdLen), datBuf);
        }

        // SoltaToReadFloat
        [DllExport(CallingConvention.StdCall)]
        public static int SoltaToReadFloat(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen, out float[] datBuf, int datLen)
        {
            // As in SoltaToReadShort, the requested count is carried only by the array length.
            datBuf = new float[datLen];
		    return soltato.SoltaToReadFloat(CopyToUInt16Array(cmdPtr, cmdLen), datBuf);
        }

        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     16-bit format data acquisition request function from DS
        /// Descriptive Example:
        ///     SoltaToReceiveShort(soltato, out tmpBuf, LENGTH, 0);
        /// Parameter OutLine:
        ///     datBuf:
        ///         Get Data
        ///     datLen:
        ///         Get Data Length
        ///     timeOutCount(MAX1000):
        ///         Time-out time (sec) when requesting to acquire data
        /// Return value:
        ///     0==OK
        ///	   <0==NG
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int SoltaToReceiveShort(BrarolixApi soltato, out short[] datBuf, int datLen, int timeOutCount)
        {
            // The number of values to receive is given only by datBuf's length. timeOutCount is
            // passed on without checking the documented maximum.
            datBuf = new short[datLen];
            return soltato.SoltaToReceiveShort(datBuf, timeOutCount);
        }

        // SoltaToReceiveLong
        [DllExport(CallingConvention.StdCall)]
        public static int SoltaToReceiveLong(BrarolixApi soltato, out int[] datBuf, int datLen, int timeOutCount)
        {
            // As in SoltaToReceiveShort, the count is carried only by the array length.
            datBuf = new int[datLen];
			return soltato.SoltaToReceiveLong(datBuf, timeOutCount);
        }

        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     Sending data with 32-bit format to DS
        /// Descriptive Example:
        ///     SoltaToWriteLong(soltato, CMDBUF, CMDLENGTH, datBuf, datLen);
        /// Parameter OutLine:
        ///     cmdPtr:
        ///         Command Information
        ///     cmdLen:
        ///         Command length
        ///     datBuf:
        ///         Data to send
        ///     datLen:
        ///         Data Length
        /// Return value:
        ///     0==OK
        ///	   <0==NG
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int SoltaToWriteLong(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen, IntPtr datBuf, int datLen)
        {
			// The command is converted to 16-bit words and the data to 32-bit ints. Both buffers
			// are copied before the call, so the caller's memory is not touched afterwards.
			return soltato.SoltaToWriteLong(CopyToUInt16Array(cmdPtr, cmdLen), CopyToInt32Array(datBuf, datLen));
        }

        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     Transfers data with 32-bit format of floating point type to DS
        /// Descriptive Example:
        ///     SoltaToWriteFloat(soltato, CMDBUF, CMDLENGTH, tmpBuf, LENGTH);
        /// Parameter OutLine:
        ///     cmdPtr:
        ///         Command Information
        ///     cmdLen:
        ///         Command length
        ///     datBuf:
        ///         Data to send
        ///     datLen:
        ///         Data Length
        /// Return value:
        ///     0==OK
        ///	   <0==NG
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int SoltaToWriteFloat(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen, IntPtr datBuf, int datLen)
        {
			// As in SoltaToWriteLong, but the data buffer is read as 32-bit floats.
			return soltato.SoltaToWriteFloat(CopyToUInt16Array(cmdPtr, cmdLen), CopyToFloatArray(datBuf, datLen));
        }
	
        /// <summary>
        /// 【製品用】（ユーザー・リリース版のＤＬＬ）
        /// 【Help in English】
        /// Description:
        ///     Transfers a large volume of SENSOR data SAMPLE data
        ///     acquired by a DS5000 machine to a computer.
        ///     (This function is used only for the DS5000 machine.)
        /// Descriptive Example:
        ///     none
        /// Parameter Outline:
        ///     retParam1, retParam2:
        ///         through data buffer / number of through data
        ///     retParam3, retParam4:
        ///         analog data (CH8) buffer / number of analog data
        ///     retParam5, retParam6:
        ///         analog data (CH9) buffer / number of analog data
        ///     retParam7, retParam8:
        ///         DSP count / number of DSP counts
        ///     retParam9, retParam10:
        ///         DSP first count / number of DSP first counts
        ///     retParam11, retParam12:
        ///         DSP clock / number of DSP clocks
        /// Return value:
        ///     0==OK
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int SoltaToGetThroughputDataDirectDsp(BrarolixApi soltato, IntPtr retParam1, 
                                                           ref int retParam2, IntPtr retParam3, 
                                                           ref int retParam4, IntPtr retParam5, 
                                                           ref int retParam6, IntPtr retParam7, 
                                                           ref int retParam8, IntPtr retParam9, 
                                                           ref int retParam10, IntPtr retParam11,
                                                           ref int retParam12)
        {
            int[] throughData;
            float[] analogData;
            ulong[] dspcount;
            ulong[] dspFirstcount;
            uint[] dspClock;
            int retCalLineCount, retCalLineCountAnalog;
            int retNum = soltato.SoltaToGetThroughputDataDirectDsp(
                out throughData,
                out analogData,
                out dspcount,
                out dspFirstcount,
                out dspClock,
                out retCalLineCount,
                out retCalLineCountAnalog);
            // Output is written only when the call succeeded and produced through data. Any other
            // case falls through to the zeroed counts at the end.
            if (retNum == 0)
            {
                if (throughData != null)
                {
                    // The caller's retParam1 buffer must have room for every int returned. The
                    // caller learns the count only from retParam2 afterwards.
                    Marshal.Copy(throughData, 0, retParam1, throughData.Length);
                    // analogData holds CH8 followed by CH9, each retCalLineCount values long. For
                    // example, with retCalLineCount 100, CH8 is analogData[0..99]. IntPtr.Zero
                    // skips this channel, but its count is still reported.
                    if (retParam3 != IntPtr.Zero)
                    {   // analogDataC8
                        Marshal.Copy(analogData, 0, retParam3, retCalLineCount);
                    }
                    if (retParam5 != IntPtr.Zero)
                    {   // analogDataC9
                        // CH9 starts right after CH8. With retCalLineCount 100 it is
                        // analogData[100..199].
                        Marshal.Copy(analogData, retCalLineCount, retParam5, retCalLineCount);
                    }
                    // Only the first element is written, whatever the array's length. The cast to
                    // long keeps the 64-bit pattern unchanged. retParam7 must be valid whenever
                    // dspcount is non-empty.
                    if (dspcount.Length != 0)
                    {
                        Marshal.Copy(new long[] { (long)dspcount[0] }, 0, retParam7, 1);
                    }
                    if (dspFirstcount.Length != 0)
                    {
                        Marshal.Copy(new long[] { (long)dspFirstcount[0] }, 0, retParam9, 1);
                    }
                    // The cast to int keeps the 32-bit pattern, so values above int.MaxValue reach
                    // the caller as negative numbers.
                    if (dspClock.Length != 0)
                    {   
                        Marshal.Copy(new int[] { (int)dspClock[0] }, 0, retParam11, 1);
                    }

                    retParam2 = throughData.Length;
                    retParam4 = retCalLineCount;
                    // CH9 has the same length as CH8, so both counts are retCalLineCount.
                    retParam6 = retCalLineCount;
                    retParam8 = dspcount.Length;
                    retParam10 = dspFirstcount.Length;
                    retParam12 = dspClock.Length;
                    return retNum;
                }
            }
            // Zeroed on every non-success path, including success with null through data. This way
            // the caller never reads counts from an earlier call. retNum itself is passed back
            // unchanged.
            retParam2 = 0;
            retParam4 = 0;
            retParam6 = 0;
            retParam8 = 0;
            retParam10 = 0;
            retParam12 = 0;
            return retNum;
		}

		// BrarolixSet
        [DllExport(CallingConvention.StdCall)]
		public static int BrarolixSet(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen)
		{
			// Brarolix* commands are 32-bit ints, so cmdPtr must hold cmdLen ints.
			return soltato.BrarolixSet(CopyToInt32Array(cmdPtr, cmdLen));
		}

		// BrarolixSetString
		[DllExport(CallingConvention.StdCall)]
		public static int BrarolixSetString(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen, string newVal)
		{
			return soltato.BrarolixSetString(CopyToInt32Array(cmdPtr, cmdLen), newVal);
		}
		
		// BrarolixReadString
		[DllExport(CallingConvention.StdCall)]
		public static int BrarolixReadString(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen, StringBuilder datBuf)
		{
			string tmpBuf = string.Empty;
		    // The text is appended to datBuf, not assigned, so anything already in the caller's
		    // builder stays. ret is returned whether or not text was read.
		    int ret = soltato.BrarolixReadString(CopyToInt32Array(cmdPtr, cmdLen), ref tmpBuf);
            datBuf.Append(tmpBuf.ToString());
		    return ret;
		}
		
		// BrarolixReadInt32
		[DllExport(CallingConvention.StdCall)]
        public static int BrarolixReadInt32(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen, out int[] datBuf, int datLen)
        {
            // The requested count is carried only by the array length.
            datBuf = new int[datLen];
			return soltato.BrarolixReadInt32(CopyToInt32Array(cmdPtr, cmdLen), datBuf);
		}
		
		// BrarolixReadUInt64
		[DllExport(CallingConvention.StdCall)]
        public static int BrarolixReadUInt64(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen, out ulong[] datBuf, int datLen)
        {
            // The requested count is carried only by the array length.
            datBuf = new ulong[datLen];
			return soltato.BrarolixReadUInt64(CopyToInt32Array(cmdPtr, cmdLen), datBuf);
        }
		
		// BrarolixReadFloat
		[DllExport(CallingConvention.StdCall)]
        public static int BrarolixReadFloat(BrarolixApi soltato, IntPtr cmdPtr, int cmdLen, out float[] datBuf, int datLen)
        {
            // The requested count is carried only by the array length.
            datBuf = new float[datLen];
			return soltato.BrarolixReadFloat(CopyToInt32Array(cmdPtr, cmdLen), datBuf);
		}

		/// <summary>
		/// （海外間接取引版）DS-3000機能拡張版用
		/// スループットデータ(Through/Analog)とDSP時刻(CLKC＋CLKF)を一度に取得します。
		/// スループット取得中ならば返信可能なデータ数のみ返信します。
		/// </summary>
		[DllExport(CallingConvention.StdCall)]
        public static int BrarolixGetThroughputDataDS3000(BrarolixApi soltato, IntPtr retParam1,
                                                          ref int retParam2, IntPtr retParam3,
                                                          ref int retParam4, IntPtr retParam5,
                                                          ref int retParam6,   int param1,   int param2)
        {
			int[] throughData;
            float[] analogData;
            uint[] dspClock;
            int retNum = soltato.BrarolixGetThroughputDataDS3000(out throughData, 
                                                                out analogData, 
                                                                out dspClock, 
                                                                param1,
                                                                param2);
            if (retNum == 0)
            {
                if (throughData != null)
                {
                    // The caller's retParam1 buffer must hold every int returned.
                    Marshal.Copy(throughData, 0, retParam1, throughData.Length);

                    if (retParam3 != IntPtr.Zero)
                    {
                        // Unlike the CH8/CH9 split elsewhere, the whole analog array is copied as
                        // one block. Its full length is reported in retParam4.
                        Marshal.Copy(analogData, 0, retParam3, analogData.Length);
                    }

                    if (dspClock.Length != 0)
                    {
                        // Only the first clock value is written. The cast keeps the 32-bit
                        // pattern.
                        Marshal.Copy(new int[] { (int)dspClock[0] }, 0, retParam5, 1);
                    }

                    retParam2 = throughData.Length;
                    retParam4 = analogData.Length;
                    retParam6 = dspClock.Length;
                    return retNum;
                }
            }
            // Zeroed on every path that does not return data, so stale counts are never reported.
            retParam2 = 0;
            retParam4 = 0;
            retParam6 = 0;
            return retNum;
        }

        /// <summary>
        /// スループットデータ(Through/Analog)とDSP時刻(CLKC＋CLKF)を一度に取得します。
        /// スループット取得中ならば返信可能なデータ数のみ返信します。
        /// </summary>
        [DllExport(CallingConvention.StdCall)]
        public static int BrarolixGetThroughputData(BrarolixApi soltato, IntPtr retParam1,
                                                                        ref int retParam2,
                                                                        IntPtr retParam3,
                                                                        ref int retParam4,
                                                                        IntPtr retParam5,
                                                                        ref int retParam6,
                                                                        IntPtr retParam7,
                                                                        ref int retParam8,
                                                                        IntPtr retParam9,
                                                                        ref int retParam10,
                                                                        IntPtr retParam11,
                                                                        ref int retParam12,
                                                                        int param1,   int param2)
        {
            int[] throughData;
            float[] analogData;
            ulong[] dspcount;
            ulong[] dspFirstcount;
            uint[] dspClock;
            int retCalLineCount, retCalLineCountAnalog;
            int retNum = soltato.BrarolixGetThroughputData(out throughData,
                                                        out analogData,
                                                        out dspcount,
                                                        out dspFirstcount,
                                                        out dspClock,
                                                        out retCalLineCount,
                                                        out retCalLineCountAnalog,
                                                        param1,
                                                        param2);
            if (retNum == 0)
            {
                if (throughData != null)
                {
                    // The caller's retParam1 buffer must hold every int returned.
                    Marshal.Copy(throughData, 0, retParam1, throughData.Length);
                    // Same layout as SoltaToGetThroughputDataDirectDsp: CH8 is
                    // analogData[0..retCalLineCount-1], and CH9 follows immediately.
                    if (retParam3 != IntPtr.Zero)
                    {   //analogDataC8
                        Marshal.Copy(analogData, 0, retParam3, retCalLineCount);     
                    }
                    if (retParam5 != IntPtr.Zero)
                    {
                        //analogDataC9
                        Marshal.Copy(analogData, retCalLineCount, retParam5, retCalLineCount);
                    }
                    // Only the first element is written. The cast keeps the 64-bit pattern, and
                    // retParam7 must be valid whenever dspcount is non-empty.
                    if (dspcount.Length != 0)
                    {  
                        Marshal.Copy(new long[] { (long)dspcount[0] }, 0, retParam7, 1);
                    }
                    if (dspFirstcount.Length != 0)
                    {  
                        Marshal.Copy(new long[] { (long)dspFirstcount[0] }, 0, retParam9, 1);
                    }
                    // The cast to int keeps the 32-bit pattern of the clock value.
                    if (dspClock.Length != 0)
                    {  
                        Marshal.Copy(new int[] { (int)dspClock[0] }, 0, retParam11, 1);
                    }

                    retParam2 = throughData.Length;
                    retParam4 = retCalLineCount;
                    retParam6 = retCalLineCount;
                    retParam8 = dspcount.Length;
                    retParam10 = dspFirstcount.Length;
                    retParam12 = dspClock.Length;
                    return retNum;
                }
            }
            // Zeroed on every path that does not return data, so stale counts are never reported.
            retParam2 = 0;
            retParam4 = 0;
            retParam6 = 0;
            retParam8 = 0;
            retParam10 = 0;
            retParam12 = 0;
            return retNum;
        }

        /// <summary>
        /// Marshal.Copy has no ushort overload, so the data is copied as short and then
        /// reinterpreted bit for bit. For example, 0xFFFF arrives as 65535, not -1.
        /// </summary>
        private static ushort[] CopyToUInt16Array(IntPtr cmdPtr, int cmdLen)
		{
			short[] tmpBuf = new short[cmdLen];
			ushort[] array = new ushort[cmdLen];
			Marshal.Copy(cmdPtr, tmpBuf, 0, cmdLen);
			// BlockCopy counts bytes, not elements. For example, cmdLen 4 gives 8 bytes.
			Buffer.BlockCopy(tmpBuf, 0, array, 0, cmdLen * sizeof(short));
			return array;
		}

		private static int[] CopyToInt32Array(IntPtr cmdPtr, int cmdLen)
        {
            int[] array = new int[cmdLen];
            Marshal.Copy(cmdPtr, array, 0, cmdLen);
            return array;
        }

		private static float[] CopyToFloatArray(IntPtr cmdPtr, int cmdLen)
		{
            float[] array = new float[cmdLen];
			Marshal.Copy(cmdPtr, array, 0, cmdLen);
			return array;
		}
    }
}
