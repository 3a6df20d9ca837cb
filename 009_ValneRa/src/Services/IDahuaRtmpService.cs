/*
 * Declares the camera-side RTMP operations: checking support and compatibility, applying push
 * settings unconditionally or only after a compatibility check, and reading current settings into
 * a view model. Every call takes the camera address and credentials.
 */
using ValneRa.Models;
using ValneRa.ViewModels;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace ValneRa.Services
{
    public interface IDahuaRtmpService
    {
        Task<bool> IsRtmpSupportedAsync(string cameraIp, string username, string password);
        Task<RtmpApplyResult> CheckCompatibleCamera(string cameraIp, string username, string password);
        Task ApplyRtmpPushSettingsAsync(string cameraIp, string username, string password, string rtmpUrl, bool enable, bool rebootIfNeeded = false);
        Task<RtmpApplyResult> ApplyRtmpPushSettingsIfCompatibleAsync(string cameraIp, string username, string password, string rtmpUrl, bool enable, bool rebootIfNeeded = false);
        Task GetRtmpPushSettingsAsync(string cameraIp, string username, string password, RtmpPushSettingsViewModel vm);
    }
}
