/*
 * Declares only the nested Handler interface, a single onMsg(string) callback.
 */
using System;

namespace calvaLio.Model.SocketLib
{
    /// <summary>
    /// 本地socket服务：收到的消息交给Handler
    /// </summary>
    public class SocketServer
    {
        public interface Handler
        {
            void onMsg(String msg);
        }
    }
}
