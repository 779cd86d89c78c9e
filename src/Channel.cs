/*
 * Serializable data holder for a channel, with a name, a code and a code text, each a virtual
 * property over a protected field that subclasses can read or override.
 */
using System;

namespace OnlineInstaller {
    [Serializable]
    public class Channel {
        public Channel()
        {
        }

        protected string _name;

        protected string _code;

        protected string _codeText;

        public virtual string Name
        {
            get { return _name;  }
            set { _name = value; }
        }
        public virtual string Code
        {
            get { return _code;  }
            set { _code = value; }
        }
        public virtual string CodeText
        {
            get { return _codeText;  }
            set { _codeText = value; }
        }
    }
}
