namespace Sfar
{
    /// <summary>
    /// Compression of the data blocks in a .sfar file, stored as four ASCII letters.
    /// </summary>
    enum CompressionScheme : uint
    {
        None = 0x6E6F6E65,
        Lzx = 0x6C7A7820,
        Lzma = 0x6C7A6D61,
    }
}
