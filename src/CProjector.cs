/*
 * Sends queued PJLink commands to one projector, one TCP connection per command. SendCommand adds
 * to a queue and, if no exchange is running, SendStart and Connection open a socket on a worker
 * thread and begin an async read. The projector's greeting is handled in ReadData on the main
 * form's thread, which calls TX_Start to write the head command (with an MD5 digest when a
 * challenge is given), then waits for the reply. The reply updates ProjectorData, and
 * NextCommandStart drops the head, closes the socket and starts the next queued command. A
 * 30-second timer ends an exchange that gets no reply.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Timers;
using DllShare;
using System.Threading.Tasks;
using System.Text;
using System.Security.Cryptography;

namespace プロジェクタ自動OFF
{
    public class CProjector : IDisposable
    {
        /// <summary>
        /// Receive buffer; SetupBuff replaces it with a new 200-byte buffer on every connection.
        /// </summary>
        internal CLiteBuffer InData;
        internal CBuffer OutBuffer;
        /// <summary>
        /// Pending commands; index 0 is the one in progress and stays there until a reply, a read
        /// error or the timeout removes it.
        /// </summary>
        private readonly List <CCommandData>SendCommandDataList = new List<CCommandData>();
        private readonly object SemaphoRx=new object ();
        public CProjectorData ProjectorData;
        /// <summary>
        /// True from SendStart until SocketClose; while set, SendCommand only queues, so only one
        /// exchange runs at a time.
        /// </summary>
        private bool Connected = false;
        /// <summary>
        /// The queue head being sent; TX_Start builds its frame from it and ReadData copies its
        /// ViewReq into the parsed reply.
        /// </summary>
        private CCommandData NowSendCommand;
        public bool LinkOK;
        protected string SocketName;
        TcpClient Client;
        protected NetworkStream stream;
        readonly System.Timers.Timer AckWaitTimer = new System.Timers.Timer();

        public CProjector()
        {
            ProjectorData = new CProjectorData();
            AckWaitTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
        }
        public CProjector(CProjectorData _ProjectorData)
        {
            ProjectorData = _ProjectorData;
            AckWaitTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
        }

        public void Dispose()
        {
            if (stream != null)
            {
                stream.Close();
            }

            if (AckWaitTimer != null)
            {
                AckWaitTimer.Dispose();
            }

        }
        /// <summary>
        /// 30000 ms is 30 seconds; the SynchronizingObject raises Elapsed on the main form's
        /// thread, and the timer runs until NextCommandStart or ReqSocketClose stops it.
        /// </summary>
        internal void AckWaitSet()
        {
            AckWaitTimer.Interval = 30000;
            AckWaitTimer.SynchronizingObject = CMainForm.MainForm;
            AckWaitTimer.Start();
        }
        /// <summary>
        /// Raised on the UI thread (SynchronizingObject), so it never touches the queue while other
        /// UI-thread code does; a reply handled meanwhile has already stopped the timer.
        /// </summary>
        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            if (AckWaitTimer.Enabled)
            {
                NextCommandStart();
            }
        }

        /// <summary>
        /// Used when the connection cannot be made, so the whole queue is dropped, not just the
        /// head.
        /// </summary>
        private void ReqSocketClose()
        {
            AckWaitTimer.Stop();
            SendCommandDataList.Clear();
            SocketClose();
        }
        /// <summary>
        /// Ends the head command whether it was answered, failed or timed out. The timer is stopped
        /// first so it cannot end the next command too. The socket is closed, so each command gets
        /// a fresh connection: with [POWR 0, LAMP] queued, LAMP is sent on a new socket once POWR
        /// is done.
        /// </summary>
        private void NextCommandStart()
        {
            AckWaitTimer.Stop();
            SendCommandDataList.RemoveAt(0);
            SocketClose();
            if (SendCommandDataList.Count > 0)
            {
                SendStart(SendCommandDataList[0]);
            }
        }

        /// <summary>
        /// Queues a PJLink power set command, parameter "1" for on and "0" for off, with ViewReq
        /// false.
        /// </summary>
        internal void SendPower(bool On)
        {
            if (On)
            { SendCommand("POWR", " ", "1", false); }
            else
            { SendCommand("POWR", " ", "0", false); }
        }

        /// <summary>
        /// Only queues; nothing is sent until a later SendCommand finds no exchange running or a
        /// running exchange moves on to it.
        /// </summary>
        internal void AddCommand(string Command ,string Separator , string Data,bool ViewReq)
        {
            SendCommandDataList.Add(new CCommandData(Command, Separator, Data, ViewReq));
        }

        internal void SendCommand (string Command ,string Separator , string Data,bool ViewReq)
        {
            SendCommandDataList.Add(new CCommandData(Command, Separator, Data,ViewReq));

            // While an exchange runs, the command waits; NextCommandStart starts it after the
            // commands ahead of it.
            if (!Connected)
            {
                SendStart(SendCommandDataList[0]);
            }
        }

        private void SendStart(CCommandData SendCommandData)
        {
            NowSendCommand = SendCommandData;
            // Set before connecting so that SendCommand calls made during the connect only queue.
            Connected = true;

            Connection();
        }


        /// <summary>
        /// async void, so callers do not wait and exceptions after the await are swallowed. The
        /// blocking connect runs on a worker thread. A failed connect gives null and drops the
        /// queue. Nothing is written here: sending waits for the projector's greeting.
        /// </summary>
        internal async void Connection()
        {
            SetupBuff(200, 200);

            Client = await Task.Run(() => DoWork());

            try
            {
                if (Client != null)
                {
                    stream = Client.GetStream();
                    // 120000 ms is 2 minutes for blocking reads and writes on this stream.
                    stream.ReadTimeout = 120000;
                    stream.WriteTimeout = 120000;

                    // Starts the first read, which receives the greeting.
                    OnConnecting();
                }
                else
                { ReqSocketClose(); }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Any exception while connecting becomes a null result, which Connection treats as a
        /// failed connect.
        /// </summary>
        private TcpClient DoWork()
        {
            TcpClient ReVal;
            try
            {
                ReVal = new TcpClient(ProjectorData.IpAddress, ProjectorData.PortNo) { SendBufferSize = 1000, ReceiveBufferSize = 1000 };

            }
            catch
            {
                ReVal = null;
            }
            return ReVal;

        }

        /// <summary>
        /// Safe to call repeatedly: each handle is nulled, and the connected flag is cleared. The
        /// stream is nulled before closing, so the read that the close ends is taken as stale.
        /// </summary>
        internal void SocketClose()
        {
            LinkOK = false;
            NetworkStream ClosingStream = stream;
            stream = null;

            if (Client != null)
            {
                Client.Close();
                Client = null;
            }

            if (ClosingStream != null)
            {
                ClosingStream.Close();
                ClosingStream.Dispose();
            }

            Connected = false;
        }

        public bool ClientCheck()
        {
            if (Client != null)
            {
                if (Client.Connected)
                {
                    { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// Frame: an optional 32-character digest, then "%1", command, separator, parameter and a
        /// carriage return. For example, POWR with separator " " and parameter "1" and no challenge
        /// gives "%1POWR 1" plus CR, 9 bytes. Returns whether the write succeeded.
        /// </summary>
        public bool TX_Start(string RondomNumber)
        {
            bool Send = false;

            // The same buffer is reused for each frame, so writing restarts at offset 0.
            OutBuffer.SetWritePointer(0);
            if (!string.IsNullOrEmpty(RondomNumber))
            {
                // The digest is MD5 over the challenge string followed by the password, as PJLink
                // authentication requires.
                byte[] data = Encoding.UTF8.GetBytes(RondomNumber + ProjectorData.Password);
                using (var md5 = MD5.Create())
                {
                    var result = md5.ComputeHash(data);
                    // Lowercase hex with the dashes removed: 16 hash bytes give 32 characters.
                    var str = BitConverter.ToString(result).ToLower().Replace("-", "");
                    data = Encoding.UTF8.GetBytes(str);
                }

                Array.Copy(data, 0, OutBuffer.GetBuffer(), OutBuffer.GetWritePointer(), data.Length);
                OutBuffer.AddWritePointer(data.Length);
            }
            // 0x25 and 0x31 are the ASCII characters "%" and "1", the class 1 prefix.
            OutBuffer.SetDataByte(0x25);
            OutBuffer.SetDataByte(0x31);
            OutBuffer.SetDataString(NowSendCommand.Command);
            OutBuffer.SetDataString(NowSendCommand.Separator);
            OutBuffer.SetDataString(NowSendCommand.Parameter);
            OutBuffer.SetDataByte(0x0D);
            int SendDataLen = OutBuffer.GetWritePointer();
            try
            {
                stream.Write(OutBuffer.GetBuffer(), 0, SendDataLen);
                Send = true;
            }
            catch
            {
            }
            // Armed even when the write failed, so a failed send still ends by timeout.
            AckWaitSet();
            // Recorded so that an "OK" reply can apply the parameter that was sent.
            ProjectorData.TxCommand = NowSendCommand;
            return Send;
        }
        public void SetupBuff(int _SendSize, int _ReceiveSize)
        {
            InData = new CLiteBuffer(_ReceiveSize);
            OutBuffer = new CBuffer(_SendSize);

        }

        protected void OnConnecting()
        {
            // The stream is passed as the state so the callback can tell a read from an already
            // closed stream.
            stream.BeginRead(InData.GetBuffer(), 0, InData.GetSize(),
                                new AsyncCallback(ReceiveDataCallback), stream);


        }

        /// <summary>
        /// Runs on a thread-pool thread. For the current stream it stores the byte count in InData
        /// and hands off to ReadData or ReadError through Invoke. A read from a replaced stream is
        /// only ended and logged.
        /// </summary>
        private void ReceiveDataCallback(IAsyncResult ar)
        {
            NetworkStream ReadStream = (NetworkStream)ar.AsyncState;

            if (ReadStream == stream)
            {
                if (ClientCheck())
                {
                    int ReadByte;
                    // Cleared first so that a failed EndRead leaves a count of zero.
                    InData.SetBufByte(0);
                    try
                    {
                        ReadByte = stream.EndRead(ar);
                        InData.SetBufByte(ReadByte);
                    }
                    catch
                    {
                        // End I/O error
                        SetReadError();
                        return;
                    }
                    // Zero bytes: the projector closed the connection, so the exchange ends as on an
                    // I/O error.
                    if (ReadByte == 0)
                    {
                        SetReadError();
                        return;
                    }
                    ReadDataDelegate Invoke = new ReadDataDelegate(ReadData);
                    try
                    {
                        // Invoke blocks until ReadData returns; the next read is started only from
                        // ReadData, so the buffer is not refilled while it is being parsed.
                        CMainForm.MainForm.Invoke(Invoke);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    SetReadError();
                }

            }
            else
            {
                try
                {
                    ReadStream.EndRead(ar);
                }
                catch
                {

                }

                CSystemLog.WriteMessage("CProjector.ReceiveDataCallback()");

            }
        }


        /// <summary>
        /// Marshals ReadError to the main form's thread, where the queue is otherwise used.
        /// </summary>
        private void SetReadError()
        {
            ReadDataDelegate Invoke = new ReadDataDelegate(ReadError);
            try
            {
                CMainForm.MainForm.Invoke(Invoke);
            }
            catch
            {
            }
        }

        public void ReadError()
        {
            NextCommandStart();
        }


        /// <summary>
        /// Parses one received chunk. "PJLINK 1 " followed by a challenge sends the command with a
        /// digest; "PJLINK 0" sends it without one; another greeting digit ends the command. A
        /// reply such as "%1POWR=OK" splits into command "POWR" (2..5), separator "=" (6) and
        /// parameter "OK" (7 on).
        /// </summary>
        internal void ReadData()
        {
            bool NextSendkComand = false;

            lock (SemaphoRx)
            {

                string Rxstring = InData.GetString();
                if (!string.IsNullOrEmpty(Rxstring))
                {
                    switch (Rxstring.Substring(0, 1))
                    {
                        case "P":
                            if (Rxstring.IndexOf("PJLINK ") == 0)
                            {
                                switch (Rxstring.Substring(7, 1))
                                {
                                    case "1"://先頭が1の場合、後に続く乱数文字列を読み込む。
                                             //パスワード
                                        string RondomNumber = Rxstring.Substring(9);
                                        TX_Start(RondomNumber);
                                        break;
                                    case "0": // 認証不要
                                        TX_Start(null);
                                        break;

                                    default:// error
                                        NextSendkComand = true;
                                        break;
                                }
                            }
                            // A chunk starting with "P" but not "PJLINK " leaves NextSendkComand
                            // false, so the code reads again instead of ending the command.
                            break;

                        case "%":
                            CCommandData Data = new CCommandData(Rxstring.Substring(2, 4), Rxstring.Substring(6, 1), Rxstring.Substring(7), NowSendCommand.ViewReq);
                            ProjectorData.SetState(Data);
                            CMainForm.MainForm.StateView(this);
                            NextSendkComand = true;
                            break;

                        default:
                            NextSendkComand = true;
                            break;
                    }

                }
                if (NextSendkComand)
                {
                    NextCommandStart();
                }
                else
                {
                    // After a greeting the command has just been sent, so another read is armed to
                    // receive its reply.
                    NextReseiveSet();
                }

            }

        }
        /// <summary>
        /// Re-arms the read on the same buffer; a failure is only logged, and the 30-second timer
        /// then ends the command.
        /// </summary>
        internal void NextReseiveSet()
        {
            try
            {
                stream.BeginRead(InData.GetBuffer(), 0, InData.GetSize(),
                                   new AsyncCallback(ReceiveDataCallback), stream);
            }
            catch
            {
                CSystemLog.WriteMessage("CProjector.NextReseiveSet()");
            }

        }


    }
}
