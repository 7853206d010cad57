// Stand-in for the BaxiCtrl COM control, which drives a payment terminal: a Windows device that
// cannot run here. It plays the control's connection point and its Kick triggers; Fire is the
// terminal's side, raising an event on every advised sink by its DispId, as IDispatch routes it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Interop.BaxiLib;

namespace BaxiLib
{

    /// <summary>
    /// BaxiCtrl
    /// </summary>
    public sealed class BaxiCtrl : _IBaxiInternal, IConnectionPointContainer, IConnectionPoint
    {
        private readonly Dictionary<int, object> sinks = new Dictionary<int, object>();
        private readonly Dictionary<int, object[]> fired = new Dictionary<int, object[]>();
        private int lastCookie;

        public void Fire(int dispId, params object[] args)
        {
            var member = typeof(_IBaxiCtrlEvents).GetMethods()
                .Single(m => m.GetCustomAttribute<DispIdAttribute>().Value == dispId);
            fired[dispId] = args;
            foreach (var sink in sinks.Values)
            {
                member.Invoke(sink, args);
            }
        }

        private void Kick(int dispId)
        {
            if (fired.TryGetValue(dispId, out var args))
            {
                Fire(dispId, args);
            }
        }

        public void KickOnDisplayText()
        {
            Kick(1);
        }

        public void KickOnPrintText()
        {
            Kick(2);
        }

        public void KickOnLocalMode()
        {
            Kick(3);
        }

        public void KickOnError()
        {
            Kick(5);
        }

        public void KickOnSendDataReceived()
        {
            Kick(6);
        }

        public void KickOnRcvB2B()
        {
            Kick(7);
        }

        public void KickOnStdRsp()
        {
            Kick(8);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_IBaxiCtrlEvents).GUID)
            {
                throw new COMException("No connection point for this interface", unchecked((int)0x80040200));
            }
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++lastCookie;
            sinks[pdwCookie] = pUnkSink;
        }

        public void Unadvise(int dwCookie)
        {
            // In this stub an unknown cookie is silently ignored, whereas a COM connection point
            // returns CONNECT_E_NOCONNECTION.
            sinks.Remove(dwCookie);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This stub throws here, whereas a COM connection point returns the IID of its outgoing
        /// interface.
        /// </summary>
        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotSupportedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotSupportedException();
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
    }
}
