/*
 * Starts the SignalR relay server. It listens on IPHelper's port unless a server URL is
 * configured, and serves RelayServerHub under IPHelper's hub path.
 */
using DS5000LibraryForRemoteApp;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace RelayServerSignalR
{
    /// <summary>
    /// 中継サーバー起動処理
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            // --urls (or ASPNETCORE_URLS) が無ければ本体が案内するポートで待ち受ける
            if (builder.Configuration[WebHostDefaults.ServerUrlsKey] == null)
            {
                // The host "*" binds every network interface, so other machines can connect, not
                // only localhost.
                builder.WebHost.UseUrls($"http://*:{IPHelper.PortWebSignalR}");
            }
            builder.Services.AddSignalR();

            var app = builder.Build();
            app.MapHub<RelayServerHub>("/" + IPHelper.SignalRHubPath);
            // Blocks until the host shuts down.
            app.Run();
        }
    }
}
