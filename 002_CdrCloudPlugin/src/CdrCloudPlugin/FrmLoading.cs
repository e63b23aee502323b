/*
 * The add-on's busy indicator. Loading switches the wait cursor on and off for the whole
 * application, and PendingAction runs a check and hands its result to the follow-up callback.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CdrCloudPlugin
{
    public static class FrmLoading
    {
        public static void Loading(bool isLoading)
        {
            Mouse.OverrideCursor = isLoading ? Cursors.Wait : null;
        }

        public static async void PendingAction(Func<bool> action, Func<bool, Task> callback)
        {
            await callback(action());
        }
    }
}
