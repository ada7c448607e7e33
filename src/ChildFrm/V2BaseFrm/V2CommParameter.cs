/*
 * Answers numbered JSON commands by moving through a filtered list of scenes. InitData must run
 * first: it builds ListSence and sets Index to the current scene. ProcessString reads "num" and
 * asks AddData for a payload. AddData uses getV2Scene when Type is "图片" and getVideoScene
 * otherwise, and ParseStr wraps the payload for the reply. Command 20 instead calls the handler
 * given to setExtraMethodHandle. Index is kept between calls, so each navigation command moves the
 * same cursor.
 */
using CSFunction;
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json.Linq;
using calvaLio.Model;

namespace calvaLio.ChildFrm.V2BaseFrm
{
    public class V2CommParameter
    {


        /// <summary>
        /// The scene passed to InitData; SUCCESS_MODIFY hands it to the handler when the message
        /// has no "data".
        /// </summary>
        private V2Scene CurrentSence { get; set; }
        private List<V2Scene> DicSence { get; set; }
        /// <summary>
        /// Chooses the branch in AddData and, in InitData, which scene type goes into ListSence.
        /// </summary>
        private string Type { get; set; }


        private List<V2Scene> ListSence { get; set; }
        /// <summary>
        /// Cursor into ListSence that navigation moves; -1 when CurrentSence was not found there.
        /// </summary>
        private int Index { get; set; }
        /// <summary>
        /// Count - 1, so -1 for an empty list; both navigation methods use it as the upper bound.
        /// </summary>
        private int MaxIndex { get; set; }
        private int MinIndex { get; set; }



        /// <summary>
        /// Values match the "num" field of incoming messages. JSON_ERR is also used when "num"
        /// cannot be read.
        /// </summary>
        private enum MSG_ID
        {
            GET_SCENE = 10,
            LAST_SCENE = 11,
            NEXT_SCENE = 12,
            SUCCESS_MODIFY = 20,
            SERVER_CLOSE = 255,
            RETURN = -1,
            JSON_ERR = -255
        }


        public class BaseCMD
        {
            public int Num;
            public string Type;
            public JToken Data;
        }

        private IV2ExtraMethod ExternalMethodHandle;
        /// <summary>
        /// ProcessString calls this for SUCCESS_MODIFY with the matching scene from ListSence.
        /// </summary>
        public interface IV2ExtraMethod
        {

            void ModifySuccessMethod(V2Scene Sence);

        }

        /// <summary>
        /// Until a handle is set, SUCCESS_MODIFY messages have no effect.
        /// </summary>
        public void setExtraMethodHandle(IV2ExtraMethod Handle)
        {
            ExternalMethodHandle = Handle;
        }

        public void InitData(V2Scene Sence,List<V2Scene> DicSence,string type)
        {
            CurrentSence = Sence;
            this.DicSence = DicSence;
            this.Type = type;

            // Sorted newest first, so index 0 is the most recent scene and NEXT moves to older
            // ones.
            ListSence = (from s in this.DicSence
                         where s.type == Type && s.HDR == "关"
                         orderby s.creatDateTime descending
                         select s).ToList<V2Scene>();

            MaxIndex = ListSence.Count - 1;
            MinIndex = 0;
            // FindIndex gives -1 if CurrentSence is not in the filtered list, for example when its
            // HDR is not "关". GET_SCENE then returns no list scene.
            Index = ListSence.FindIndex(s => s== CurrentSence);
            Console.WriteLine("CurrentSence Index is:" + Index);
        }


        /// <summary>
        /// Image navigation wraps around. With 5 scenes, NEXT from index 4 gives index 0 and LAST
        /// from 0 gives 4. Every returned list scene gets setSwvFile(true). Any other command, and
        /// any command when the list has no such scene, returns a new empty V2Scene.
        /// </summary>
        private V2Scene getV2Scene(MSG_ID cmd)
        {
            var Scene = new V2Scene();
            switch(cmd)
            {
                case MSG_ID.GET_SCENE: //获取当前场景
                    // Index is -1 when CurrentSence was not found, so the new empty V2Scene is
                    // returned.
                    if (Index < 0) break;
                    Scene = ListSence[Index];
                    Scene.setSwvFile(true);
                    break;
                case MSG_ID.NEXT_SCENE: //获取下一个场景
                    // Without this guard an empty list has MaxIndex -1, Index wraps to 0, and
                    // ListSence[0] throws.
                    if (ListSence.Count == 0) break;
                    Index += 1;
                    if (Index > MaxIndex)
                    {
                        Index = MinIndex;
                    }
                    Scene = ListSence[Index];
                    Scene.setSwvFile(true);
                    break;
                case MSG_ID.LAST_SCENE: //获取上一个场景
                    if (ListSence.Count == 0) break;
                    // Starting from Index -1 (scene not found), LAST gives -2, which wraps to
                    // MaxIndex, and NEXT gives 0.
                    Index -= 1;
                    if(Index < MinIndex)
                    {
                        Index = MaxIndex;
                    }
                    Scene = ListSence[Index];
                    Scene.setSwvFile(true);
                    break;
            }
            return Scene;
        }


        /// <summary>
        /// Unlike image scenes, video scenes do not wrap. At either end it returns null and leaves
        /// Index unchanged. With 3 scenes at Index 2, NEXT returns null and Index stays 2. No
        /// setSwvFile call is made here.
        /// </summary>
        private V2Scene getVideoScene(MSG_ID cmd)
        {
            switch (cmd)
            {
                case MSG_ID.GET_SCENE: //获取当前场景
                    return Index < 0 ? null : ListSence[Index];
                case MSG_ID.NEXT_SCENE: //获取下一个场景
                    if (Index + 1 > MaxIndex)
                    {
                       return null;
                    }
                    else
                    {
                        Index += 1;
                        return ListSence[Index];
                    }
                    
                case MSG_ID.LAST_SCENE: //获取上一个场景
                    if (Index - 1 < MinIndex)
                    {
                        return null;
                    }
                    else
                    {
                        Index -= 1;
                        return ListSence[Index];
                    }
                default:return null;
            }
        }



        /// <summary>
        /// Builds the "data" object of a reply. For images it returns an empty object when the
        /// scene's HDR is "开". For video it sets "state" false with a message when no scene is
        /// available.
        /// </summary>
        private JObject AddData(MSG_ID cmd)
        {
            JObject Data = new JObject();
            if (Type == "图片")//图片
            {
                V2Scene S = getV2Scene(cmd);
                if (S.HDR == "开")
                {
                    return Data;
                }
                // One key per path entry: a scene with 3 paths gives Path0, Path1 and Path2.
                for (int i = 0; i < S.path.Length; i++)
                    Data.Add(string.Format("Path{0}", i), S.path[i]);
                Data.Add("mac", S.mac);
                Data.Add("creatTime", S.creatDateTime);
                Data.Add("fileName", S.fileName);
                Data.Add("swv", S.getSwvPath());
                Data.Add("mp4", S.getNewTemplateOfMP4());
                Data.Add("outputImg", S.getStitcherName());
            }
            else
            {
                var S = getVideoScene(cmd);
                if (S!= null)
                {
                    Data.Add("state", true);
                    Data.Add("id", S.ID);
                    Data.Add("name", S.fileName);
                    // Reads path[0] to path[3], so a video scene needs at least four paths or
                    // indexing throws.
                    Data.Add("path1", S.path[0]);
                    Data.Add("path2", S.path[1]);
                    Data.Add("path3", S.path[2]);
                    Data.Add("path4", S.path[3]);


                    Data.Add("config", S.getNewTemplateOfMP4());
                    Data.Add("output", S.getStitcherName());
                }
                else
                {
                    Data.Add("state", false);
                    if (cmd == MSG_ID.NEXT_SCENE)
                        Data.Add("message", "没有下一个场景了");
                    else if (cmd == MSG_ID.LAST_SCENE)
                        Data.Add("message", "没有上一个场景了");
                    else
                        Data.Add("message", "未知错误");
                }
            }
            return Data;
        }

        /// <summary>
        /// Wraps the payload as {"num":..,"cmd":..,"data":..}. JObject.ToString gives indented JSON
        /// text.
        /// </summary>
        public string ParseStr(int num,string type,JObject data)
        {
            JObject jObj = new JObject();
            jObj.Add("num", num);
            jObj.Add("cmd", type);
            jObj.Add("data", data);              
            return jObj.ToString();
        }
        
        /// <summary>
        /// 处理来自客户端的数据并反馈信息
        /// </summary>
        /// <param name="data">JSON格式数据</param>
        /// <param name="serverHandle">服务端对象</param>
        /// <returns></returns>
        public string ProcessString(string data, V2DialogCommSocket.ServerObject serverHandle)
        {
            int cmd = 0;
            Console.WriteLine(data);
            // JObject.Parse sits outside the try, so text that is not JSON throws out to the
            // caller. ReadCallback catches and logs it.
            var JObj = JObject.Parse(data);
            try
            {
                Console.WriteLine(JObj["num"].ToString());
                // A missing "num" makes the ToString call throw, and non-numeric text makes
                // Convert throw. Both become JSON_ERR.
                cmd = Convert.ToInt32(JObj["num"].ToString());
            }
            catch(Exception)
            {
                cmd = (int)MSG_ID.JSON_ERR;
            }

            switch(cmd)
            {
                case (int)MSG_ID.RETURN:
                    return "";
                case (int)MSG_ID.JSON_ERR:
                    // For video scenes this replies with state false and the message "未知错误". For
                    // images getV2Scene hits no case and gives an empty V2Scene.
                    return ParseStr(cmd, MSG_ID.JSON_ERR.ToString(), AddData(MSG_ID.JSON_ERR));
                case (int)MSG_ID.GET_SCENE:
                   
                    return ParseStr(cmd, MSG_ID.GET_SCENE.ToString(), AddData(MSG_ID.GET_SCENE));
                case (int)MSG_ID.LAST_SCENE:
                    return ParseStr(cmd, MSG_ID.LAST_SCENE.ToString(), AddData(MSG_ID.LAST_SCENE));
                case (int)MSG_ID.NEXT_SCENE:
                    return ParseStr(cmd, MSG_ID.NEXT_SCENE.ToString(), AddData(MSG_ID.NEXT_SCENE));
                case (int)MSG_ID.SERVER_CLOSE:
                    return "";
                // With "data", the scene is looked up by ID in ListSence, and nothing is called
                // when no ID matches. Without "data", CurrentSence is passed. No reply is sent
                // either way.
                case (int)MSG_ID.SUCCESS_MODIFY:
                    //发送更新信息
                    if (ExternalMethodHandle != null)
                    {
                        if (JObj["data"] != null)
                        {
                            String _id = JObj["data"].ToString();
                            V2Scene S = ListSence.FirstOrDefault(m => m.ID == _id);
                            if (S != null)
                                ExternalMethodHandle.ModifySuccessMethod(S);
                        }
                        else 
                            ExternalMethodHandle.ModifySuccessMethod(CurrentSence);
                    }
                    break;
                default:
                    break;
            }

            // An empty string tells ReadCallback to send nothing back.
            return "";
        }
    }




    class V2FileSearch
    {
    }
}
