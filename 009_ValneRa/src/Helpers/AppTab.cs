namespace ValneRa.Helpers
{
    /// <summary>
    /// Tab order of the main window; the value is the TabControl index bound to SelectedTabIndex.
    /// </summary>
    public enum AppTab
    {
        CameraInfo = 0,
        VideoSettings = 1,
        AudioSettings = 2,
        ImageSettings = 3,
        RtmpPush = 4,
        YoutubeStreaming = 5,
        OverlayPipSettings = 6
    }
}
