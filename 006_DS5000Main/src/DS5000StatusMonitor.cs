/*
 * Polls the device hardware and the operating system on a fixed interval and copies the readings
 * into a shared MainModel. The constructor probes the optional battery unit and sends a startup
 * output command. MonitorProcess then loops until its cancellation token is set. On each tick it
 * calls the network, backlight, temperature, power, storage and recording updaters in that order,
 * then reads memory, ring and pulse values and writes the log files. Hardware is reached through
 * named commands on the CommandManager singleton, and each reading is applied only when its result
 * array is non-null. Stopwatches and "previous" fields carry state from one tick to the next.
 */
using RenveLin;
using Zensatro.Shared.BelraLor;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;

namespace DS5000Main
{
	public class DS5000StatusMonitor
	{
		/// <summary>
		/// Used only to restart UDP listening while the model reports a UDP client error.
		/// </summary>
		private DS5000MainController _controller;
		/// <summary>
		/// Created here when the model reports a battery unit, or later by UpdatePowerInformation
		/// once the DC and battery flags are both set. While it is null, battery polling is
		/// skipped. It is disposed when the monitor loop exits.
		/// </summary>
		private BatteryAccess _BatteryAccess;
		/// <summary>
		/// Measures time since backlight-off mode was enabled, its timeout changed or a click was
		/// reported. MonitorProcess replaces it with a fresh instance each time it starts.
		/// </summary>
		private Stopwatch _swBackLight = new Stopwatch();
		/// <summary>
		/// Time since the last log row. It is started when logging is switched on and compared
		/// against one minute.
		/// </summary>
		private Stopwatch _swUpdateLog = new Stopwatch();
		/// <summary>
		/// Last seen BackLightOff value, kept so that only a change between ticks restarts or stops
		/// the timer.
		/// </summary>
		private bool _previousBackLightOff;
		/// <summary>
		/// Last seen BackLightOffMin value. It is also the timeout in minutes that the elapsed time
		/// is actually compared against.
		/// </summary>
		private int _previousBackLightOffMin = 1;
		/// <summary>
		/// Set after a failed battery read. On the next tick the power updater only sends "8,62,0",
		/// clears this flag and returns, so the battery query is skipped for that one tick.
		/// </summary>
		private bool _isReturnProcessing;
		/// <summary>
		/// Last seen OutputLogFlag, so that log files are prepared only when the flag changes.
		/// </summary>
		private bool _previousLogOnOff;
		/// <summary>
		/// The temperature and power log files are prepared together and always receive one row
		/// each at the same moment.
		/// </summary>
		private LogfileAccess _temperatureLogFileAccess = new LogfileAccess();
		private LogfileAccess _powerLogFileAccess = new LogfileAccess();

		public DS5000StatusMonitor( DS5000MainController controller, MainModel model )
		{
			_controller = controller;

			if( model.ExistBatteryUnit )
			{
				_BatteryAccess = new BatteryAccess();

				//拡張機能ユニット搭載してたらバッテリーインターロックの取得
				uint groupNo = 0x6c;
				string[] res;
				CommandManager.GetInstance().ExecuteCommand(
					 "SoltaToInpShort", new string[] { groupNo.ToString(), "1" }, out res );

				if( res != null )
				{
					// Reads one short and takes bit 0 of its first byte, which is the low byte on
					// little-endian machines. The function flag is true when that bit is clear:
					// "0" gives true and "1" gives false.
					var groundData = BitConverter.GetBytes( short.Parse( res[0] ) );
					model.ExistDS0502PowerInterlockFunction = ( groundData[0] & 0x01 ) != 1;
				}
			}
			else
			{
				model.BatteryStatusForBelraLor = BatteryStatus.NoUnit;
			}

			//起動時に3Vトランジスタを有効にする
			CommandManager.GetInstance().ExecuteCommand( "SoltaToSet", new string[] { "4,0,0" } );
		}

		/// <summary>
		/// Exceptions from disposal are swallowed so that the monitor loop can always finish
		/// exiting.
		/// </summary>
		private void Dispose()
		{
			if( null != _BatteryAccess )
			{
				try
				{
					_BatteryAccess.Dispose();
				}
				catch
				{ }
			}
		}

		/// <summary>
		/// Blocks the calling thread. The token is checked only after each pass, so a tick already
		/// in progress always completes. The stopwatch is reset after the tick's work, so the
		/// period is the interval plus the work time plus up to 10 ms of sleep. For example, with
		/// an interval of 1000 and 200 ms of work, ticks start roughly every 1200–1210 ms.
		/// </summary>
		public void MonitorProcess( MainModel model, CancellationToken token )
		{
			Stopwatch sw = new Stopwatch();
			sw.Start();
			// Backlight tracking is reset on every start, so state from an earlier run does not
			// carry over.
			_previousBackLightOff = false;
			_previousBackLightOffMin = 1;
			_swBackLight = new Stopwatch();

			do
			{
				if( sw.ElapsedMilliseconds > model.MonitorProcessInterval )
				{
					if( model.UdpClientError )
					{
						// Listening is retried on every tick for as long as the error flag stays
						// set.
						_controller.UdpListenMessage();
					}
					//ネットワーク
					UpdateNetworkInformation( model );

					//バックライト
					UpdateBackLightInformation( model );

					//温度
					UpdateTemperatureInformation( model );

					//電源
					UpdatePowerInformation( model, token );

					//媒体情報
					UpdateSpaceInfomation( model );

					//システム情報
					UpdateRecordingInformation( model );

					// Working set in whole megabytes, using integer division: 157,286,400 bytes
					// gives "150". The first reading fills StartupMemory while it equals the empty
					// string, and later readings go to CurrentMemory.
					var memoryUsage = ( Process.GetCurrentProcess().WorkingSet64 / 1024 / 1024 ).ToString();
					if( model.StartupMemory == string.Empty )
					{
						model.StartupMemory = memoryUsage;
					}
					else
					{
						model.CurrentMemory = memoryUsage;
					}

					string[] res;
					CommandManager.GetInstance().ExecuteCommand(
						 "BraroLixReadUInt64", new string[] { 9904.ToString(), "1" }, out res );
					if( res != null )
					{
						// Stored as the raw string returned by the command, without parsing.
						model.RingEndAddress = res[0];
					}

					//Inst Pulse
					for( int i = 0; i < 4; i++ )
					{
						// Reads channels 0 to 3, each addressed as "9950,i". A null result leaves
						// that channel's previous value in the model.
						string[] resRingEnd;
						CommandManager.GetInstance().ExecuteCommand(
							 "BraroLixReadFloat", new string[] { string.Format( "{0},{1}", 9950, i ), "1" }, out resRingEnd );
						if( resRingEnd != null )
						{
							model.SetInstPulseValue( i, float.Parse( resRingEnd[0] ) );
						}
					}

					//LogFile更新
					UpdateLogFile( model );

					// Restarting here rather than at the top of the tick measures the interval
					// from the end of the tick's work.
					sw.Stop();
					sw.Reset();
					sw.Start();
				}
				else
				{
					// Sleeping keeps the idle wait from spinning a CPU core.
					Thread.Sleep( 10 );
				}
			} while( !token.IsCancellationRequested );

			Dispose();
		}

		private void UpdateNetworkInformation( MainModel model )
		{
			// The interface list is taken once per tick and reused for the wireless, Ethernet and
			// identity checks below.
			var allNetworks = NetworkInterface.GetAllNetworkInterfaces();

			var wirelessInterfaces = CommonDefine.GetWirelessInterfaces( allNetworks );

			//無線アダプタ
			if( 0 < wirelessInterfaces.Count() )
			{
				// The adapter counts as connected as soon as any wireless interface exists, even
				// one that is down. The IP comes from the first IPv4 unicast address of the first
				// interface that is Up.
				model.IsWirelessAdapterConnected = true;
				var wirelessInterfacesOn = wirelessInterfaces.Where( wi => wi.OperationalStatus == OperationalStatus.Up );
				if( 0 < wirelessInterfacesOn.Count() )
				{
					var unicastIPAddressInformation = wirelessInterfacesOn.First().GetIPProperties().UnicastAddresses
						 .Where( ip => ip.Address.AddressFamily == AddressFamily.InterNetwork ).FirstOrDefault();

					if( null != unicastIPAddressInformation && null != unicastIPAddressInformation.Address )
					{
						model.WirelessIpAddress = unicastIPAddressInformation.Address.ToString();
					}
					else
					{
						model.WirelessIpAddress = string.Empty;
					}
				}
				else
				{
					model.WirelessIpAddress = string.Empty;
				}
			}
			else
			{
				model.IsWirelessAdapterConnected = false;
			}

			// Without a wireless adapter, the IP is cleared and the access point flag is forced
			// off.
			if( false == model.IsWirelessAdapterConnected )
			{
				model.WirelessIpAddress = string.Empty;
				model.IsWirelessLanApOn = false;
			}

			// This is a lazy query, so each Count() and First() below enumerates the interface
			// list again.
			var enableNetwork = allNetworks.Where( network => network.NetworkInterfaceType == NetworkInterfaceType.Ethernet
					 && network.OperationalStatus == OperationalStatus.Up );

			//なにもない場合は０
			if( 0 == enableNetwork.Count() )
			{
				// When no Ethernet interface is Up, this runs on every tick: a 2-second message on
				// the UI thread, an empty marker file on Z:, and then the BraroLixSet 110 command.
				CommonDefine.InvokeOnUiThread( () =>
				{
					var view = new AutoCloseMessageView( "Run a Reboot due to no network.", 2000 );
					view.ShowDialog();
				} );

				var ds = new DriveInfo( "Z:\\" );
				if( ds.IsReady )
				{
					// The file name is the current time in yyyyMMdd_HHmmss form followed by
					// "_NoNetwork.txt". It is written only when Z: is ready, and it is created and
					// closed empty.
					var sd = Path.Combine( "Z:\\", DateTime.Now.ToString( "yyyyMMdd_HHmmss" ) + "_NoNetwork.txt" );
					var swdst = File.Create( sd );
					swdst.Close();
				}

				CommandManager.GetInstance().ExecuteCommand(
					 "BraroLixSet", new string[] { 110.ToString() } );
			}

			//マックアドレス等を取得してなければ取得する
			if( string.IsNullOrEmpty( model.MacAddress ) || string.IsNullOrEmpty( model.IpAddress ) )
			{
				// This block runs only while the MAC or the IP is empty. Once both hold values it
				// is skipped, and later adapter changes do not reach them.
				if( 0 < enableNetwork.Count() )
				{
					var network = enableNetwork.First();
					model.MacAddress = network.GetPhysicalAddress().ToString();
					var linkLocalIpInformation = network.GetIPProperties().UnicastAddresses.Where( ip => ip.Address.IsIPv6LinkLocal ).FirstOrDefault();
					if( null != linkLocalIpInformation )
					{
						var linkLocalIpAddress = linkLocalIpInformation.Address;
						// The zone suffix, "%" plus the scope ID (for example "%12" for scope 12),
						// is stripped so that only the bare link-local address is stored.
						string scopeID = String.Format( "%{0}", linkLocalIpAddress.ScopeId );
						model.IpAddress = linkLocalIpAddress.ToString().Replace( scopeID, string.Empty );
					}
					else
					{
						model.IpAddress = string.Empty;
					}
				}
				else
				{
					model.IpAddress = string.Empty;
				}

				if( false == string.IsNullOrEmpty( model.MacAddress ) )
				{
					string sSid, sPass;
					// The SSID is derived from the MAC address, so it follows whichever Ethernet
					// adapter is listed first. The password is random and kept in the settings file:
					// a new one is made only when none was saved.
					CommonDefine.CreateUniqueSsidAndPassFromMacAddress( model.MacAddress, out sSid, out sPass );
					model.SSID = sSid;
					if( string.IsNullOrEmpty( model.WirelessPassword ) )
					{
						model.WirelessPassword = sPass;
					}
				}
			}
		}

		private void UpdateBackLightInformation( MainModel model )
		{
			// Turning off-mode on starts the timer from zero. Turning it off stops the timer and
			// zeroes it.
			if( this._previousBackLightOff != model.BackLightOff )
			{
				this._previousBackLightOff = model.BackLightOff;
				if( model.BackLightOff )
				{
					_swBackLight.Stop();
					_swBackLight.Reset();
					_swBackLight.Start();
				}
				else
				{
					_swBackLight.Stop();
					_swBackLight.Reset();
				}
			}

			// A changed timeout restarts the countdown, but only while off-mode is on.
			if( this._previousBackLightOffMin != model.BackLightOffMin )
			{
				this._previousBackLightOffMin = model.BackLightOffMin;
				if( model.BackLightOff )
				{
					_swBackLight.Stop();
					_swBackLight.Reset();
					_swBackLight.Start();
				}
			}

			if( model.BackLightOff )
			{
				if( model.BackLightClickCheck )
				{
					//クリックしてきたときにタイマリセット
					model.BackLightClickCheck = false;
					// A reported click restarts the countdown from zero, and the check flag is
					// cleared so the same click counts only once.
					_swBackLight.Stop();
					_swBackLight.Reset();
					_swBackLight.Start();
				}

				// ElapsedMilliseconds / 1000 is long division, so the "F1" text always ends in
				// ".0": 7,850 ms gives "7.0".
				model.BackLightTimerDisplay = ( _swBackLight.ElapsedMilliseconds / 1000 ).ToString( "F1" );
				// Minutes are computed as a float and compared strictly. With a timeout of 1, the
				// command fires once elapsed time passes 60,000 ms. The timer is then stopped and
				// zeroed, so the byte is sent once, and the timer stays at zero until a click or a
				// change restarts it.
				if( ( _swBackLight.ElapsedMilliseconds / 1000f / 60f ) > _previousBackLightOffMin )
				{
					//バックライト消す
					var groupNo = 44;
					byte val = Convert.ToByte( 1 );
					CommandManager.GetInstance().ExecuteCommand(
						 "SoltaToOutpByte", new string[] { groupNo.ToString(), val.ToString() } );

					_swBackLight.Stop();
					_swBackLight.Reset();
				}
			}
		}

		private void UpdateTemperatureInformation( MainModel model )
		{
			var groupNo = 52;

			// Four shorts from group 52 cover units 0 and 1, with two sensors each, in the order
			// unit0 s0, unit0 s1, unit1 s0, unit1 s1.
			var dataCount = 2 * 2;
			string[] res;
			CommandManager.GetInstance().ExecuteCommand(
				 "SoltaToInpShort", new string[] { groupNo.ToString(), dataCount.ToString() }, out res );
			if( res != null )
			{
				for( int i = 0; i < 2; i++ )
				{
					model.SetUnitTemperature( i, 0, CommonDefine.ConvertByteToTemperature( short.Parse( res[( i * 2 )] ) ) );
					model.SetUnitTemperature( i, 1, CommonDefine.ConvertByteToTemperature( short.Parse( res[( i * 2 ) + 1] ) ) );
				}
			}

			groupNo = 128;
			// The remaining units come from group 128. With UnitCount 5 this reads 6 values for
			// units 2, 3 and 4, where unit i+2 takes res[i*2] and res[i*2+1]. With a UnitCount of
			// 2 or less, the read is skipped.
			dataCount = ( model.UnitCount - 2 ) * 2;
			if( dataCount > 0 )
			{
				CommandManager.GetInstance().ExecuteCommand(
					 "SoltaToInpShort", new string[] { groupNo.ToString(), dataCount.ToString() }, out res );
				if( res != null )
				{
					for( int i = 0; i < model.UnitCount - 2; i++ )
					{
						model.SetUnitTemperature( i + 2, 0, CommonDefine.ConvertByteToTemperature( short.Parse( res[( i * 2 )] ) ) );
						model.SetUnitTemperature( i + 2, 1, CommonDefine.ConvertByteToTemperature( short.Parse( res[( i * 2 ) + 1] ) ) );
					}
				}
			}

			//dc3.3v出力ファン動作処理
			var isFanOperation = model.DetermineFanOperationByUnitTemperature();
			short val;
			// The value is sent in decimal ("31" or "0") after the same "4,0," prefix the
			// constructor uses, so this output is rewritten on every tick.
			if( isFanOperation )
			{
				val = 0x1F;
			}
			else
			{
				val = 0x00;
			}
			CommandManager.GetInstance().ExecuteCommand( "SoltaToSet", new string[] { "4,0," + val.ToString() } );
			model.IsFanOperation = isFanOperation;
		}

		private void UpdatePowerInformation( MainModel model, CancellationToken token )
		{
			var groupNo = 96;
			byte[] groundData;
			string[] res;
			CommandManager.GetInstance().ExecuteCommand(
				 "SoltaToInpShort", new string[] { groupNo.ToString(), "1" }, out res );

			if( res != null )
			{
				// Bit 0 sets AC, bit 1 sets DC and bit 2 sets battery. For example, 5 gives AC and
				// battery true and DC false. A failed read keeps the previous flags.
				groundData = BitConverter.GetBytes( short.Parse( res[0] ) );
				model.IsAC = ( groundData[0] & 0x01 ) == 1;
				model.IsDC = ( groundData[0] & 0x02 ) == 2;
				model.IsBattery = ( groundData[0] & 0x04 ) == 4;
			}

			//DC Voltage
			groupNo = 100;
			CommandManager.GetInstance().ExecuteCommand(
				 "SoltaToInpShort", new string[] { groupNo.ToString(), "1" }, out res );

			if( res != null )
			{
				groundData = BitConverter.GetBytes( short.Parse( res[0] ) );
				model.DCVoltageAlarm = ( groundData[0] & 0x01 ) == 1 ? 1 : 0;
			}

			//Battery
			if( null != _BatteryAccess )
			{
				bool isExistBattery = false;

				// Returning here also skips the status calculation and the group 104 output for
				// this tick.
				if( _isReturnProcessing )
				{
					CommandManager.GetInstance().ExecuteCommand(
						 "SoltaToSet", new string[] { "8,62,0" } );
					_isReturnProcessing = false;

					return;
				}

				int BatAmount;
				isExistBattery = _BatteryAccess.GetBatteryInfo( model, token, out BatAmount );
				model.BatteryAccessError = !isExistBattery;
				// The hold flag stays set until UpdateLogFile writes a row, so the AccessError
				// column shows any failure since the previous row. The status below is still
				// computed with whatever amount the failed call returned.
				if( model.BatteryAccessError )
				{
					model.BatteryAccessErrorHold = true;

					CommandManager.GetInstance().ExecuteCommand(
						 "SoltaToSet", new string[] { "8,62,1" } );

					_isReturnProcessing = true;
				}

				groupNo = 104;
				byte groupValue = 0;

				var supply = CommonDefine.GetPowerSupply( model.IsAC, model.IsDC, model.IsBattery );

				// This default applies if the supply matches none of the cases below.
				BatteryStatus battStatus = BatteryStatus.AcOperation;
				switch( supply )
				{
					case PowerSupply.AC:
						if( model.ExistBattery )
						{
							// On AC with a battery, an amount of 95 or more outputs 2. A lower
							// amount outputs 3 while charging, or 0 when charging is stopped. A
							// stopped charge is reported as ChargeStop only when OverTempAlarm is
							// 1.
							if( BatAmount >= 95 )
							{
								battStatus = BatteryStatus.AcOperation;
								groupValue = 2;
							}
							else
							{
								if( model.IsStopBatteryCharge() )
								{
									groupValue = 0;

									if( model.OverTempAlarm == 1 )
									{
										battStatus = BatteryStatus.ChargeStop;
									}
									else
									{
										battStatus = BatteryStatus.NotCharging;
									}
								}
								else
								{
									groupValue = 3;
									battStatus = BatteryStatus.Charging;
								}
							}
						}
						else
						{
							groupValue = 0;
							battStatus = BatteryStatus.NotInstall;
						}
						break;
					case PowerSupply.DC:
						groupValue = 0;
						if( model.ExistBattery )
						{
							battStatus = BatteryStatus.DcOperation;
						}
						else
						{
							battStatus = BatteryStatus.NotInstall;
						}
						break;
					case PowerSupply.Battery:
						battStatus = BatteryStatus.Discharging;
						// On battery, 16 gives Discharging and 0, and 10 gives BatteryAlarm and 1.
						// At 3 or less, the message and the BraroLixSet 104 command are also
						// issued on every tick while the level stays there.
						if( BatAmount <= 15 )
						{
							battStatus = BatteryStatus.BatteryAlarm;
							groupValue = 1;
							if( BatAmount <= 3 )
							{
								//シャットダウン
								CommonDefine.InvokeOnUiThread( () => {
									var view = new AutoCloseMessageView( "Run a shutdown for a low battery.", 3000 );
									view.ShowDialog();
								} );
								CommandManager.GetInstance().ExecuteCommand(
									 "BraroLixSet", new string[] { 104.ToString() } );
							}
						}
						else
						{
							groupValue = 0;
						}
						break;
				}
				model.SetBatteryDisplayInfo( supply, battStatus, BatAmount );
				// The output value chosen by the switch is written to group 104 on every tick that
				// reaches this point.
				CommandManager.GetInstance().ExecuteCommand(
					 "SoltaToOutpByte", new string[] { groupNo.ToString(), groupValue.ToString() } );
			}
			else
			{
				if( model.IsDC && model.IsBattery )
				{
					// The new instance is first queried on the next tick.
					_BatteryAccess = new BatteryAccess();
				}
			}
		}

		private void UpdateSpaceInfomation( MainModel model )
		{
			// Four fixed drive letters are checked. A drive that is not ready reports 0 used out
			// of 100 and, for the three removable drives, zero recording files. Used space is the
			// total size minus AvailableFreeSpace.
			var drive = new DriveInfo( "E:\\" );
			if( drive.IsReady )
			{
				model.IsExistInternal = true;
				model.InternalSpaceSize = CommonDefine.ByteToGigaByte( drive.TotalSize );
				model.InternalSpaceUsingSize = CommonDefine.ByteToGigaByte( drive.TotalSize - drive.AvailableFreeSpace );
			}
			else
			{
				model.IsExistInternal = false;
				model.InternalSpaceSize = 100;
				model.InternalSpaceUsingSize = 0;
			}

			drive = new DriveInfo( "F:\\" );
			if( drive.IsReady )
			{
				model.IsExistUSB1 = true;
				model.USB1SpaceSize = CommonDefine.ByteToGigaByte( drive.TotalSize );
				model.USB1SpaceUsingSize = CommonDefine.ByteToGigaByte( drive.TotalSize - drive.AvailableFreeSpace );
				model.USB1RecFileCount = CommonDefine.GetRecordingFileCount( CommonDefine.StorageType.USB1 );
			}
			else
			{
				model.IsExistUSB1 = false;
				model.USB1SpaceSize = 100;
				model.USB1SpaceUsingSize = 0;
				model.USB1RecFileCount = 0;
			}

			drive = new DriveInfo( "G:\\" );
			if( drive.IsReady )
			{
				model.IsExistUSB2 = true;
				model.USB2SpaceSize = CommonDefine.ByteToGigaByte( drive.TotalSize );
				model.USB2SpaceUsingSize = CommonDefine.ByteToGigaByte( drive.TotalSize - drive.AvailableFreeSpace );
				model.USB2RecFileCount = CommonDefine.GetRecordingFileCount( CommonDefine.StorageType.USB2 );
			}
			else
			{
				model.IsExistUSB2 = false;
				model.USB2SpaceSize = 100;
				model.USB2SpaceUsingSize = 0;
				model.USB2RecFileCount = 0;
			}

			drive = new DriveInfo( "Z:\\" );
			if( drive.IsReady )
			{
				model.IsExistSD = true;
				model.SDSpaceSize = CommonDefine.ByteToGigaByte( drive.TotalSize );
				model.SDSpaceUsingSize = CommonDefine.ByteToGigaByte( drive.TotalSize - drive.AvailableFreeSpace );
				model.SDRecFileCount = CommonDefine.GetRecordingFileCount( CommonDefine.StorageType.SD );
			}
			else
			{
				model.IsExistSD = false;
				model.SDSpaceSize = 100;
				model.SDSpaceUsingSize = 0;
				model.SDRecFileCount = 0;
			}
		}

		private void UpdateRecordingInformation( MainModel model )
		{
			string[] res;

			//Recording State
			CommandManager.GetInstance().ExecuteCommand(
				 "BraroLixReadInt32", new string[] { 500.ToString(), "1" }, out res );
			if( res != null )
			{
				// The raw integer is cast straight to the enum, so values outside the enum's
				// members are kept as they are.
				model.RecordingState = (CommonDefine50.RecordingState)( int.Parse( res[0] ) );
			}

			//RecordingStopState
			CommandManager.GetInstance().ExecuteCommand(
				 "BraroLixReadInt32", new string[] { 501.ToString(), "1" }, out res );
			if( res != null )
			{
				model.RecordingStopState = (CommonDefine50.RecordingStopState)( int.Parse( res[0] ) );
			}

			CommandManager.GetInstance().ExecuteCommand(
				 "BraroLixReadUInt64", new string[] { 503.ToString(), "1" }, out res );
			if( res != null )
			{
				// The value is parsed as ulong and then cast to int.
				model.RecordingTime = (int)( ulong.Parse( res[0] ) );
			}

			//記録可能残り時間[s]
			CommandManager.GetInstance().ExecuteCommand(
				 "BraroLixReadUInt64", new string[] { 502.ToString(), "1" }, out res );
			if( res != null )
			{
				model.RecordableTime = (int)( ulong.Parse( res[0] ) );
			}

			//RecordingFilePath
			CommandManager.GetInstance().ExecuteCommand(
				 "BraroLixReadString", new string[] { 504.ToString() }, out res );
			if( res != null )
			{
				model.RecordingFilePath = res[0];
			}

			//InstInputCh
			for( int i = 0; i < model.MountedInputChannelCount; i++ )
			{
				// All three reads must succeed before any of them is applied, so a partial failure
				// leaves that channel's instant, hold and over values unchanged.
				string[] resInst;
				CommandManager.GetInstance().ExecuteCommand(
					"BraroLixReadFloat", new string[] { string.Format( "{0},{1}", 505, i ), "1" }, out resInst );

				string[] resHold;
				CommandManager.GetInstance().ExecuteCommand(
					 "BraroLixReadFloat", new string[] { string.Format( "{0},{1}", 506, i ), "1" }, out resHold );

				string[] resOver;
				CommandManager.GetInstance().ExecuteCommand(
					 "BraroLixReadInt32", new string[] { string.Format( "{0},{1}", 507, i ), "1" }, out resOver );
				if( resInst != null && resHold != null && resOver != null )
				{
					model.SetInstInputChValue( i, float.Parse( resInst[0] ) );
					model.SetHoldInputChValue( i, float.Parse( resHold[0] ) );
					model.SetIsOverOccurred( i, int.Parse( resOver[0] ) == 1 );
				}
			}

			//InstExtInputCh
			for( int i = 0; i < model.MountedExternalChannelCount; i++ )
			{
				string[] resInst;
				// One read per mounted external channel, indexed from 0. A null result keeps that
				// channel's previous value.
				CommandManager.GetInstance().ExecuteCommand(
					 "BraroLixReadFloat", new string[] { string.Format( "{0},{1}", 9950, i ), "1" }, out resInst );
				if( resInst != null )
				{
					model.SetInstExtChValue( i, float.Parse( resInst[0] ) );
				}
			}
		}

		private void UpdateLogFile( MainModel model )
		{
			// Runs whenever the flag differs from the last tick. If Z: is ready, both files are
			// prepared, each gets a header and a first row, and the interval timer starts.
			// Otherwise the flag is forced off and a 3-second message is shown.
			if( this._previousLogOnOff != model.OutputLogFlag )
			{
				var di = new DriveInfo( "Z:\\" );
				if( di.IsReady )
				{
					this._temperatureLogFileAccess.PrepareLogFile( "TemperatureLog" );
					this._temperatureLogFileAccess.WriteLine( CreateTemperatureLogHeader( model ) );
					this._temperatureLogFileAccess.WriteLine( CreateTemperatureLog( model ) );

					this._powerLogFileAccess.PrepareLogFile( "PowerLog" );
					this._powerLogFileAccess.WriteLine( CreatePowerLogHeader() );
					this._powerLogFileAccess.WriteLine( CreatePowerLog( model ) );
					_swUpdateLog.Start();
				}
				else
				{
					model.OutputLogFlag = false;

					CommonDefine.InvokeOnUiThread( () =>
					{
						var view = new AutoCloseMessageView( "There is no SD card.", 3000 );
						view.ShowDialog();
					} );
				}
			}

			// Recorded after the handling above, so a flag forced off is remembered and the
			// message does not repeat.
			this._previousLogOnOff = model.OutputLogFlag;

			// While logging is on, one row goes to each file every 60,000 ms. Clearing the hold
			// flag after the write starts a new error window for the next row.
			if( model.OutputLogFlag && _swUpdateLog.ElapsedMilliseconds > 1 * 60 * 1000 )
			{
				if( _temperatureLogFileAccess.IsExistFile() && _powerLogFileAccess.IsExistFile() )
				{
					this._temperatureLogFileAccess.WriteLine( CreateTemperatureLog( model ) );
					this._powerLogFileAccess.WriteLine( CreatePowerLog( model ) );
					model.BatteryAccessErrorHold = false;
					_swUpdateLog.Stop();
					_swUpdateLog.Reset();
					_swUpdateLog.Start();
				}
				else
				{
					// If either file has disappeared, logging is switched off and the timer is
					// zeroed, so turning logging on again prepares new files.
					model.BatteryAccessErrorHold = false;
					_swUpdateLog.Stop();
					_swUpdateLog.Reset();
					_previousLogOnOff = false;
					model.OutputLogFlag = false;
				}
			}
		}

		private string CreateTemperatureLogHeader( MainModel model )
		{
			// The columns must follow the order of CreateTemperatureLog. With UnitCount 3 the
			// header is Date, Main1, Main2, Carrier1, Carrier2, Unit1-1, Unit1-2, separated by
			// tabs.
			var ret = @"Date";
			for( int i = 0; i < model.UnitCount; i++ )
			{
				string temp = string.Empty;
				if( i == 0 )
				{
					temp = "Main";
				}
				else if( i == 1 )
				{
					temp = "Carrier";
				}
				else if( i > 1 )
				{
					temp = string.Format( "Unit{0}-", ( i - 1 ).ToString() );
				}
				ret += "\t" + temp + "1";
				ret += "\t" + temp + "2";
			}
			return ret;
		}

		private string CreateTemperatureLog( MainModel model )
		{
			// The timestamp is followed by two tab-separated sensor values per unit, in unit
			// order.
			var ret = DateTime.Now.ToString( "yyyyMMdd_HH:mm:ss" );
			for( int i = 0; i < model.UnitCount; i++ )
			{
				ret += "\t" + string.Format( "{0}\t{1}", model.GetUnitTemperature( i, 0 ), model.GetUnitTemperature( i, 1 ) );
			}
			return ret;
		}

		private string CreatePowerLogHeader()
		{
			// The header has 15 columns, Date plus the 14 placeholders of CreatePowerLog, and both
			// must keep the same order.
			var ret = @"Date" + "\t" + "IsAC\tIsDC\tIsBattery\tExistBattery\tIsChargeBattery\tBatteryPower\tBatteryTemp\tCurrent\tExpectedMargin\tCycleCount\tFullChargeCapacity\tDCVoltageAlarm\tAccessError\tErrorCount";
			return ret;
		}

		private string CreatePowerLog( MainModel model )
		{
			// Booleans are written as 1 or 0. The Current column takes ChargingCurrent, and
			// AccessError takes the hold flag that UpdateLogFile clears after each row.
			var ret = DateTime.Now.ToString( "yyyyMMdd_HH:mm:ss" ) + "\t" + string.Format(
				 "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}",
				 model.IsAC ? 1 : 0, model.IsDC ? 1 : 0, model.IsBattery ? 1 : 0, model.ExistBattery ? 1 : 0, model.IsChargeBattery ? 1 : 0,
				 model.BatteryPower, model.BatteryTemp, model.ChargingCurrent, model.ExpectedMargin, model.CycleCount, model.FullChargeCapacity,
				 model.DCVoltageAlarm, model.BatteryAccessErrorHold ? 1 : 0, model.ErrorCount );

			return ret;
		}
	}
}
