/*
 * Runs the communication classes against a relay board script started as a separate python3
 * process for each test, on a free loopback port and a fresh temporary link path. The output
 * handler collects every printed line under a lock, and WaitFor polls that list, so a test can
 * check what the board reports after each command. The constructor blocks until the board reports
 * that it is listening, and Dispose kills the process, so no board outlives its test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using QuickTimer;
using QuickTimer.Data;
using Xunit;

namespace QuickTimer.Tests
{
    /// <summary>
    /// The communication jobs against stubs/relayboard.py, a new board for each test.
    /// </summary>
    public class BoardTests : IDisposable
    {
        private readonly Process mBoard;
        private readonly List<string> mLines = new List<string>();
        private readonly int mPort;
        /// <summary>
        /// A new Guid gives each test its own link path, which the serial test opens as its port
        /// name.
        /// </summary>
        private readonly string mLink = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tty");

        public BoardTests()
        {
            mPort = FreePort();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The loop climbs parent folders from the test output directory until it reaches the
            // one that holds stubs/relayboard.py.
            while (!File.Exists(Path.Combine(dir, "stubs", "relayboard.py")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            string args = string.Format("{0} --port {1} --link {2}", Path.Combine(dir, "stubs", "relayboard.py"), mPort, mLink);
            ProcessStartInfo info = new ProcessStartInfo("python3", args);
            info.UseShellExecute = false;
            // Redirecting standard output is required for OutputDataReceived and
            // BeginOutputReadLine to work.
            info.RedirectStandardOutput = true;
            mBoard = Process.Start(info);
            mBoard.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e)
            {
                // The handler runs on a thread-pool thread while WaitFor reads the list on the
                // test thread, so both sides lock mLines.
                lock (mLines)
                {
                    mLines.Add(e.Data);
                }
            };
            mBoard.BeginOutputReadLine();
            // Tests connect only after this line appears, so nothing reaches the port before the
            // board listens.
            WaitFor("listening on 127.0.0.1:" + mPort);
        }

        public void Dispose()
        {
            mBoard.Kill();
            // Waiting for exit means the board has released its port and link before the next test
            // starts.
            mBoard.WaitForExit();
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick an unused loopback port. The listener is stopped at once
            // so the board can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Waits until the board has printed this line.
        /// </summary>
        private void WaitFor(string line)
        {
            // 100 polls of 100 ms each give the board about ten seconds to print the line.
            for (int i = 0; i < 100; i++)
            {
                lock (mLines)
                {
                    if (mLines.Contains(line))
                    {
                        return;
                    }
                }
                Thread.Sleep(100);
            }
            lock (mLines)
            {
                // The lock is held while the list is joined, so the output handler cannot change
                // it mid-join.
                Assert.Fail("The board did not print '" + line + "' but:\n" + string.Join("\n", mLines));
            }
        }

        private DeviceConfig Tcp(DeviceConfig.DeviceType type, int port)
        {
            DeviceConfig cfg = new DeviceConfig();
            // False selects the Network settings. The serial test keeps the default true and the
            // PortData settings.
            cfg.UsingComPort = false;
            cfg.AldavoDeviceType = type;
            cfg.Network.IPAddress = "127.0.0.1";
            cfg.Network.NetworkPort = port;
            return cfg;
        }

        private void SendAndReadBack(DeviceConfig cfg, long pattern, string relaysOn)
        {
            CommunicationLayer com = new CommunicationLayer();
            com.SetParameters(cfg);
            com.Open();
            try
            {
                Assert.True(com.IsOpen);
                com.UpdateStatus(pattern);
                // The pattern must come back unchanged from the board, and the board must print
                // the matching relays.
                Assert.Equal(pattern, com.GetStatus());
                WaitFor("relays on: " + relaysOn);
            }
            finally
            {
                // Closing in finally releases the link even when an assertion fails.
                com.Close();
            }
        }

        /// <summary>
        /// Bit n of the pattern is expected to show as relay n+1. For 0x4001A503, the low byte 0x03
        /// gives relays 1 and 2, 0xA5 gives bits 8, 10, 13 and 15 (relays 9, 11, 14, 16), 0x01
        /// gives bit 16 (relay 17) and 0x40 gives bit 30 (relay 31).
        /// </summary>
        [Theory]
        [InlineData(DeviceConfig.DeviceType.ProXR, 0x4001A503L, "1 2 9 11 14 16 17 31")]
        [InlineData(DeviceConfig.DeviceType.ProXR, 0x80000001L, "1 32")]
        [InlineData(DeviceConfig.DeviceType.R8XPro, 0x05L, "1 3")]
        [InlineData(DeviceConfig.DeviceType.R2X, 0x82L, "2 8")]
        public void EachBoardTypeTakesAndReportsAPatternOverTcp(DeviceConfig.DeviceType type, long pattern, string relaysOn)
        {
            SendAndReadBack(Tcp(type, mPort), pattern, relaysOn);
        }

        [Fact]
        public void BoardTakesAndReportsAPatternOverTheSerialLink()
        {
            DeviceConfig cfg = new DeviceConfig();
            // The board's link path is used as the serial port name, at the default 9600 baud.
            cfg.PortData.portName = mLink;
            SendAndReadBack(cfg, 0x0100C001L, "1 15 16 25");
        }

        [Fact]
        public void ProXRStatusIsMinusOneWhenNothingAnswers()
        {
            // A listener that is started but never accepts still queues the connection, so Connect
            // succeeds but no reply byte ever arrives, and the read waits out the one-second
            // timeout.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                CommunicationLayer com = new CommunicationLayer();
                com.SetParameters(Tcp(DeviceConfig.DeviceType.ProXR, ((IPEndPoint)silent.LocalEndpoint).Port));
                com.Open();
                Assert.Equal(-1, com.GetStatus());
                com.Close();
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void ControllerDrivesTheBoardAndTimerEndsTurnRelaysOff()
        {
            RelayCollectionCtrl ctrl = new RelayCollectionCtrl();
            ctrl.DeviceConfig = Tcp(DeviceConfig.DeviceType.ProXR, mPort);
            // Only relay 0 gets a duration, one second. The waits below expect relay 1 alone to be
            // on after StartAll, and then no relay once its second has run.
            ctrl.RelayInfoCollection[0].Duration = TimeSpan.FromSeconds(1);
            string connection = null;
            ctrl.OnConnected += delegate(string msg) { connection = msg; };
            string error = "";
            ctrl.UpdateErrorHandler += delegate(string msg) { error += msg; };
            ctrl.StartCtrl();
            try
            {
                ctrl.TurnAllOn();
                WaitFor("relays on: 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16 17 18 19 20 21 22 23 24 25 26 27 28 29 30 31 32");
                ctrl.StartAll();
                WaitFor("relays on: 1");
                WaitFor("relays on: none");
            }
            finally
            {
                ctrl.StopCtrl();
            }
            // Each message overwrites the last, so the final one must be the close that StopCtrl
            // causes, formatted as host:port plus " closed".
            Assert.Equal("127.0.0.1:" + mPort + " closed", connection);
            // Error messages are appended, so any error during the run makes this string
            // non-empty.
            Assert.Equal("", error);
        }
    }
}
