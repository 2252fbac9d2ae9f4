/*
 * Spatial-audio counterpart of IDAXAdvanced: it reports whether spatial audio is supported and its
 * status, and attaches or detaches an IDAXEvent_Spatial callback.
 */
using System;
using System.Runtime.InteropServices;

namespace DAX
{
    [Guid("DBA33BC3-A619-49BF-B229-E2CABE0E04C9")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDAXAdvanced_Spatial
    {
        Boolean IsSpatialAudioSupported();
        Int32 GetSpatialAudioStatus();
        void RegisterCallback_Spatial(IDAXEvent_Spatial callback);
        void UnregisterCallback_Spatial();
    };
}
