/*
 * A mutable value type holding a unit's IP address and two names, all three filled by the
 * constructor.
 */
using System.Net;

namespace Brarolix
{
    public struct ServerInformation
    {
		public ServerInformation(IPAddress ipAddress, string computerName, string name)
		{
			IPAddress = ipAddress;
			ComputerName = computerName;
			DSName = name;
		}
		public IPAddress IPAddress
		{
			get;
			set;
		}
		public string ComputerName
		{
			get;
			set;
		}
		public string DSName
		{
			get;
			set;
		}
	}
}
