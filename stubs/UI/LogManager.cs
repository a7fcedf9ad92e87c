// Stand-in for the outside UI library (namespaces UI and UI.Common.TALLARA) that the program's
// start calls, which no registry serves. Log attaches the given handler to the app domain's
// unhandled exceptions; LoadNonSRELibrary is a plain stand-in that loads nothing.
namespace UI
{
    using System;

    public static class LogManager
    {
        public static void Log(string baseDirectory, UnhandledExceptionEventHandler handler)
        {
            AppDomain.CurrentDomain.UnhandledException += handler;
        }
    }
}

namespace UI.Common.TALLARA.A
{
    using System;

    public static class LogManager
    {
        public static void Log(string baseDirectory, UnhandledExceptionEventHandler handler)
        {
            AppDomain.CurrentDomain.UnhandledException += handler;
        }
    }
}

namespace UI.Common.TALLARA
{
    public static class Manager
    {
        /// <summary>Stand-in: the library this would load is not available, so nothing is loaded.</summary>
        public static void LoadNonSRELibrary()
        {
        }
    }
}
