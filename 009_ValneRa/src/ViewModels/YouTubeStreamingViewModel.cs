/*
 * Keeps the parent MainViewModel and the two streaming services passed to its constructor; it
 * stores only these three references and has no properties or commands.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ValneRa.Services;

namespace ValneRa.ViewModels
{
    public class YouTubeStreamingViewModel : ObservableObject
    {
        private readonly MainViewModel _parent;
        private readonly YouTubeStreamingService _youTubeStreamingService;
        private readonly DahuaRtmpService _dahuaRtmpService;

        public YouTubeStreamingViewModel(MainViewModel parent, YouTubeStreamingService youTubeStreamingService, DahuaRtmpService dahuaRtmpService)
        {
            _parent = parent;
            _youTubeStreamingService = youTubeStreamingService;
            _dahuaRtmpService = dahuaRtmpService;
        }
    }
}
