/*
 * Wraps one serial or TCP link behind a single object and talks a short byte protocol to relay
 * boards of three kinds. SetParameters picks the transport wrapper from the config and records the
 * board kind. Open opens the link and then runs that board's handshake. GetStatus and UpdateStatus
 * then read or write the relay state as a number packed from bytes, with a different command
 * sequence for each board kind. Connection messages from the wrapper are passed on through
 * UpdateConnectionStatus.
 */
using System;
using System.IO.Ports;
using System.Net.Sockets;

namespace QuickTimer
{
    public class CommunicationLayer
    {
        /// <summary>
        /// Board kind from the last SetParameters call; it picks the branch in GetStatus,
        /// SetTwoWayCommunication and UpdateStatus, and holds the enum's default value until then.
        /// </summary>
        private QuickTimer.Data.DeviceConfig.DeviceType DeviceType;
        /// <summary>
        /// Starts as a serial wrapper so the members below have an object before SetParameters
        /// runs; SetParameters replaces it.
        /// </summary>
        private CommBaseObj mCom = new ComPortWrapper();
        public event UpdateMessageHandler UpdateConnectionStatus;
        
        public CommunicationLayer()
        {
        }

        public String ConnectionInfo
        {
            get
            {
                // Returned as the text when no wrapper exists.
                String connectionInfo = "Error";
                if (mCom != null)
                {
                    connectionInfo = mCom.ConnectionInfo;
                }
                return connectionInfo;
            }
        }

        public void Purge()
        {
            if (mCom != null)
            {
                mCom.Purge();
            }
        }

        /// <summary>
        /// Closes the current wrapper before replacing it. The board kind is stored before the new
        /// wrapper is configured, and the status handler is attached only after mCom.SetParameters
        /// returns, so messages the new wrapper raises inside that call do not reach
        /// UpdateConnectionStatus.
        /// </summary>
        public void SetParameters(QuickTimer.Data.DeviceConfig cfg)
        {
            if (mCom != null)
            {
                mCom.Close();
            }

            if (cfg.UsingComPort)
                mCom = new ComPortWrapper();
            else
                mCom = new TcpWrapper();

            DeviceType = cfg.AldavoDeviceType;

            mCom.SetParameters(cfg);

            mCom.OnConnectStatusChange += new UpdateMessageHandler(OnConnectionStatusChanged);
        }

        /// <summary>
        /// Passes the wrapper's message on; with no subscriber it is dropped.
        /// </summary>
        void OnConnectionStatusChanged(String msg)
        {
            if (UpdateConnectionStatus != null)
            {
                UpdateConnectionStatus(msg);
            }
        }

        /// <summary>
        /// Opening also runs the handshake in SetTwoWayCommunication, whose result is discarded
        /// here.
        /// </summary>
        public void Open()
        {
            if (mCom != null)
            {
                mCom.Open();
                SetTwoWayCommunication();
            }
        }

        public void Close()
        {
            if (mCom != null)
            {
                mCom.Close();
            }
        }

        public bool IsOpen
        {
            get
            {
                return (mCom != null) && mCom.IsOpen;
            }
        }

        protected void WriteByte(byte data)
        {
            if (mCom != null)
            {
                mCom.WriteByte(data);
            }
        }

        protected void WriteBytes(byte[] data)
        {
            if (mCom != null)
            {
                mCom.WriteBytes(data);
            }
        }

        /// <summary>
        /// Unlike the write helpers, which do nothing without a wrapper, this throws because there
        /// is no byte to return.
        /// </summary>
        protected byte ReadByte()
        {
            if (mCom != null)
            {
                return mCom.ReadByte();
            }
            else
            {
                throw new Exception("Null Com Object");
            }
        }

        /// <summary>
        /// Returns -1 when the board kind has no branch or, for ProXR, when any of the four reads
        /// times out.
        /// </summary>
        public long GetStatus()
        {
            long status = -1;

            Purge();

            switch (DeviceType)
            {
                case QuickTimer.Data.DeviceConfig.DeviceType.ProXR:
                    {
                        // Reads four bytes, one per command ending in 1 to 4, and joins them low
                        // byte first; b1=5, b2=1, b3=0, b4=0 gives 5 + 256 = 261.
                        int b1 = SafeCommand(new byte[] { 254, 124, 1 });
                        System.Threading.Thread.Sleep(50);
                        int b2 = SafeCommand(new byte[] { 254, 124, 2 });
                        System.Threading.Thread.Sleep(50);
                        int b3 = SafeCommand(new byte[] { 254, 124, 3 });
                        System.Threading.Thread.Sleep(50);
                        int b4 = SafeCommand(new byte[] { 254, 124, 4 });
                        System.Threading.Thread.Sleep(50);

                        if (b1 != -1 && b2 != -1 && b3 != -1 && b4 != -1)
                        {
                            // The 256L makes the last term a long, so a b4 of 128 or more does not
                            // overflow int arithmetic.
                            status = b1 + b2 * 256 + b3 * 256 * 256 + b4 * 256L * 256 * 256;
                        }

                        System.Threading.Thread.Sleep(50);
                    }
                    break;
                case QuickTimer.Data.DeviceConfig.DeviceType.R8XPro:
                    {
                        WriteByte(254);
                        WriteByte(24);
                        System.Threading.Thread.Sleep(100);
                        // The reply is a single byte, so status is 0 to 255 for these boards.
                        status = mCom.ReadByte();
                    }
                    break;
                case QuickTimer.Data.DeviceConfig.DeviceType.R2X:
                    {
                        WriteByte(254);
                        WriteByte(7);
                        System.Threading.Thread.Sleep(100);
                        status = mCom.ReadByte();
                    }
                    break;
            }

            return status;
        }

        /// <summary>
        /// True only when the board answers 85 to the first command; R2X boards count as ready with
        /// no exchange. A closed link or any exception gives false.
        /// </summary>
        public bool SetTwoWayCommunication()
        {
            bool result = false;

            try
            {
                if (IsOpen)
                {
                    switch (DeviceType)
                    {
                        case QuickTimer.Data.DeviceConfig.DeviceType.ProXR:
                            {
                                result = SafeCommand(new byte[] { 254, 27 }) == 85;
                                System.Threading.Thread.Sleep(100);
                                // For ProXR a second command follows after a pause; its reply does
                                // not affect the result.
                                SafeCommand(new byte[] { 254, 26 });
                            }
                            break;
                        case QuickTimer.Data.DeviceConfig.DeviceType.R8XPro:
                            {
                                result = SafeCommand(new byte[] { 254, 27 }) == 85;
                            }
                            break;
                        case QuickTimer.Data.DeviceConfig.DeviceType.R2X:
                            result = true;
                            break;
                    }
                }
            }
            catch
            {
            }

            
            return result;
        }

        /// <summary>
        /// Turns a timeout into -1 so callers can test a reply against -1; other exceptions reach
        /// the caller.
        /// </summary>
        public int  SafeCommand(byte[] cmd)
        {
            int result = -1;

            try
            {
                result = mCom.SafeCommand(cmd);
            }
            catch (TimeoutException)
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Does nothing while the link is closed.
        /// </summary>
        public void UpdateStatus(long status)
        {
            if (IsOpen)
            {
                

                switch (DeviceType)
                {
                    case QuickTimer.Data.DeviceConfig.DeviceType.ProXR:
                        {
                            // Sends the value one byte at a time, low byte first, with the byte's
                            // place 1 to 4 as the last element, so 261 goes out as 5, 1, 0, 0;
                            // bits above 32 are not sent. A final two-byte command follows.
                            SafeCommand(new byte[] { 254, 140, (byte)(status & 0xFF), 0x01 });
                            System.Threading.Thread.Sleep(50);
                            SafeCommand(new byte[] { 254, 140, (byte)((status >> 8) & 0xFF), 0x02 });
                            System.Threading.Thread.Sleep(50);
                            SafeCommand(new byte[] { 254, 140, (byte)((status >> 16) & 0xFF), 0x03 });
                            System.Threading.Thread.Sleep(50);
                            SafeCommand(new byte[] { 254, 140, (byte)((status >> 24) & 0xFF), 0x04 });
                            System.Threading.Thread.Sleep(50);
                            SafeCommand(new byte[] { 254, 37 });
                        }
                        break;
                    case QuickTimer.Data.DeviceConfig.DeviceType.R8XPro:
                        {
                            WriteByte(254);
                            WriteByte(40);
                            // The cast keeps only the low 8 bits, so 0x1FF is sent as 0xFF; one
                            // reply byte is then read and discarded.
                            WriteByte((byte)status);
                            System.Threading.Thread.Sleep(80);
                            ReadByte();
                        }
                        break;
                    case QuickTimer.Data.DeviceConfig.DeviceType.R2X:
                        {
                            // The same three-byte write as R8XPro with a different second byte,
                            // but no reply is read.
                            WriteByte(254);
                            WriteByte(6);
                            WriteByte((byte)status);
                            System.Threading.Thread.Sleep(80);
                        }
                        break;
                }
            }
        }
    }
}
