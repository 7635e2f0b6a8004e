/*
 * Drives the board over TCP: SetParameters only stores host and port, and each Open builds a fresh
 * TcpClient with the shared receive timeout and connects it. Writes and reads go through that
 * client's stream. ReadByte turns a receive timeout into TimeoutException, as on the serial link,
 * and turns a closed connection into IOException.
 */
using System;
using System.IO;
using System.Net.Sockets;
using QuickTimer.Data;

namespace QuickTimer
{
    /// <summary>
    /// The network link. A receive timeout becomes TimeoutException, as on the serial link.
    /// </summary>
    public class TcpWrapper : CommBaseObj
    {
        private TcpClient mClient = new TcpClient();
        private string mHost;
        private int mPort;

        public override string ConnectionInfo
        {
            get
            {
                return mHost + ":" + mPort;
            }
        }

        public override bool IsOpen
        {
            get
            {
                // A closed TcpClient has no socket left, and its Connected would throw.
                return mClient.Client != null && mClient.Connected;
            }
        }

        public override void SetParameters(DeviceConfig cfg)
        {
            mHost = cfg.Network.IPAddress;
            mPort = cfg.Network.NetworkPort;
        }

        public override void Open()
        {
            // A closed TcpClient cannot connect again, so each Open makes a new one, which lets
            // Close and Open be called in turn.
            mClient = new TcpClient();
            // This is set before connecting, so every read on the stream waits at most
            // ReplyTimeout, 1000 ms.
            mClient.ReceiveTimeout = ReplyTimeout;
            mClient.Connect(mHost, mPort);
            ConnectStatusChanged();
        }

        public override void Close()
        {
            if (IsOpen)
            {
                mClient.Close();
                ConnectStatusChanged();
            }
        }

        public override void Purge()
        {
            NetworkStream stream = mClient.GetStream();
            // This loop reads only bytes that have already arrived and never waits for more.
            while (stream.DataAvailable)
            {
                stream.ReadByte();
            }
        }

        public override void WriteBytes(byte[] data)
        {
            mClient.GetStream().Write(data, 0, data.Length);
        }

        public override byte ReadByte()
        {
            int b;
            try
            {
                b = mClient.GetStream().ReadByte();
            }
            catch (IOException e)
            {
                SocketException se = e.InnerException as SocketException;
                // A stream read timeout arrives as an IOException that wraps a SocketException
                // with one of these two codes. Any other IO error is rethrown unchanged.
                if (se != null && (se.SocketErrorCode == SocketError.TimedOut || se.SocketErrorCode == SocketError.WouldBlock))
                {
                    throw new TimeoutException("No reply from " + ConnectionInfo, e);
                }
                throw;
            }
            // A value of -1 means the board closed its end and there is no byte to return.
            if (b < 0)
            {
                throw new IOException("Connection closed by " + ConnectionInfo);
            }
            return (byte)b;
        }
    }
}
