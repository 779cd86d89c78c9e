// Stand-in for the DLL that the third-party toolbar check program loads: it tells whether the
// toolbar is installed, from the record that the toolbar stand-in's install mode leaves.
using System.IO;

namespace ToolbarRecord
{
    public static class ToolbarCheck
    {
        /// <summary>The check program's exit code: -1 when the toolbar is installed, else 0.</summary>
        public static int Run(string recordPath)
        {
            return File.Exists(recordPath) ? -1 : 0;
        }
    }
}
