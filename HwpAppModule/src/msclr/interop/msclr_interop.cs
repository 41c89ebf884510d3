/*
 * Helper types for marshalling between managed and native code. marshal_context keeps a list of
 * objects and, when disposed, disposes each one in the list that implements IDisposable.
 * AnsiStringHolder releases a narrow-string buffer with the C runtime's free. UnicodeStringHolder
 * copies a managed string into an unmanaged UTF-16 buffer, gives the caller its address, and frees
 * the buffer when disposed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections.Generic;

namespace msclr.interop
{
	class context_node_base
	{
		public context_node_base() { }
		/// <summary>
		/// Static flag, initialised to true and shared by every holder type.
		/// </summary>
		public static bool _Needs_Context = true;
	}

     class marshal_context : IDisposable
        {
			/// <summary>
			/// Objects added here are disposed together; entries that do not implement IDisposable
			/// are skipped.
			/// </summary>
			internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();
			
			public marshal_context() { }

		private void Finalize()
             {
                 foreach (object _obj in _clean_up_list)
                 {
                     IDisposable _dispobj = _obj as IDisposable;

                     if (_dispobj != null)
                          _dispobj.Dispose();
                 }
		}
    /// <summary>
    /// Cleanup runs only when disposing is true; a call with false releases nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)				{ if (disposing) { Finalize();		}} 
    public void Dispose() 		{ Dispose(true); GC.SuppressFinalize( this);}
}

	class AnsiStringHolder :context_node_base , IDisposable 
	{
		unsafe sbyte* _ptr;

		[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern unsafe void free(void* _Block);

        unsafe void Finalize()
			{ free(_ptr); _ptr = null;
		}
    [HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose(bool disposing)				{ if (disposing) { Finalize();		} else { Finalize();	}} 
                
    public void Dispose() 		{ Dispose(true); GC.SuppressFinalize( this);}
    }

	class UnicodeStringHolder : context_node_base, IDisposable
	{ 
		public unsafe UnicodeStringHolder(ushort** _to_object, string _from_object)
		{ 
			// The string is copied into unmanaged memory, and the caller's pointer receives its
			// address. That pointer stays valid only until this holder is disposed.
			IntPtr _ip = Marshal.StringToHGlobalUni(_from_object);
			this._ip = _ip; 
			*_to_object = (ushort*)_ip.ToPointer(); 
		}
		private IntPtr _ip;

		void Finalize()
		{
			// The zero check and reset make a repeated Dispose free the buffer only once.
			if (_ip != IntPtr.Zero) 
			{ 
				Marshal.FreeHGlobal(_ip);
				_ip = IntPtr.Zero;
			}
		}
		
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)				{ if (disposing) { Finalize();		} else { Finalize();	}} 
                
	    public void Dispose() 		{ Dispose(true); GC.SuppressFinalize( this);}
	}
}
