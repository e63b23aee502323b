/*
 * Request data for an image captcha, carrying only a device ID string.
 */
namespace CdrCloudPlugin
{
    public class ImageCaptchaRequest
    {
        private string deviceId;
    }
}
