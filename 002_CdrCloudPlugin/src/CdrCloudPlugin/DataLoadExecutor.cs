/*
 * Loads data off the UI thread and binds it on the UI thread. Execute disables the panel, runs the
 * loader on a worker thread with a new input, passes the result to the bind callback and enables
 * the panel again. OnWaitDone queues an action to run on the UI thread once that has finished.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

namespace CdrCloudPlugin
{
    public class DataLoadExecutor<TIn, TOut> where TIn : new()
    {
        private readonly Func<TIn, TOut> loader;
        private readonly UIElement panel;
        private readonly Func<TOut, bool> bind;
        private Task loadTask = Task.CompletedTask;

        public DataLoadExecutor(Func<TIn, TOut> loader, Action action, UIElement panel, Func<TOut, bool> bind)
        {
            this.loader = loader;
            this.panel = panel;
            this.bind = bind;
        }

        public void Execute()
        {
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            panel.IsEnabled = false;
            loadTask = Task.Run(() => loader(new TIn())).ContinueWith(task =>
            {
                panel.IsEnabled = true;
                bind(task.Result);
            }, uiScheduler);
        }

        public void OnWaitDone(Action action)
        {
            loadTask.ContinueWith(task => action(), TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
