/*
 * Exercises BaxiCtrl's event plumbing with xUnit. One test pins the declaration order of the Kick
 * members on _IBaxiInternal. The other two connect a sink helper through the connection point and
 * record, in call order, which delegates run as events are fired by DispId or replayed by a Kick.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using BaxiLib;
using Xunit;

namespace Interop.BaxiLib.Tests
{
    public class InteropTests
    {
        [Fact]
        public void KickMembersKeepTheirVtableOrder()
        {
            // GetMethods promises no order, so sorting by MetadataToken recovers the order in
            // which the members are declared.
            var names = typeof(_IBaxiInternal).GetMethods()
                .OrderBy(m => m.MetadataToken)
                .Select(m => m.Name);

            // Reordering, adding or removing a Kick member fails here; the seven names match
            // BaxiCtrl's Kick methods, which replay DispIds 1, 2, 3, 5, 6, 7 and 8.
            Assert.Equal(new[]
            {
                "KickOnDisplayText", "KickOnPrintText", "KickOnLocalMode", "KickOnError",
                "KickOnSendDataReceived", "KickOnRcvB2B", "KickOnStdRsp"
            }, names);
        }

        [Fact]
        public void EveryEventReachesItsDelegateByDispId()
        {
            var got = new List<string>();
            // All eleven delegates are set, so a missing or swapped DispId mapping shows up as a
            // missing or misplaced entry in got.
            var control = Advise(new _IBaxiCtrlEvents_SinkHelper
            {
                m_OnDisplayTextDelegate = () => got.Add("DisplayText"),
                m_OnPrinterTextDelegate = () => got.Add("PrinterText"),
                m_OnLocalModeDelegate = (result, issuerId) => got.Add($"LocalMode {result} {issuerId}"),
                m_OnStatusDelegate = status => got.Add($"Status {status}"),
                m_OnErrorDelegate = () => got.Add("Error"),
                m_OnSendDataReceivedDelegate = () => got.Add("SendDataReceived"),
                m_OnRcvB2BDelegate = () => got.Add("RcvB2B"),
                m_OnStdRspDelegate = resp => got.Add($"StdRsp {resp}"),
                m_OnDisplayText_V2Delegate = text => got.Add($"DisplayText_V2 {text}"),
                m_OnPrinterText_V2Delegate = text => got.Add($"PrinterText_V2 {text}"),
                m_OnSendDataReceived_V2Delegate = data => got.Add($"SendDataReceived_V2 {data}"),
            });

            control.Fire(1);
            control.Fire(2);
            // Arguments pass straight through to the delegate: DispId 3 with 1 and 42 must record
            // "LocalMode 1 42".
            control.Fire(3, (short)1, (short)42);
            control.Fire(4, (short)7);
            control.Fire(5);
            control.Fire(6);
            control.Fire(7);
            control.Fire(8, "rsp");
            control.Fire(9, "display");
            control.Fire(10, "printer");
            control.Fire(11, "data");

            Assert.Equal(new[]
            {
                "DisplayText", "PrinterText", "LocalMode 1 42", "Status 7", "Error", "SendDataReceived",
                "RcvB2B", "StdRsp rsp", "DisplayText_V2 display", "PrinterText_V2 printer", "SendDataReceived_V2 data"
            }, got);
        }

        [Fact]
        public void UnsetDelegateIsDroppedAndKickRaisesTheEventAgain()
        {
            var got = new List<string>();
            var control = Advise(new _IBaxiCtrlEvents_SinkHelper
            {
                m_OnPrinterTextDelegate = () => got.Add("PrinterText"),
                m_OnStdRspDelegate = resp => got.Add($"StdRsp {resp}"),
            });

            // Fire(1) targets the display text delegate, which is left unset; the expectation
            // holds only if that event is skipped with neither an entry nor an exception.
            control.Fire(1);
            control.Fire(2);
            // The Kick after this replays DispId 2 with the arguments stored by Fire(2), here
            // none, so PrinterText is recorded a second time.
            control.Fire(8, "rsp");
            ((_IBaxiInternal)control).KickOnPrintText();

            Assert.Equal(new[] { "PrinterText", "StdRsp rsp", "PrinterText" }, got);
        }

        /// <summary>
        /// Each call builds a new control, so the cookie written into the sink's m_dwCookie is 1.
        /// </summary>
        private static BaxiCtrl Advise(_IBaxiCtrlEvents_SinkHelper sink)
        {
            var control = new BaxiCtrl();
            var events = typeof(_IBaxiCtrlEvents).GUID;
            ((IConnectionPointContainer)control).FindConnectionPoint(ref events, out var point);
            point.Advise(sink, out sink.m_dwCookie);
            return control;
        }
    }
}
