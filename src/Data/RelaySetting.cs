using System;
using System.Globalization;
using System.Xml.Serialization;

namespace QuickTimer.Data
{
    public enum emPlayStatus { Stop, Start, Pause }
    public enum emRelayStatus { Off, On }
    public enum emEndAction { TurnOff, TurnOn }
    public enum emCountStyle { down, up }

    /// <summary>
    /// One relay and its timer. Times are whole milliseconds of DateTime ticks. A running timer
    /// holds its relay on; Pause and Stop turn it off only when Program.PauseOff or StopOff say so.
    /// </summary>
    public class RelaySetting
    {
        public int RelayId;
        public string RelayName;
        public emRelayStatus Status = emRelayStatus.Off;
        public emPlayStatus PlayStatus = emPlayStatus.Stop;
        [XmlIgnore]
        public TimeSpan Duration;
        public bool IsRepeat;
        public emEndAction EndAction;
        public emCountStyle CountStyle;
        // When the running lapse began.
        public long StartTime;
        // The lapse frozen by Pause.
        public long PausedLapse;

        // XmlSerializer writes a TimeSpan as an empty element, so Duration is saved as text.
        [XmlElement("Duration")]
        public string DurationText
        {
            get
            {
                return Duration.ToString();
            }
            set
            {
                Duration = TimeSpan.Parse(value, CultureInfo.InvariantCulture);
            }
        }

        private static long Milliseconds(DateTime t)
        {
            return t.Ticks / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// From Stop the lapse starts at zero; from Pause it goes on where it was paused.
        /// </summary>
        public void Start(DateTime t)
        {
            if (PlayStatus == emPlayStatus.Stop)
                StartTime = Milliseconds(t);
            else if (PlayStatus == emPlayStatus.Pause)
                StartTime = Milliseconds(t) - PausedLapse;
            PlayStatus = emPlayStatus.Start;
            Status = emRelayStatus.On;
        }

        public void Pause(DateTime t)
        {
            if (PlayStatus != emPlayStatus.Start)
                return;
            PausedLapse = Milliseconds(t) - StartTime;
            PlayStatus = emPlayStatus.Pause;
            if (Program.PauseOff)
                Status = emRelayStatus.Off;
        }

        public void Stop()
        {
            PlayStatus = emPlayStatus.Stop;
            Reset();
            if (Program.StopOff)
                Status = emRelayStatus.Off;
        }

        public void TurnOn()
        {
            Status = emRelayStatus.On;
        }

        public void TurnOff()
        {
            Status = emRelayStatus.Off;
        }

        public void Reset()
        {
            StartTime = 0;
            PausedLapse = 0;
        }

        public TimeSpan GetLapse(DateTime t)
        {
            switch (PlayStatus)
            {
                case emPlayStatus.Start:
                    return TimeSpan.FromMilliseconds(Milliseconds(t) - StartTime);
                case emPlayStatus.Pause:
                    return TimeSpan.FromMilliseconds(PausedLapse);
                default:
                    return TimeSpan.Zero;
            }
        }

        public emRelayStatus GetStatus(DateTime t)
        {
            return Status;
        }
    }
}
