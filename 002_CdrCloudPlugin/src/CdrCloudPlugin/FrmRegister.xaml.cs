/*
 * Registration window with a single submit button and a class logger.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    public class FrmRegister : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so the typed account survives between instances of this window for the life of
        /// the process.
        /// </summary>
        private static string userInputAccountBuffer = "";

        internal Button SubmitButton;
    }
}
