using System;
using Lanvaren;
using static Lanvaren.LanvarenApi;
using System.Runtime.InteropServices;

namespace Lanvaren
{
    /// <summary>
    /// Owns a single native handle for its lifetime; after Dispose the handle field is IntPtr.Zero
    /// and instance calls pass that value on to the native functions.
    /// </summary>
    class LanvarenAccess : IDisposable
    {
        /// <summary>
        /// Explicit layout overlays two bytes with a signed and an unsigned 16-bit view of the same
        /// storage, so writing one field and reading another reinterprets the bits; on a
        /// little-endian machine b1 is the low byte and b2 the high byte.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal class Union2Byte
        {
            [FieldOffset(0)]
            public byte b1;
            [FieldOffset(1)]
            public byte b2;
            [FieldOffset(0)]
            public Int16 s1;
            [FieldOffset(0)]
            public UInt16 w1;
            /// <summary>
            /// Writing s1 sets both bytes, so w1 can be read afterwards; for example -1 written
            /// here reads back through w1 as 65535.
            /// </summary>
            public Union2Byte(Int16 value) { this.s1 = value; }
            /// <summary>
            /// Writing w1 sets both bytes; for example 0x8000 (32768) reads back through s1 as
            /// -32768.
            /// </summary>
            public Union2Byte(UInt16 value) { this.w1 = value; }
        }

        /// <summary>
        /// Overlays four bytes with two 16-bit halves and whole 32-bit signed, unsigned and float
        /// views, all sharing one four-byte storage.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal class Union4Byte
        {
            [FieldOffset(0)]
            public byte b1;
            [FieldOffset(1)]
            public byte b2;
            [FieldOffset(2)]
            public byte b3;
            [FieldOffset(3)]
            public byte b4;
            /// <summary>
            /// s1 and w1 cover bytes 0-1, which on a little-endian machine hold the low 16 bits of
            /// the 32-bit value; s2 and w2 at offset 2 cover bytes 2-3, the high 16 bits.
            /// </summary>
            [FieldOffset(0)]
            public Int16 s1;
            [FieldOffset(2)]
            public Int16 s2;
            [FieldOffset(0)]
            public UInt16 w1;
            [FieldOffset(2)]
            public UInt16 w2;
            [FieldOffset(0)]
            public Int32 i1;
            [FieldOffset(0)]
            public UInt32 u1;
            /// <summary>
            /// f1 reads the same 32 bits as an IEEE 754 single, so 0x3F800000 written through i1 or
            /// u1 reads back here as 1.0f.
            /// </summary>
            [FieldOffset(0)]
            public Single f1;
            /// <summary>
            /// These constructors each write a full 32-bit view, so all four bytes are set and any
            /// other field can be read afterwards.
            /// </summary>
            public Union4Byte(Int32 value) { this.i1 = value; }
            public Union4Byte(UInt32 value) { this.u1 = value; }
            public Union4Byte(Single value) { this.f1 = value; }
        }

        /// <summary>
        /// Bit-for-bit reinterpretation, not a range-checked cast: 65535 returns -1 and 40000
        /// returns -25536 (40000 - 65536); values up to 32767 come back unchanged.
        /// </summary>
        static public Int16 ToInt16(UInt16 value)
        {
            LanvarenAccess.Union2Byte u = new LanvarenAccess.Union2Byte(value);
            return u.s1;
        }

        /// <summary>
        /// Inverse of ToInt16: -1 returns 65535 and -25536 returns 40000, with no exception for
        /// negative input.
        /// </summary>
        static public UInt16 ToUInt16(Int16 value)
        {
            LanvarenAccess.Union2Byte u = new LanvarenAccess.Union2Byte(value);
            return u.w1;
        }

        /// <summary>
        /// Gives the float whose IEEE 754 bit pattern equals value, not the number converted:
        /// 1065353216 (0x3F800000) returns 1.0f, while 1 returns the smallest denormal, about
        /// 1.4e-45.
        /// </summary>
        static public Single ToSingle(Int32 value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.f1;
        }

        /// <summary>
        /// Same bit reinterpretation from an unsigned pattern; 0xBF800000, which is 0x3F800000 with
        /// the sign bit added, returns -1.0f.
        /// </summary>
        static public Single ToSingle(UInt32 value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.f1;
        }

        /// <summary>
        /// Returns the raw bits of the float as a signed integer: 1.0f gives 1065353216, and -1.0f
        /// gives -1082130432 because its sign bit makes the Int32 negative.
        /// </summary>
        static public Int32 ToInt32(Single value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.i1;
        }

        /// <summary>
        /// Reinterprets unsigned as signed with no overflow check: 0xFFFFFFFF returns -1 and
        /// 0x80000000 returns Int32.MinValue.
        /// </summary>
        static public Int32 ToInt32(UInt32 value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.i1;
        }

        /// <summary>
        /// Raw float bits as an unsigned value: 1.0f gives 0x3F800000 and -1.0f gives 0xBF800000.
        /// </summary>
        static public UInt32 ToUInt32(Single value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.u1;
        }

        /// <summary>
        /// Inverse of ToInt32(UInt32): -1 gives 0xFFFFFFFF (4294967295) and Int32.MinValue gives
        /// 0x80000000.
        /// </summary>
        static public UInt32 ToUInt32(Int32 value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.u1;
        }

        /// <summary>
        /// Reads bytes 2-3 through w2, which are the upper 16 bits on a little-endian machine:
        /// 0x12345678 gives 0x1234 and -1 gives 0xFFFF, the same as (value &gt;&gt; 16) &amp;
        /// 0xFFFF there.
        /// </summary>
        static public UInt16 HighWord(Int32 value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.w2;
        }

        /// <summary>
        /// Unsigned input, same upper-half read: 0xABCD0001 gives 0xABCD.
        /// </summary>
        static public UInt16 HighWord(UInt32 value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.w2;
        }

        /// <summary>
        /// Upper 16 bits of the float's bit pattern, holding the sign, the eight exponent bits and
        /// the top seven mantissa bits; 1.0f (0x3F800000) gives 0x3F80.
        /// </summary>
        static public UInt16 HighWord(Single value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.w2;
        }

        /// <summary>
        /// Reads bytes 0-1 through w1, the lower 16 bits on a little-endian machine: 0x12345678
        /// gives 0x5678, and (HighWord &lt;&lt; 16) | LowWord rebuilds the original bits.
        /// </summary>
        static public UInt16 LowWord(Int32 value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.w1;
        }

        /// <summary>
        /// Lower half of an unsigned value: 0xABCD0001 gives 0x0001.
        /// </summary>
        static public UInt16 LowWord(UInt32 value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.w1;
        }

        /// <summary>
        /// Lower 16 bits of the float's pattern: 0 for 1.0f (0x3F800000) and 0xCCCD for 0.1f
        /// (0x3DCCCCCD).
        /// </summary>
        static public UInt16 LowWord(Single value)
        {
            LanvarenAccess.Union4Byte u = new LanvarenAccess.Union4Byte(value);
            return u.w1;
        }

        /// <summary>
        /// Native handle returned by CreateLanvaren and passed to the native functions by the
        /// instance members; IntPtr.Zero marks it as released.
        /// </summary>
        IntPtr soltatoHandle;
        /// <summary>
        /// True only between a Success from Open and the next Close; it blocks a second Open and
        /// lets Close and Dispose skip the native close when nothing is open.
        /// </summary>
        bool opened;

        public LanvarenAccess()
        {
            // The handle is stored exactly as CreateLanvaren returns it, with no check against
            // IntPtr.Zero, before any device is opened.
            this.soltatoHandle = LanvarenApi.CreateLanvaren();
            this.opened = false;
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object; a Dispose call beforehand has
        /// already zeroed the handle, so this branch is then skipped.
        /// </summary>
        ~LanvarenAccess()
        {
            if (this.soltatoHandle != IntPtr.Zero)
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// Close runs before the delete so the native close still receives the live handle rather
        /// than IntPtr.Zero; a second Dispose finds opened false and the handle zero and does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.opened)
            {
                this.Close();
            }
            if (this.soltatoHandle != IntPtr.Zero)
            {
                LanvarenApi.DeleteLanvaren(this.soltatoHandle);
                // Zeroing the field keeps the same handle from being deleted twice, whether by
                // another Dispose or by the finalizer.
                this.soltatoHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Read-only; every get goes to the native side, and nothing is cached in this object.
        /// </summary>
        public LanvarenApi.BusWidth BusWidth
        {
            get
            {
                return LanvarenApi.LanvarenGetBusWidth(this.soltatoHandle);
            }
        }

        /// <summary>
        /// Both accessors go straight to the native functions; the setter has no return value, so
        /// the native outcome of a set is not visible to the caller here.
        /// </summary>
        public LanvarenApi.TransferModes TransferMode
        {
            get
            {
                return LanvarenApi.LanvarenGetTransferMode(this.soltatoHandle);
            }
            set
            {
                LanvarenApi.LanvarenSetTransferMode(this.soltatoHandle, value);
            }
        }

        /// <summary>
        /// Same pass-through pattern as TransferMode, with no local copy of the mode kept.
        /// </summary>
        public LanvarenApi.CompatibilityModes CompatibilityMode
        {
            get
            {
                return LanvarenApi.LanvarenGetCompatibilityMode(this.soltatoHandle);
            }
            set
            {
                LanvarenApi.LanvarenSetCompatibilityMode(this.soltatoHandle, value);
            }
        }

        /// <summary>
        /// Static and handle-free, so the version can be read before any instance is created.
        /// </summary>
        static public Int32 GetLibraryVersion()
        {
            return LanvarenApi.LanvarenGetLibraryVersion();
        }

        /// <summary>
        /// The count from the native call is dropped, so this wrapper is used for the native call
        /// itself rather than for its number.
        /// </summary>
        static public void LanvarenUpdateDeviceList()
        {
            LanvarenApi.LanvarenGetDeviceCount();
        }

        /// <summary>
        /// Same native call as LanvarenUpdateDeviceList, but the count is returned.
        /// </summary>
        static public Int32 LanvarenGetDeviceCount()
        {
            // Static and handle-free like the other device-list members; the native count is
            // returned unchanged.
            return LanvarenApi.LanvarenGetDeviceCount();
        }

        /// <summary>
        /// The index is passed without a range check, and the native side fills deviceInformation
        /// in place through ref.
        /// </summary>
        static public ResultCodes GetDeviceInformation(Int32 index, ref LanvarenApi.DeviceInformation deviceInformation)
        {
            return LanvarenApi.LanvarenGetDeviceInformation(index, ref deviceInformation);
        }

        /// <summary>
        /// A second Open returns AlreadyExist without calling native; any result other than Success
        /// leaves the object unopened, so Close and Dispose still skip the native close.
        /// </summary>
        public ResultCodes Open(string deviceName)
        {
            if (this.opened)
            {
                return ResultCodes.AlreadyExist;
            }
            ResultCodes rt = LanvarenApi.LanvarenOpen(this.soltatoHandle, deviceName);
            if (rt == ResultCodes.Success)
            {
                // Set only on Success, so Dispose issues the native close only for a device that
                // actually opened.
                this.opened = true;
            }
            return rt;
        }

        /// <summary>
        /// Repeated calls, or a call without a prior Open, do nothing; the native close's own
        /// result is not returned.
        /// </summary>
        public void Close()
        {
            if (this.opened)
            {
                LanvarenApi.LanvarenClose(this.soltatoHandle);
                this.opened = false;
            }
        }

        /// <summary>
        /// option is forwarded unchanged, and this object keeps no record of whether the frontend
        /// has been initialized.
        /// </summary>
        public ResultCodes InitializeFrontend(Int32 option)
        {
            return LanvarenApi.LanvarenInitializeFrontend(this.soltatoHandle, option);
        }

        /// <summary>
        /// Counterpart of InitializeFrontend; no local state changes, and neither Close nor Dispose
        /// calls it.
        /// </summary>
        public ResultCodes FinalizeFrontend(Int32 option)
        {
            return LanvarenApi.LanvarenFinalizeFrontend(this.soltatoHandle, option);
        }

        /// <summary>
        /// Instance call, unlike the static device count, so the native function works from this
        /// object's handle.
        /// </summary>
        public Int32 GetDeviceListNum ()
        {
            return LanvarenApi.LanvarenGetDeviceListNum(this.soltatoHandle);
        }

        /// <summary>
        /// The struct is passed by ref, so its current contents go in and the native side writes
        /// the results back into it.
        /// </summary>
        public ResultCodes GetFrontendInformation (ref LanvarenApi.FrontendInformation frontendInformation)
        {
            return LanvarenApi.LanvarenGetFrontendInformation(this.soltatoHandle, ref frontendInformation);
        }

        /// <summary>
        /// Array.Resize creates a new array when the list is null, replaces it when the length
        /// differs and keeps it when equal, so the native call sees exactly frameInformationLength
        /// elements; a negative length throws ArgumentOutOfRangeException before any native call.
        /// </summary>
        public Int32 GetFrameInformation(ref LanvarenApi.FrameInformation[] frameInformationList, Int32 frameInformationLength)
        {
            Array.Resize(ref frameInformationList, frameInformationLength);
            return LanvarenApi.LanvarenGetFrameInformation(this.soltatoHandle, frameInformationList, frameInformationLength);
        }

        /// <summary>
        /// Same resize-then-fill pattern; a larger length keeps the existing elements and appends
        /// defaults, while a smaller one drops the tail.
        /// </summary>
        public Int32 GetUnitInformation(ref LanvarenApi.UnitInformation[] unitInformationList, Int32 unitInformationLength)
        {
            Array.Resize(ref unitInformationList, unitInformationLength);
            return LanvarenApi.LanvarenGetUnitInformation(this.soltatoHandle, unitInformationList, unitInformationLength);
        }

        /// <summary>
        /// mask, value, timeOutCount and timeOutResultCode are handed straight to the native wait;
        /// no loop or timing happens in managed code.
        /// </summary>
        public ResultCodes WaitByte(UInt32 portOffset, Byte mask, Byte value, Int32 timeOutCount, ResultCodes timeOutResultCode)
        {
            return LanvarenApi.SoltaToWaitByte(this.soltatoHandle, portOffset, mask, value, timeOutCount, timeOutResultCode);
        }

        /// <summary>
        /// Same shape as GetFrontendInformation, with the BRAROLIX_ struct and its own native entry
        /// point.
        /// </summary>
        public ResultCodes GetBrarolixFrontendInformation(ref LanvarenApi.BRAROLIX_FrontendInformation frontendInformation)
        {
            return LanvarenApi.BrarolixGetFrontendInformation(this.soltatoHandle, ref frontendInformation);
        }

        /// <summary>
        /// Resized to frameInformationLength before the native fill, as in GetFrameInformation; a
        /// length of 0 yields an empty array.
        /// </summary>
        public Int32 GetBrarolixFrameInformation(ref LanvarenApi.BRAROLIX_FrameInformation[] frameInformationList, Int32 frameInformationLength)
        {
            Array.Resize(ref frameInformationList, frameInformationLength);
            return LanvarenApi.BrarolixGetFrameInformation(this.soltatoHandle, frameInformationList, frameInformationLength);
        }

        /// <summary>
        /// Same resize rule applied to the BRAROLIX_ unit list before the native call fills it.
        /// </summary>
        public Int32 GetBrarolixUnitInformation(ref LanvarenApi.BRAROLIX_UnitInformation[] unitInformationList, Int32 unitInformationLength)
        {
            Array.Resize(ref unitInformationList, unitInformationLength);
            return LanvarenApi.BrarolixGetUnitInformation(this.soltatoHandle, unitInformationList, unitInformationLength);
        }

        /// <summary>
        /// Both lists are resized before the single native call that fills the frontend struct and
        /// both arrays together, so their lengths are final at that point; the two lengths are
        /// independent of each other.
        /// </summary>
        public Int32 GetBrarolixGetAllInformation(ref LanvarenApi.BRAROLIX_FrontendInformation frontendInformation, ref LanvarenApi.BRAROLIX_FrameInformation[] frameInformationList, Int32 frameInformationLength, ref LanvarenApi.BRAROLIX_UnitInformation[] unitInformationList, Int32 unitInformationLength)
        {
            Array.Resize(ref frameInformationList, frameInformationLength);
            Array.Resize(ref unitInformationList, unitInformationLength);
            return LanvarenApi.BrarolixGetAllInformation(this.soltatoHandle, ref frontendInformation, frameInformationList, frameInformationLength, unitInformationList, unitInformationLength);
        }

        /// <summary>
        /// The status struct is filled in place through ref.
        /// </summary>
        public ResultCodes GetFanControlStatus(ref LanvarenApi.FanControlStatus status)
        {
            return LanvarenApi.LanvarenGetFanControlStatus(this.soltatoHandle, ref status);
        }

        /// <summary>
        /// The FanStatus value is forwarded unchanged.
        /// </summary>
        public ResultCodes ControlFan(LanvarenApi.FanStatus value)
        {
            return LanvarenApi.LanvarenControlFan(this.soltatoHandle, value);
        }

        /// <summary>
        /// The Int32 value is forwarded with no range check in managed code.
        /// </summary>
        public ResultCodes SetFanStopTime(Int32 value)
        {
            return LanvarenApi.LanvarenSetFanStopTime(this.soltatoHandle, value);
        }

        /// <summary>
        /// Returns the native Int32 as it is; no mapping to bool happens here.
        /// </summary>
        public Int32 CheckFanExist()
        {
            return LanvarenApi.LanvarenCheckFanExist(this.soltatoHandle);
        }

        // read byte
        public ResultCodes InpByte(UInt32 portOffset, ref Byte[] datBuf, Int32 datLen)
        {
            // The caller's array is resized to datLen first, so the native read always gets a
            // buffer of exactly datLen bytes; with datLen 4, an existing 10-byte array is replaced
            // by a 4-byte array holding its first 4 bytes.
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToInpByte(this.soltatoHandle, portOffset, datBuf, datLen);
        }

        // read 16bit
        public ResultCodes InpShort(UInt32 portOffset, ref Int16[] datBuf, Int32 datLen)
        {
            // datLen counts Int16 elements, not bytes, so datLen 4 gives an 8-byte buffer.
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToInpShort(this.soltatoHandle, portOffset, datBuf, datLen);
        }

        // read 32bit
        public ResultCodes InpLong(UInt32 portOffset, ref Int32[] datBuf, Int32 datLen)
        {
            // datLen counts Int32 elements, so datLen 4 gives a 16-byte buffer.
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToInpLong(this.soltatoHandle, portOffset, datBuf, datLen);
        }


        // write byte
        public ResultCodes OutpByte(UInt32 portOffset, Byte[] datBuf)
        {
            // The length comes from the array, so the whole array is written; a null array throws
            // NullReferenceException here, before any native call.
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToOutpByte(this.soltatoHandle, portOffset, datBuf, datLen);
        }

        // write 16bit
        public ResultCodes OutpShort(UInt32 portOffset, Int16[] datBuf)
        {
            // datLen is the Int16 element count taken from the array.
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToOutpShort(this.soltatoHandle, portOffset, datBuf, datLen);
        }

        // write 32bit
        public ResultCodes OutpLong(UInt32 portOffset, Int32[] datBuf)
        {
            // datLen is the Int32 element count taken from the array.
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToOutpLong(this.soltatoHandle, portOffset, datBuf, datLen);
        }


        // read byte
        public Byte InpByte(UInt32 portOffset)
        {
            // The array overload keeps this buffer at length 1, so element 0 holds the byte read;
            // only that value reaches the caller, not the ResultCodes.
            Byte[] datBuf = new Byte[1];
            this.InpByte(portOffset, ref datBuf, 1);
            return datBuf[0];
        }

        // read 16bit
        public Int16 InpShort(UInt32 portOffset)
        {
            // Same one-element pattern for a 16-bit read.
            Int16[] datBuf = new Int16[1];
            this.InpShort(portOffset, ref datBuf, 1);
            return datBuf[0];
        }

        // read 32bit
        public Int32 InpLong(UInt32 portOffset)
        {
            // Same one-element pattern for a 32-bit read.
            Int32[] datBuf = new Int32[1];
            this.InpLong(portOffset, ref datBuf, 1);
            return datBuf[0];
        }


        // write byte
        public void OutpByte(UInt32 portOffset, Byte value)
        {
            // Wrapping the value in a one-element array makes the array overload write exactly one
            // byte; its ResultCodes is not passed on.
            Byte[] datBuf = new Byte[] { value };
            this.OutpByte(portOffset, datBuf);
        }

        // write 16bit
        public void OutpShort(UInt32 portOffset, Int16 value)
        {
            // One-element array, so exactly one Int16 is written.
            Int16[] datBuf = new Int16[] { value };
            this.OutpShort(portOffset, datBuf);
        }

        // write 32bit
        public void OutpLong(UInt32 portOffset, Int32 value)
        {
            // One-element array, so exactly one Int32 is written.
            Int32[] datBuf = new Int32[] { value };
            this.OutpLong(portOffset, datBuf);
        }


        /// <summary>
        /// Resized to datLen before receiving; timeOutCount is forwarded unchanged to the native
        /// receive.
        /// </summary>
        public ResultCodes ReceiveByte(ref Byte[] datBuf, Int32 datLen, Int32 timeOutCount)
        {
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToReceiveByte(this.soltatoHandle, datBuf, datLen, timeOutCount);
        }

        /// <summary>
        /// Same as ReceiveByte, with datLen counting Int16 elements.
        /// </summary>
        public ResultCodes ReceiveShort(ref Int16[] datBuf, Int32 datLen, Int32 timeOutCount)
        {
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToReceiveShort(this.soltatoHandle, datBuf, datLen, timeOutCount);
        }

        /// <summary>
        /// Same as ReceiveByte, with datLen counting Int32 elements.
        /// </summary>
        public ResultCodes ReceiveLong(ref Int32[] datBuf, Int32 datLen, Int32 timeOutCount)
        {
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToReceiveLong(this.soltatoHandle, datBuf, datLen, timeOutCount);
        }

        /// <summary>
        /// Sends the whole array, with datLen taken from its Length; timeOutCount is forwarded
        /// unchanged.
        /// </summary>
        public ResultCodes SendByte(Byte[] datBuf, Int32 timeOutCount)
        {
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToSendByte(this.soltatoHandle, datBuf, datLen, timeOutCount);
        }

        /// <summary>
        /// Whole Int16 array sent, length from the array.
        /// </summary>
        public ResultCodes SendShort(Int16[] datBuf, Int32 timeOutCount)
        {
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToSendShort(this.soltatoHandle, datBuf, datLen, timeOutCount);
        }

        /// <summary>
        /// Whole Int32 array sent, length from the array.
        /// </summary>
        public ResultCodes SendLong(Int32[] datBuf, Int32 timeOutCount)
        {
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToSendLong(this.soltatoHandle, datBuf, datLen, timeOutCount);
        }


        /// <summary>
        /// Command words are 16-bit, and cmdLen is the full array length, so every element of
        /// cmdBuf is sent.
        /// </summary>
        public ResultCodes SoltaToSet(UInt16[] cmdBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            return LanvarenApi.SoltaToSet(this.soltatoHandle, cmdBuf, cmdLen);
        }

        /// <summary>
        /// Same as SoltaToSet, with 32-bit command words; cmdLen still counts words, not bytes.
        /// </summary>
        public ResultCodes SoltaToSet32(UInt32[] cmdBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            return LanvarenApi.SoltaToSet32(this.soltatoHandle, cmdBuf, cmdLen);
        }


        /// <summary>
        /// cmdLen comes from cmdBuf, and a null cmdBuf throws NullReferenceException at
        /// cmdBuf.Length; datBuf is resized to datLen before the native read fills it, with datLen
        /// placed ahead of the buffer in the native argument order.
        /// </summary>
        public ResultCodes SoltaToReadShort(UInt16[] cmdBuf, ref Int16[] datBuf, Int32 datLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToReadShort(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// The data and aux buffers are resized independently, data to datLen and aux to auxLen,
        /// and both are then filled by one native call; auxLen 0 gives an empty aux array.
        /// </summary>
        public ResultCodes SoltaToReadShortLong(UInt16[] cmdBuf, ref Int16[] datBuf, Int32 datLen, ref Int32[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToReadShortLong(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }

        /// <summary>
        /// Same two-buffer pattern as SoltaToReadShortLong, but the aux buffer holds Single values.
        /// </summary>
        public ResultCodes SoltaToReadShortFloat(UInt16[] cmdBuf, ref Int16[] datBuf, Int32 datLen, ref Single[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToReadShortFloat(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }


        /// <summary>
        /// Only the command word width differs from SoltaToReadShort; the data is still Int16.
        /// </summary>
        public ResultCodes SoltaToRead32Short(UInt32[] cmdBuf, ref Int16[] datBuf, Int32 datLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToRead32Short(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// 32-bit command version of SoltaToReadShortLong; the two buffers are sized independently.
        /// </summary>
        public ResultCodes SoltaToRead32ShortLong(UInt32[] cmdBuf, ref Int16[] datBuf, Int32 datLen, ref Int32[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToRead32ShortLong(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }

        /// <summary>
        /// 32-bit command version of SoltaToReadShortFloat.
        /// </summary>
        public ResultCodes SoltaToRead32ShortFloat(UInt32[] cmdBuf, ref Int16[] datBuf, Int32 datLen, ref Single[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToRead32ShortFloat(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }


        /// <summary>
        /// Int32 data with the same resize-then-read pattern; datLen 256 gives a 256-element Int32
        /// buffer.
        /// </summary>
        public ResultCodes SoltaToReadLong(UInt16[] cmdBuf, ref Int32[] datBuf, Int32 datLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToReadLong(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// Requests only the Auxiliary1 part by setting that one flag, reads through the shared
        /// SoltaToReadLongOverallAux, and copies into aux1Buf via Set only on Success; on failure
        /// aux1Buf keeps its old contents, though datBuf has already been resized.
        /// </summary>
        public ResultCodes SoltaToReadLongAux1(UInt16[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            // The flag is assigned rather than OR-ed, and Overall is not copied out in this
            // variant.
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadLongOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Same as SoltaToReadLongAux1 but with the Auxiliary2 flag and Auxiliary2Struct.Set;
        /// aux2Buf is written only on Success.
        /// </summary>
        public ResultCodes SoltaToReadLongAux2(UInt16[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadLongOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Overall flag only; on Success the single Overall float is copied to oaBuf, otherwise
        /// oaBuf keeps the value the caller passed in.
        /// </summary>
        public ResultCodes SoltaToReadLongOverall(UInt16[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref Single oaBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Overall);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadLongOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
            }
            return rt;
        }

        /// <summary>
        /// Overall and Auxiliary1 are OR-ed into one request so a single native call serves both;
        /// on Success oaBuf and aux1Buf are both written, and on failure neither is.
        /// </summary>
        public ResultCodes SoltaToReadLongOverallAux1(UInt16[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadLongOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Overall plus Auxiliary2 in one request; on Success the float goes to oaBuf and the
        /// struct is copied through aux2Buf.Set.
        /// </summary>
        public ResultCodes SoltaToReadLongOverallAux2(UInt16[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadLongOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// The aux data comes back as a plain Int32 array sized to auxLen, with no flag struct
        /// involved.
        /// </summary>
        public ResultCodes SoltaToReadLongLong(UInt16[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref Int32[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToReadLongLong(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }

        /// <summary>
        /// Like SoltaToReadLongLong, but the aux buffer holds Single values.
        /// </summary>
        public ResultCodes SoltaToReadLongFloat(UInt16[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref Single[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToReadLongFloat(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }


        /// <summary>
        /// 32-bit command words with Int32 data; cmdLen counts UInt32 elements.
        /// </summary>
        public ResultCodes SoltaToRead32Long(UInt32[] cmdBuf, ref Int32[] datBuf, Int32 datLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToRead32Long(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// Same Auxiliary1-only request as SoltaToReadLongAux1, with a 32-bit command.
        /// </summary>
        public ResultCodes SoltaToRead32LongAux1(UInt32[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            // cmdLen counts UInt32 command words, so a two-element cmdBuf gives cmdLen 2 whatever
            // the word width.
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32LongOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                // Copied only on Success, so a failed read leaves aux1Buf unchanged.
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Auxiliary2-only request with a 32-bit command; aux2Buf is written only on Success.
        /// </summary>
        public ResultCodes SoltaToRead32LongAux2(UInt32[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32LongOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Overall-only request with a 32-bit command; oaBuf keeps its old value on failure.
        /// </summary>
        public ResultCodes SoltaToRead32LongOverall(UInt32[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref Single oaBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Overall);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32LongOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
            }
            return rt;
        }

        /// <summary>
        /// Overall and Auxiliary1 combined with a 32-bit command; both outputs are written together
        /// on Success.
        /// </summary>
        public ResultCodes SoltaToRead32LongOverallAux1(UInt32[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32LongOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Overall and Auxiliary2 combined with a 32-bit command, through the same shared native
        /// function.
        /// </summary>
        public ResultCodes SoltaToRead32LongOverallAux2(UInt32[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32LongOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command with separate Int32 data and aux arrays, each resized to its own length.
        /// </summary>
        public ResultCodes SoltaToRead32LongLong(UInt32[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref Int32[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToRead32LongLong(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }

        /// <summary>
        /// 32-bit command with Int32 data and a Single aux array.
        /// </summary>
        public ResultCodes SoltaToRead32LongFloat(UInt32[] cmdBuf, ref Int32[] datBuf, Int32 datLen, ref Single[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToRead32LongFloat(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }


        /// <summary>
        /// Single data, resized to datLen; datLen 100 gives a 100-element float array before the
        /// native fill.
        /// </summary>
        public ResultCodes SoltaToReadFloat(UInt16[] cmdBuf, ref Single[] datBuf, Int32 datLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToReadFloat(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// Auxiliary1 flag only, read through the shared SoltaToReadFloatOverallAux; aux1Buf is
        /// updated only on Success.
        /// </summary>
        public ResultCodes SoltaToReadFloatAux1(UInt16[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadFloatOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Auxiliary2 flag only; aux2Buf is filled through Set only on Success.
        /// </summary>
        public ResultCodes SoltaToReadFloatAux2(UInt16[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadFloatOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Overall flag only; the Overall float is copied to oaBuf only on Success.
        /// </summary>
        public ResultCodes SoltaToReadFloatOverall(UInt16[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref Single oaBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Overall);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadFloatOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
            }
            return rt;
        }
        
        /// <summary>
        /// Overall and Auxiliary1 requested together, and both outputs are written only when the
        /// result is Success.
        /// </summary>
        public ResultCodes SoltaToReadFloatOverallAux1(UInt16[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadFloatOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Overall and Auxiliary2 requested together; on failure oaBuf and aux2Buf keep their prior
        /// values.
        /// </summary>
        public ResultCodes SoltaToReadFloatOverallAux2(UInt16[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadFloatOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Float data with an Int32 aux array, each resized to its own length.
        /// </summary>
        public ResultCodes SoltaToReadFloatLong(UInt16[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref Int32[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToReadFloatLong(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }
        
        /// <summary>
        /// Float data with a float aux array, sized independently by datLen and auxLen.
        /// </summary>
        public ResultCodes SoltaToReadFloatFloat(UInt16[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref Single[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToReadFloatFloat(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }


        /// <summary>
        /// 32-bit command words with Single data.
        /// </summary>
        public ResultCodes SoltaToRead32Float(UInt32[] cmdBuf, ref Single[] datBuf, Int32 datLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToRead32Float(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// 32-bit command, Auxiliary1 only, through SoltaToRead32FloatOverallAux.
        /// </summary>
        public ResultCodes SoltaToRead32FloatAux1(UInt32[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32FloatOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command, Auxiliary2 only; aux2Buf is set only on Success.
        /// </summary>
        public ResultCodes SoltaToRead32FloatAux2(UInt32[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32FloatOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command, Overall only; oaBuf is written only on Success.
        /// </summary>
        public ResultCodes SoltaToRead32FloatOverall(UInt32[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref Single oaBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Overall);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32FloatOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command with Overall and Auxiliary1 combined in one request.
        /// </summary>
        public ResultCodes SoltaToRead32FloatOverallAux1(UInt32[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32FloatOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command with Overall and Auxiliary2 combined in one request.
        /// </summary>
        public ResultCodes SoltaToRead32FloatOverallAux2(UInt32[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32FloatOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command, float data and an Int32 aux array sized to auxLen.
        /// </summary>
        public ResultCodes SoltaToRead32FloatLong(UInt32[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref Int32[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToRead32FloatLong(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }

        /// <summary>
        /// 32-bit command, float data and a float aux array.
        /// </summary>
        public ResultCodes SoltaToRead32FloatFloat(UInt32[] cmdBuf, ref Single[] datBuf, Int32 datLen, ref Single[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToRead32FloatFloat(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }



        /// <summary>
        /// datLen counts Complex32 elements, so the native read fills datLen complex values.
        /// </summary>
        public ResultCodes SoltaToReadComplex(UInt16[] cmdBuf, ref Complex32[] datBuf, Int32 datLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToReadComplex(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// Auxiliary1-only request through the shared SoltaToReadComplexOverallAux; aux1Buf is set
        /// only on Success.
        /// </summary>
        public ResultCodes SoltaToReadComplexAux1(UInt16[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadComplexOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Auxiliary2-only request for complex data; aux2Buf is updated only on Success.
        /// </summary>
        public ResultCodes SoltaToReadComplexAux2(UInt16[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadComplexOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        public ResultCodes SoltaToReadComplexOverall(UInt16[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref Single oaBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            // ReadFlags is reached here through the using static import of LanvarenApi; it is the
            // same enum written as LanvarenApi.ReadFlags elsewhere.
            oaAuxBuf.Flag = (UInt32)ReadFlags.Overall;
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadComplexOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
            }
            return rt;
        }

        /// <summary>
        /// Overall and Auxiliary1 requested together for complex data; both outputs are copied only
        /// on Success.
        /// </summary>
        public ResultCodes SoltaToReadComplexOverallAux1(UInt16[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadComplexOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Overall and Auxiliary2 requested together for complex data.
        /// </summary>
        public ResultCodes SoltaToReadComplexOverallAux2(UInt16[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadComplexOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// Complex data with an Int32 aux array, each sized by its own length argument.
        /// </summary>
        public ResultCodes SoltaToReadComplexLong(UInt16[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref Int32[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToReadComplexLong(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }

        /// <summary>
        /// Complex data with a float aux array.
        /// </summary>
        public ResultCodes SoltaToReadComplexFloat(UInt16[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref Single[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToReadComplexFloat(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }



        /// <summary>
        /// 32-bit command words with Complex32 data resized to datLen.
        /// </summary>
        public ResultCodes SoltaToRead32Complex(UInt32[] cmdBuf, ref Complex32[] datBuf, Int32 datLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            return LanvarenApi.SoltaToRead32Complex(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// 32-bit command, Auxiliary1 only, through SoltaToRead32ComplexOverallAux.
        /// </summary>
        public ResultCodes SoltaToRead32ComplexAux1(UInt32[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32ComplexOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command, Auxiliary2 only; aux2Buf is written only on Success.
        /// </summary>
        public ResultCodes SoltaToRead32ComplexAux2(UInt32[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32ComplexOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command, Overall only, for complex data.
        /// </summary>
        public ResultCodes SoltaToRead32ComplexOverall(UInt32[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref Single oaBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Overall);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32ComplexOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command with Overall and Auxiliary1 together; both are copied out on Success.
        /// </summary>
        public ResultCodes SoltaToRead32ComplexOverallAux1(UInt32[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32ComplexOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command with Overall and Auxiliary2 together.
        /// </summary>
        public ResultCodes SoltaToRead32ComplexOverallAux2(UInt32[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBuf, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32ComplexOverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command, complex data, Int32 aux array.
        /// </summary>
        public ResultCodes SoltaToRead32ComplexLong(UInt32[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref Int32[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToRead32ComplexLong(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }

        /// <summary>
        /// 32-bit command, complex data, float aux array.
        /// </summary>
        public ResultCodes SoltaToRead32ComplexFloat(UInt32[] cmdBuf, ref Complex32[] datBuf, Int32 datLen, ref Single[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBuf, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToRead32ComplexFloat(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf, auxLen, auxBuf);
        }
        


        /// <summary>
        /// X and Y are both resized to datLen, so after the call they always have equal length;
        /// datLen 100 gives 100 X values and 100 Y values.
        /// </summary>
        public ResultCodes SoltaToReadFloat2(UInt16[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            return LanvarenApi.SoltaToReadFloat2(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY);
        }

        /// <summary>
        /// X/Y read with Auxiliary1 only, through SoltaToReadFloat2OverallAux; aux1Buf is updated
        /// only on Success.
        /// </summary>
        public ResultCodes SoltaToReadFloat2Aux1(UInt16[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadFloat2OverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// X/Y read with Auxiliary2 only.
        /// </summary>
        public ResultCodes SoltaToReadFloat2Aux2(UInt16[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadFloat2OverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// X/Y read with Overall only; oaBuf is written only on Success.
        /// </summary>
        public ResultCodes SoltaToReadFloat2Overall(UInt16[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref Single oaBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Overall);
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadFloat2OverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
            }
            return rt;
        }

        /// <summary>
        /// X/Y read with Overall and Auxiliary1 combined in one request.
        /// </summary>
        public ResultCodes SoltaToReadFloat2OverallAux1(UInt16[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadFloat2OverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// X/Y read with Overall and Auxiliary2 combined in one request.
        /// </summary>
        public ResultCodes SoltaToReadFloat2OverallAux2(UInt16[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            ResultCodes rt = LanvarenApi.SoltaToReadFloat2OverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// X and Y share datLen, while the Int32 aux array has its own auxLen.
        /// </summary>
        public ResultCodes SoltaToReadFloat2Long(UInt16[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref Int32[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToReadFloat2Long(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, auxLen, auxBuf);
        }

        /// <summary>
        /// X and Y share datLen, while the float aux array has its own auxLen.
        /// </summary>
        public ResultCodes SoltaToReadFloat2Float(UInt16[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref Single[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToReadFloat2Float(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, auxLen, auxBuf);
        }




        /// <summary>
        /// 32-bit command X/Y read; both arrays end up datLen long.
        /// </summary>
        public ResultCodes SoltaToRead32Float2(UInt32[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            return LanvarenApi.SoltaToRead32Float2(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY);
        }

        /// <summary>
        /// 32-bit command X/Y read with Auxiliary1 only.
        /// </summary>
        public ResultCodes SoltaToRead32Float2Aux1(UInt32[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32Float2OverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command X/Y read with Auxiliary2 only; aux2Buf is set only on Success.
        /// </summary>
        public ResultCodes SoltaToRead32Float2Aux2(UInt32[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32Float2OverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command X/Y read with Overall only.
        /// </summary>
        public ResultCodes SoltaToRead32Float2Overall(UInt32[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref Single oaBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag = (UInt32)(LanvarenApi.ReadFlags.Overall);
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32Float2OverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command X/Y read with Overall and Auxiliary1 combined.
        /// </summary>
        public ResultCodes SoltaToRead32Float2OverallAux1(UInt32[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary1Struct aux1Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary1);
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32Float2OverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux1Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command X/Y read with Overall and Auxiliary2 combined.
        /// </summary>
        public ResultCodes SoltaToRead32Float2OverallAux2(UInt32[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref Single oaBuf, ref LanvarenApi.Auxiliary2Struct aux2Buf)
        {
            Int32 cmdLen = cmdBuf.Length;
            LanvarenApi.OverallAndAuxiliaryStruct oaAuxBuf = new LanvarenApi.OverallAndAuxiliaryStruct();
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Overall);
            oaAuxBuf.Flag |= (UInt32)(LanvarenApi.ReadFlags.Auxiliary2);
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            ResultCodes rt = LanvarenApi.SoltaToRead32Float2OverallAux(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, ref oaAuxBuf);
            if (rt == ResultCodes.Success)
            {
                oaBuf = oaAuxBuf.Overall;
                aux2Buf.Set(ref oaAuxBuf);
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command X/Y read with an Int32 aux array.
        /// </summary>
        public ResultCodes SoltaToRead32Float2Long(UInt32[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref Int32[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToRead32Float2Long(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, auxLen, auxBuf);
        }

        /// <summary>
        /// 32-bit command X/Y read with a float aux array.
        /// </summary>
        public ResultCodes SoltaToRead32Float2Float(UInt32[] cmdBuf, ref Single[] datBufX, ref Single[] datBufY, Int32 datLen, ref Single[] auxBuf, Int32 auxLen)
        {
            Int32 cmdLen = cmdBuf.Length;
            Array.Resize(ref datBufX, datLen);
            Array.Resize(ref datBufY, datLen);
            Array.Resize(ref auxBuf, auxLen);
            return LanvarenApi.SoltaToRead32Float2Float(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBufX, datBufY, auxLen, auxBuf);
        }
        

        /// <summary>
        /// Requests both RemconKey and InputOver and writes both ref outputs only on Success;
        /// ch_len is passed by ref so the native side can update it.
        /// </summary>
        public ResultCodes SoltaToReadThroughputShort(UInt16[] cmdBuf, Int32 maxChCount, Int32 maxDatLen, ref LanvarenApi.ChannelAndLengthStruct ch_len, ref Int16[] datBuf, ref Single[] revBuf, ref UInt32 remconValue, ref UInt32 inputOverValue)
        {
            Int32 cmdLen = cmdBuf.Length;
            // checked makes a product above Int32.MaxValue throw OverflowException instead of
            // wrapping; 4 channels times 1024 samples gives a 4096-element datBuf.
            Int32 datLen = checked((Int32)maxDatLen * (Int32)maxChCount);
            // revBuf is optional: when null, a length of 0 and the null array are passed;
            // otherwise it is sized to maxDatLen alone (1024 in that example), not multiplied by
            // the channel count.
            Int32 revLen = (revBuf == null) ? 0 : (Int32)maxDatLen;
            LanvarenApi.RemconAndInputoverStruct oaOverBuf = new LanvarenApi.RemconAndInputoverStruct();
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.RemconKey;
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.InputOver;
            Array.Resize(ref datBuf, datLen);
            if (revBuf != null)
            {
                Array.Resize(ref revBuf, revLen);
            }
            ResultCodes rt = LanvarenApi.SoltaToReadThroughputShort(this.soltatoHandle, cmdBuf, cmdLen, ref ch_len, datLen, datBuf, revLen, revBuf, ref oaOverBuf);
            if (rt == ResultCodes.Success)
            {
                inputOverValue = oaOverBuf.InputOver;
                remconValue = oaOverBuf.RemconKey;
            }
            return rt;
        }

        /// <summary>
        /// Overload without remconValue: only the InputOver flag is requested, so only
        /// inputOverValue is written back on Success.
        /// </summary>
        public ResultCodes SoltaToReadThroughputShort(UInt16[] cmdBuf, Int32 maxChCount, Int32 maxDatLen, ref LanvarenApi.ChannelAndLengthStruct ch_len, ref Int16[] datBuf, ref Single[] revBuf, ref UInt32 inputOverValue)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = checked((Int32)maxDatLen * (Int32)maxChCount);
            Int32 revLen = (revBuf == null) ? 0 : (Int32)maxDatLen;
            LanvarenApi.RemconAndInputoverStruct oaOverBuf = new LanvarenApi.RemconAndInputoverStruct();
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.InputOver;
            Array.Resize(ref datBuf, datLen);
            if (revBuf != null)
            {
                Array.Resize(ref revBuf, revLen);
            }
            ResultCodes rt = LanvarenApi.SoltaToReadThroughputShort(this.soltatoHandle, cmdBuf, cmdLen, ref ch_len, datLen, datBuf, revLen, revBuf, ref oaOverBuf);
            if (rt == ResultCodes.Success)
            {
                inputOverValue = oaOverBuf.InputOver;
            }
            return rt;
        }

        /// <summary>
        /// Int32 version of the throughput read with RemconKey and InputOver; datBuf again holds
        /// maxDatLen times maxChCount elements.
        /// </summary>
        public ResultCodes SoltaToReadThroughputLong(UInt16[] cmdBuf, Int32 maxChCount, Int32 maxDatLen, ref LanvarenApi.ChannelAndLengthStruct ch_len, ref Int32[] datBuf, ref Single[] revBuf, ref UInt32 remconValue, ref UInt32 inputOverValue)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = checked((Int32)maxDatLen * (Int32)maxChCount);
            Int32 revLen = (revBuf == null) ? 0 : (Int32)maxDatLen;
            LanvarenApi.RemconAndInputoverStruct oaOverBuf = new LanvarenApi.RemconAndInputoverStruct();
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.RemconKey;
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.InputOver;
            Array.Resize(ref datBuf, datLen);
            if (revBuf != null)
            {
                Array.Resize(ref revBuf, revLen);
            }
            ResultCodes rt = LanvarenApi.SoltaToReadThroughputLong(this.soltatoHandle, cmdBuf, cmdLen, ref ch_len, datLen, datBuf, revLen, revBuf, ref oaOverBuf);
            if (rt == ResultCodes.Success)
            {
                inputOverValue = oaOverBuf.InputOver;
                remconValue = oaOverBuf.RemconKey;
            }
            return rt;
        }

        /// <summary>
        /// Int32 throughput read requesting only InputOver.
        /// </summary>
        public ResultCodes SoltaToReadThroughputLong(UInt16[] cmdBuf, Int32 maxChCount, Int32 maxDatLen, ref LanvarenApi.ChannelAndLengthStruct ch_len, ref Int32[] datBuf, ref Single[] revBuf, ref UInt32 inputOverValue)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = checked((Int32)maxDatLen * (Int32)maxChCount);
            Int32 revLen = (revBuf == null) ? 0 : (Int32)maxDatLen;
            LanvarenApi.RemconAndInputoverStruct oaOverBuf = new LanvarenApi.RemconAndInputoverStruct();
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.InputOver;
            Array.Resize(ref datBuf, datLen);
            if (revBuf != null)
            {
                Array.Resize(ref revBuf, revLen);
            }
            ResultCodes rt = LanvarenApi.SoltaToReadThroughputLong(this.soltatoHandle, cmdBuf, cmdLen, ref ch_len, datLen, datBuf, revLen, revBuf, ref oaOverBuf);
            if (rt == ResultCodes.Success)
            {
                inputOverValue = oaOverBuf.InputOver;
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command version with RemconKey and InputOver; the sizing rules match
        /// SoltaToReadThroughputShort.
        /// </summary>
        public ResultCodes SoltaToRead32ThroughputShort(UInt32[] cmdBuf, Int32 maxChCount, Int32 maxDatLen, ref LanvarenApi.ChannelAndLengthStruct ch_len, ref Int16[] datBuf, ref Single[] revBuf, ref UInt32 remconValue, ref UInt32 inputOverValue)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = checked((Int32)maxDatLen * (Int32)maxChCount);
            Int32 revLen = (revBuf == null) ? 0 : (Int32)maxDatLen;
            LanvarenApi.RemconAndInputoverStruct oaOverBuf = new LanvarenApi.RemconAndInputoverStruct();
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.RemconKey;
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.InputOver;
            Array.Resize(ref datBuf, datLen);
            if (revBuf != null)
            {
                Array.Resize(ref revBuf, revLen);
            }
            ResultCodes rt = LanvarenApi.SoltaToRead32ThroughputShort(this.soltatoHandle, cmdBuf, cmdLen, ref ch_len, datLen, datBuf, revLen, revBuf, ref oaOverBuf);
            if (rt == ResultCodes.Success)
            {
                inputOverValue = oaOverBuf.InputOver;
                remconValue = oaOverBuf.RemconKey;
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command Int16 throughput read requesting only InputOver.
        /// </summary>
        public ResultCodes SoltaToRead32ThroughputShort(UInt32[] cmdBuf, Int32 maxChCount, Int32 maxDatLen, ref LanvarenApi.ChannelAndLengthStruct ch_len, ref Int16[] datBuf, ref Single[] revBuf, ref UInt32 inputOverValue)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = checked((Int32)maxDatLen * (Int32)maxChCount);
            Int32 revLen = (revBuf == null) ? 0 : (Int32)maxDatLen;
            LanvarenApi.RemconAndInputoverStruct oaOverBuf = new LanvarenApi.RemconAndInputoverStruct();
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.InputOver;
            Array.Resize(ref datBuf, datLen);
            if (revBuf != null)
            {
                Array.Resize(ref revBuf, revLen);
            }
            ResultCodes rt = LanvarenApi.SoltaToRead32ThroughputShort(this.soltatoHandle, cmdBuf, cmdLen, ref ch_len, datLen, datBuf, revLen, revBuf, ref oaOverBuf);
            if (rt == ResultCodes.Success)
            {
                inputOverValue = oaOverBuf.InputOver;
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command Int32 throughput read with both flags; remconValue and inputOverValue are
        /// written only on Success.
        /// </summary>
        public ResultCodes SoltaToRead32ThroughputLong(UInt32[] cmdBuf, Int32 maxChCount, Int32 maxDatLen, ref LanvarenApi.ChannelAndLengthStruct ch_len, ref Int32[] datBuf, ref Single[] revBuf, ref UInt32 remconValue, ref UInt32 inputOverValue)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = checked((Int32)maxDatLen * (Int32)maxChCount);
            Int32 revLen = (revBuf == null) ? 0 : (Int32)maxDatLen;
            LanvarenApi.RemconAndInputoverStruct oaOverBuf = new LanvarenApi.RemconAndInputoverStruct();
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.RemconKey;
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.InputOver;
            Array.Resize(ref datBuf, datLen);
            if (revBuf != null)
            {
                Array.Resize(ref revBuf, revLen);
            }
            ResultCodes rt = LanvarenApi.SoltaToRead32ThroughputLong(this.soltatoHandle, cmdBuf, cmdLen, ref ch_len, datLen, datBuf, revLen, revBuf, ref oaOverBuf);
            if (rt == ResultCodes.Success)
            {
                inputOverValue = oaOverBuf.InputOver;
                remconValue = oaOverBuf.RemconKey;
            }
            return rt;
        }

        /// <summary>
        /// 32-bit command Int32 throughput read requesting only InputOver; a null revBuf passes
        /// length 0.
        /// </summary>
        public ResultCodes SoltaToRead32ThroughputLong(UInt32[] cmdBuf, Int32 maxChCount, Int32 maxDatLen, ref LanvarenApi.ChannelAndLengthStruct ch_len, ref Int32[] datBuf, ref Single[] revBuf, ref UInt32 inputOverValue)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = checked((Int32)maxDatLen * (Int32)maxChCount);
            Int32 revLen = (revBuf == null) ? 0 : (Int32)maxDatLen;
            LanvarenApi.RemconAndInputoverStruct oaOverBuf = new LanvarenApi.RemconAndInputoverStruct();
            oaOverBuf.Flag |= (UInt32)LanvarenApi.ReadFlags.InputOver;
            Array.Resize(ref datBuf, datLen);
            if (revBuf != null)
            {
                Array.Resize(ref revBuf, revLen);
            }
            ResultCodes rt = LanvarenApi.SoltaToRead32ThroughputLong(this.soltatoHandle, cmdBuf, cmdLen, ref ch_len, datLen, datBuf, revLen, revBuf, ref oaOverBuf);
            if (rt == ResultCodes.Success)
            {
                inputOverValue = oaOverBuf.InputOver;
            }
            return rt;
        }



        /// <summary>
        /// Both lengths come from the arrays themselves and nothing is resized, since the data goes
        /// to the device.
        /// </summary>
        public ResultCodes SoltaToWriteShort(UInt16[] cmdBuf, Int16[] datBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToWriteShort(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// Int32 data written in full, length taken from the array.
        /// </summary>
        public ResultCodes SoltaToWriteLong(UInt16[] cmdBuf, Int32[] datBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToWriteLong(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// Single data written in full, length taken from the array.
        /// </summary>
        public ResultCodes SoltaToWriteFloat(UInt16[] cmdBuf, Single[] datBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToWriteFloat(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// Mismatched X and Y lengths throw ArgumentException before any native call; datLenX then
        /// serves as the one shared count, and datBufY is taken by ref but not reassigned here.
        /// </summary>
        public ResultCodes SoltaToWriteFloat2(UInt16[] cmdBuf, Single[] datBufX, ref Single[] datBufY)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLenX = datBufX.Length;
            Int32 datLenY = datBufY.Length;
            if (datLenX != datLenY)
            {
                throw new ArgumentException();
            }
            return LanvarenApi.SoltaToWriteFloat2(this.soltatoHandle, cmdBuf, cmdLen, datLenX, datBufX, datBufY);
        }

        /// <summary>
        /// Complex32 data written in full; datLen counts complex elements.
        /// </summary>
        public ResultCodes SoltaToWriteComplex(UInt16[] cmdBuf, Complex32[] datBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToWriteComplex(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// 32-bit command words with Int16 data, both lengths taken from the arrays.
        /// </summary>
        public ResultCodes SoltaToWrite32Short(UInt32[] cmdBuf, Int16[] datBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToWrite32Short(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// 32-bit command words with Int32 data.
        /// </summary>
        public ResultCodes SoltaToWrite32Long(UInt32[] cmdBuf, Int32[] datBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToWrite32Long(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// 32-bit command words with Single data.
        /// </summary>
        public ResultCodes SoltaToWrite32Float(UInt32[] cmdBuf, Single[] datBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToWrite32Float(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }

        /// <summary>
        /// Same equal-length rule for X and Y as SoltaToWriteFloat2, with a 32-bit command.
        /// </summary>
        public ResultCodes SoltaToWrite32Float2(UInt32[] cmdBuf, Single[] datBufX, ref Single[] datBufY)
        {
            // cmdLen counts UInt32 command words, and both Y and X must be non-null, since their
            // Length is read before the comparison.
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLenX = datBufX.Length;
            Int32 datLenY = datBufY.Length;
            if (datLenX != datLenY)
            {
                throw new ArgumentException();
            }
            return LanvarenApi.SoltaToWrite32Float2(this.soltatoHandle, cmdBuf, cmdLen, datLenX, datBufX, datBufY);
        }

        /// <summary>
        /// 32-bit command words with Complex32 data, written in full.
        /// </summary>
        public ResultCodes SoltaToWrite32Complex(UInt32[] cmdBuf, Complex32[] datBuf)
        {
            Int32 cmdLen = cmdBuf.Length;
            Int32 datLen = datBuf.Length;
            return LanvarenApi.SoltaToWrite32Complex(this.soltatoHandle, cmdBuf, cmdLen, datLen, datBuf);
        }
    }
}
