/*
 * Login window state: the phone, password, verification code, recovery phone and image captcha
 * text as strings, a setup-check timer, a close flag, and two static bitmaps for the show and hide
 * password icons.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Security.Cryptography;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ZXing;

namespace CdrCloudPlugin
{
    public partial class FrmLogin : Window
    {
        static readonly Logger LOG = LogManager.GetCurrentClassLogger();

        private string m_MobilePhone = ""; //手机号
        private string m_Password = ""; //密码
        private string m_VerifyCode = ""; //验证码
        private string m_ForgetMobilePhone = ""; //找回密码-手机号
        private string m_RepMemLoginImg = ""; //图形验证码
        private DispatcherTimer checkSetupTimer;
        private bool isClose = false;
        private static string fontFamily = "宋体";
        /// <summary>
        /// Static, so every login window shares these two images once they are assigned; both are
        /// null before that.
        /// </summary>
        static BitmapImage loginPassword;
        static BitmapImage loginPasswordHide;
    }
}
