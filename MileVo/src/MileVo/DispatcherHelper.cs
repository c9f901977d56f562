using System.Windows.Threading;

namespace MileVo
{
    public static class DispatcherHelper
    {
        /// <summary>
        /// Handles the messages that are waiting on the current thread's dispatcher, then returns.
        /// </summary>
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(f =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
