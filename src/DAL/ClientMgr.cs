/*
 * Delegates for received text and for sending registration info, each taking a single string.
 */
using Newtonsoft.Json.Linq;
using log4net;
using System.Net.Sockets;
using calvaLio.ChildFrm.V2BaseFrm;
using calvaLio.ChildFrm.V2Live;

namespace calvaLio.DAL
{
    public delegate void ReceiveHandler(string info);//声明委托
    public delegate void SendRegistHandler(string info);
}
