/*
 * Marshaling helpers whose cleanup runs through Dispose. marshal_context disposes each entry of
 * its clean-up list that implements IDisposable. NativeMemoryHandle passes its buffer pointer to
 * Module1.DeleteBuffer. UnicodeStringMarshaler copies a managed string into native UTF-16 memory
 * and frees that copy on dispose. Pointers handed out by these objects are meant to be used only
 * until the owner is disposed.
 */
namespace msclr.interop
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Runtime.ExceptionServices;
    using System.Security;

    internal class context_node_base
    {
        public context_node_base()
        {
        }

        // needs context provider
        public static bool _Needs_Context = true;
    }

    // maintains context of marshaling
    // destroys all markers when context goes out of scope

    internal class marshal_context : IDisposable
    {
        /// <summary>
        /// Holds objects whose lifetime ends with this context. Entries that do not implement
        /// IDisposable are kept but never cleaned up.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();
        public marshal_context()
        {
        }

        /// <summary>
        /// Applying 'as IDisposable' to a non-disposable entry yields null, and using accepts null,
        /// so such entries are skipped without error. The list is not emptied afterwards.
        /// </summary>
        void reset()
        {
            foreach (var item in _clean_up_list)
            {
                using (item as IDisposable) { }
            }
        }

        /// <summary>
        /// There is no finalizer, so only the explicit true path does any work.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.reset();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    };

    /// <summary>
    /// Owns one native buffer and hands it to Module1.DeleteBuffer on dispose, whether or not disposal was
    /// explicit.
    /// </summary>
    internal class NativeMemoryHandle : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        private unsafe void reset()
        {
            Module1.DeleteBuffer(this._ptr);
        }

        private unsafe void reset_unexpected()
        {
            Module1.DeleteBuffer(this._ptr);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.reset();
            }
            else
            {
                this.reset_unexpected();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    };

    internal class UnicodeStringMarshaler : context_node_base, IDisposable
    {
        private IntPtr _ip;

        /// <summary>
        /// StringToHGlobalUni allocates a null-terminated UTF-16 copy and the address goes into the
        /// caller's slot. A null string yields a zero pointer, so the slot gets null and nothing is
        /// freed later.
        /// </summary>
        public unsafe UnicodeStringMarshaler(ushort** _to_object, string _from_object)
        {
            this._ip = Marshal.StringToHGlobalUni(_from_object);
            *((void**)_to_object) = this._ip.ToPointer();
        }

        private void reset()
        {
            reset_unexpected();
        }

        /// <summary>
        /// Zeroing _ip after the free makes repeated disposal harmless: a second call finds
        /// IntPtr.Zero and skips FreeHGlobal.
        /// </summary>
        private void reset_unexpected()
        {
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
                _ip = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Both branches free the same unmanaged copy, so explicit and finalizer-driven disposal
        /// behave the same.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.reset_unexpected();
            }
            else
            {
                this.reset_unexpected();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    };
}
