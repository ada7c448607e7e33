/*
 * Holds the online flag and the current user in static properties.
 */
namespace calvaLio
{
    /// <summary>
    /// 当前登录者
    /// </summary>
    public static class Loginer
    {
        public static bool isOnLine { get; set; }

        public static Model.User user { get; set; }
    }
}
