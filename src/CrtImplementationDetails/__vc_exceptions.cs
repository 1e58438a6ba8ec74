/*
 * Exception types for a C++ module: a general exception and one for module load failures, each
 * with message, inner-exception and serialization constructors.
 */
using System;
using System.Runtime.Serialization;


#nullable enable

namespace CrtImplementationDetails
{
    [Serializable]
    class Exception : System.Exception 
    {
        protected Exception(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public Exception(string? message, System.Exception? innerException) : base(message, innerException)
        {
        }

        public Exception(string? message) : base(message)
        {
        }
    }

    [Serializable]
    class ModuleLoadException : System.Exception
    {
        /// <summary>
        /// Message text for a failure that follows the one stopping the module from loading;
        /// ModuleLoadException derives from System.Exception directly, not from the Exception class
        /// above.
        /// </summary>
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ModuleLoadException(string? message, System.Exception? innerException) : base(message, innerException)
        {
        }

        public ModuleLoadException(string? message) : base(message)
        {
        }
    }
}
