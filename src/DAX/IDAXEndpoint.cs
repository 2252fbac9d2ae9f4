/*
 * COM interface that lists audio endpoints and peripherals by integer index, each with a count and
 * a per-index data query. It also exposes a read-write selected endpoint and a peripheral
 * selection that is set and read per endpoint index.
 */
using System;
using System.Runtime.InteropServices;

namespace DAX
{
    [Guid("6F594EBD-57E0-46D9-B31C-7CF25040EF81")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDAXEndpoint
    {
        Int32 EndpointCount
        {
            get;
        }

        /// <summary>
        /// formFactor has the same unsigned 32-bit type as the EndpointFormFactor enum, so it can
        /// be cast to it; friendlyName arrives as a BSTR.
        /// </summary>
        void GetEndpointData(
            Int32 nIndex,
            [MarshalAs(UnmanagedType.BStr)] out String friendlyName,
            out UInt32 formFactor,
            out Boolean offloaded,
            out Boolean defaultDevice);

        Int32 SelectedEndpoint
        {
            get;
            set;
        }

        Int32 PeripheralCount
        {
            get;
        }

        void GetPeripheralData(Int32 index,
            [MarshalAs(UnmanagedType.BStr)] out String brand,
            [MarshalAs(UnmanagedType.BStr)] out String model,
            [MarshalAs(UnmanagedType.SafeArray)] out Byte[] deviceBitmap);

        void SelectPeripheral(
            [In] Int32 endpointIndex,
            [In] Int32 periferalIndex);

        Int32 GetSelectedPeripheral(Int32 endpointIndex);
    };

}
