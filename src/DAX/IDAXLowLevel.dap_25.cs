/*
 * Low-level COM interface that sets one processing parameter per call, and every method is
 * write-only with no return value. The aliases map Win32 names onto .NET types: DWORD is UInt32,
 * while BOOL and LONG are both Int32, so flags cross as 32-bit integers rather than marshaled
 * bools. Multi-band settings pass a band count plus parallel arrays, each marshaled as a SAFEARRAY
 * tagged VT_I4, including the unsigned frequency arrays. The interface is IUnknown-based, so the
 * native side finds methods by vtable position and their order here is part of the contract.
 */
using System;
using System.Runtime.InteropServices;

using DWORD = System.UInt32;
using BOOL = System.Int32;
using LONG = System.Int32;

namespace DAX
{

#pragma warning disable 108

    /// <summary>
    /// The GUID is the IID COM uses to find this interface and has to equal the one the native
    /// component implements.
    /// </summary>
    [Guid("B94AF6F3-C3F7-423A-86B9-D94393826FB7")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDAXLowLevel_dap_25
    {
        /// <summary>
        /// The disable and force-bypass switches take DWORD, unlike the BOOL-typed enables below,
        /// so they cross as unsigned 32-bit values.
        /// </summary>
        void SetDAP25Disable([In] DWORD value);

        void SetDAP25ForceBypass([In] DWORD value);

        void SetSurroundVirtualizerEnable([In] BOOL value);

        void SetHeightVirtualizerEnable([In] BOOL value);

        void dap_cpdp_audio_optimizer_enable_set(
            [In] BOOL value);

        /// <summary>
        /// One frequency array is shared by ten gain arrays, gains0 through gains9; bandsNum
        /// travels separately, and nothing in the declaration ties it to the array lengths.
        /// </summary>
        void dap_cpdp_audio_optimizer_bands_set(
            [In] Int32 bandsNum,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] DWORD[] freqs,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains0,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains1,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains2,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains3,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains4,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains5,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains6,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains7,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains8,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains9);

        void dap_cpdp_bass_enhancer_enable_set(
            [In] BOOL value);

        void dap_cpdp_bass_enhancer_boost_set(
            [In] LONG value);

        void dap_cpdp_bass_enhancer_width_set(
            [In] LONG value);

        /// <summary>
        /// Cutoff frequencies are unsigned DWORD values, while boost and width above are signed
        /// LONG values.
        /// </summary>
        void dap_cpdp_bass_enhancer_cutoff_frequency_set(
            [In] DWORD value);

        void dap_cpdp_bass_extraction_enable_set(
            [In] BOOL value);

        void dap_cpdp_bass_extraction_cutoff_frequency_set(
            [In] DWORD value);

        void dap_cpdp_calibration_boost_set(
            [In] LONG value);

        void dap_cpdp_de_enable_set(
            [In] BOOL value);

        void dap_cpdp_de_amount_set(
            [In] LONG value);

        void dap_cpdp_de_ducking_set(
            [In] LONG value);

        void dap_cpdp_graphic_equalizer_enable_set(
            [In] BOOL value);

        /// <summary>
        /// Same count-plus-arrays shape as the audio optimizer call, but with a single gains array
        /// beside the frequency array.
        /// </summary>
        void dap_cpdp_graphic_equalizer_bands_set(
            [In] Int32 bandsNum,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] DWORD[] freqs,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains);

        /// <summary>
        /// Although named a mode, the value is typed BOOL, so it is passed as a 32-bit integer.
        /// </summary>
        void dap_cpdp_height_filter_mode_set(
            [In] BOOL value);

        void dap_cpdp_ieq_enable_set(
            [In] BOOL value);

        void dap_cpdp_ieq_amount_set(
            [In] LONG value);

        void dap_cpdp_ieq_bands_set(
            [In] Int32 bandsNum,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] DWORD[] freqs,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains);

        /// <summary>
        /// The five steering switches that follow are separate BOOL setters, each changed on its
        /// own.
        /// </summary>
        void dap_cpdp_mi2dialog_enhancer_steering_enable_set(
            [In] BOOL value);

        void dap_cpdp_mi2dv_leveler_steering_enable_set(
            [In] BOOL value);

        void dap_cpdp_mi2ieq_steering_enable_set(
            [In] BOOL value);

        void dap_cpdp_mi2surround_compressor_steering_enable_set(
            [In] BOOL value);

        void dap_cpdp_mi2virt_steering_enable_set(
            [In] BOOL value);

        /// <summary>
        /// Post-gain and pre-gain are signed LONG values, so negative gains can be passed.
        /// </summary>
        void dap_cpdp_postgain_set(
            [In] LONG value);

        void dap_cpdp_pregain_set(
            [In] LONG value);

        void dap_cpdp_process_optimizer_enable_set(
            [In] BOOL value);

        void dap_cpdp_process_optimizer_bands_set(
            [In] Int32 bandsNum,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] DWORD[] freqs,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] gains);

        void dap_cpdp_regulator_enable_set(
            [In] BOOL value);

        void dap_cpdp_regulator_speaker_distortion_enable_set(
            [In] BOOL value);

        void dap_cpdp_regulator_overdrive_set(
            [In] LONG value);

        void dap_cpdp_regulator_relaxation_amount_set(
            [In] LONG value);

        void dap_cpdp_regulator_timbre_preservation_set(
            [In] LONG value);

        /// <summary>
        /// Regulator tuning uses one frequency array with three parallel LONG arrays, low, high and
        /// isolated, plus a separate band count.
        /// </summary>
        void dap_cpdp_regulator_tuning_set(
            [In] Int32 bandsNum,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] DWORD[] freqs,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] tuning_low,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] tuning_high,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] tuning_isolated);

        void dap_cpdp_surround_decoder_enable_set(
            [In] BOOL value);

        void dap_cpdp_surround_boost_set(
            [In] LONG value);

        void dap_cpdp_system_gain_set(
            [In] LONG value);

        void dap_cpdp_virtual_bass_mode_set(
            [In] BOOL value);

        /// <summary>
        /// Low and high frequencies are passed as two separate LONG arguments rather than an array;
        /// src_freqs_set below has the same shape.
        /// </summary>
        void dap_cpdp_virtual_bass_mix_freqs_set(
            [In] LONG low_freq,
            [In] LONG high_freq);

        void dap_cpdp_virtual_bass_overall_gain_set(
            [In] LONG value);

        void dap_cpdp_virtual_bass_slope_gain_set(
            [In] LONG value);

        void dap_cpdp_virtual_bass_src_freqs_set(
            [In] LONG low_freq,
            [In] LONG high_freq);

        /// <summary>
        /// The element count comes first as subgains_size, and the array itself is a VT_I4
        /// SAFEARRAY.
        /// </summary>
        void dap_cpdp_virtual_bass_subgains_set(
            [In] Int32 subgains_size,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] LONG[] subgains);

        /// <summary>
        /// The front, height and surround speaker angles are all unsigned DWORD values.
        /// </summary>
        void dap_cpdp_virtualizer_front_speaker_angle_set(
            [In] DWORD value);

        void dap_cpdp_virtualizer_height_speaker_angle_set(
            [In] DWORD value);

        void dap_cpdp_virtualizer_surround_speaker_angle_set(
            [In] DWORD value);

        void dap_cpdp_volmax_boost_set(
            [In] LONG value);

        void dap_cpdp_volume_leveler_enable_set(
            [In] BOOL value);

        void dap_cpdp_volume_leveler_amount_set(
            [In] LONG value);

        /// <summary>
        /// The leveler takes separate in and out targets as signed LONG values, alongside its
        /// enable and amount setters.
        /// </summary>
        void dap_cpdp_volume_leveler_in_target_set(
            [In] LONG value);

        void dap_cpdp_volume_leveler_out_target_set(
            [In] LONG value);

        void dap_cpdp_volume_modeler_enable_set(
            [In] BOOL value);

        void dap_cpdp_volume_modeler_calibration_set(
            [In] LONG value);
    };

#pragma warning restore 108

}
