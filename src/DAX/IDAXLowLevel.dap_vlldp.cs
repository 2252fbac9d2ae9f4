/*
 * Second low-level COM interface, with the same write-only style of one setter per parameter.
 * Unlike the dap_25 interface, none of its array setters take a band count, so the lengths come
 * only from the SAFEARRAYs themselves. Here int32_t aliases Int32 and DWORD aliases UInt32.
 */
using System;
using System.Runtime.InteropServices;

using DWORD = System.UInt32;
using BOOL = System.Int32;
using size_t = System.Int32;
using int32_t = System.Int32;

namespace DAX
{

#pragma warning disable 108

    [Guid("9CE8AE02-208C-4B51-8742-9EB9F67CA998")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDAXLowLevel_dap_vlldp
    {
        // dap_vlldp functions
        void SetVLLDPDisable([In] DWORD value);

        void SetVLLDPForceBypass([In] DWORD value);

        void dap_vlldp_system_gain_set(
            [In] int32_t value);

        void dap_vlldp_postgain_set(
            [In] int32_t value);

        void dap_vlldp_audio_optimizer_enable_set(
            [In] DWORD value);

        void dap_vlldp_audio_optimizer_gains_set(
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int32_t[] p_gains);

        void dap_vlldp_regulator_speaker_distortion_enable_set(
            [In] DWORD value);

        /// <summary>
        /// Overdrive, timbre preservation and relaxation are DWORD here, whereas the dap_25
        /// counterparts take signed LONG.
        /// </summary>
        void dap_vlldp_regulator_overdrive_set(
            [In] DWORD value);

        void dap_vlldp_regulator_timbre_preservation_set(
            [In] DWORD value);

        void dap_vlldp_regulator_relaxation_amount_set(
            [In] DWORD value);

        /// <summary>
        /// High and low thresholds are two separate arrays, in that order.
        /// </summary>
        void dap_vlldp_regulator_thresholds_set(
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int32_t[] p_high_thresholds,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int32_t[] p_low_thresholds);

        void dap_vlldp_regulator_isolated_bands_set(
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int32_t[] p_isolated_bands);
    };

#pragma warning restore 108

}
