/*
 * Lists capture modes (still shot, recording, none) and dialog kinds.
 */
namespace EmotionGraffiti.Forms
{
    public enum CaptureType
    {
        GRABSHOT,
        RECORD,
        NONE
    }

    public enum DialogType
    {
        INFORMATION,
        QUERY,
        TIPS
    }
}
