// Stand-in for a network projector (a device, not available here): answers PJLink class 1 power
// and lamp requests on 127.0.0.1, one request per connection, and prints each request it gets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace PJLinkProjector
{
    public class PJLinkProjector
    {
        public bool Power;
        /// <summary>
        /// Every request received, in order, without the digest in front of it.
        /// </summary>
        public readonly List<string> Requests = new List<string>();
        /// <summary>
        /// Connections accepted, and the most that were open at one time.
        /// </summary>
        public int Connections;
        public int MostOpen;
        public event Action<string> Received;
        private readonly string Password;
        private readonly int[] LampHours;
        private readonly TcpListener Listener;
        private int Open;

        /// <summary>
        /// Listens at once on 127.0.0.1 at port (0 takes a free one); a null or empty password
        /// asks for no authentication.
        /// </summary>
        public PJLinkProjector(int port, string password, params int[] lampHours)
        {
            Password = string.IsNullOrEmpty(password) ? null : password;
            LampHours = lampHours;
            Listener = new TcpListener(IPAddress.Loopback, port);
            Listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)Listener.LocalEndpoint).Port; }
        }

        public void Stop()
        {
            Listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = Listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // Stop ends the listener.
            }
        }

        private void Serve(TcpClient client)
        {
            lock (Requests)
            {
                Connections++;
                MostOpen = Math.Max(MostOpen, ++Open);
            }
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    string random = Password == null ? null : Guid.NewGuid().ToString("N").Substring(0, 8);
                    Send(stream, random == null ? "PJLINK 0" : "PJLINK 1 " + random);
                    string request = ReadLine(stream);
                    if (random != null)
                    {
                        if (request.Length < 32 || request.Substring(0, 32) != Digest(random + Password))
                        {
                            Send(stream, "PJLINK ERRA");
                            return;
                        }
                        request = request.Substring(32);
                    }
                    string answer;
                    lock (Requests)
                    {
                        Requests.Add(request);
                        answer = Answer(request);
                    }
                    Received?.Invoke(request);
                    Send(stream, answer);
                }
            }
            catch (Exception e) when (e is System.IO.IOException || e is SocketException)
            {
                // The program closed the connection.
            }
            finally
            {
                lock (Requests)
                {
                    Open--;
                }
            }
        }

        private string Answer(string request)
        {
            switch (request)
            {
                case "%1POWR ?":
                    return "%1POWR=" + (Power ? "1" : "0");
                case "%1POWR 1":
                case "%1POWR 0":
                    // Power changes at once, so the next POWR ? already reports 1 or 0, whereas a
                    // PJLink projector first passes through warm-up (3) or cooling (2) and reports
                    // those meanwhile.
                    Power = request.EndsWith("1");
                    return "%1POWR=OK";
                case "%1LAMP ?":
                    return "%1LAMP=" + string.Join(" ", LampHours.Select(h => h + (Power ? " 1" : " 0")));
                default:
                    // Any other request, including a POWR parameter other than 0, 1 or ?, gets a
                    // bare ERR1, whereas a PJLink projector echoes the command, as in %1POWR=ERR2,
                    // and uses ERR2 for a parameter out of range.
                    return "ERR1";
            }
        }

        private static string Digest(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        public static void Send(NetworkStream stream, string line)
        {
            byte[] data = Encoding.UTF8.GetBytes(line + "\r");
            stream.Write(data, 0, data.Length);
        }

        public static string ReadLine(NetworkStream stream)
        {
            List<byte> line = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\r')
            {
                line.Add((byte)b);
            }
            return Encoding.UTF8.GetString(line.ToArray());
        }

        /// <summary>
        /// PJLinkProjector [port=4352] [password=TEXT] [lamps=HOURS[,HOURS]]
        /// </summary>
        public static void Main(string[] args)
        {
            Dictionary<string, string> options = args.Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : "");
            string value;
            int port = options.TryGetValue("port", out value) ? int.Parse(value) : 4352;
            int[] lamps = options.TryGetValue("lamps", out value) ? value.Split(',').Select(int.Parse).ToArray() : new[] { 1200 };
            options.TryGetValue("password", out value);
            PJLinkProjector projector = new PJLinkProjector(port, value, lamps);
            projector.Received += request => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + request + " -> power " + (projector.Power ? "on" : "off"));
            Console.WriteLine("PJLink projector stand-in on 127.0.0.1:" + projector.Port + (value == null ? "" : " with a password") + "; Ctrl+C ends it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
