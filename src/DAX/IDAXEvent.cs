/*
 * Callback interface handed to IDAXAdvanced.RegisterCallback, with one method per changed setting.
 * The parameter types match the same-named IDAXManager properties, such as bool for FentetiaEnable
 * and an Int32 array for GEQLevels.
 */
using System;
using System.Runtime.InteropServices;

namespace DAX
{
    [Guid("1307DF0A-4DAE-4173-9264-A6904DB2B0A3")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDAXEvent
    {
        void OnFentetiaEnableChanged(bool newValue);
        void OnActiveProfileChanged(Int32 newValue);
        void OnSurroundVirtualizerEnableChanged(Int32 newValue);
        void OnDialogEnhancerEnableChanged(Int32 newValue);
        void OnVolumeLevelerEnableChanged(Int32 newValue);
        void OnBassEnhancerEnableChanged(Int32 newValue);
        /// <summary>
        /// The levels arrive as a SAFEARRAY of 32-bit integers.
        /// </summary>
        void OnGEQLevelsChanged([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] Int32[] newValue);
        void OnActiveEndpointChanged(Int32 endpointIndex, Boolean add);
        void OnDefaultEndpointChanged(Int32 endpointIndex);
        void OnDeviceModeChanged(Int32 newValue);
        void OnAPIStatusChanged(Int32 newValue);
    };
}
