namespace calvaLio.DAL
{
    /// <summary>
    /// 相机控制命令的参数值
    /// </summary>
    public static class V2CameraParameter
    {
        /// <summary>
        /// 视频最高分辨率
        /// </summary>
        public const string VIDEO_RESOLUTION_MAX = "max";

        /// <summary>
        /// PWM 开
        /// </summary>
        public const string PWM_CMD_ENABLE = "on";

        /// <summary>
        /// PWM 关
        /// </summary>
        public const string PWM_CMD_DISABLE = "off";
    }
}
