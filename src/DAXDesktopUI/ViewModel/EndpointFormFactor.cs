/*
 * Audio endpoint form factors with fixed values; the uint base matches the formFactor value
 * returned by IDAXEndpoint.GetEndpointData.
 */
namespace DAXDesktopUI.ViewModel
{
    // Values copied from mmdeviceapi.h enum EndpointFormFactor
    public enum EndpointFormFactor : uint
    {
        RemoteNetworkDevice = 0,
        Speakers = 1,
        LineLevel = 2,
        Headphones = 3,
        Microphone = 4,
        Headset = 5,
        Handset = 6,
        UnknownDigitalPassthrough = 7,
        SPDIF = 8,
        DigitalAudioDisplayDevice = 9,
        UnknownFormFactor = 10,
        /// <summary>
        /// Equals the number of members above it and is not a form factor itself.
        /// </summary>
        EndpointFormFactor_enum_count = 11
    };
}
