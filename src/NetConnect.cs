/*
 * Sends requests to a fixed site root and turns the JSON replies into this class's events. Each
 * public method builds an escaped query string and passes it, with a path, to postData. postData
 * shows a loading strip on the host control, creates a fresh HttpPost, wires its callbacks and
 * posts. A reply with status 1 raises OnSuccess, and also OnRequest when results is non-empty; any
 * other status raises OnFailure with info. Only the constructor that takes a control also captures
 * the UI context, so only that constructor gives a loading strip.
 */
using System;
using System.Collections.Generic;
using CSFunction.NetConnect; //网络通信
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Windows.Forms; //消息框
using System.Threading;
using System.Drawing;

namespace calvaLio
{
   internal class NetConnect
    { 
        /// <summary>
        /// Captured only together with a host control, so the object must be built on the UI
        /// thread; otherwise Current may be null when the callbacks post the strip removal.
        /// </summary>
        private readonly SynchronizationContext _pUIThread;

        public event EventHandler OnRequest; //请求数据

        public event EventHandler OnSuccess; //请求成功

        public event EventHandler OnFailure; //请求失败

        public event EventHandler OnLoaded; //初始化


        CSFunction.NetConnect.HttpPost post;  //Http请求
        Control control;
        /// <summary>
        /// A single strip per instance, reused by every request; each call adds another label to it
        /// before attaching it to the host control.
        /// </summary>
        Control loadingBar = new Control();
        String Domain = "http://i.brasato.example/";

        public NetConnect()
        {
            post = new HttpPost();


        }
       
        public NetConnect(Control _control)
        {
            post = new HttpPost();
            control = _control;

            _pUIThread = SynchronizationContext.Current;
        }
        /// <summary>
        /// 请求函数
        /// </summary>
        /// <param name="url">路径</param>
        /// <param name="param">参数</param>
        private void postData(String url, String param)
        {
           
            // When offline the call returns at once, so no request is sent and no event fires.
            if (!Loginer.isOnLine)
            {
                return;
            }
            // A new request object each time, so the handlers below fire once per request
            post = new HttpPost();
            if (control != null)
            {

                loadingBar.Dock = DockStyle.Top;
                loadingBar.Height = 25;
                Label lbl = new Label();
                lbl.Text = "数据加载中...    ";
                lbl.ForeColor = Color.DimGray;
                lbl.Dock = DockStyle.Fill;
                lbl.Font = new Font(lbl.Font, (lbl.Font.Style | FontStyle.Bold));
                lbl.TextAlign = ContentAlignment.MiddleCenter;
                loadingBar.Controls.Add(lbl);
                loadingBar.BackColor = Color.WhiteSmoke;
                control.Controls.Add(loadingBar);
                control.Enabled = true;
            }
            //数据请求
            post.OnRequestData += (object s, EventArgs e) => {
                if (control != null) _pUIThread.Post(c => control.Controls.Remove(loadingBar), null);
                String json = s.ToString();
                JObject _json = (JObject)JsonConvert.DeserializeObject(json);
                // A missing status converts to 0, so the reply counts as a failure. Example:
                // {"status":1,"results":[]} raises OnSuccess but not OnRequest, because an empty
                // array has no values.
                if (Convert.ToInt32(_json["status"]) == 1)
                {
                    if (OnSuccess != null)//如果确认成功
                    {
                        OnSuccess(_json["results"], new EventArgs());
                    }

                    if (_json["results"].HasValues)
                    {
                        if (OnRequest != null)//如果请求到数据
                        {
                            OnRequest(_json["results"], new EventArgs());
                        }
                    }
                }
                else
                {
                    
                    Console.WriteLine(_json["info"]);
                    if (OnFailure != null)//如果请求失败
                    {
                        OnFailure(_json["info"], new EventArgs());
                    }
                }

            };
            //出现异常
            post.OnPostException += (object s, EventArgs e) => {
                if (control != null) _pUIThread.Post(c => control.Controls.Remove(loadingBar), null);
                MessageBox.Show("网络连接失败！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            };
            // Relays the request object's load notice, with a null sender.
            post.OnLoaded += (object s, EventArgs e) =>
            {
                if (OnLoaded != null)//如果初始化阶段
                {
                    OnLoaded(null, new EventArgs());
                }
            };
            // The path is joined directly to the root, which already ends in a slash.
            post.PostParam(Domain + url, param);
        }




        /// <summary>
        /// 上传全景数据
        /// </summary>
        /// <param name="data"></param>
        public void updata(String data)
        {
            // Escaping keeps reserved characters inside the value: "a b&c" becomes "a%20b%26c", so
            // the & cannot start a new parameter. A null argument sends an empty value.
            String url = "c=app&a=get_quanjing&sid=" + Uri.EscapeDataString(data ?? String.Empty);
            postData("index.php", url);
        }

        /// <summary>
        /// 上传点位数据
        /// </summary>
        /// <param name="data"></param>
        public void postClickInfo(String data)
        {
            String url = "c=app&a=checkquanjinginfo&info=" + Uri.EscapeDataString(data ?? String.Empty);
            postData("index.php", url);
        }

        /// <summary>
        /// 登录接口
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        public void login(String user,String pwd)
        {
            // Both credentials are escaped the same way, and device=m is appended to every login.
            String url = "c=clientApi&a=getlogininfo&user=" + Uri.EscapeDataString(user ?? String.Empty) + "&pass=" + Uri.EscapeDataString(pwd ?? String.Empty) + "&device=m";
            postData("index.php", url);
        }


    }
}
