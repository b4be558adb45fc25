/*
 * Answers IPv6 link-local discovery requests on the model's connect port. Construction starts a
 * listener that binds a UDP socket, joins the all-nodes multicast group FF02::1 on each up,
 * non-loopback, non-tunnel interface that has a link-local address, and waits for one datagram. If
 * the first comma-separated field is "0", it replies with the machine name and the model's DSName
 * from the same port, then listens again. UdpClientError on the model records whether any group
 * was joined.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows;

namespace DS5000Main
{
  public class CheckIPAddressServer : IDisposable
  {
    UdpClient _receiveClient;
    MainModel _mainModel;
    bool _disposedValue;
    public CheckIPAddressServer(MainModel mainModel)
    {
      _mainModel = mainModel;
      ListenMessage();
    }
    protected virtual void Dispose(bool disposing)
    {
      if (!_disposedValue)
      {
        // Set before closing, so the receive failure caused by Close sees the flag and does not
        // restart listening.
        _disposedValue = true;
        if (disposing)
        {
          _receiveClient?.Close();
          _receiveClient = null;
        }
      }
    }
    ~CheckIPAddressServer()
    {
      Dispose(false);
    }
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Each cycle builds a new socket, re-joins the groups and receives exactly one datagram.
    /// </summary>
    public async void ListenMessage()
    {
      bool result = false;
      try
      {
        _receiveClient = new UdpClient(_mainModel.ConnectPort, AddressFamily.InterNetworkV6);
        NetworkInterface[] NI = NetworkInterface.GetAllNetworkInterfaces();
        foreach (var networkInterface in NI)
        {
          if (networkInterface.OperationalStatus == OperationalStatus.Up && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
          {
            IPInterfaceProperties p = networkInterface.GetIPProperties();
            if (p != null)
            {
              foreach (UnicastIPAddressInformation addr in p.UnicastAddresses)
              {
                if (addr.Address.IsIPv6LinkLocal)
                {
                  // The link-local ScopeId is used as the interface index, so the group is joined
                  // once per matching address.
                  _receiveClient.JoinMulticastGroup((int)addr.Address.ScopeId, IPAddress.Parse("FF02::1"));
                  result = true;
                }
              }
            }
          }
        }
      }
      catch
      {
        result = false;
      }
      if (result)
      {
        _mainModel.UdpClientError = false;
        try
        {
          var receive = await _receiveClient.ReceiveAsync();
          // Closed before replying because SendMessage binds a new client to this same port.
          _receiveClient.Close();
          _receiveClient = null;
          OnReceive(receive);
        }
        catch
        {
          _receiveClient?.Close();
          _receiveClient = null;
          if (!_disposedValue)
            ListenMessage();
        }
      }
      else
      {
        _mainModel.UdpClientError=true;
        _receiveClient?.Close();
        _receiveClient = null;
      }
    }

    private void OnReceive(UdpReceiveResult result)
    {
      var data = Encoding.UTF8.GetString(result.Buffer).Split(',');

      // Split always yields at least one element. For example, "0,x" gets a reply, while "1" or an
      // empty packet does not.
      if (data.Length>0 && data[0]=="0")
      {
        string sData="0,"+Environment.MachineName+","+_mainModel.DSName;
        SendMessage(result.RemoteEndPoint.Address, result.RemoteEndPoint.Port,sData);
      }
      ListenMessage();
    }

    private void SendMessage(IPAddress ipAddress, int port, string data)
    {
      var client = new UdpClient(_mainModel.ConnectPort,AddressFamily.InterNetworkV6);
      var sendBytes= Encoding.UTF8.GetBytes(data);
      client.Connect(new IPEndPoint(ipAddress,port));
      client.Send(sendBytes,sendBytes.Length);
      client.Close();
    }
  }
}
