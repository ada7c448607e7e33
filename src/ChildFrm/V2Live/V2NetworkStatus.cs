/*
 * Measures network throughput by summing the IPv4 byte counters of every adapter that is up and
 * not loopback. StartAdapter records the baseline. Each later rate call compares the current total
 * with the value and time stored by the previous call in the same direction, then replaces them,
 * so upload and download keep separate baselines.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace calvaLio.ChildFrm.V2Live
{
    /// <summary>
    /// 网速监测：活动网卡的上传、下载速率（K/s），每次取值与上一次之间计算
    /// </summary>
    public class V2NetworkStatus : IV2NetworkStatus
    {
        private long sentBytes, receivedBytes;
        private DateTime sentTime, receivedTime;

        /// <summary>
        /// 开始监测：记下活动网卡当前的收发字节数
        /// </summary>
        public void StartAdapter()
        {
            long sent, received;
            GetBytes(out sent, out received);
            sentBytes = sent;
            receivedBytes = received;
            sentTime = receivedTime = DateTime.Now;
        }

        public double getUploadRate()
        {
            long sent, received;
            GetBytes(out sent, out received);
            // Upload returns the raw double, while download returns text with two decimals.
            return Rate(sent, ref sentBytes, ref sentTime);
        }

        public string getDownloadRate()
        {
            long sent, received;
            GetBytes(out sent, out received);
            return Rate(received, ref receivedBytes, ref receivedTime).ToString("0.00");
        }

        public string getActiveAdapters()
        {
            List<string> names = new List<string>();
            foreach (NetworkInterface n in ActiveAdapters())
                names.Add(n.Name);
            return string.Join(",", names);
        }

        private static double Rate(long now, ref long last, ref DateTime lastTime)
        {
            DateTime t = DateTime.Now;
            double seconds = (t - lastTime).TotalSeconds;
            // Example: 2,048,000 more bytes over 2 s gives 2048000 / 1024 / 2 = 1000 K/s. A zero
            // or negative interval yields 0.
            double rate = seconds > 0 ? (now - last) / 1024.0 / seconds : 0;
            last = now;
            lastTime = t;
            return rate;
        }

        private static IEnumerable<NetworkInterface> ActiveAdapters()
        {
            foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
                if (n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    yield return n;
        }

        private static void GetBytes(out long sent, out long received)
        {
            // The total covers only the adapters that are up at the moment of the call, so an
            // adapter coming up or going down between calls shifts the difference.
            sent = received = 0;
            foreach (NetworkInterface n in ActiveAdapters())
            {
                IPv4InterfaceStatistics s = n.GetIPv4Statistics();
                sent += s.BytesSent;
                received += s.BytesReceived;
            }
        }
    }
}
