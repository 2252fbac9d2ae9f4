/*
 * COM interface for usage tracking that records a feature change, starts timing a named feature
 * within a group, stops timing by group alone, and reads or sets an integer tracking state.
 */
using System;
using System.Runtime.InteropServices;

namespace DAX
{
    [Guid("5C0DF535-797F-4A29-8772-AA24BDAA267B")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDAXDataTrackInterface
    {
        void TrackFeatureChange(String featureName);
        void TrackFeatureTime(String featureGroup, String featureName);
        void TrackFeatureTimeStop(String featureGroup);

        Int32 GetTrackState();
        void SetTrackState(Int32 state);
    };
}
