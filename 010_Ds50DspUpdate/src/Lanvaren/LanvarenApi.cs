using System;
using System.Runtime.InteropServices;

namespace Lanvaren
{
    /// <summary>
    /// Vendor functions.
    /// A DLL is required.
    /// </summary>
    internal class LanvarenApi
    {
        /// <summary>
        /// The length of the character string that contains the device name
        /// </summary>        
        public const int LANVAREN_DEVICENAME_LENGTH = 264;


        /// <summary>
        /// The length of the character string that contains the manufacturer name
        /// </summary>         
        public const int LANVAREN_MANUFACTURERNAME_LENGTH = 64;


        /// <summary>
        /// The length of the character string that contains the model name.
        /// </summary>
        public const int LANVAREN_MODELNAME_LENGTH = 12;


        /// <summary>
        /// The length of the character string that contains the serial number
        /// </summary>
        public const int LANVAREN_SERIALNUMBER_LENGTH = 16;


        /// <summary>
        /// The length of the character string that contains the version string
        /// </summary>
        public const int LANVAREN_VERSIONSTRING_LENGTH = 16;


        /// <summary>
        /// The number of elements of the device list
        /// </summary>
        public const int LANVAREN_DEVICELIST_SIZE = 16;


        /// <summary>
        /// The length of the character string that contains the model name
        /// </summary>
        public const int BRAROLIX_MODELNAME_LENGTH = 12;


        /// <summary>
        /// The length of the character string that contains the manufacturer name
        /// </summary>
        public const int BRAROLIX_MANUFACTURERNAME_LENGTH = 64;


        /// <summary>
        /// The length of the character string that contains the version string
        /// </summary>
        public const int BRAROLIX_VERSIONSTRING_LENGTH = 16;


        /// <summary>
        /// The maximum number of information elements that are acquired by BrarolixGetUnitInformation()
        /// </summary>
        public const int BRAROLIX_UNITLENGTH_MAX = 10;


        /// <summary>
        /// Gets the driver version.
        /// </summary>
        /// <returns>Driver version</returns>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenGetLibraryVersion")]
        public static extern int LanvarenGetLibraryVersion();

        /// <summary>
        /// Gets the number of the connected device.
        /// </summary>
        /// <returns>Number of devices</returns>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenGetDeviceCount")]
        public static extern int LanvarenGetDeviceCount();

        /// <summary>
        /// Gets the device information.
        /// </summary>
        /// <param name="index">Device index</param>
        /// <param name="deviceInformation">Device information</param>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenGetDeviceInformation")]
        public static extern ResultCodes LanvarenGetDeviceInformation(int index, ref DeviceInformation deviceInformation);

        /// <summary>
        /// Generates the Api object.
        /// </summary>
        /// <returns>Api object handler</returns>
        [DllImport("Lanvarenx64", EntryPoint = "CreateLanvaren")]
        public static extern IntPtr CreateLanvaren();

        /// <summary>
        /// Generates the Api object.
        /// </summary>
        /// <returns>Api object handler</returns>
        [DllImport("Lanvarenx64", EntryPoint = "CreateLanvarenSingleton")]
        public static extern IntPtr CreateLanvarenSingleton();

        /// <summary>
        /// Releases the Api object.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        [DllImport("Lanvarenx64", EntryPoint = "DeleteLanvaren")]
        public static extern void DeleteLanvaren(IntPtr soltatoHandle);


        /// <summary>
        /// Opens a device.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="deviceName">Device name to open</param>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenOpen")]
        public static extern ResultCodes LanvarenOpen(
            IntPtr soltatoHandle,
            [MarshalAs(UnmanagedType.LPStr)] string deviceName);


        /// <summary>
        /// Closes a device.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenClose")]
        public static extern ResultCodes LanvarenClose(IntPtr soltatoHandle);


        /// <summary>
        /// Initialize a measurement device and calculation device.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="option">Unused</param>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenInitializeFrontend")]
        public static extern ResultCodes LanvarenInitializeFrontend(IntPtr soltatoHandle, int option);


        /// <summary>
        /// Terminate a measurement device and calculation device.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="option">Unused</param>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenFinalizeFrontend")]
        public static extern ResultCodes LanvarenFinalizeFrontend(IntPtr soltatoHandle, int option);


        /// <summary>
        /// Get the number of device lists.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenGetDeviceListNum")]
        public static extern int LanvarenGetDeviceListNum(IntPtr soltatoHandle);


        /// <summary>
        /// Acquisition of device information of measurement device.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="frontendInformation">Frontend information</param>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenGetFrontendInformation")]
        public static extern ResultCodes LanvarenGetFrontendInformation(IntPtr soltatoHandle, ref FrontendInformation frontendInformation);


        /// <summary>
        /// Acquisition of device information of frame.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="frameInformationList">Expansion frame information</param>
        /// <param name="frameInformationLength">Expansion frame count</param>
        /// <returns>Device count</returns>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenGetFrameInformation")]
        public static extern int LanvarenGetFrameInformation(
            IntPtr soltatoHandle,
            [In, Out] FrameInformation[] frameInformationList,
            int frameInformationLength);


        /// <summary>
        /// Acquisition of device information of unit.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="unitInformationList">Unit information</param>
        /// <param name="unitInformationLength">Unit information count</param>
        /// <returns></returns>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenGetUnitInformation")]
        public static extern int LanvarenGetUnitInformation(
            IntPtr soltatoHandle,
            [In, Out] UnitInformation[] unitInformationList,
            int unitInformationLength);


        /// <summary>
        /// Acquires the number of bits of the device interface
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>
        /// <returns>Bus width (bits)</returns>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenGetBusWidth")]
        public static extern BusWidth LanvarenGetBusWidth(IntPtr soltatoHandle);


        /// <summary>
        /// Get device information of measuring device.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="FrontendInformation">Frontend information</param>
        /// <returns> ResltCode</returns>
        [DllImport("Lanvarenx64", EntryPoint = "BrarolixGetFrontendInformation")]
        public static extern ResultCodes BrarolixGetFrontendInformation(IntPtr soltatoHandle, ref BRAROLIX_FrontendInformation frontendInformation);


        /// <summary>
        /// Acquires device information of the enclosure
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="frameInformationList">Frame information</param>
        /// <param name="frameInformationLength">Frame information count</param>
        /// <returns>Number of acquired frame information</returns>
        [DllImport("Lanvarenx64", EntryPoint = "BrarolixGetFrameInformation")]
        public static extern int BrarolixGetFrameInformation(
            IntPtr soltatoHandle,
            [In, Out] BRAROLIX_FrameInformation[] frameInformationList,
            int frameInformationLength);


        /// <summary>
        /// Acquires device information of the unit.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="unitInformationList">Unit information</param>
        /// <param name="unitInformationLength">Unit information count</param>
        /// <returns>Unit information acquired quantity</returns>
        [DllImport("Lanvarenx64", EntryPoint = "BrarolixGetUnitInformation")]
        public static extern int BrarolixGetUnitInformation(
            IntPtr soltatoHandle,
            [In, Out] BRAROLIX_UnitInformation[] unitInformationList,
            int unitInformationLength);


        /// <summary>
        /// Get device information of measuring device, frame, and unit.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="frontendInformation">Frontend information</param>
        /// <param name="frameInformationList">Frame information</param>
        /// <param name="frameInformationLength">Frame information count</param>
        /// <param name="unitInformationList">Unit information</param>
        /// <param name="unitInformationLength">Unit information count</param>
        /// <returns> Frame information </returns>
        [DllImport("Lanvarenx64", EntryPoint = "BrarolixGetAllInformation")]
        public static extern int BrarolixGetAllInformation(
            IntPtr soltatoHandle,
            ref BRAROLIX_FrontendInformation frontendInformation,
            [In, Out] BRAROLIX_FrameInformation[] frameInformationList,
            int frameInformationLength,
            [In, Out] BRAROLIX_UnitInformation[] unitInformationList,
            int unitInformationLength);


        /// <summary>
        /// Sets the transfer mode.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="value">Transfer mode setup</param>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenSetTransferMode")]
        public static extern void LanvarenSetTransferMode(IntPtr soltatoHandle, TransferModes value);


        /// <summary>
        /// Gets the transfer mode.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <returns>Transfer mode setup</returns>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenGetTransferMode")]
        public static extern TransferModes LanvarenGetTransferMode(IntPtr soltatoHandle);


        /// <summary>
        /// Set compatibility mode.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="value">Backward compatibility</param>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenSetCompatibilityMode")]
        public static extern ResultCodes LanvarenSetCompatibilityMode(IntPtr soltatoHandle, CompatibilityModes value);


        /// <summary>
        /// Get compatibility mode.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <returns>Backward compatibility</returns>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenGetCompatibilityMode")]
        public static extern CompatibilityModes LanvarenGetCompatibilityMode(IntPtr soltatoHandle);


        /// <summary>
        /// Gets the control status of the fan.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="controlStatus">Control status</param>
        /// <returns>Result code</returns>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenGetFanControlStatus")]
        public static extern ResultCodes LanvarenGetFanControlStatus(
            IntPtr soltatoHandle,
            ref FanControlStatus controlStatus);


        /// <summary>
        /// Controls the fan.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="value">The setting of fan control</param>
        /// <returns>Result code</returns>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenControlFan")]
        public static extern ResultCodes LanvarenControlFan(IntPtr soltatoHandle, FanStatus value);


        /// <summary>
        /// Sets the time of fan stop.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="value">The setting of fan timer</param>
        /// <returns>Result code</returns>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenSetFanStopTime")]
        public static extern ResultCodes LanvarenSetFanStopTime(IntPtr soltatoHandle, int value);


        /// <summary>
        /// Gets the setting of fan control.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <returns>The setting of fan control</returns>
        [DllImport("Lanvarenx64", EntryPoint = "LanvarenCheckFanExist")]
        public static extern int LanvarenCheckFanExist(IntPtr soltatoHandle);



        /// <summary>
        /// Wait for a specified time when the value of the specified port offset is what you specified before passing a specified time.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="portOffset">Port address offset</param>
        /// <param name="mask">As to the value of the waiting device, the value to undergo the logical and operation with mask first</param>
        /// <param name="value">Waiting value</param>
        /// <param name="timeOutCount">Timeout duration</param>
        /// <param name="timeOutResultCode">Error code if the timeout time has elapsed</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToWaitByte")]
        public static extern ResultCodes SoltaToWaitByte(
            IntPtr soltatoHandle,
            uint portOffset,
            byte mask,
            byte value,
            int timeOutCount,
            ResultCodes timeOutResultCode);


        /// <summary>
        /// Accesses the specified number of bytes from the specified offset.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="portOffset">Port address offset</param>
        /// <param name="datBuf">Read buffer</param>
        /// <param name="datLen">The length of byte</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToInpByte")]
        public static extern ResultCodes SoltaToInpByte(
            IntPtr soltatoHandle,
            uint portOffset,
            [In, Out] byte[] datBuf,
            int datLen);


        /// <summary>
        /// Accesses the specified number of byte2 from the specified offset.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="portOffset">Port address offset</param>
        /// <param name="datBuf">Read buffer</param>
        /// <param name="datLen">Number of word2</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToInpShort")]
        public static extern ResultCodes SoltaToInpShort(
            IntPtr soltatoHandle,
            uint portOffset,
            [In, Out] short[] datBuf,
            int datLen);


        /// <summary>
        /// Accesses the specified number of dword4 from the specified offset.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="portOffset">Port address offset</param>
        /// <param name="datBuf">Read buffer</param>
        /// <param name="datLen">Number of word4</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToInpLong")]
        public static extern ResultCodes SoltaToInpLong(
            IntPtr soltatoHandle,
            uint portOffset,
            [In, Out] int[] datBuf,
            int datLen);


        /// <summary>
        /// Accesses the specified number of bites from the specified offset.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="portOffset">Port address offset</param>
        /// <param name="datBuf">Wite buffer</param>
        /// <param name="datLen">The length of bytes</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToOutpByte")]
        public static extern ResultCodes SoltaToOutpByte(
            IntPtr soltatoHandle,
            uint portOffset,
            [In] byte[] datBuf,
            int datLen);


        /// <summary>
        /// Accesses the specified number of write2 from the specified offset.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="portOffset">Port address offset</param>
        /// <param name="datBuf">Write buffer</param>
        /// <param name="datLen">Number of word2</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToOutpShort")]
        public static extern ResultCodes SoltaToOutpShort(
            IntPtr soltatoHandle,
            uint portOffset,
            [In] short[] datBuf,
            int datLen);


        /// <summary>
        /// Accesses the specified number of write4 from the specified offset.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="portOffset">Port address offset</param>
        /// <param name="datBuf">Write buffer</param>
        /// <param name="datLen">Number of word4</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToOutpLong")]
        public static extern ResultCodes SoltaToOutpLong(
            IntPtr soltatoHandle,
            uint portOffset,
            [In] int[] datBuf,
            int datLen);


        /// <summary>
        /// Generates a command and receives the specified number of bytes.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="datBuf">Read buffer</param>
        /// <param name="datLen">The length of byte</param>
        /// <param name="timeOutCount">Timeout duration</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReceiveByte")]
        public static extern ResultCodes SoltaToReceiveByte(
            IntPtr soltatoHandle,
            [In, Out] byte[] datBuf,
            int datLen,
            int timeOutCount);


        /// <summary>
        /// Generates a command and receives the specified number of byte2.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="datBuf">Read buffer</param>
        /// <param name="datLen">Number of word2</param>
        /// <param name="timeOutCount">Timeout duration</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReceiveShort")]
        public static extern ResultCodes SoltaToReceiveShort(
            IntPtr soltatoHandle,
            [In, Out] short[] datBuf,
            int datLen,
            int timeOutCount);


        /// <summary>
        /// Generates a command and receives the specified number of dword4.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="datBuf">Read buffer</param>
        /// <param name="datLen">Number of word4</param>
        /// <param name="timeOutCount">Timeout duration</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReceiveLong")]
        public static extern ResultCodes SoltaToReceiveLong(
            IntPtr soltatoHandle,
            [In, Out] int[] datBuf,
            int datLen,
            int timeOutCount);


        /// <summary>
        /// Generates a command and sends the specified number of bytes.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="datBuf">Write buffer</param>
        /// <param name="datLen">The length of byte</param>
        /// <param name="timeOutCount">Timeout duration</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToSendByte")]
        public static extern ResultCodes SoltaToSendByte(
            IntPtr soltatoHandle,
            [In] byte[] datBuf,
            int datLen,
            int timeOutCount);


        /// <summary>
        /// Generates a command and sends the specified number of write2.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="datBuf">Write buffer</param>
        /// <param name="datLen">Number of word2</param>
        /// <param name="timeOutCount">Timeout duration</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToSendShort")]
        public static extern ResultCodes SoltaToSendShort(
            IntPtr soltatoHandle,
            [In] short[] datBuf,
            int datLen,
            int timeOutCount);


        /// <summary>
        /// Generates a command and sends the specified number of write4.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="datBuf">Write buffer</param>
        /// <param name="datLen">Number of word4</param>
        /// <param name="timeOutCount">Timeout duration</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToSendLong")]
        public static extern ResultCodes SoltaToSendLong(
            IntPtr soltatoHandle,
            [In] int[] datBuf,
            int datLen,
            int timeOutCount);


        /// <summary>
        /// Issues a specified command.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">The number of command elements</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToSet")]
        public static extern ResultCodes SoltaToSet(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen);


        /// <summary>
        /// Issues a specified command.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">The number of command elements</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToSet32")]
        public static extern ResultCodes SoltaToSet32(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen);


        /// <summary>
        /// Receive data with sending command by word2.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word2</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadShort")]
        public static extern ResultCodes SoltaToReadShort(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] short[] datBuf);


        /// <summary>
        /// Receive data with sending command by word4.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word4</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32Short")]
        public static extern ResultCodes SoltaToRead32Short(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] short[] datBuf);


        /// <summary>
        /// Receive data with sending command by word2 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word2</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary data</param>
        /// <returns></returns>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadShortLong")]
        public static extern ResultCodes SoltaToReadShortLong(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] short[] datBuf,
            int auxLen,
            [In, Out] int[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word4 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word4</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32ShortLong")]
        public static extern ResultCodes SoltaToRead32ShortLong(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] short[] datBuf,
            int auxLen,
            [In, Out] int[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word2 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word2</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary datal</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadShortFloat")]
        public static extern ResultCodes SoltaToReadShortFloat(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] short[] datBuf,
            int auxLen,
            [In, Out] float[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word4 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word4</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32ShortFloat")]
        public static extern ResultCodes SoltaToRead32ShortFloat(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] short[] datBuf,
            int auxLen,
            [In, Out] float[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word2.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word2</param>
        /// <param name="datLen">Number of received data </param>
        /// <param name="datBuf">Received data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadLong")]
        public static extern ResultCodes SoltaToReadLong(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] int[] datBuf);


        /// <summary>
        /// Receive data with sending command by word4.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word4</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32Long")]
        public static extern ResultCodes SoltaToRead32Long(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] int[] datBuf);


        /// <summary>
        /// Receive data with sending command by word2 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word2</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxBuf">Overall and Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadLongOverallAux")]
        public static extern ResultCodes SoltaToReadLongOverallAux(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] int[] datBuf,
            ref OverallAndAuxiliaryStruct auxBuf);


        /// <summary>
        /// Receive data with sending command by word4 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word4</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxBuf">Overall and Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32LongOverallAux")]
        public static extern ResultCodes SoltaToRead32LongOverallAux(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] int[] datBuf,
            ref OverallAndAuxiliaryStruct auxBuf);


        /// <summary>
        /// Receive data with sending command by word2 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word2</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadLongLong")]
        public static extern ResultCodes SoltaToReadLongLong(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] int[] datBuf,
            int auxLen,
            [In, Out] int[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word4 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word4</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32LongLong")]
        public static extern ResultCodes SoltaToRead32LongLong(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] int[] datBuf,
            int auxLen,
            [In, Out] int[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word2 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param> 
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word2</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadLongFloat")]
        public static extern ResultCodes SoltaToReadLongFloat(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] int[] datBuf,
            int auxLen,
            [In, Out] float[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word4 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param> 
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word4</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32LongFloat")]
        public static extern ResultCodes SoltaToRead32LongFloat(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] int[] datBuf,
            int auxLen,
            [In, Out] float[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word2.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word2</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadFloat")]
        public static extern ResultCodes SoltaToReadFloat(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBuf);


        /// <summary>
        /// Receive data with sending command by word4.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word4</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32Float")]
        public static extern ResultCodes SoltaToRead32Float(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBuf);


        /// <summary>
        /// Receive data with sending command by word2 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param> 
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word2</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxBuf">Overall and Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadFloatOverallAux")]
        public static extern ResultCodes SoltaToReadFloatOverallAux(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBuf,
            ref OverallAndAuxiliaryStruct auxBuf);


        /// <summary>
        /// Receive data with sending command by word4 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param> 
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word4</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxBuf">Overall and Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32FloatOverallAux")]
        public static extern ResultCodes SoltaToRead32FloatOverallAux(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBuf,
            ref OverallAndAuxiliaryStruct auxBuf);


        /// <summary>
        /// Receive data with sending command by word2 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word2</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadFloatLong")]
        public static extern ResultCodes SoltaToReadFloatLong(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBuf,
            int auxLen,
            [In, Out] int[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word4 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word4</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32FloatLong")]
        public static extern ResultCodes SoltaToRead32FloatLong(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBuf,
            int auxLen,
            [In, Out] int[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word2 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param>
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word2</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadFloatFloat")]
        public static extern ResultCodes SoltaToReadFloatFloat(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBuf,
            int auxLen,
            [In, Out] float[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word4 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param> 
        /// <param name="cmdBuf">Command buffer</param>
        /// <param name="cmdLen">Number of word4</param>
        /// <param name="datLen">Number of received data</param>
        /// <param name="datBuf">Received data</param>
        /// <param name="auxLen">Number of received auxiliary data</param>
        /// <param name="auxBuf">Auxiliary data</param>
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32FloatFloat")]
        public static extern ResultCodes SoltaToRead32FloatFloat(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBuf,
            int auxLen,
            [In, Out] float[] auxBuf);


        /// <summary>        
        /// Receive data with sending command by word2.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBufX">Received data(IN)</param>        
        /// <param name="datBufY">Received data(OUT)</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadFloat2")]
        public static extern ResultCodes SoltaToReadFloat2(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBufX,
            [In, Out] float[] datBufY);


        /// <summary>        
        /// Receive data with sending command by word4.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBufX">Received data(IN)</param>        
        /// <param name="datBufY">Received data(OUT)</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32Float2")]
        public static extern ResultCodes SoltaToRead32Float2(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBufX,
            [In, Out] float[] datBufY);


        /// <summary>        
        /// Receive data with sending command by word2 and receives the auxiliary data.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBufX">Received data(IN)</param>        
        /// <param name="datBufY">Received data(OUT)</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadFloat2OverallAux")]
        public static extern ResultCodes SoltaToReadFloat2OverallAux(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBufX,
            [In, Out] float[] datBufY,
            ref OverallAndAuxiliaryStruct auxBuf);


        /// <summary>        
        /// Receive data with sending command by word4 and receives the auxiliary data.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBufX">Received data(IN)</param>        
        /// <param name="datBufY">Received data(OUT)</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32Float2OverallAux")]
        public static extern ResultCodes SoltaToRead32Float2OverallAux(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBufX,
            [In, Out] float[] datBufY,
            ref OverallAndAuxiliaryStruct auxBuf);


        /// <summary>        
        /// Receive data with sending command by word2 and receives the auxiliary data.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBufX">Received data(IN)</param>        
        /// <param name="datBufY">Received data(OUT)</param>        
        /// <param name="auxLen">Number of received auxiliary data</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadFloat2Long")]
        public static extern ResultCodes SoltaToReadFloat2Long(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBufX,
            [In, Out] float[] datBufY,
            int auxLen,
            [In, Out] int[] auxBuf);


        /// <summary>        
        /// Receive data with sending command by word4 and receives the auxiliary data.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBufX">Received data(IN)</param>        
        /// <param name="datBufY">Received data(OUT)</param>        
        /// <param name="auxLen">Number of received auxiliary data</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32Float2Long")]
        public static extern ResultCodes SoltaToRead32Float2Long(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBufX,
            [In, Out] float[] datBufY,
            int auxLen,
            [In, Out] int[] auxBuf);


        /// <summary>        
        /// Receive data with sending command by word2 and receives the auxiliary data.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param> 
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBufX">Received data(IN)</param>        
        /// <param name="datBufY">Received data(OUT)</param>        
        /// <param name="auxLen">Number of received auxiliary data</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadFloat2Float")]
        public static extern ResultCodes SoltaToReadFloat2Float(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBufX,
            [In, Out] float[] datBufY,
            int auxLen,
            [In, Out] float[] auxBuf);


        /// <summary>        
        /// Receive data with sending command by word4 and receives the auxiliary data.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param> 
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBufX">Received data(IN)</param>        
        /// <param name="datBufY">Received data(OUT)</param>        
        /// <param name="auxLen">Number of received auxiliary data</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32Float2Float")]
        public static extern ResultCodes SoltaToRead32Float2Float(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] float[] datBufX,
            [In, Out] float[] datBufY,
            int auxLen,
            [In, Out] float[] auxBuf);


        /// <summary>        
        /// Receive data with sending command by word2.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadComplex")]
        public static extern ResultCodes SoltaToReadComplex(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] Complex32[] datBuf);


        /// <summary>        
        /// Receive data with sending command by word4.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32Complex")]
        public static extern ResultCodes SoltaToRead32Complex(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] Complex32[] datBuf);


        /// <summary>        
        /// Receive data with sending command by word2 and receives the auxiliary data.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadComplexOverallAux")]
        public static extern ResultCodes SoltaToReadComplexOverallAux(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] Complex32[] datBuf,
            ref OverallAndAuxiliaryStruct auxBuf);


        /// <summary>        
        /// Receive data with sending command by word4 and receives the auxiliary data.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32ComplexOverallAux")]
        public static extern ResultCodes SoltaToRead32ComplexOverallAux(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] Complex32[] datBuf,
            ref OverallAndAuxiliaryStruct auxBuf);


        /// <summary>        
        /// Receive data with sending command by word2 and receives the auxiliary data.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        /// <param name="auxLen">Number of received auxiliary data</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadComplexLong")]
        public static extern ResultCodes SoltaToReadComplexLong(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] Complex32[] datBuf,
            int auxLen,
            [In, Out] int[] auxBuf);


        /// <summary>        
        /// Receive data with sending command by word2 and receives the auxiliary data.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        /// <param name="auxLen">Number of received auxiliary data</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadComplexFloat")]
        public static extern ResultCodes SoltaToReadComplexFloat(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] Complex32[] datBuf,
            int auxLen,
            [In, Out] float[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word4 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param> 
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        /// <param name="auxLen">Number of received auxiliary data</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32ComplexLong")]
        public static extern ResultCodes SoltaToRead32ComplexLong(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] Complex32[] datBuf,
            int auxLen,
            [In, Out] int[] auxBuf);


        /// <summary>
        /// Receive data with sending command by word4 and receives the auxiliary data.
        /// </summary>
        /// <param name="soltatoHandle">Api object handler</param> 
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        /// <param name="auxLen">Number of received auxiliary data</param>        
        /// <param name="auxBuf">Auxiliary data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32ComplexFloat")]
        public static extern ResultCodes SoltaToRead32ComplexFloat(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In, Out] Complex32[] datBuf,
            int auxLen,
            [In, Out] float[] auxBuf);


        /// <summary>        
        /// Issue the command by word2 and receive the data        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="ch_len">Data information</param> 
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        /// <param name="revLen">Number of received auxiliary data</param>        
        /// <param name="revBuf">Auxiliary data</param>        
        /// <param name="auxBuf">Key information</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadThroughputShort")]
        public static extern ResultCodes SoltaToReadThroughputShort(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            ref ChannelAndLengthStruct ch_len,
            int datLen,
            [In, Out] short[] datBuf,
            int revLen,
            [In, Out] float[] revBuf,
            ref RemconAndInputoverStruct auxBuf);


        /// <summary>        
        /// Issue the command by word4 and receive the data        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="ch_len">Data information</param> 
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        /// <param name="revLen">Number of received auxiliary data</param>        
        /// <param name="revBuf">Auxiliary data</param>        
        /// <param name="auxBuf">Key information</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32ThroughputShort")]
        public static extern ResultCodes SoltaToRead32ThroughputShort(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            ref ChannelAndLengthStruct ch_len,
            int datLen,
            [In, Out] short[] datBuf,
            int revLen,
            [In, Out] float[] revBuf,
            ref RemconAndInputoverStruct auxBuf);


        /// <summary>        
        /// Issue the command by word2 and receive the data        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="ch_len">Data information</param> 
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        /// <param name="revLen">Number of received auxiliary data</param>        
        /// <param name="revBuf">Auxiliary data</param>        
        /// <param name="auxBuf">Key information</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToReadThroughputLong")]
        public static extern ResultCodes SoltaToReadThroughputLong(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            ref ChannelAndLengthStruct ch_len,
            int datLen,
            [In, Out] int[] datBuf,
            int revLen,
            [In, Out] float[] revBuf,
            ref RemconAndInputoverStruct auxBuf);


        /// <summary>        
        /// Issue the command by word4 and receive the data        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="ch_len">Data information</param> 
        /// <param name="datLen">Number of received data</param>        
        /// <param name="datBuf">Received data</param>        
        /// <param name="revLen">Number of received auxiliary data</param>        
        /// <param name="revBuf">Auxiliary data</param>        
        /// <param name="auxBuf">Key information</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToRead32ThroughputLong")]
        public static extern ResultCodes SoltaToRead32ThroughputLong(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            ref ChannelAndLengthStruct ch_len,
            int datLen,
            [In, Out] int[] datBuf,
            int revLen,
            [In, Out] float[] revBuf,
            ref RemconAndInputoverStruct auxBuf);


        /// <summary>        
        /// Issue the command and then send data by word2.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of word2 of the transmitted data</param>        
        /// <param name="datBuf">Send data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToWriteShort")]
        public static extern ResultCodes SoltaToWriteShort(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In] short[] datBuf);


        /// <summary>        
        /// Issue the command and then send data by word4.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of word4 of the transmitted data</param>        
        /// <param name="datBuf">Send data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToWrite32Short")]
        public static extern ResultCodes SoltaToWrite32Short(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In] short[] datBuf);


        /// <summary>        
        /// Issue the command and then send data by word2.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of word2 of the transmitted data</param>        
        /// <param name="datBuf">Data to send</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToWriteLong")]
        public static extern ResultCodes SoltaToWriteLong(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In] int[] datBuf);


        /// <summary>        
        /// Issue the command and then send data by word4.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of word4 of the transmitted data</param>        
        /// <param name="datBuf">Data to send</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToWrite32Long")]
        public static extern ResultCodes SoltaToWrite32Long(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In] int[] datBuf);


        /// <summary>        
        /// Issue the command and then send data by word2.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of word2 of the transmitted data</param>        
        /// <param name="datBuf">Send data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToWriteFloat")]
        public static extern ResultCodes SoltaToWriteFloat(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In] float[] datBuf);


        /// <summary>        
        /// Issue the command and then send data by word4.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of word4 of the transmitted data</param>        
        /// <param name="datBuf">Data to send</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToWrite32Float")]
        public static extern ResultCodes SoltaToWrite32Float(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In] float[] datBuf);


        /// <summary>        
        /// Issue commands that were specified in cmadbuf, you send word data 2(datbuf), send mode the combined data 1 (datbuf 2)        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of transmitted data (word2)</param>        
        /// <param name="datBufX">Data to send</param>        
        /// <param name="datBufY">Data to send</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToWriteFloat2")]
        public static extern ResultCodes SoltaToWriteFloat2(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In] float[] datBufX,
            [In] float[] datBufY);


        /// <summary>        
        /// Issue commands that were specified in cmadbuf, you send word data 4(datbuf), send mode the combined data 1 (datbuf 2)        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of transmitted data (word4)</param>        
        /// <param name="datBufX">Data to send</param>        
        /// <param name="datBufY">Data to send</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToWrite32Float2")]
        public static extern ResultCodes SoltaToWrite32Float2(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In] float[] datBufX,
            [In] float[] datBufY);


        /// <summary>        
        /// Issue the command and then send data by word2.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word2</param>        
        /// <param name="datLen">Number of word2 of the transmitted data</param>        
        /// <param name="datBuf">Send data</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToWriteComplex")]
        public static extern ResultCodes SoltaToWriteComplex(
            IntPtr soltatoHandle,
            [In] ushort[] cmdBuf,
            int cmdLen,
            int datLen,
            [In] Complex32[] datBuf);


        /// <summary>        
        /// Issue the command and then send data by word4.        
        /// </summary>        
        /// <param name="soltatoHandle">Api object handler</param>        
        /// <param name="cmdBuf">Command buffer</param>        
        /// <param name="cmdLen">Number of word4</param>        
        /// <param name="datLen">Number of word4 of the transmitted data</param>        
        /// <param name="datBuf">Data to send</param>        
        [DllImport("Lanvarenx64", EntryPoint = "SoltaToWrite32Complex")]
        public static extern ResultCodes SoltaToWrite32Complex(
            IntPtr soltatoHandle,
            [In] uint[] cmdBuf,
            int cmdLen,
            int datLen,
            [In] Complex32[] datBuf);


        /// <summary>
        /// Device support function flag
        /// </summary>
        public enum SupportFunctionFlags : uint
        {
            /// <summary>
            /// Not supported
            /// </summary>
            NoSupport = 0,

            /// <summary>
            /// 16 bit or 32 bit
            /// </summary>
            Link = 0x01,

            /// <summary>
            /// DMA is possible
            /// </summary>
            Dma = 0x02,

            /// <summary>
            /// Fast transfer (USNT)
            /// </summary>
            Fast = 0x04,

            /// <summary>
            /// USB2.0 OL2-232 or 431 (asynchronous enabled)
            /// </summary>
            USBOL2 = 0x08,

            /// <summary>
            /// USB2.0 OL2-232 or 431 (asynchronous enabled)
            /// </summary>
            USBOL3 = 0x10,

            /// <summary>
            /// USB3.0 OA3-213 (or more)
            /// </summary>
            USB3 = 0x20
        }


        /// <summary>
        /// Driver model
        /// </summary>
        public enum DriverModels
        {
            /// <summary>
            /// Zero stands for no driver model. The other members carry the model number in the
            /// second hex digit from the right, so 0x300 is Lanvaren and 0x200 is Soltato20. A value
            /// the driver returns that matches none of them still casts to this enum without error.
            /// </summary>
            None = 0x00000000,
            /// <summary>
            /// Soltato20
            /// </summary>
            Soltato20 = 0x00000200,
            /// <summary>
            /// Lanvaren
            /// </summary>
            Lanvaren = 0x00000300
        }


        /// <summary>
        /// Interface model
        /// </summary>
        public enum InterfaceModels
        {
            /// <summary>
            /// No support
            /// </summary>
            None = 0x00000000,
            /// <summary>
            /// DA3000 compatible
            /// </summary>
            DS0296 = 0x00000296,
            /// <summary>
            /// DA3000 compatible
            /// </summary>
            DS0297 = 0x00000297,
            /// <summary>
            /// DA3000 compatible
            /// </summary>
            DS0299 = 0x00000299,
            /// <summary>
            /// RTOS32 support
            /// </summary>
            DS0396 = 0x00000396,
            /// <summary>
            /// RTOS32 support
            /// </summary>
            DS0397 = 0x00000397,
            /// <summary>
            /// RTOS32 support
            /// </summary>
            DS0398 = 0x00000398,
            /// <summary>
            /// RTOS32 support
            /// </summary>
            DS0399 = 0x00000399,
            /// <summary>
            /// FJ7000
            /// </summary>
            DS3200 = 0x00003200,
            // Interface models the DSP updater accepts; each value is its model number, as above.
            DS2302 = 0x00002302,
            DS2602 = 0x00002602,
            DS2612 = 0x00002612,
            /// <summary>
            /// CF9000 host conversion device
            /// </summary>
            CF9000 = 0x00009000,
            /// <summary>
            /// DS5000 host conversion device
            /// </summary>
            DS5000 = 0x00005000
        }


        /// <summary>
        /// Device status
        /// </summary>
        public enum DeviceStatuses
        {
            /// <summary>
            /// Not recognized
            /// </summary>
            NotFound = 0x00000000,
            /// <summary>
            /// Recognized but it is not available
            /// </summary>
            NotConnected = 0x00000001,
            /// <summary>
            /// State can]t get
            /// </summary>
            Unknown = 0x00000002,
            /// <summary>
            /// Available
            /// </summary>
            Connected = 0x00000003,
            /// <summary>
            /// Device busy
            /// </summary>
            Busy = 0x00000004,
        }


        /// <summary>
        /// Frontend model
        /// </summary>
        public enum FrontendModels
        {
            /// <summary>
            /// Unknown
            /// </summary>
            None = 0x00000000,
            /// <summary>
            /// 13-slot high-speed FFT analyzer (From AD conversion unit to FFT analysis)
            /// </summary>
            DS9100 = 0x4453/*'DS'*/ << 16 | 0x9100,
            /// <summary>
            /// DS2000-Series for Windows98 (the same as DS3000-Series Data Capture Software from ML350)
            /// </summary>
            DS2000 = 0x4453/*'DS'*/ << 16 | 0x2000,
            /// <summary>
            /// DS3000-Series for Windows98 (the same as DS3000-Series Data Capture Software from ML400)
            /// </summary>
            DS3000 = 0x4453/*'DS'*/ << 16 | 0x3000,
            /// <summary>
            /// 2-channel analog signal output measuring device (Multipurpose external conversion digital interface)
            /// </summary>
            CB2100 = 0x4342/*'CB'*/ << 16 | 0x2100,
            /// <summary>
            /// 2ch time waveform signal analyzer module
            /// </summary>
            FJ7000 = 0x464a/*'FJ'*/ << 16 | 0x7000,
            /// <summary>
            /// CF9000 host conversion device (CAN-BUS compatible unit)
            /// </summary>
            CF9000 = 0x4346/*'CF'*/ << 16 | 0x9000,
            /// <summary>
            /// DS5000 host conversion device (HUB unit, support device for third-party units)
            /// </summary>
            DS5000 = 0x4453/*'DS'*/ << 16 | 0x5000,
        }


        /// <summary>
        /// Measuring device model
        /// </summary>
        public enum UnitModels
        {
            /// <summary>
            /// Unknown
            /// </summary>
            None = 0x0000,
            /// <summary>
            /// Power source unit for DS2000-Series (Support device OFD-9001/9004)
            /// </summary>
            DS2000 = 0x2000,
            /// <summary>
            /// DS3000-Series power unit (Support device OFD-9001/9004)
            /// </summary>
            DS3000 = 0x3000,
            /// <summary>
            /// External synchronous input Unit (Support devices OFD-9002/9003)
            /// </summary>
            Extsamp = 0x02E1,
            /// <summary>
            /// External synchronous input Unit-Different from Extsamp-in shield
            /// </summary>
            Extsamp2 = 0x02E2,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0262 = 0x262,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0264 = 0x264,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0266 = 0x266,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0285 = 0x285,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0286 = 0x286,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0287 = 0x287,
            /// <summary>
            ///DS0271: Signal output unit (Support device OFD-9001/9004)
            /// </summary>
            DS0271 = 0x271,
            /// <summary>
            ///DS0272: Signal output unit (Support device OFD-9001/9004)
            /// </summary>
            DS0272 = 0x272,
            /// <summary>
            ///DS0273: Signal output unit (Support device OFD-9001/9004)
            /// </summary>
            DS0273 = 0x273,
            /// <summary>
            /// ICP power unit (Support devices OFD-9006)
            /// </summary>
            DS0278 = 0x278,
            /// <summary>
            /// DS0280:Output unit (Support device OFD-9001/9004)
            /// </summary>
            DS0280 = 0x280,
            /// <summary>
            /// DS0281:Output unit (Support device OFD-9001/9004)
            /// </summary>
            DS0281 = 0x281,
            /// <summary>
            /// DS0282:Output unit (Support device OFD-9001/9004)
            /// </summary>
            DS0282 = 0x282,
            /// <summary>
            /// Power supply unit (Support device OFD-9001/9004)
            /// </summary>
            DS0290 = 0x290,
            /// <summary>
            /// Power supply unit (Support device OFD-9001/9004)
            /// </summary>
            DS0291 = 0x291,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0362 = 0x362,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0364 = 0x364,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0366 = 0x366,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0385 = 0x385,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0386 = 0x386,
            /// <summary>
            /// Analog input unit (Support device OFD-9005)
            /// </summary>
            DS0387 = 0x387,
            /// <summary>
            /// Signal output unit (Support device OFD-9009)
            /// </summary>
            DS0371 = 0x371,
            /// <summary>
            /// Signal output unit (Support device OFD-9009)
            /// </summary>
            DS0372 = 0x372,
            /// <summary>
            ///Signal output unit (Support device OFD-9009)
            /// </summary>
            DS0373 = 0x373,
            /// <summary>
            ///ICP power unit (Support devices OFD-9006)
            /// </summary>
            DS0378 = 0x378,
            /// <summary>
            ///Output unit (Support device OFD-9009)
            /// </summary>
            DS0380 = 0x380,
            /// <summary>
            /// Output unit(OFD-9007/9008)
            /// </summary>
            DS0381 = 0x381,
            /// <summary>
            /// Output unit(OFD-9007/9008)
            /// </summary>
            DS0382 = 0x382,
            /// <summary>
            /// FJ7000 Series Intelligent Signal AnalyzerTM measuring unit
            /// </summary>
            DS5000 = 0x5000,
            /// <summary>
            ///Memory option (FMU-9003 or FSU-9003) corresponding unit
            /// </summary>
            DS0523 = 0x523,
            /// <summary>
            ///16 bit under DSU-9002 or DMU-9318 cable unit
            /// </summary>
            DS0526 = 0x526,
            /// <summary>
            /// DS0532 is displacement output unit
            /// </summary>
            DS0532 = 0x532,
            /// <summary>
            /// Unit type for dual speed display of channel numbers 8 and 9.All other channels are the same as DS0534.
            /// </summary>
            DS0534 = 0x534,
            /// <summary>
            /// OFD-9013Analog input. 4-channel unit.(Original sensor is designated.)
            /// </summary>
            DS0542 = 0x542,
            /// <summary>
            /// OFD-9013FAnalog input. 4-channel unit.(Original sensor is designated.)
            /// </summary>
            DS0543 = 0x543,
            /// <summary>
            /// OFD-9013ZAnalog input. 4-channel unit. Z movement reception provisional specification unit
            /// </summary>
            DS0544 = 0x544,
            /// <summary>
            /// 4-channel acceleration and ANIO output
            /// </summary>
            DS0545 = 0x545,
        }


        /// <summary>
        /// Measuring device type
        /// </summary>
        public enum UnitTypes
        {
            /// <summary>
            /// NONE
            /// </summary>
            None = 0x0000,
            /// <summary>
            /// Main unit
            /// </summary>
            Main = 0x0001,
            /// <summary>
            /// Analog input unit
            /// </summary>
            Input = 0x0002,
            /// <summary>
            /// External synchronous input unit
            /// </summary>
            ExternalInput = 0x0003,
            /// <summary>
            /// Analog output unit
            /// </summary>
            SignalOutput = 0x0004,
            /// <summary>
            /// Combined unit with external input and analog output
            /// </summary>
            ExInAndSigout = 0x0005,
            /// <summary>
            /// High-speed analog input unit (CAN-BUS compatible unit)
            /// </summary>
            CBHighSpeedInput = 0x0006,
            /// <summary>
            /// External synchronous output unit (CAN-BUS compatible unit)
            /// </summary>
            CBExternalInput = 0x0007,
            /// <summary>
            /// CLowspeed type analog input unit (CAN-BUS compatible unit)
            /// </summary>
            CBLowSpeedInput = 0x0008,
            /// <summary>
            /// Clow speed type analog output unit(CAN-BUS compatible unit)
            /// </summary>
            CBLowSpeedOutput = 0x0009
        }
        /// <summary>
        /// Read flag
        /// </summary>
        public enum ReadFlags
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0x00000000,
            /// <summary>
            /// Total value (root)
            /// </summary>
            Overall = 0x00000001,
            /// <summary>
            /// FFT analyzer Rpm
            /// </summary>
            Auxiliary1 = 0x00000002,
            /// <summary>
            /// FFT analyzer Rpm, DS2000# series-Details
            /// </summary>
            Auxiliary2 = 0x00000004,
            /// <summary>
            /// Key data entry history
            /// </summary>
            RemconKey = 0x00000010,
            /// <summary>
            /// Overload information
            /// </summary>
            InputOver = 0x00000020,

        }


        /// <summary>
        /// Battery state
        /// </summary>
        public enum BatteryStatuses
        {
            /// <summary>
            /// SOFF
            /// </summary>
            Off = 0x00000000,
            /// <summary>
            /// S.on
            /// </summary>
            On = 0x00000001
        }


        /// <summary>
        /// Transfer mode
        /// </summary>
        public enum TransferModes
        {
            /// <summary>
            /// Mode not configured
            /// </summary>
            None = 0x00000000,
            /// <summary>
            /// Slow transfer mode
            /// </summary>
            Slow = 0x00000001,
            /// <summary>
            /// Fast transfer mode
            /// </summary>
            Fast = 0x00000002,
            /// <summary>
            /// DMA transfer mode
            /// </summary>
            Dma = 0x00000003,
            /// <summary>
            /// SNAIL SND is a mode that can be used to transfer large amounts of data in conjunction with a bespoke instrument such as the CB2100.For more information, please refer to the manual of the bespoke device.
            /// </summary>
            Snail = 0x00000004,
        }


        /// <summary>
        /// Backward compatibility mode
        /// </summary>
        public enum CompatibilityModes
        {
            /// <summary>
            /// Mode not configured
            /// </summary>
            None = 0x00000000,
            /// <summary>
            /// Native mode
            /// </summary>
            Native = 0x00000001,
            /// <summary>
            /// DS2000 transport mode:Address setting and data acquisition sequence are compatible with Soltato20/DS2000 series.
            /// </summary>
            DS2000 = 0x00000002
        }


        /// <summary>
        /// Fan status
        /// </summary>
        public enum FanStatus
        {
            /// <summary>
            /// fan off
            /// </summary>
            Off = 0x00000000,
            /// <summary>
            /// fan on
            /// </summary>
            On = 0x00000001,
        }


        /// <summary>
        /// Device information of the device
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct DeviceInformation
        {
            /// <summary>
            /// Device name (string)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_DEVICENAME_LENGTH)]
            public string DeviceName;


            /// <summary>
            /// r_Each [error] pattern of :"not found"-"conversion unit connection dropped from"-"undefined"-"connected"-"busy"
            /// </summary>
            public DeviceStatuses DeviceStatus;


            /// <summary>
            /// Viver version
            /// </summary>            
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_VERSIONSTRING_LENGTH)]
            public string DriverVersionString;


            /// <summary>
            /// Interface type name (string)
            /// </summary>            
            public InterfaceModels InterfaceModel;


            /// <summary>
            /// Interface revision
            /// </summary>
            public int InterfaceRevision;


            /// <summary>
            /// Interface type name (string)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_MODELNAME_LENGTH)]
            public string InterfaceModelName;


            /// <summary>
            /// I/O pot address,is not actually used for CB2100
            /// </summary>
            public uint IoBaseAddress;


            /// <summary>
            /// Device list number
            /// </summary>
            public int Index;


            /// <summary>
            /// Device support function flag
            /// </summary>
            public SupportFunctionFlags SupportFunction;


            /// <summary>
            /// Reserved area
            /// </summary>
            public int Reserved02;


            /// <summary>
            /// Frontend information
            /// </summary>
            public FrontendInformation FrontendInformation;
        }


        /// <summary>
        /// Frame information
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct FrameInformation
        {

            /// <summary>
            /// Frame number(Setting value of frame dip switch)
            /// </summary>
            public int FrameNumber;


            /// <summary>
            /// Frontend model name ("DS" + 1-4 alphanumeric characters, + NUL)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_MODELNAME_LENGTH)]
            public string FrontendModelName;


            /// <summary>
            /// Version name of each unit [motherboard] ("VER" + hardware version number: 1 digit + "." + hardware version minor revision number: 3 digits + NUL)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_VERSIONSTRING_LENGTH)]
            public string HardwareVersionString;


            /// <summary>
            /// Firmware Version (Model Name: 6 Alpha + "Ver" + Version No.: 1 Digit + "." + Subrevision No.: 3 digits + NUL)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_VERSIONSTRING_LENGTH)]
            public string FirmwareVersionString;


            /// <summary>
            /// Frontend serial number ("Ser" + 6 letters/8 digits + NUL)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_SERIALNUMBER_LENGTH)]
            public string FrontendSerialNumber;


            /// <summary>
            /// Unit configuration Unit count
            /// </summary>
            public int UnitCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public int[] Reserved02;


            /// <summary>
            /// Channel count (Channel number: 74 DS0399x max  4chx18 Max)
            /// </summary>
            public int InputChannelCount;


            /// <summary>
            /// External synchronous input unit input count (External input: OFD-9001 max 4ch x 4 max, OFD-9002 4ch x 1 max, OFD-9003 1ch) x 1 max Number)
            /// </summary>
            public int ExternalInputChannelCount;


            /// <summary>
            /// Signal output unit output count
            /// </summary>
            public int SignalOutputChannelCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public int[] Reserved03;


            /// <summary>
            /// CB2100 high-speed analog signal acquisition unit input Channel count
            /// </summary>
            public int CBHighSpeedInputChannelCount;


            /// <summary>
            /// CB2100 external synchronous input channel count
            /// </summary>
            public int CBExternalInputChannelCount;


            /// <summary>
            /// CB2100 low-speed analog signal acquisition unit input channel count (Channel number: 74 DS0399 x max  4chx18 Max)
            /// </summary>
            public int CBLowSpeedInputChannelCount;


            /// <summary>
            /// CB2100 low-speed analog signal generation unit output count
            /// </summary>
            public int CBLowSpeedOutputChannelCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] Reserved04;


            /// <summary>
            /// Maximum frequency range
            /// </summary>
            public double MaximumFrequencyRange;


            /// <summary>
            /// Output Max Frequency Range
            /// </summary>
            public double SignalOutputFrequencyRange;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public double[] Reserved05;
        }


        /// <summary>
        /// Measuring device information
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct FrontendInformation
        {
            /// <summary>
            /// Frontend name
            /// </summary>
            public FrontendModels FrontendModel;


            /// <summary>
            /// r_Frontend model name ("DS" + 1-4 alphanumeric characters, + NUL)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_MODELNAME_LENGTH)]
            public string FrontendModelName;


            /// <summary>
            /// Frontend manufacturer name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_MANUFACTURERNAME_LENGTH)]
            public string FrontendManufacturerName;


            /// <summary>
            /// Version name for each unit [main unit] (version number with NUL to "VER" + hardware version number: 1 digit + "." + hardware version minor case number: 3 digits +
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_VERSIONSTRING_LENGTH)]
            public string HardwareVersionString;


            /// <summary>
            /// Firmware Version (Model Name: 6 Alpha + "Ver" + Version No.: 1 Digit + "." + Subrevision No.: 3 digits + NUL)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_VERSIONSTRING_LENGTH)]
            public string FirmwareVersionString;


            /// <summary>
            /// Frontend serial number ("Ser" + 6 letters/8 digits + NUL)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_SERIALNUMBER_LENGTH)]
            public string FrontendSerialNumber;


            /// <summary>
            /// Unit Frame number
            /// </summary>
            public int FrameCount;


            /// <summary>
            /// Unit configuration Unit count
            /// </summary>
            public int UnitCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public int[] Reserved02;


            /// <summary>
            /// Channel count (Channel number: 74 DS0399 x max  4chx18 Max)
            /// </summary>
            public int InputChannelCount;


            /// <summary>
            /// External synchronous input unit input count (External input: OFD-9001 max 4ch x 3 max, OFD-9002 4ch x 1 max, OFD-9003 1ch x 1 max number)
            /// </summary>
            public int ExternalInputChannelCount;


            /// <summary>
            /// Signal output unit output count
            /// </summary>
            public int SignalOutputChannelCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public int[] Reserved03;


            /// <summary>
            /// CB2100 high-speed analog signal acquisition unit input Channel count
            /// </summary>
            public int CBHighSpeedInputChannelCount;


            /// <summary>
            /// CB2100 external synchronous input channel count
            /// </summary>
            public int CBExternalInputChannelCount;


            /// <summary>
            /// CB2100 low-speed analog signal acquisition unit input channel count (Channel number: 74 DS0399 x max 4ch x 18 max)
            /// </summary>
            public int CBLowSpeedInputChannelCount;


            /// <summary>
            /// CB2100 low-speed analog signal generation unit output count
            /// </summary>
            public int CBLowSpeedOutputChannelCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] Reserved04;


            /// <summary>
            /// Maximum frequency range
            /// </summary>
            public double MaximumFrequencyRange;


            /// <summary>
            /// Output Max Frequency Range
            /// </summary>
            public double SignalOutputFrequencyRange;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public double[] Reserved11;
        }


        /// <summary>
        /// Overall & auxiliary information structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct OverallAndAuxiliaryStruct
        {
            /// <summary>
            /// Read flag (uint)
            /// </summary>
            public uint Flag;


            /// <summary>
            /// Overall data
            /// </summary>
            public float Overall;


            /// <summary>
            /// Rpm data standard
            /// </summary>
            public float Rpm1;


            /// <summary>
            /// Overload status data
            /// </summary>
            public uint InputOver;


            /// <summary>
            /// Rpm detail data
            /// </summary>
            public float Rpm2;


            /// <summary>
            /// Rpm detail data
            /// </summary>
            public float Rpm3;


            /// <summary>
            /// Reserved area
            /// </summary>
            public uint Reserved13;


            /// <summary>
            /// Reserved area
            /// </summary>
            public uint Reserved14;
        }


        /// <summary>
        /// Channel, data length structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct ChannelAndLengthStruct
        {
            /// <summary>
            /// Channel count
            /// </summary>
            public short ChannelCount;


            /// <summary>
            /// Data length
            /// </summary>
            public short SampleLength;
        }


        /// <summary>
        /// Key data / overload information structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct RemconAndInputoverStruct
        {
            /// <summary>
            /// Read flag (uint)
            /// </summary>
            public uint Flag;


            /// <summary>
            /// Key data
            /// </summary>
            public uint RemconKey;


            /// <summary>
            /// Overload status data
            /// </summary>
            public uint InputOver;


            /// <summary>
            /// Reserved area
            /// </summary>
            public uint Reserved04;


            /// <summary>
            /// Reserved area
            /// </summary>
            public uint Reserved11;


            /// <summary>
            /// Reserved area
            /// </summary>
            public uint Reserved12;

            /// <summary>
            /// Reserved area
            /// </summary>
            public uint Reserved13;

            /// <summary>
            /// Reserved area
            /// </summary>
            public uint Reserved14;
        }


        /// <summary>
        /// 1-Ral signal output information structure       
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct Auxiliary1Struct
        {
            /// <summary>
            /// Rpm data standard
            /// </summary>
            public float Rpm1;


            /// <summary>
            /// Overload status data
            /// </summary>
            public uint InputOver;


            /// <summary>
            /// Copy from struct overallandauxiliarystruc
            /// </summary>
            /// <param name="auxBuf">override_and_auxilliary structure</param>
            public void Set(ref OverallAndAuxiliaryStruct auxBuf)
            {
                // Only Rpm1 and InputOver are copied; Flag, Overall, Rpm2, Rpm3 and the reserved
                // words of the source are dropped. Fill auxBuf with one of the OverallAux reads
                // before calling this. Because this is a struct, calling Set on a copy (a property
                // getter, a readonly field or a foreach variable) updates that copy and leaves the
                // original unchanged.
                Rpm1 = auxBuf.Rpm1;
                // InputOver is passed through as the raw bit pattern from the driver; nothing here
                // masks it or checks Flag for InputOver first.
                InputOver = auxBuf.InputOver;
            }
        }


        /// <summary>
        /// 2-Ral signal output information structure       
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct Auxiliary2Struct
        {
            /// <summary>
            ///  Rpm data standard
            /// </summary>
            public float Rpm1;


            /// <summary>
            /// Overload status data
            /// </summary>
            public uint InputOver;


            /// <summary>
            /// Rpm detail data
            /// </summary>
            public float Rpm2;


            /// <summary>
            /// Rpm detail data
            /// </summary>
            public float Rpm3;


            /// <summary>
            /// Copy from struct overallandauxiliarystruc
            /// </summary>
            /// <param name="auxBuf">override_and_auxilliary structure</param>
            public void Set(ref OverallAndAuxiliaryStruct auxBuf)
            {
                // Copies the same two fields as Auxiliary1Struct.Set plus Rpm2 and Rpm3, and still
                // ignores Flag and Overall. The same struct-copy rule applies: call it on a
                // variable, not on a temporary, or the values are lost.
                Rpm1 = auxBuf.Rpm1;
                // InputOver keeps the driver's raw bits, whether or not Flag reports it as valid.
                InputOver = auxBuf.InputOver;
                // Rpm2 and Rpm3 are copied even when Flag lacks Auxiliary2, so they may hold
                // whatever the driver left in those fields.
                Rpm2 = auxBuf.Rpm2;
                Rpm3 = auxBuf.Rpm3;
            }
        }


        /// <summary>
        /// Fan control status structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct FanControlStatus
        {
            /// <summary>
            /// Status flag
            /// </summary>
            public FanStatus Status;


            /// <summary>
            /// Timer setting value
            /// </summary>
            public int CoolDownTime;


            /// <summary>
            /// Fan stop time setting value
            /// </summary>
            public int FanOffTime;


            /// <summary>
            /// Not stopped
            /// </summary>
            public int IsFanOff;
        }


        /// <summary>
        /// Device bus width(bits)
        /// </summary>
        public enum BusWidth
        {
            /// <summary>
            /// Unacquired
            /// </summary>
            None = 0,
            /// <summary>
            /// 8 bus width
            /// </summary>
            BusWidth8Bit = 8,
            /// <summary>
            /// 16 bus width
            /// </summary>
            BusWidth16Bit = 16,
            /// <summary>
            /// 32 bus width
            /// </summary>
            BusWidth32Bit = 32
        }


        /// <summary>
        /// Frontend information(DS0399)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct BRAROLIX_FrontendInformation
        {
            /// <summary>
            /// Frontend name
            /// </summary>
            public FrontendModels FrontendModel;


            /// <summary>
            /// Frontend model name ("DS" + 1-4alphanumerics + NUL)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BRAROLIX_MODELNAME_LENGTH)]
            public string FrontendModelName;


            /// <summary>
            /// Frontend manufacturer name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BRAROLIX_MANUFACTURERNAME_LENGTH)]
            public string FrontendManufacturerName;


            /// <summary>
            /// Carrier board version name ("VER" + hardware version number: 1 digit + "." + hardware version
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BRAROLIX_VERSIONSTRING_LENGTH)]
            public string HardwareVersionString;


            /// <summary>
            /// Firmware version name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BRAROLIX_VERSIONSTRING_LENGTH)]
            public string FirmwareVersionString;


            /// <summary>
            /// Carrier version name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BRAROLIX_VERSIONSTRING_LENGTH)]
            public string CarrierVersionString;


            /// <summary>
            /// Unit components unit count
            /// </summary>
            public int UnitCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public int[] Reserved02;


            /// <summary>
            /// Channel count (Channel number: DS0399x up to74  4chx18 up to)
            /// </summary>            
            public int InputChannelCount;


            /// <summary>
            /// External synchronous input unit input count (External input: OFD-9001 max 4ch x 3 max, OFD-9002 max 4ch x 1, OFD-9003 1ch x 1 max)
            /// </summary>            
            public int ExternalInputChannelCount;


            /// <summary>
            /// Signal output unit output count
            /// </summary>
            public int SignalOutputChannelCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public int[] Reserved03;


            /// <summary>
            /// DS0296 high-speed type analog signal acquisition unit input Channel count
            /// </summary>
            public int CBHighSpeedInputChannelCount;


            /// <summary>
            /// DS0296 external synchronous input channel count
            /// </summary>
            public int CBExternalInputChannelCount;


            /// <summary>
            /// DS0296 low-speed analog signal acquisition unit input channel count (Channel number: DS0399 x up to74  4chx18 up to)
            /// </summary>
            public int CBLowSpeedInputChannelCount;


            /// <summary>
            /// DS0296 low-speed analog signal generation unit output count
            /// </summary>
            public int CBLowSpeedOutputChannelCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] Reserved04;


            /// <summary>
            /// Maximum frequency range
            /// </summary>
            public double MaximumFrequencyRange;


            /// <summary>
            /// Output Max Frequency Range
            /// </summary>
            public double SignalOutputFrequencyRange;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public double[] Reserved11;
        }


        /// <summary>
        /// Frame information (DS0399)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct BRAROLIX_FrameInformation
        {
            /// <summary>
            /// Frame number (rotary switch setting value of the frame front panel)
            /// </summary>
            public int FrameNumber;


            /// <summary>
            /// Frontend modelname ("DS" + 1-4alphanumerics + NUL)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_MODELNAME_LENGTH)]
            public string FrontendModelName;


            /// <summary>
            /// Version name of each unit (main board) ("VER" + hardware version number: 1 digit + "." + hardware version
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_VERSIONSTRING_LENGTH)]
            public string HardwareVersionString;


            /// <summary>
            /// Firmware version
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_VERSIONSTRING_LENGTH)]
            public string FirmwareVersionString;


            /// <summary>
            /// Carrier version name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_VERSIONSTRING_LENGTH)]
            public string CarrierVersionString;


            /// <summary>
            /// Unit components unit count
            /// </summary>
            public int UnitCount;


            /// <summary>
            /// Battery driven state
            /// </summary>
            public int BatteryUnitStatus;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public int[] Reserved02;


            /// <summary>
            /// Channel count (Channel number: DS0399x up to 74   4chx18 up to)
            /// </summary>
            public int InputChannelCount;


            /// <summary>
            /// External synchronous input unit input count (External input: OFD-9001 max 4chx3 max, OFD-9002 max 4ch x 1, OFD-9003 1ch x 1 up to)
            /// </summary>
            public int ExternalInputChannelCount;


            /// <summary>
            /// Signal output unit output count
            /// </summary>
            public int SignalOutputChannelCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public int[] Reserved03;


            /// <summary>
            /// DS0296 high-speed type analog signal acquisition unit input Channel count
            /// </summary>
            public int CBHighSpeedInputChannelCount;


            /// <summary>
            /// DS0296 external synchronous input channel count
            /// </summary>
            public int CBExternalInputChannelCount;


            /// <summary>
            /// DS0296 low-speed analog signal acquisition unit input channel count (Channel number: DS0399 x up to74  4chx18 up to)
            /// </summary>
            public int CBLowSpeedInputChannelCount;


            /// <summary>
            /// DS0296 low-speed analog signal generation unit output count
            /// </summary>
            public int CBLowSpeedOutputChannelCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] Reserved04;


            /// <summary>
            /// Maximum frequency range
            /// </summary>
            public double MaximumFrequencyRange;


            /// <summary>
            /// Output Max Frequency Range
            /// </summary>
            public double SignalOutputFrequencyRange;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public double[] Reserved05;
        }


        /// <summary>
        /// Measuring device unit information
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct UnitInformation
        {
            /// <summary>
            /// Frame number (rotary switch setting value of the frame front panel)
            /// </summary>
            public int FrameNumber;


            /// <summary>
            /// Unit installation location
            /// </summary>
            public int UnitPosition;


            /// <summary>
            /// Unit name
            /// </summary>
            public UnitModels UnitModel;


            /// <summary>
            /// Unit memory mounting state
            /// </summary>
            public int RecordMemoryFlag;


            /// <summary>
            /// Unit name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_MODELNAME_LENGTH)]
            public string UnitModelName;


            /// <summary>
            /// Option code
            /// </summary>
            public int UnitOption;


            /// <summary>
            /// Version name of each unit ("VER" + hardware version number: 1 digit + "." + Hardware version
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_VERSIONSTRING_LENGTH)]
            public string UnitVersionString;


            /// <summary>
            /// Unit type
            /// </summary>
            public UnitTypes UnitType;


            /// <summary>
            /// Channel count
            /// </summary>
            public int ChannelCount;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public int[] Reserved02;


            /// <summary>
            /// Maximum frequency range
            /// </summary>
            public double MaximumFrequencyRange;


            /// <summary>
            /// Max amplitude range
            /// </summary>
            public double MaximumAmplitudeRange;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] Reserved03;
        }


        /// <summary>
        /// Measuring device unit information (DS0399)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct BRAROLIX_UnitInformation
        {
            /// <summary>
            /// Frame number (rotary switch setting value of the frame front panel)
            /// </summary>
            public int FrameNumber;


            /// <summary>
            /// Unit installation location
            /// </summary>
            public int UnitPosition;


            /// <summary>
            /// Unit name
            /// </summary>
            public UnitModels UnitModel;


            /// <summary>
            /// Unit battery drive switch state
            /// </summary>
            public BatteryStatuses BatteryStatus;


            /// <summary>
            /// Unit name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_MODELNAME_LENGTH)]
            public string UnitModelName;


            /// <summary>
            /// Unit type
            /// </summary>
            public UnitTypes UnitType;


            /// <summary>
            /// Each unit version name ("VER" + hardware version number: 1 digit + "." + hardware version number: number)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LANVAREN_VERSIONSTRING_LENGTH)]
            public string UnitVersionString;


            /// <summary>
            /// Channel count
            /// </summary>
            public int ChannelCount_In;


            /// <summary>
            /// Signal output channels
            /// </summary>
            public int ChannelCount_Out;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public int[] Reserved02;


            /// <summary>
            /// Maximum frequency range
            /// </summary>
            public double MaximumFrequencyRange;


            /// <summary>
            /// Max amplitude range
            /// </summary>
            public double MaximumAmplitudeRange;


            /// <summary>
            /// Reserved area
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] Reserved03;
        }
    }
}
