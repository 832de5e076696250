namespace WebProcessor
{
    /// <summary>
    /// Utils.Module holds one; an unrecognised application name falls back to Billiards.
    /// </summary>
    internal enum MODULE
    {
        Billiards,
        Coffee,
        Pos,
        Shop,
        NewSM,
        Patin,
        Barber,
        Karaoke
    }
}
