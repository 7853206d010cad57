/*
 * Fills a sink helper with three console-printing delegates, advises it on the control's event
 * connection point, fires three events and replays the last standard response, then unadvises the
 * sink before one more event.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using BaxiLib;
using Interop.BaxiLib;

var control = new BaxiCtrl();
var sink = new _IBaxiCtrlEvents_SinkHelper
{
    m_OnDisplayText_V2Delegate = text => Console.WriteLine($"OnDisplayText_V2: {text}"),
    m_OnLocalModeDelegate = (result, issuerId) => Console.WriteLine($"OnLocalMode: Result={result} IssuerID={issuerId}"),
    m_OnStdRspDelegate = resp => Console.WriteLine($"OnStdRsp: {resp}"),
};

var events = typeof(_IBaxiCtrlEvents).GUID;
((IConnectionPointContainer)control).FindConnectionPoint(ref events, out var point);
point.Advise(sink, out sink.m_dwCookie);

control.Fire(9, "Insert card");
control.Fire(3, (short)1, (short)4);
control.Fire(8, "Approved 100.00");
((_IBaxiInternal)control).KickOnStdRsp();

point.Unadvise(sink.m_dwCookie);
// Unadvise removed the sink, so this event reaches no handler and prints nothing.
control.Fire(9, "Remove card");
Console.WriteLine("Unadvised.");
