namespace AlvaTec
{
    /// <summary>
    /// The screen size that baddies and cows place and bound themselves by: the camera's.
    /// </summary>
    static class DataCarrier
    {
        public const int ScreenWidth = Camera2D.screenWidth;
        public const int ScreenHeight = Camera2D.screenHeight;
    }
}
