using System.IO.Ports;

namespace QuickTimer.Data
{
    /// <summary>
    /// The board type and the link to it, saved in the settings file. PauseOff and StopOff say
    /// whether Pause and Stop also turn the relay off.
    /// </summary>
    public class DeviceConfig
    {
        // frmConfig casts the device list's index to this type, so the order follows that list.
        public enum DeviceType { ProXR, R8XPro, R2X }

        public bool UsingComPort = true;
        public DeviceType AldavoDeviceType = DeviceType.ProXR;
        public ComPortData PortData = new ComPortData();
        public NetworkData Network = new NetworkData();
        public bool PauseOff;
        public bool StopOff;

        public DeviceConfig Clone()
        {
            DeviceConfig cfg = (DeviceConfig)MemberwiseClone();
            cfg.PortData = new ComPortData();
            cfg.PortData.portName = PortData.portName;
            cfg.PortData.baudRate = PortData.baudRate;
            cfg.Network = new NetworkData();
            cfg.Network.IPAddress = Network.IPAddress;
            cfg.Network.NetworkPort = Network.NetworkPort;
            return cfg;
        }
    }

    public class ComPortData
    {
        public string portName = "COM1";
        public int baudRate = 9600;
    }

    public class NetworkData
    {
        public string IPAddress = "127.0.0.1";
        public int NetworkPort = 2101;
    }

    public class SerialDeviceInfo
    {
        public string PortName;
        public string FriendName;
    }

    public static class ListPorts
    {
        /// <summary>
        /// The machine's serial ports; nothing better than the port name is known to show.
        /// </summary>
        public static SerialDeviceInfo[] EnumPorts()
        {
            string[] names = SerialPort.GetPortNames();
            SerialDeviceInfo[] infos = new SerialDeviceInfo[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                infos[i] = new SerialDeviceInfo();
                infos[i].PortName = names[i];
                infos[i].FriendName = names[i];
            }
            return infos;
        }
    }
}
