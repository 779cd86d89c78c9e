using System;

namespace OnlineInstaller {
    /// <summary>
    /// Version is a plain string, null until set.
    /// </summary>
    [Serializable]
    public class ProgramInfo {
        protected string _version;

        public virtual string Version
        {
            get { return _version;  }
            set { _version = value; }
        }
    }
}
