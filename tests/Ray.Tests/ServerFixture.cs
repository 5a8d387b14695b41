/*
 * Reserve a free loopback port by binding a TcpListener to port 0, release it, and start ApiServer
 * on that address, waiting until it listens. The RAY_ variables then point the app's API, site and
 * send addresses at it. ServerCollection has xUnit share one instance across the server collection
 * and stop it afterwards.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Ray.Tests
{
    // Starts the server stand-in in-process on a free loopback port and points the app's settings at it.
    public class ServerFixture : IDisposable
    {
        readonly WebApplication server;

        public ServerFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
            listener.Stop();
            server = ApiServer.Server.Create(new[] { "--urls", url });
            server.StartAsync().Wait();
            Environment.SetEnvironmentVariable("RAY_API_URL", url + "/");
            Environment.SetEnvironmentVariable("RAY_SITE_URL", url);
            Environment.SetEnvironmentVariable("RAY_API_SEND", url + "/api");
        }

        public void Dispose() => server.StopAsync().Wait();
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
