/*
 * Runs 32 relay timers and keeps the board behind the communication layer in step with them. A
 * status worker recomputes the on/off state of every relay about every 50 ms and packs it into a
 * bit mask. It queues the mask when the mask changes, or when more than 3 seconds have passed
 * since the last one was queued. A second worker drains that queue, sends only the newest mask and
 * reads it back to check it, reconnecting after repeated failures. The relay array is shared by
 * these workers, by the bulk commands and by the XML load methods, which replace the array as a
 * whole.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using QuickTimer.Data;

namespace QuickTimer {
    /// <summary>
    /// Namespace-level delegate. Inside the class, the nested UpdateMessageHandler of the same name
    /// is the one the events use.
    /// </summary>
    public delegate void UpdateMessageHandler(string err);

    public class RelayCollectionCtrl {
        /// <summary>
        /// Fixes the loop bounds used throughout, and so limits the mask to bits 0 through 31.
        /// </summary>
        private const int RelayCount = 32;
        /// <summary>
        /// Last mask computed by the status worker. A new mask is queued only when it differs from
        /// this, apart from the periodic resend.
        /// </summary>
        private long RelaysStatus;
        /// <summary>
        /// Volatile so the worker loops see the stop flag that StopCtrl sets from another thread.
        /// </summary>
        private volatile bool mIsRuning = false;
        private Thread mUpdateRelayThread;
        private Thread mComThread;
        private Thread mStartThread;
        private CommunicationLayer mCom =
            new CommunicationLayer();
        /// <summary>
        /// Slot i holds relay id i+1. The load methods and RelayInfoCollection swap in a whole new
        /// array.
        /// </summary>
        private RelaySetting[] mPanelInfos;
        public DeviceConfig DeviceConfig = new DeviceConfig();

        public delegate void RefreshPanelHandler(RelaySetting para, int id, DateTime t);
        public delegate void UpdateMessageHandler(string msg);
        public event RefreshPanelHandler RefreshHandler;
        public event UpdateMessageHandler UpdateErrorHandler;


        public bool Connected {
            get {
                return mCom.IsOpen;
            }
        }

        public string GetConnectionInfo() {
            return mCom.ConnectionInfo;
        }

        public event UpdateMessageHandler OnConnected;
        public event UpdateMessageHandler OnStartSending;
        public event UpdateMessageHandler OnEndSending;

        /// <summary>
        /// Holds boxed long masks. CheckStatus enqueues and ComThread dequeues, each under a lock
        /// on the queue itself.
        /// </summary>
        Queue ComStatus = new Queue();

        /// <summary>
        /// Time of the last enqueue, which drives the resend every 3 seconds.
        /// </summary>
        DateTime mLastSendTime = DateTime.Now;
        /// <summary>
        /// Builds default relays numbered 1 to 32. It also forwards every connection status message
        /// from the communication layer to OnConnected.
        /// </summary>
        public RelayCollectionCtrl() {
            mPanelInfos = new RelaySetting[RelayCount];
            for (int i = 0; i < mPanelInfos.Length; i++) {
                RelaySetting Info = new RelaySetting();

                Info.RelayId = i + 1;
                Info.RelayName = string.Format("Relay {0}", i + 1);
                mPanelInfos[i] = Info;
            }
            mCom.UpdateConnectionStatus += delegate(string msg) {
                if (OnConnected != null) {
                    OnConnected(msg);
                }
            };
        }

        /// <summary>
        /// Returns at once. Port setup and worker launch run on a separate thread, so a slow port
        /// setup does not block the caller.
        /// </summary>
        public void StartCtrl() {
            mStartThread = new Thread(StartCtrlThread);
            mStartThread.Start();
        }

        /// <summary>
        /// Parameters are applied before the run flag is set and the workers start, so the first
        /// send uses the configured port.
        /// </summary>
        private void StartCtrlThread() {
            SetPortByPara(DeviceConfig);
            mIsRuning = true;
            mUpdateRelayThread = new Thread(CheckStatus);
            mUpdateRelayThread.Start();
            mComThread = new Thread(ComThread);
            mComThread.Start();
        }

        public void StopCtrl() {
            // The workers are created on StartCtrl's thread, so it must be done before they can be
            // stopped.
            if (mStartThread != null) {
                mStartThread.Join();
            }
            mIsRuning = false;
            if (mUpdateRelayThread != null) {
                // Each worker sleeps 50 ms per pass, so it normally sees the cleared flag well
                // within the 2-second wait.
                if (!mUpdateRelayThread.Join(2000)) {
                    mUpdateRelayThread.Abort();
                };
                mUpdateRelayThread = null;
            }
            if (mComThread != null) {
                if (!mComThread.Join(2000)) {
                    mComThread.Abort();
                };
                mComThread = null;
            }
            mCom.Close();
        }
        /// <summary>
        /// Advances every running timer and packs its current on/off state into the mask, all
        /// measured at the single instant n.
        /// </summary>
        private long CalculateStatus() {
            long status = 0;
            var n = DateTime.Now;
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting para = mPanelInfos[i];
                if (para.PlayStatus == emPlayStatus.Start) {
                    var lapse = para.GetLapse(n);
                    if (para.IsRepeat) {
                        if (lapse >= para.Duration) {
                            // Moves StartTime forward by exactly one Duration instead of resetting
                            // it to now, so cycles do not drift. If the lapse exceeds several
                            // Durations, it catches up one Duration per pass.
                            para.StartTime += (int)para.Duration.TotalMilliseconds;
                        }
                    } else {
                        if (lapse >= para.Duration) {
                            // A one-shot timer stops when it expires and is then forced into the
                            // state chosen by EndAction.
                            para.Stop();
                            if (para.EndAction == emEndAction.TurnOn) {
                                para.TurnOn();
                            } else {
                                para.TurnOff();
                            }
                        }
                    }
                    // Raised on the status worker's thread for each relay that was running at this
                    // pass, including one that just expired.
                    if (RefreshHandler != null) {
                        RefreshHandler(para, i, n);
                    }
                }
                // Read after the timer update above, so an expired timer already reports its end
                // state in this mask.
                byte b = (byte)(para.GetStatus(n) == emRelayStatus.On ? 1 : 0);
                // Bit i carries relay i+1 (bit 0 is relay 1). The shift is done in long, so with
                // only relay 32 on, status is 2147483648, as the board reads it back.
                status += (long)b << i;
            }
            return status;
        }
        /// <summary>
        /// Producer loop for ComStatus. It runs until StopCtrl clears the run flag.
        /// </summary>
        private void CheckStatus() {
            long status = 0;
            while (mIsRuning) {
                bool needToSend = false;

                status = CalculateStatus();
                if (RelaysStatus != status) {
                    RelaysStatus = status;
                    needToSend = true;
                }

                var span = DateTime.Now - mLastSendTime;
                // Forces a resend of the unchanged mask once more than 3000 ms have passed since
                // the last queued one.
                needToSend = needToSend || span.TotalMilliseconds > 3000;
                if (needToSend) {
                    mLastSendTime = DateTime.Now;
                    lock (ComStatus) {
                        ComStatus.Enqueue(status);
                    }
                }
                Thread.Sleep(50);
            }
        }
        /// <summary>
        /// Consumer loop. It sends masks, verifies them and handles reconnects.
        /// </summary>
        private void ComThread() {
            int errCount = 0;
            while (mIsRuning) {
                try {
                    // Count is read without the lock only as a hint. The real dequeue happens
                    // under the lock below.
                    if (ComStatus.Count > 0) {
                        UpdateErrorMessage("");
                        while (ComStatus.Count > 0 && mIsRuning) {
                            if (OnStartSending != null) {
                                OnStartSending("sending");
                            }
                            long status = 0;
                            lock (ComStatus) {
                                // Stale masks are dropped so only the newest is sent. For example,
                                // with [A, B, C] queued, only C goes out.
                                while (ComStatus.Count > 1) {
                                    ComStatus.Dequeue();
                                }
                                status = (long)ComStatus.Dequeue();
                            }
                            // The port is opened lazily on the first send, or after it has been
                            // closed by the reconnect path.
                            if (!mCom.IsOpen) {
                                SafeOpen();
                            }
                            mCom.UpdateStatus(status);
                            Thread.Sleep(50);
                            // A read-back that does not match the sent mask counts toward
                            // errCount. Only the exception path below acts on that count.
                            if (mCom.GetStatus() != status) {
                                UpdateErrorMessage("Connection Error!");
                                errCount++;
                            } else {
                                errCount = 0;
                                UpdateErrorMessage("");
                            }
                        }
                        if (OnEndSending != null) {
                            OnEndSending("sending");
                        }
                    }
                }
                catch (Exception) {
                    // Pending masks are discarded after a failure. The next resend from
                    // CheckStatus, within about 3 seconds, refills the queue.
                    lock (ComStatus) {
                        ComStatus.Clear();
                    }
                    if (!mIsRuning) {
                        break;
                    }
                    errCount++;
                    UpdateErrorMessage("Connection Error!");

                    // More than 10 consecutive errors close the port, wait 100 ms and reopen it.
                    // Mismatches from the normal path count toward this total.
                    if (errCount > 10) {
                        errCount = 0;
                        SafeClose();
                        Thread.Sleep(100);
                        SafeOpen();
                    }
                }
                finally {
                    // Runs on every pass, even when nothing was sent, so OnEndSending fires
                    // roughly every 50 ms.
                    if (OnEndSending != null) {
                        OnEndSending("sending");
                    }
                    Thread.Sleep(50);
                }
            }
            // Reached once the run flag clears, so the port is closed from the worker side as
            // well.
            SafeClose();
        }

        /// <summary>
        /// Swallows close errors so that shutdown and the reconnect path can continue.
        /// </summary>
        private void SafeClose() {
            try {
                mCom.Close();
            } catch {
            }
        }

        /// <summary>
        /// Never throws. It reports either the connection info or " Error" through OnConnected.
        /// </summary>
        private void SafeOpen() {
            try {
                mCom.Open();
                if (OnConnected != null) {
                    OnConnected(GetConnectionInfo());
                }
            } catch {
                if (OnConnected != null) {
                    OnConnected(" Error");
                }
            }
        }

        private void UpdateErrorMessage(string err) {
            if (UpdateErrorHandler != null) {
                UpdateErrorHandler(err);
            }
        }

        /// <summary>
        /// All relays share one timestamp so their timers stay aligned. The refresh pass runs only
        /// after every relay has changed, and the other bulk commands follow the same pattern.
        /// </summary>
        public void StartAll() {
            var n = DateTime.Now;
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                pi.Start(n);
            }
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                if (RefreshHandler != null) {
                    RefreshHandler(pi, i, n);
                }
            }
        }

        public void PauseAll() {
            var n = DateTime.Now;
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                pi.Pause(n);
            }
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                if (RefreshHandler != null) {
                    RefreshHandler(pi, i, n);
                }
            }
        }


        public void StopAll() {
            var n = DateTime.Now;
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                pi.Stop();
            }
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                if (RefreshHandler != null) {
                    RefreshHandler(pi, i, n);
                }
            }
        }


        public void TurnAllOn() {
            var n = DateTime.Now;
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                pi.TurnOn();
            }
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                if (RefreshHandler != null) {
                    RefreshHandler(pi, i, n);
                }
            }
        }

        public void TurnAllOff() {
            var n = DateTime.Now;
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                pi.TurnOff();
            }
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                if (RefreshHandler != null) {
                    RefreshHandler(pi, i, n);
                }
            }
        }
        /// <summary>
        /// Any failure, including a missing file, yields false.
        /// </summary>
        public bool LoadTimer(string strPathName) {
            try {
                Stream fs = new FileStream(strPathName, FileMode.Open);
                var ret = LoadTimer(fs);
                fs.Close();
                return ret;
            } catch (System.Exception) {
                return false;
            }
        }
        /// <summary>
        /// Replaces only the relay array and leaves DeviceConfig unchanged, unlike LoadConfig.
        /// </summary>
        private bool LoadTimer(Stream stream) {
            bool ret = false;
            try {
              XmlReader r = XmlReader.Create(stream);
              XmlSerializer ser = new XmlSerializer(typeof(Configuration));

              var cfg = (Configuration)ser.Deserialize(r);
              // The new array's length comes from the file's PanelInfos list.
              this.mPanelInfos = (RelaySetting[])cfg.PanelInfos.ToArray(typeof(RelaySetting));
              r.Close();
              ret = true;
            } catch (System.Exception) {
              ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Writes the full configuration, including DeviceConfig, not only the timers.
        /// </summary>
        public void SaveTimer(string strPathName) {
            SaveConfig(strPathName);
        }

        /// <summary>
        /// Stores the config, passes it to the communication layer, then announces the resulting
        /// connection info.
        /// </summary>
        public void SetPortByPara(DeviceConfig data) {
            this.DeviceConfig = data;
            mCom.SetParameters(this.DeviceConfig);
            if (OnConnected != null) {
                OnConnected(GetConnectionInfo());
            }
        }

        public bool LoadConfig(string strPathName) {
            try {
                Stream fs = new FileStream(strPathName, FileMode.Open);
                var ret = LoadConfig(fs);
                fs.Close();
                return ret;
            } catch (System.Exception) {
                return false;
            }
        }
        /// <summary>
        /// Besides the relays and DeviceConfig, this also copies PauseOff and StopOff into static
        /// fields on Program.
        /// </summary>
        public bool LoadConfig(Stream stream) {
            bool ret = false;
            try {
                XmlReader r = XmlReader.Create(stream);
                XmlSerializer ser = new XmlSerializer(typeof(Configuration));

                var cfg = (Configuration)ser.Deserialize(r);
                this.mPanelInfos = (RelaySetting[])cfg.PanelInfos.ToArray(typeof(RelaySetting));
                this.DeviceConfig = cfg.DeviceConfig;
                Program.PauseOff = cfg.DeviceConfig.PauseOff;
                Program.StopOff = cfg.DeviceConfig.StopOff;
                r.Close();
                ret = true;
            }
            catch (System.Exception) {
                // On any load failure, it rebuilds default relays that are off, stopped and
                // counting down, and returns false.
                for (int i = 0; i < RelayCount; i++) {
                    RelaySetting Info = new RelaySetting();

                    Info.RelayId = i + 1;
                    Info.RelayName = "Relay " + Info.RelayId.ToString();
                    Info.Status = emRelayStatus.Off;
                    Info.PlayStatus = emPlayStatus.Stop;
                    Info.Reset();
                    Info.CountStyle = emCountStyle.down;
                    mPanelInfos[i] = Info;

                }
                ret = false;
            }
            return ret;
        }

        public void SaveConfig(string strPathName) {
            // FileMode.Create overwrites an existing file.
            using (FileStream fs = new FileStream(strPathName, FileMode.Create)) {
                SaveConfig(fs);
            }
        }

        /// <summary>
        /// The empty namespace mapping keeps the serializer from adding its default xsi and xsd
        /// declarations to the root element.
        /// </summary>
        public void SaveConfig(Stream stream) {
            XmlWriterSettings set = new XmlWriterSettings();
            set.Indent = true;
            set.IndentChars = "    ";
            XmlWriter r = XmlWriter.Create(stream, set);
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            XmlSerializer ser = new XmlSerializer(typeof(Configuration));
            Configuration cfg = new Configuration();
            cfg.DeviceConfig = DeviceConfig;
            cfg.PanelInfos.AddRange(mPanelInfos);
            try {
                ser.Serialize(r, cfg, ns);
            } finally {
                r.Close();
            }

        }

        /// <summary>
        /// Exposes the live array rather than a copy, so callers can edit the settings that the
        /// workers read.
        /// </summary>
        public RelaySetting[] RelayInfoCollection {
            get {
                return mPanelInfos;
            }
            set {
                mPanelInfos = value;
            }
        }

        /// <summary>
        /// Returns false when the file is missing or cannot be deserialized. Otherwise the saved
        /// on/off pattern is applied to the relays.
        /// </summary>
        public bool LoadStatus(string filename) {
            bool ret = false;
            if (!File.Exists(filename)) {
                return ret;
            }
            XmlReader r = XmlReader.Create(filename);
            try {
                XmlSerializer ser = new XmlSerializer(typeof(RelayPattern));
                var stat = (RelayPattern)ser.Deserialize(r);
                SetRelayPattern(stat);
                ret = true;
            } catch (System.Exception) {
                ret = false;
            }
            finally {
                r.Close();
            }
            return ret;
        }



        /// <summary>
        /// Saves a snapshot of the current on/off states. Serialization errors are swallowed, and
        /// the writer is still flushed and closed.
        /// </summary>
        public void SaveStatus(string filename) {
            XmlWriterSettings set = new XmlWriterSettings();
            set.Indent = true;
            set.IndentChars = "  ";
            XmlWriter r = XmlWriter.Create(filename, set);
            try {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                XmlSerializer ser = new XmlSerializer(typeof(RelayPattern));
                var stat = GetRelayPattern();
                ser.Serialize(r, stat, ns);
            } catch (System.Exception) {
            }
            r.Flush();
            r.Close();
        }

        /// <summary>
        /// Relay index i is used as the pattern slot, with every relay's state read at the same
        /// instant.
        /// </summary>
        public RelayPattern GetRelayPattern() {
            RelayPattern ptn = new RelayPattern();
            var n = DateTime.Now;
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                ptn.SetRelayStatus((byte)i, pi.GetStatus(n));
            }
            return ptn;
        }

        /// <summary>
        /// Forces each relay fully On or Off according to the pattern, then raises a refresh for
        /// all of them using one shared timestamp.
        /// </summary>
        public void SetRelayPattern(RelayPattern ptn) {
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                if (ptn.GetRelayStatus((byte)i) == emRelayStatus.On) {
                    pi.TurnOn();
                } else {
                    pi.TurnOff();
                }
            }
            var n = DateTime.Now;
            for (int i = 0; i < RelayCount; i++) {
                RelaySetting pi = mPanelInfos[i];
                if (RefreshHandler != null) {
                    RefreshHandler(pi, i, n);
                }
            }
        }
    }

}
