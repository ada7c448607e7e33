/*
 * Plain folder record. ID and Name expose the fields as properties, which data binding member
 * names require.
 */
namespace calvaLio.Model
{
    /// <summary>
    /// V2文件夹
    /// </summary>
    public class V2ListObj
    {
        public string id;
        public string name;
        /// <summary>
        /// 图片|视频
        /// </summary>
        public string type;

        public string ID { get { return id; } }
        public string Name { get { return name; } }
    }
}
