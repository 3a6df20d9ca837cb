namespace ValneRa.Models
{
    /// <summary>
    /// One channel of the signed-in account. On an API error the list holds a single entry with
    /// only Result set.
    /// </summary>
    public class YouTubeChannelInfo
    {
        public YouTubeStreamingResult Result { get; set; }
        public string? Id { get; set; }
        public string? Title { get; set; }
    }
}
