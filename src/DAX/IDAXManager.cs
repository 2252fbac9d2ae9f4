/*
 * Main COM interface, declared dual so it can be called through its vtable or late-bound through
 * IDispatch. It holds the top-level settings as read-write properties and the GEQ levels as an
 * Int32 array, with a reset and a maximum-range query. It also lists device modes by index, each
 * with a name and an icon, and provides operator info and a capability report. Initialize takes a
 * user name and returns bool.
 */
using System;
using System.Runtime.InteropServices;

namespace DAX
{
    [Guid("ABBF0360-C1A8-4A1E-AB6B-B12BE93DBCEB")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDAXManager
    {
        bool Initialize(String userName);

        bool FentetiaEnable { get; set; }
        Int32 ActiveProfile { get; set; }
        Int32 SurroundVirtualizerEnable { get; set; }
        Int32 DialogEnhancerEnable { get; set; }
        Int32 VolumeLevelerEnable { get; set; }
        Int32 BassEnhancerEnable { get; set; }

        Int32[] GEQLevels { get; set; }
        void ResetGEQ();

        Int32 DeviceMode { get; }
        Int32 DeviceModeCount { get; }
        String GetDeviceModeName(Int32 index);
        String GetDeviceModeIcon(Int32 index);

        String OperatorInfo { get; }

        /// <summary>
        /// Reports thirteen capability flags, each as a 16-bit integer rather than bool.
        /// </summary>
        void GetSystemCapabilities(
            out Int16 MediaIntelligenceEnabled,
            out Int16 VolumeLevelerEnabled,
            out Int16 DialogEnchancerEnabled,
            out Int16 VirtualBassEnabled,
            out Int16 BassEnchancerEnabled,
            out Int16 SpeakerVirtualizerEnabled,
            out Int16 HeadphoneVirtualizerEnabled,
            out Int16 GEQEnabled,
            out Int16 IEQEnabled,
            out Int16 AudioOptimizerEnabled,
            out Int16 AudioRegulatorEnabled,
            out Int16 SurroundDecoderEnabled,
            out Int16 VolumeMaximizerEnabled);

        Int32 GetGEQMaximumRange();
    };
}
