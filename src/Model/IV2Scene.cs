namespace calvaLio.Model
{
	/// <summary>
	/// IV2全景项目
	/// </summary>
	public class IV2Scene
	{
		/// <summary>输出视频宽度</summary>
		private string videoOutputWidth { get; set; }
		/// <summary>输出视频高度</summary>
		private string videoOutputHeight { get; set; }
		/// <summary>视频名称</summary>
		private string fileName { get; set; }
		/// <summary>创建时间</summary>
		private string creatTime { get; set; }
		/// <summary>视频路径</summary>
		private string[] path { get; set; }
		/// <summary>上片路径</summary>
		private string[] path_2 { get; set; }
		/// <summary>下片路径</summary>
		private string[] path_3 { get; set; }
	}
}
