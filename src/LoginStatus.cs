namespace WebProcessor
{
    /// <summary>
    /// Ok is first, so it equals 0 and is the default value.
    /// </summary>
    internal enum LoginStatus
    {
        Ok,
        Failed,
        ErrorConnection
    }
}
