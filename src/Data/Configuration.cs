using System.Collections;
using System.Xml.Serialization;

namespace QuickTimer.Data
{
    /// <summary>
    /// What the settings and timer files hold: the device settings and the relays.
    /// </summary>
    public class Configuration
    {
        public DeviceConfig DeviceConfig = new DeviceConfig();
        [XmlArrayItem(typeof(RelaySetting))]
        public ArrayList PanelInfos = new ArrayList();
    }

    /// <summary>
    /// The on/off states of relays 0 to 31, as a pattern file holds them.
    /// </summary>
    public class RelayPattern
    {
        public emRelayStatus[] Relays = new emRelayStatus[32];

        public void SetRelayStatus(byte relay, emRelayStatus status)
        {
            Relays[relay] = status;
        }

        public emRelayStatus GetRelayStatus(byte relay)
        {
            return Relays[relay];
        }
    }
}
