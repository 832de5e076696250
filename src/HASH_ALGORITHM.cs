namespace WebProcessor
{
    /// <summary>
    /// Digest for Hash.ComputeHash; the tests store SUSER passwords as SHA256 hashes.
    /// </summary>
    public enum HASH_ALGORITHM
    {
        MD5,
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }
}
