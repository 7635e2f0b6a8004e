/*
 * Drives the board over one SerialPort: SetParameters copies the port name, baud rate and shared
 * reply timeout onto it, and Open, WriteBytes, ReadByte and Purge all act on that same port.
 */
using System.IO.Ports;
using QuickTimer.Data;

namespace QuickTimer
{
    /// <summary>
    /// The serial link. SerialPort.ReadByte throws TimeoutException when no reply comes in time.
    /// </summary>
    public class ComPortWrapper : CommBaseObj
    {
        private SerialPort mPort = new SerialPort();

        public override string ConnectionInfo
        {
            get
            {
                return mPort.PortName + ", " + mPort.BaudRate;
            }
        }

        public override bool IsOpen
        {
            get
            {
                return mPort.IsOpen;
            }
        }

        public override void SetParameters(DeviceConfig cfg)
        {
            mPort.PortName = cfg.PortData.portName;
            mPort.BaudRate = cfg.PortData.baudRate;
            // ReplyTimeout is 1000, so each ReadByte waits at most one second before SerialPort
            // throws TimeoutException.
            mPort.ReadTimeout = ReplyTimeout;
        }

        public override void Open()
        {
            mPort.Open();
            ConnectStatusChanged();
        }

        public override void Close()
        {
            // Closing a port that is already closed does nothing, so the status event fires once
            // per real close.
            if (mPort.IsOpen)
            {
                mPort.Close();
                ConnectStatusChanged();
            }
        }

        public override void Purge()
        {
            // Drops bytes that were received but not read, so a stale byte is not taken as the
            // reply to the next command.
            mPort.DiscardInBuffer();
        }

        public override void WriteBytes(byte[] data)
        {
            mPort.Write(data, 0, data.Length);
        }

        public override byte ReadByte()
        {
            return (byte)mPort.ReadByte();
        }
    }
}
