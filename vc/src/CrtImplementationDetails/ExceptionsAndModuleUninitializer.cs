/*
 * Defines serializable exception types, one of which carries a nested exception beside its inner
 * one, and a process-wide stack of cleanup callbacks that runs when the application domain unloads
 * or the process exits. ModuleUninitializer builds its single instance in its static constructor,
 * and that instance subscribes one method to both events. AddHandler pushes handlers, and the
 * unload method invokes them, under the same shared lock, so a registration and a run never
 * interleave.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;

namespace CrtImplementationDetails {
    [Serializable]
    internal class Exception: System.Exception {
        protected Exception(SerializationInfo info, StreamingContext context): base(info, context) {
        }
        public Exception(string message): base(message) {
        }
        public Exception(string message, System.Exception innerException): base(message, innerException) {
        }
    }
    [Serializable]
    internal class ModuleLoadException: System.Exception {
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
        protected ModuleLoadException(SerializationInfo info, StreamingContext context): base(info, context) {
        }
        public ModuleLoadException(string message): base(message) {
        }
        public ModuleLoadException(string message, System.Exception innerException): base(message, innerException) {
        }
    }
    [Serializable]
    internal class ModuleLoadExceptionHandlerException: ModuleLoadException {
        /// <summary>
        /// Backing field for NestedException, saved and restored under the key NestedException.
        /// </summary>
        private System.Exception nestedException;
        public System.Exception NestedException {
            get {
                return this.nestedException;
            }
            set {
                this.nestedException = value;
            }
        }
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        /// <summary>
        /// Reads the nested exception back under the same key that GetObjectData writes, so
        /// renaming either side breaks the round trip.
        /// </summary>
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context): base(info, context) {
            Type fieldType = typeof(System.Exception);
            string name = "NestedException";
            this.NestedException = (System.Exception)info.GetValue(name, fieldType);
            // Keeps this instance reachable until this point.
            GC.KeepAlive(this);
        }
        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException): base(message, innerException) {
            this.NestedException = nestedException;
        }
        /// <summary>
        /// Builds text from the type name, the message and the inner and nested exception texts,
        /// with an empty string for each null, so a missing part leaves an empty section between
        /// its markers. For example, with no nested exception the nested section holds only blank
        /// lines. The base ToString is not called, so this exception's own stack trace is not
        /// included.
        /// </summary>
        public override string ToString() {
            object[] array;
            string messageText;
            string nestedText;
            string innerText;
            if (this.InnerException != null) {
                innerText = this.InnerException.ToString();
            }
            else {
                innerText = string.Empty;
            }
            if (this.NestedException != null) {
                nestedText = this.NestedException.ToString();
            }
            else {
                nestedText = string.Empty;
            }
            array = new object[4];
            Type type = this.GetType();
            array[0] = type;
            if (this.Message != null) {
                messageText = this.Message;
            }
            else {
                messageText = string.Empty;
            }
            array[1] = messageText;
            // An override of ToString may return null, so both texts are checked again before
            // formatting.
            if (innerText == null) {
                innerText = string.Empty;
            }
            array[2] = innerText;
            if (nestedText == null) {
                nestedText = string.Empty;
            }
            array[3] = nestedText;
            string result = string.Format(formatString, array);
            GC.KeepAlive(this);
            return result;
        }
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            Type fieldType = typeof(System.Exception);
            System.Exception nestedException = this.NestedException;
            info.AddValue("NestedException", nestedException, fieldType);
            GC.KeepAlive(this);
        }
    }
    /// <summary>
    /// Holds EventHandler callbacks to run at shutdown. Enumerating a Stack yields the most
    /// recently pushed item first, so handlers run in reverse order of registration: if A and then
    /// B are added, B runs before A.
    /// </summary>
    internal class ModuleUninitializer: Stack {
        /// <summary>
        /// Shared by AddHandler and SingletonDomainUnload; it is assigned in the static constructor
        /// before the singleton is built.
        /// </summary>
        private static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler) {
            bool compoundAssignment = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref compoundAssignment);
                RuntimeHelpers.PrepareDelegate(handler);
                Stack stackRef = this;
                stackRef.Push(handler);
            }
            finally {
                if (compoundAssignment) {
                    Monitor.Exit(@lock);
                }
            }
        }
        [SecurityCritical]
        static ModuleUninitializer() {
            @lock = new object();
            ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
        }
        [SecuritySafeCritical]
        private ModuleUninitializer() {
            // One delegate is subscribed to both DomainUnload and ProcessExit, and the stack is
            // enumerated, not popped, so if both events fire, every handler runs once per event.
            EventHandler eventHandler = new EventHandler(this.SingletonDomainUnload);
            AppDomain appDomain = AppDomain.CurrentDomain;
            appDomain.DomainUnload += eventHandler;
            AppDomain.CurrentDomain.ProcessExit += eventHandler;
        }
        [SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments) {
            IEnumerator enumerator;
            IDisposable disposable;
            bool compoundAssignment = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref compoundAssignment);
                enumerator = this.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        ((EventHandler)enumerator.Current).Invoke(source, arguments);
                    }
                }
                finally {
                    disposable = enumerator as IDisposable;
                    if (disposable != null) {
                        disposable.Dispose();
                    }
                }
            }
            finally {
                if (compoundAssignment) {
                    Monitor.Exit(@lock);
                }
            }
        }
    }
    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException: System.Exception {
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context): base(info, context) {
        }
        public OpenMPWithMultipleAppdomainsException() {
        }
    }
}
