/*
 * Contract for the live web service. It keeps the room name and error fields, fetches a URL by
 * HTTP GET and checks user registration. It returns the stream, QR code and status values as
 * strings.
 */
using CSFunction;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace calvaLio.ChildFrm.V2Live
{
    public interface V2LiveWebInterface
    {
        string room_name { set; get; }
        string error_message { set; get; }

        string erroe_url { set; get; }
        bool CheckUserRegister();
        string HttpGet(string Url);
        string GetStreamAddress();
        string GetStreamid();
        string GetQrcode();
        string GetErrorCode();
        string GetRegisterStatus();
    }
}
