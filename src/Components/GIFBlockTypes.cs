namespace EmotionGraffiti.Components
{
    public enum GIFVersion { GIF87a, GIF89a }

    /// <summary>
    /// Special block starting code (hexidecimal) that introduces several 
    /// block types are defined as
    /// </summary>
    public enum GIFBlockType
    {
        /// <summary>
        /// These bytes open each block in a GIF stream after the header; the trailer ends the file.
        /// </summary>
        ImageDescriptor = 0x2C, // 44 decimal, 2C hex
        Extension = 0x21, // 33 decimal, 21 hex
        Trailer = 0x3B // 59 decimal, #3B hex
    }
}
