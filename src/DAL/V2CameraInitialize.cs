using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using calvaLio.Tools;
using calvaLio.VR;

namespace calvaLio.DAL
{
    /// <summary>
    /// 相机控制连接：到相机的一条 TCP 连接，按行收发，命令为 "命令 参数"，回复为 "OK 值" 或 "ERR 原因"。
    /// 相机回报四个镜头各自的连接状态。Config.ini [Camera] 下 "端口=主机:端口" 可把该端口的连接指向别处。
    /// </summary>
    public class V2CameraInitialize
    {
        /// <summary>
        /// All four lenses reported "1"; the connection, session start or status query failed; or
        /// the status arrived but at least one lens is not "1".
        /// </summary>
        public enum Result
        {
            CameraIsAllSuccessful,
            CameraIsInitializingFail,
            CameraIsOffline
        }

        /// <summary>
        /// 新硬件版相机的控制端口
        /// </summary>
        public const int NEW_PORT = 7979;

        /// <summary>
        /// 老银色版相机的控制端口
        /// </summary>
        public const int OLD_PORT = 7878;

        public class Lens
        {
            public LensLink TCP = new LensLink();
        }

        public class LensLink
        {
            public bool connected;
        }

        /// <summary>
        /// 四个镜头
        /// </summary>
        public Lens[] camera = { new Lens(), new Lens(), new Lens(), new Lens() };

        /// <summary>
        /// session becomes true once START_SESSION gets an OK and is cleared by CameraStopSession;
        /// replies buffers the lines from the reader thread for Send.
        /// </summary>
        private int port;
        private TcpClient client;
        private StreamWriter writer;
        private bool session;
        private BlockingCollection<string> replies = new BlockingCollection<string>();

        /// <summary>
        /// 收到相机的一行
        /// </summary>
        private event Action<string> Received;

        public V2CameraInitialize(int port)
        {
            this.port = port;
        }

        /// <summary>
        /// 相机控制服务所在的端口，新硬件为 7979；都连不上时按新硬件
        /// </summary>
        public static int GetRunningPort()
        {
            // The new-hardware port is probed first, and each probe can take up to 1 second, so
            // two unreachable ports cost about 2 seconds before the default is returned.
            foreach (int port in new int[] { NEW_PORT, OLD_PORT })
            {
                TcpClient c = Open(port);
                if (c != null)
                {
                    c.Close();
                    return port;
                }
            }
            return NEW_PORT;
        }

        public void RegistReceiveEvent()
        {
            // Removing before adding keeps the handler registered once; a second registration
            // would queue every line twice and shift later replies onto the wrong commands. This
            // must be called before any command, otherwise lines are dropped and every Send waits
            // 3 seconds and returns null.
            Received -= OnReceived;
            Received += OnReceived;
        }

        private void OnReceived(string line)
        {
            replies.Add(line);
        }

        /// <summary>
        /// 连接相机并开始会话，再查询四个镜头
        /// </summary>
        public Result CheckConnect()
        {
            if (!Connect())
                return Result.CameraIsInitializingFail;
            if (!session)
            {
                // START_SESSION is sent only once per session; any reply other than OK, or a
                // timeout, fails the check.
                session = Value(Send("START_SESSION")) != null;
                if (!session)
                    return Result.CameraIsInitializingFail;
            }
            string status = Value(Send("LENS_STATUS"));
            if (status == null)
                return Result.CameraIsInitializingFail;
            // Status is split on single spaces, e.g. "1 1 0 1" marks lenses 0, 1 and 3 connected
            // and gives CameraIsOffline; a shorter reply such as "1 1" leaves lenses 2 and 3
            // marked disconnected.
            string[] lens = status.Split(' ');
            bool all = true;
            for (int i = 0; i < camera.Length; i++)
            {
                camera[i].TCP.connected = i < lens.Length && lens[i] == "1";
                all &= camera[i].TCP.connected;
            }
            return all ? Result.CameraIsAllSuccessful : Result.CameraIsOffline;
        }

        public void CameraSetSolution(string resolution)
        {
            // The reply is discarded, but the call still waits up to 3 seconds for it.
            Send("SET_RESOLUTION " + resolution);
        }

        public string CameraGetPWM()
        {
            return Value(Send("GET_PWM"));
        }

        public void CameraSetPWM(string pwm)
        {
            Send("SET_PWM " + pwm);
        }

        public void CameraStopSession()
        {
            if (session)
                Send("STOP_SESSION");
            // The flag is cleared even when the stop command fails or gets no reply.
            session = false;
        }

        public void DisConnect()
        {
            // Closing the client closes the stream, so the reader thread's ReadLine returns null
            // or throws, and the thread ends inside its catch.
            if (client != null)
                client.Close();
            client = null;
            writer = null;
        }

        private static TcpClient Open(int port)
        {
            // The INI key is the port number, e.g. "7979=host:8000" sends the 7979 connection to
            // host on port 8000; without an entry, CAMERA_IP and the given port are used.
            string to = INITool.ReadIniData(AppConfig.PHTH_APP_FILE + "Config.ini", "Camera", port.ToString(), "");
            string[] address = (to != "" ? to : AppConfig.CAMERA_IP + ":" + port).Split(':');
            TcpClient c = new TcpClient();
            try
            {
                // Gives up after 1 second; a value without a colon or with a non-numeric port
                // throws inside the try, is logged, and returns null like a timeout.
                if (c.ConnectAsync(address[0], int.Parse(address[1])).Wait(1000))
                    return c;
            }
            catch (Exception e)
            {
                Console.WriteLine("camera " + port + ": " + e.GetBaseException().Message);
            }
            c.Close();
            return null;
        }

        private bool Connect()
        {
            // The existing client is reused while Connected is true; Connected reflects the last
            // socket operation, not a live check.
            if (client != null && client.Connected)
                return true;
            client = Open(port);
            if (client == null)
                return false;
            NetworkStream stream = client.GetStream();
            // No byte order mark, so the first command is not prefixed; "\n" ends each command as
            // a line, and AutoFlush sends each one immediately.
            writer = new StreamWriter(stream, new UTF8Encoding(false));
            writer.NewLine = "\n";
            writer.AutoFlush = true;
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            // Reads lines until the camera closes the connection (null) or the stream fails;
            // Received is checked for each line, so registering after connecting still works.
            Thread receive = new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                        if (Received != null)
                            Received(line);
                }
                catch (Exception) { }
            });
            receive.IsBackground = true;
            receive.Start();
            return true;
        }

        /// <summary>
        /// 发送一条命令并等待回复，连接断开或超时返回 null
        /// </summary>
        private string Send(string command)
        {
            string reply;
            // Drains stale lines, such as a late answer to an earlier command that timed out, so
            // the next line taken belongs to this command.
            while (replies.TryTake(out reply)) { }
            try
            {
                // If no connection was ever made, writer is null; the exception is caught and null
                // is returned, e.g. CameraGetPWM before CheckConnect.
                writer.WriteLine(command);
                if (replies.TryTake(out reply, 3000))
                    return reply;
            }
            catch (Exception e)
            {
                Console.WriteLine("camera " + command + ": " + e.Message);
            }
            return null;
        }

        /// <summary>
        /// "OK 值" 取值，其他回复为 null
        /// </summary>
        private static string Value(string reply)
        {
            // "OK" gives "", "OK 1 1 1 1" gives "1 1 1 1", and "OKAY", "ERR busy" or a timeout
            // give null.
            if (reply == null || !(reply == "OK" || reply.StartsWith("OK ")))
                return null;
            return reply.Length > 3 ? reply.Substring(3) : "";
        }
    }
}
