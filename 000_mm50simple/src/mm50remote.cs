namespace mm50simple
{
    /// <summary>
    /// 接続先の SQL Server
    /// </summary>
    public static class mm50remote
    {
        public static string ServerName { get; set; }
    }
}
