/*
 * Single-method callback passed to RegisterCallback_Spatial; it delivers the new status as the
 * same Int32 type that GetSpatialAudioStatus returns.
 */
using System;
using System.Runtime.InteropServices;

namespace DAX
{
    [Guid("D6C3F4A4-744B-415F-88DE-1FC890434174")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDAXEvent_Spatial
    {
        void OnSpatialAudioStatusChanged(Int32 newValue);
    };
}
