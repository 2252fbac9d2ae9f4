/*
 * COM interface for attaching and detaching an IDAXEvent callback, reading the API process ID and
 * API status, and reporting which client process is active.
 */
using System;
using System.Runtime.InteropServices;

namespace DAX
{
    [Guid("12796DDF-A464-4709-8B85-5BD049A3CF3F")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDAXAdvanced
    {
        void RegisterCallback(IDAXEvent callback);
        void UnregisterCallback();
        Int32 GetAPIProcessID();
        Int32 GetAPIStatus();
        void SetClientActive(Int32 clientProcessID);
    };
}
