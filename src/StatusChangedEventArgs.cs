using System;

namespace OnlineInstaller
{
    public class StatusChangedEventArgs : EventArgs
    {
        protected String _statusMessage;
        protected Int32 _progressPercentage;

        public StatusChangedEventArgs(String statusMessage, Int32 progressPercentage)
        {
            _statusMessage = statusMessage;
            _progressPercentage = progressPercentage;
        }

        public virtual String StatusMessage
        {
            get { return _statusMessage; }
        }

        public virtual Int32 ProgressPercentage
        {
            get { return _progressPercentage; }
        }
    }
}
