/*
 * Declares P/Invoke entry points into DS5000Access.dll; the class holds no state. Create returns
 * the IntPtr handle that every other function takes as its first argument, including Close.
 * SoltaTo functions take UInt16 command buffers and BraroLix functions take Int32 command buffers.
 * Their Read, Write and Receive forms differ in the element type of the data array. Each array
 * travels with a separate length argument that the marshaler does not check against the array, so
 * the caller must keep the two consistent.
 */
using System;
using System.Runtime.InteropServices;

namespace DS5000Main
{
    public class DS5000AccessApi
    {
        /// <summary>
        /// The IntPtr it returns is opaque here and is passed unchanged to every other call in this
        /// class.
        /// </summary>
        [DllImport("DS5000Access.dll")]
        public static extern IntPtr Create();

        [DllImport("DS5000Access.dll")]
        public static extern void Close(IntPtr handle);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 SoltaToLock(IntPtr handle);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 SoltaToUnLock(IntPtr handle);

        /// <summary>
        /// cmdLength accompanies cmdBuf because a bare array reaches native code as a pointer with
        /// no length; the same pairing holds for every command and data buffer below.
        /// </summary>
        [DllImport("DS5000Access.dll")]
        public static extern Int32 SoltaToSet(
            IntPtr handle,
            UInt16[] cmdBuf,
            Int32 cmdLength);

        /// <summary>
        /// Blittable arrays such as Int16[] are pinned and passed by pointer, so native writes into
        /// datBuf are visible after the call even without an [Out] attribute.
        /// </summary>
        [DllImport("DS5000Access.dll")]
        public static extern int SoltaToReadShort(
            IntPtr handle,
            UInt16[] cmdBuf,
            Int32 cmdLength,
            Int16[] datBuf,
            Int32 datLen);

        [DllImport("DS5000Access.dll")]
        public static extern int SoltaToReadLong(
            IntPtr handle,
            UInt16[] cmdBuf,
            Int32 cmdLength,
            Int32[] datBuf,
            Int32 datLen);

        [DllImport("DS5000Access.dll")]
        public static extern int SoltaToReadFloat(
            IntPtr handle,
            UInt16[] cmdBuf,
            Int32 cmdLength,
            float[] datBuf,
            Int32 datLen);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 SoltaToReceiveShort(
            IntPtr handle,
            Int16[] datBuf,
            Int32 datLen,
            Int32 timeOutCount);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 SoltaToReceiveLong(
            IntPtr handle,
            Int32[] datBuf,
            Int32 datLen,
            Int32 timeOutCount);

        /// <summary>
        /// The port variants take a UInt32 portOffset in place of a command buffer.
        /// </summary>
        [DllImport("DS5000Access.dll")]
        public static extern Int32 SoltaToInpShort(
            IntPtr handle,
            UInt32 portOffset,
            Int16[] datBuf,
            Int32 datLen);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 SoltaToOutpByte(
            IntPtr handle,
            UInt32 portOffset,
            byte[] datBuf,
            Int32 datLen);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 SoltaToWriteLong(
            IntPtr handle,
            UInt16[] cmdBuf,
            Int32 cmdLength,
            Int32[] datBuf,
            Int32 datLen);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 SoltaToWriteFloat(
            IntPtr handle,
            UInt16[] cmdBuf,
            Int32 cmdLength,
            float[] datBuf,
            Int32 datLen);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 BraroLixSet(
            IntPtr handle,
            Int32[] cmdBuf,
            Int32 cmdLen);

        /// <summary>
        /// The new value is passed by value as a Single, not through an array.
        /// </summary>
        [DllImport("DS5000Access.dll")]
        public static extern Int32 BraroLixSetFloat(
            IntPtr handle,
            Int32[] cmdBuf,
            Int32 cmdLen,
            Single newVal);

        /// <summary>
        /// The string is marshaled as a null-terminated ANSI copy, the DllImport default; StdCall
        /// is also the Windows default, so the explicit setting changes nothing there.
        /// </summary>
        [DllImport("DS5000Access.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 BraroLixSetString(
            IntPtr handle,
            Int32[] cmdBuf,
            Int32 cmdLen,
            string newVal);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 BraroLixReadInt32(
            IntPtr handle,
            Int32[] cmdBuf,
            Int32 cmdLen,
            Int32[] datBuf,
            Int32 datLen);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 BraroLixReadUInt64(
            IntPtr handle,
            Int32[] cmdBuf,
            Int32 cmdLen,
            UInt64[] datBuf,
            Int32 datLen);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 BraroLixReadFloat(
            IntPtr handle,
            Int32[] cmdBuf,
            Int32 cmdLen,
            Single[] datBuf,
            Int32 datLen);

        /// <summary>
        /// StringBuilder is marshaled as a writable buffer of its current Capacity and no length is
        /// passed, so the caller must size Capacity for the longest reply before calling.
        /// </summary>
        [DllImport("DS5000Access.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 BraroLixReadString(
            IntPtr handle,
            Int32[] cmdBuf,
            Int32 cmdLen,
            System.Text.StringBuilder datBuf);

        /// <summary>
        /// [Out] marks each retParam array as filled by native code, while param1 and param2 go in
        /// by value; this DS3000 form returns five arrays, the general form below eight.
        /// </summary>
        [DllImport("DS5000Access.dll")]
        public static extern Int32 BraroLixGetThroughputDataDS3000(
            IntPtr handle,
            [Out] Int32[] retParam1,
            [Out] Single[] retParam2,
            [Out] UInt32[] retParam3,
            [Out] Int32[] retParam4,
            [Out] Int32[] retParam5,
            Int32 param1,
            UInt64 param2);

        [DllImport("DS5000Access.dll")]
        public static extern Int32 BraroLixGetThroughputData(
            IntPtr handle,
            [Out] Int32[] retParam1,
            [Out] Single[] retParam2,
            [Out] Single[] retParam3,
            [Out] UInt64[] retParam4,
            [Out] UInt64[] retParam5,
            [Out] UInt32[] retParam6,
            [Out] Int32[] retParam7,
            [Out] Int32[] retParam8,
            Int32 param1,
            UInt64 param2);

        /// <summary>
        /// Same eight outputs as BraroLixGetThroughputData, without the two input parameters.
        /// </summary>
        [DllImport("DS5000Access.dll")]
        public static extern Int32 SoltaToGetThroughputDataDirectDsp(
            IntPtr handle,
            [Out] Int32[] retParam1,
            [Out] Single[] retParam2,
            [Out] Single[] retParam3,
            [Out] UInt64[] retParam4,
            [Out] UInt64[] retParam5,
            [Out] UInt32[] retParam6,
            [Out] Int32[] retParam7,
            [Out] Int32[] retParam8);
    }
}
