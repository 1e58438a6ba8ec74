using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CrtImplementationDetails
{
    /// <summary>
    /// Stages of the module's load and exit sequence.
    /// </summary>
    internal enum Progress
    {
        NotStarted,
        Started,
        Finished
    }

    /// <summary>
    /// Load state of the module; its first field is the handle to the current stage message.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct LanguageSupport
    {
        private long mFirstWord;
    }

    /// <summary>
    /// Marks this module, so that its handle can be found.
    /// </summary>
    internal class ThisModule
    {
    }

    /// <summary>
    /// Raised when a second failure follows the one that stopped the module from loading.
    /// </summary>
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public System.Exception NestedException { get; }

        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }
    }

    /// <summary>
    /// Runs the registered unload handlers when the process exits.
    /// </summary>
    internal class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private readonly List<EventHandler> mHandlers = new List<EventHandler>();

        private ModuleUninitializer()
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
            {
                lock (mHandlers)
                {
                    // Handlers run in the reverse order of their registration.
                    for (int i = mHandlers.Count - 1; i >= 0; i--)
                        mHandlers[i](sender, e);
                }
            };
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (mHandlers)
                mHandlers.Add(handler);
        }
    }
}

// Tags of the placement forms of operator new, one for each translation unit that uses them.
namespace w { internal struct __clr_placement_new_t { } }
namespace u { internal struct __clr_placement_new_t { } }
namespace bu { internal struct __clr_placement_new_t { } }
namespace an { internal struct __clr_placement_new_t { } }
namespace ah { internal struct __clr_placement_new_t { } }
namespace aa { internal struct __clr_placement_new_t { } }
namespace l { internal struct __clr_placement_new_t { } }
namespace bg { internal struct __clr_placement_new_t { } }
