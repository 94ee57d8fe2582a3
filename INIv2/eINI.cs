namespace INIv2
{
    /// <summary>
    /// The INI entry a tag is tied to; None ties it to no entry.
    /// </summary>
    public enum eINI { None }
}
