namespace CrtImplementationDetails
{
    using System;
    using System.Runtime.Serialization;
    using System.Security;
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public ModuleLoadException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Adds a second, nested exception that was raised while handling the primary one; the primary
    /// stays in InnerException.
    /// </summary>
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private Exception _nestedException;

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Reads back the entry GetObjectData writes under the same name; the two keys must
            // stay in step or deserialization fails.
            this.NestedException = (Exception) info.GetValue("NestedException", typeof(Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first so Message and InnerException round-trip along with the
            // nested exception.
            base.GetObjectData(info, context);
            info.AddValue("NestedException", this.NestedException, typeof(Exception));
        }

        public override string ToString()
        {
            object[] args = new object[4];
            args[0] = base.GetType();
            // Null message, inner or nested exceptions print as empty strings, so the format never
            // shows "null" and never throws on a missing part.
            args[1] = (base.Message != null) ? base.Message : string.Empty;
            args[2] = (base.InnerException != null) ? base.InnerException.ToString() : string.Empty;
            args[3] = (this.NestedException != null) ? this.NestedException.ToString() : string.Empty;
            // Arguments fill the format in order: exception type, message, primary exception text,
            // nested exception text.
            return string.Format(formatString, args);
        }

        public Exception NestedException
        {
            get
            {
                return this._nestedException;
            }
            set
            {
                this._nestedException = value;
            }
        }
    }
}
