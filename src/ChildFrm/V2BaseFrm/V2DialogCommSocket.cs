/*
 * Runs a TCP server whose clients drive scene navigation. Call InitData first; InitCommServer
 * asserts on this. InitCommServer finds a free port, binds to it and then loops on BeginAccept,
 * blocking its thread. Each accepted socket gets its own thread running OnRecive. OnRecive posts
 * receives into ReadCallback, which cuts out one JSON object, gets a reply from
 * V2CommParameter.ProcessString and sends it with Send. serverObj is shared state: when
 * InitCommServer's finally sets its server to null, every receive thread exits. Clear aborts those
 * threads and closes their sockets.
 */
using calvaLio.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;

using calvaLio.VR;
using System.Diagnostics;

namespace calvaLio.ChildFrm.V2BaseFrm
{
    /// <summary>
    /// TCP server that writes the port it listens on to port.txt under
    /// AppConfig.BrasatoTool64_PATH. Each received JSON message goes to one V2CommParameter shared
    /// by all clients.
    /// </summary>
    public class V2DialogCommSocket
    {
        /// <summary>
        /// The config path is joined by plain concatenation, so it must end with its own separator.
        /// </summary>
        private String portFile = AppConfig.BrasatoTool64_PATH + "port.txt";

        public delegate void SocketHandler(Object obj);

        /// <summary>
        /// Holds a 4096-byte receive buffer per client. sb keeps the text of a message until it is
        /// complete, so a message may come in several reads.
        /// </summary>
        public class StateObject
        {
            public Socket workSocket = null;
            public const int BufferSize = 4096;
            public byte[] buffer = new byte[BufferSize];
            public StringBuilder sb = new StringBuilder();
        }

        /// <summary>
        /// Reset before each BeginAccept and set by AcceptCallback, so at most one accept is
        /// pending at a time.
        /// </summary>
        public ManualResetEvent allDone = new ManualResetEvent(false);
        public ManualResetEvent recvDone = new ManualResetEvent(false);

        /// <summary>
        /// Only stored so the assert in InitCommServer can check that InitData ran.
        /// </summary>
        private V2Scene CurrentSence { get; set; }
        private List<V2Scene> DicSence { get; set; }

        private V2CommParameter commPara { get; set; }

        ////事件
        public event SocketHandler StartToSend;
        public event SocketHandler ReadCompleted;

        public IPAddress local { get; set; }
        public IPEndPoint iep { get; set; }
        Socket server { get; set; }

        /// <summary>
        /// Creates the single V2CommParameter that InitData and setExtraHandle configure.
        /// </summary>
        public V2DialogCommSocket()
        {
            Client = new List<StateObject>();
            ClientThread = new List<Thread>();
            commPara = new V2CommParameter();
        }

        ///Client variable
        public List<StateObject> Client { get; set; }
        public List<Thread> ClientThread { get; set; }


        /// <summary>
        /// Both lists keep their entries after Clear; only the threads and sockets are stopped.
        /// </summary>
        public void Clear()
        {
            // AcceptCallback adds to both lists under the same lock
            lock (Client)
            {
                if (ClientThread != null)
                {
                    foreach (Thread t in ClientThread)
                    {
                        if (t != null && t.IsAlive)
                        {
                            t.Abort();
                        }
                    }
                }
                foreach (var s in Client)
                {
                    if (s.workSocket != null)
                    {
                        s.workSocket.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Checks only active TCP listeners, on any local address. Open client connections on that
        /// port do not count.
        /// </summary>
        public bool PortInUse(int port)
        {
            bool inUse = false;

            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            System.Net.IPEndPoint[] ipEndPoints = ipGlobalProperties.GetActiveTcpListeners();
            

            foreach (IPEndPoint endPoint in ipEndPoints)
            {
                if (endPoint.Port == port)
                {
                    inUse = true;
                    break;
                }
            }
            return inUse;
        }

        ////////////////////////////////////////////////////////////////////////////////Server
        private ServerObject serverObj { get; set; }
        /// <summary>
        /// Does not return while the server runs, because the accept loop has no exit. It holds the
        /// calling thread until the ports run out, setup throws, or the thread is aborted.
        /// </summary>
        public void InitCommServer(String ip, int port)
        {
            try
            {
                Debug.Assert(CurrentSence != null && DicSence != null, "Run Function InitData before it");
                serverObj = new ServerObject();
                // If 9000 is requested and taken but 9001 is free, the server binds 9001 and
                // writes "9001" to the port file. When the count passes 65535 it shows a message
                // and returns, and the finally still runs.
                while(PortInUse(port))
                {
                    port++;
                    if (port > 65535)
                    {
                        MessageBox.Show("无法创建可用端口","提示");
                        return;
                    }
                }
                ////监听
                try
                {
                    // If ip does not parse, iep keeps its old value, null on a first call, and
                    // Bind below throws into the outer catch.
                    local = IPAddress.Parse(ip);
                    iep = new IPEndPoint(local, port);
                }
                catch (Exception)
                {                    
                    ;
                }

                serverObj.server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                serverObj.server.Bind(iep);
                // Allows up to 20 connections waiting to be accepted.
                serverObj.server.Listen(20);

                while (true)
                {
                    try
                    {
                        allDone.Reset();
                        Console.WriteLine("Waiting for a connection...");
                        serverObj.server.BeginAccept(new AsyncCallback(AcceptCallback), serverObj.server);
                        // Written after the socket is listening and rewritten on every pass, so a
                        // reader of the file finds a port that already accepts.
                        File.WriteAllText(portFile, port.ToString());
                        // Blocks until AcceptCallback signals that this accept completed.
                        allDone.WaitOne();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.StackTrace);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
            finally
            {
                // Reached when the ports run out, Bind/Listen throws or the thread is aborted.
                // isServerActive then reports false, and the receive threads end with the server.
                serverObj.isActive = false;
                if (serverObj.server != null) serverObj.server.Close();
                serverObj.server = null;
            }
        }

        /// <summary>
        /// serverObj is created only in InitCommServer, so this must be called after InitCommServer
        /// has started.
        /// </summary>
        public bool isServerActive()
        {
            return serverObj.isActive;
        }

        /// <summary>
        /// Forwards to commPara, whose InitData resets ListSence and Index for every connected
        /// client.
        /// </summary>
        public void InitData(V2Scene Sence, List<V2Scene> DicSence, string type)
        {
            CurrentSence = Sence;
            this.DicSence = DicSence;
            if (commPara != null)
            {
                commPara.InitData(CurrentSence, this.DicSence, type);
            }
        }

        public void setExtraHandle(V2CommParameter.IV2ExtraMethod Handle)
        {
            if (commPara != null)
            {
                commPara.setExtraMethodHandle(Handle);
            }
        }

        /// <summary>
        /// Returns the list itself, not a copy; AcceptCallback adds to it under lock(Client).
        /// Sockets closed in OnRecive stay in it.
        /// </summary>
        public List<StateObject> getActiveClient()
        {
            return Client;
        }

        /// <summary>
        /// Setting allDone first lets the accept loop post the next BeginAccept at once. Every
        /// accepted connection starts its own thread, which polls only its own socket; Clear
        /// stops these threads.
        /// </summary>
        private void AcceptCallback(IAsyncResult ar)
        {
            allDone.Set();
            StateObject stateobj = new StateObject();
            Socket listener = (Socket)ar.AsyncState;
            stateobj.workSocket = listener.EndAccept(ar);

            Thread thread = new Thread(new ParameterizedThreadStart(OnRecive));
            lock (Client)
            {
                Client.Add(stateobj);
                ClientThread.Add(thread);
            }
            // Each thread gets a one-item list of its own, so removals in OnRecive never touch
            // Client.
            thread.Start(new List<StateObject> { stateobj });

        }

        /// <summary>
        /// Polls every 10 ms. A snapshot copy is iterated so that the list can change during the
        /// loop. BeginReceive is posted only when bytes are already available, and the next poll
        /// waits until that receive has completed.
        /// </summary>
        private void OnRecive(object state)
        {
            List<StateObject> PreClients = (List<StateObject>)state;
            var ownClients = (List<StateObject>)state;
            while (true)
            {
                // InitCommServer's finally sets server to null, which ends every receive thread.
                if (serverObj.server == null)
                {
                    return;
                }
                // The copy is iterated, so removing a failed client from ownClients inside the
                // loop is allowed.
                PreClients = ownClients.ToList<StateObject>();
                foreach (StateObject s in PreClients)
                {
                    if (s.workSocket != null && s.workSocket.Connected)
                    {
                        try
                        {
                            // Checking Available first means no receive is posted on an idle
                            // connection, and the WaitOne that follows returns promptly.
                            if (s.workSocket.Available > 0)
                            {
                                s.workSocket.BeginReceive(s.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReadCallback), s).AsyncWaitHandle.WaitOne();
                            }
                        }
                        catch (Exception)
                        {
                            // The failed socket is dropped from this thread's list only. The
                            // thread keeps polling an empty list until the server stops.
                            s.workSocket.Close();
                            ownClients.Remove(s);
                        }
                    }
                    else
                    {
                        // A disconnected socket is skipped on every pass rather than removed.
                        continue;
                    }
                }
                PreClients.Clear();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Reads are gathered until they hold a complete JSON object. The text from the first '{'
        /// through its matching '}' is passed on, so 'x{"num":12}y' becomes '{"num":12}'.
        /// </summary>
        private void ReadCallback(IAsyncResult ar)
        {
            String content = String.Empty;
            StateObject state = (StateObject)ar.AsyncState;

            Socket handler = state.workSocket;
            try
            {
                int bytesRead = handler.EndReceive(ar);
                // Zero bytes means the peer closed. Nothing is appended and no reply is sent.
                if (bytesRead > 0)
                {
                    state.sb.Append(Encoding.UTF8.GetString(state.buffer, 0, bytesRead));
                    content = state.sb.ToString();
                    if (content.Length > 0)
                    {
                        Console.WriteLine("Read {0} bytes from socket. \n Data : {1}", content.Length, content);
                        // Depth counting: for '{"a":{"b":1}}' depth goes 1, 2, 1, then 0 at the
                        // last '}', which sets end. Braces inside string values are counted too.
                        int start = content.IndexOf('{'), end = -1;
                        for (int i = start, depth = 0; start >= 0 && end < 0 && i < content.Length; i++)
                            if (content[i] == '{') depth++;
                            else if (content[i] == '}' && --depth == 0) end = i;
                        // An incomplete message waits in sb for the next read
                        if (end < 0) return;
                        // Removes everything up to the closing brace, including any text before
                        // the first '{'. Text after it stays in sb: for '{"num":10}{"nu', '{"nu'
                        // waits. Only one object is handled per read, so a second complete object
                        // waits for the next read.
                        state.sb.Remove(0, end + 1);
                        content = content.Substring(start, end - start + 1);
                        // sb was trimmed already, so a message that makes ProcessString throw is
                        // dropped rather than retried.
                        content = commPara.ProcessString(content, serverObj);

                        if (content != "")
                        {
                            Send(handler, content);
                        }
                    }
                    else
                    {
                        handler.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReadCallback), state);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("in function ReadCallback()"+e.Message.ToString()+e.StackTrace.ToString());
            }
            finally
            {
                // Runs on every path, including the early return for an incomplete message.
                recvDone.Set();
            }


        }

        /// <summary>
        /// Sends the reply as UTF-8 with no delimiter added; the client receives the JSON text
        /// exactly as ParseStr formatted it.
        /// </summary>
        private void Send(Socket handler, String data)
        {
            byte[] byteData = Encoding.UTF8.GetBytes(data);
            handler.BeginSend(byteData, 0, byteData.Length, 0, new AsyncCallback(SendCallback), handler);
        }

        /// <summary>
        /// Send failures are only logged; the client gets no reply and its socket stays open.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Socket handler = (Socket)ar.AsyncState;

                int bytesSent = handler.EndSend(ar);
                Console.WriteLine("Sent {0} bytes to client.", bytesSent);

            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Shared by InitCommServer, which owns and closes the socket, by every OnRecive thread,
        /// which checks server for null, and by isServerActive. It is also passed to ProcessString.
        /// </summary>
        public class ServerObject
        {
            public Socket server = null;
            public bool isActive = true;
        }
    }
}
