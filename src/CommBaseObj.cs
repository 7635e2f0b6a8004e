using QuickTimer.Data;

namespace QuickTimer
{
    /// <summary>
    /// A link to the relay board. A read that gets no reply in time throws TimeoutException.
    /// </summary>
    public abstract class CommBaseObj
    {
        // How long a read waits for the board's reply, in milliseconds.
        protected const int ReplyTimeout = 1000;

        /// <summary>
        /// Raised when the link opens or closes.
        /// </summary>
        public event UpdateMessageHandler OnConnectStatusChange;

        public abstract string ConnectionInfo { get; }
        public abstract bool IsOpen { get; }
        public abstract void Purge();
        public abstract void Open();
        public abstract void Close();
        public abstract void SetParameters(DeviceConfig cfg);
        public abstract void WriteBytes(byte[] data);
        public abstract byte ReadByte();

        public void WriteByte(byte data)
        {
            WriteBytes(new byte[] { data });
        }

        /// <summary>
        /// Writes the command and returns the board's one reply byte.
        /// </summary>
        public int SafeCommand(byte[] cmd)
        {
            WriteBytes(cmd);
            return ReadByte();
        }

        protected void ConnectStatusChanged()
        {
            if (OnConnectStatusChange != null)
            {
                OnConnectStatusChange(ConnectionInfo + (IsOpen ? " open" : " closed"));
            }
        }
    }
}
