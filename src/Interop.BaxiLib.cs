/*
 * Declares the managed side of a COM component's event interface and of a hidden internal
 * interface, plus one delegate type for each event and a sink class that receives the events. When
 * the component raises an event through IDispatch, the runtime calls the matching method on
 * _IBaxiCtrlEvents_SinkHelper by DispId. That method then invokes the delegate stored in the
 * matching public field, if one is set. Each event has its own field, so handlers for different
 * events never share state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.BaxiLib
{

    /// <summary>
    /// _IBaxiCtrlEvents
    /// </summary>
    [ComImport()]
    [Guid("A299CCFB-5BED-41DB-9EC4-28BF43DA98C5")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IBaxiCtrlEvents
    {

        /// <summary>
        /// The interface is IDispatch-only, so the component calls members by DispId. These numbers
        /// must match the component's type library, and renumbering them would route events to the
        /// wrong method. This event has no parameters; the DispId 9 variant delivers its text as an
        /// argument instead.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OnDisplayText();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OnPrinterText();

        /// <summary>
        /// Result and IssuerID arrive as 16-bit shorts, so only values from -32768 to 32767 can be
        /// carried, and the sink passes them on unchanged.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OnLocalMode([In()] short Result, [In()] short IssuerID);

        /// <summary>
        /// The single Status short is the only data this event carries, and handlers receive it
        /// unconverted.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OnStatus([In()] short Status);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OnError();

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OnSendDataReceived();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OnRcvB2B();

        /// <summary>
        /// The response is marshaled from a COM BSTR into a managed string; a null BSTR becomes
        /// null rather than an empty string.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OnStdRsp([MarshalAs(UnmanagedType.BStr)] string resp);

        /// <summary>
        /// Each of the V2 variants at DispIds 9, 10 and 11 carries its payload as a BSTR argument,
        /// whereas the events at DispIds 1, 2 and 6 take no arguments at all.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OnDisplayText_V2([In()][MarshalAs(UnmanagedType.BStr)] string text);

        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OnPrinterText_V2([In()][MarshalAs(UnmanagedType.BStr)] string text);

        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OnSendDataReceived_V2([In()][MarshalAs(UnmanagedType.BStr)] string data);
    }

    /// <summary>
    /// _IBaxiInternal
    /// </summary>
    [ComImport()]
    [Guid("AF3EF9AD-4A77-4E9A-BDAD-7722EDB2E84A")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _IBaxiInternal
    {

        /// <summary>
        /// This interface derives from IUnknown, so calls go through the vtable in declaration
        /// order rather than by DispId. Reordering or inserting Kick methods would make each call
        /// land in a different native slot.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KickOnDisplayText();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KickOnPrintText();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KickOnLocalMode();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KickOnError();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KickOnSendDataReceived();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KickOnRcvB2B();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KickOnStdRsp();
    }

    /// <summary>
    /// _IBaxiCtrlEvents_OnDisplayTextEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBaxiCtrlEvents_OnDisplayTextEventHandler();

    /// <summary>
    /// _IBaxiCtrlEvents_OnDisplayText_V2EventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBaxiCtrlEvents_OnDisplayText_V2EventHandler([In()][MarshalAs(UnmanagedType.BStr)] string text);

    /// <summary>
    /// _IBaxiCtrlEvents_OnErrorEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBaxiCtrlEvents_OnErrorEventHandler();

    /// <summary>
    /// _IBaxiCtrlEvents_OnLocalModeEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBaxiCtrlEvents_OnLocalModeEventHandler([In()] short Result, [In()] short IssuerID);

    /// <summary>
    /// _IBaxiCtrlEvents_OnPrinterTextEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBaxiCtrlEvents_OnPrinterTextEventHandler();

    /// <summary>
    /// _IBaxiCtrlEvents_OnPrinterText_V2EventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBaxiCtrlEvents_OnPrinterText_V2EventHandler([In()][MarshalAs(UnmanagedType.BStr)] string text);

    /// <summary>
    /// _IBaxiCtrlEvents_OnRcvB2BEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBaxiCtrlEvents_OnRcvB2BEventHandler();

    /// <summary>
    /// _IBaxiCtrlEvents_OnSendDataReceivedEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBaxiCtrlEvents_OnSendDataReceivedEventHandler();

    /// <summary>
    /// _IBaxiCtrlEvents_OnSendDataReceived_V2EventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBaxiCtrlEvents_OnSendDataReceived_V2EventHandler([In()][MarshalAs(UnmanagedType.BStr)] string data);

    /// <summary>
    /// _IBaxiCtrlEvents_OnStatusEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBaxiCtrlEvents_OnStatusEventHandler([In()] short Status);

    /// <summary>
    /// _IBaxiCtrlEvents_OnStdRspEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBaxiCtrlEvents_OnStdRspEventHandler([MarshalAs(UnmanagedType.BStr)] string resp);

    /// <summary>
    /// _IBaxiCtrlEvents_SinkHelper
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IBaxiCtrlEvents_SinkHelper : _IBaxiCtrlEvents
    {
        /// <summary>
        /// Holds one delegate per event. A null field means that event is silently dropped, because
        /// every forwarding method below uses a null-conditional invoke. Assigning to a field
        /// replaces any earlier handler, while += combines handlers.
        /// </summary>
        public _IBaxiCtrlEvents_OnDisplayTextEventHandler m_OnDisplayTextDelegate;
        public _IBaxiCtrlEvents_OnPrinterTextEventHandler m_OnPrinterTextDelegate;
        public _IBaxiCtrlEvents_OnLocalModeEventHandler m_OnLocalModeDelegate;
        public _IBaxiCtrlEvents_OnStatusEventHandler m_OnStatusDelegate;
        public _IBaxiCtrlEvents_OnErrorEventHandler m_OnErrorDelegate;
        public _IBaxiCtrlEvents_OnSendDataReceivedEventHandler m_OnSendDataReceivedDelegate;
        public _IBaxiCtrlEvents_OnRcvB2BEventHandler m_OnRcvB2BDelegate;
        public _IBaxiCtrlEvents_OnStdRspEventHandler m_OnStdRspDelegate;
        public _IBaxiCtrlEvents_OnDisplayText_V2EventHandler m_OnDisplayText_V2Delegate;
        public _IBaxiCtrlEvents_OnPrinterText_V2EventHandler m_OnPrinterText_V2Delegate;
        public _IBaxiCtrlEvents_OnSendDataReceived_V2EventHandler m_OnSendDataReceived_V2Delegate;
        public int m_dwCookie;

        /// <summary>
        /// ?.Invoke reads the field once, so another thread clearing the handler between the null
        /// check and the call cannot cause a NullReferenceException. An exception thrown by the
        /// handler is not caught here.
        /// </summary>
        public void OnDisplayText()
        {
            m_OnDisplayTextDelegate?.Invoke();
        }

        public void OnPrinterText()
        {
            m_OnPrinterTextDelegate?.Invoke();
        }

        /// <summary>
        /// Arguments keep their order; for example, OnLocalMode(0, 5) calls the handler with Result
        /// 0 and IssuerID 5.
        /// </summary>
        public void OnLocalMode([In()] short Result, [In()] short IssuerID)
        {
            m_OnLocalModeDelegate?.Invoke(Result, IssuerID);
        }

        public void OnStatus([In()] short Status)
        {
            m_OnStatusDelegate?.Invoke(Status);
        }

        public void OnError()
        {
            m_OnErrorDelegate?.Invoke();
        }

        public void OnSendDataReceived()
        {
            m_OnSendDataReceivedDelegate?.Invoke();
        }

        public void OnRcvB2B()
        {
            m_OnRcvB2BDelegate?.Invoke();
        }

        /// <summary>
        /// resp is forwarded exactly as marshaled, with no check for null or empty, so the handler
        /// sees null whenever the component passes a null BSTR.
        /// </summary>
        public void OnStdRsp([MarshalAs(UnmanagedType.BStr)] string resp)
        {
            m_OnStdRspDelegate?.Invoke(resp);
        }

        public void OnDisplayText_V2([In()][MarshalAs(UnmanagedType.BStr)] string text)
        {
            m_OnDisplayText_V2Delegate?.Invoke(text);
        }

        public void OnPrinterText_V2([In()][MarshalAs(UnmanagedType.BStr)] string text)
        {
            m_OnPrinterText_V2Delegate?.Invoke(text);
        }

        /// <summary>
        /// Like every forwarder in this class it returns void, so a handler has no way to send a
        /// result back to the component through this call.
        /// </summary>
        public void OnSendDataReceived_V2([In()][MarshalAs(UnmanagedType.BStr)] string data)
        {
            m_OnSendDataReceived_V2Delegate?.Invoke(data);
        }
    }
}
