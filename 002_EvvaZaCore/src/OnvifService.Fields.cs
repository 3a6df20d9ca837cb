/*
 * Declares the service's shared fields: five library wrapper references, a list and a type-keyed
 * dictionary for wrappers, and fixed timing, path, credential and speed constants.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using Newtonsoft.Json;
namespace EvvaZa.Core
{
    public partial class OnvifService : IOnvifService, INetworkProtocolDiscoveryService, IDisposable
    {
        private readonly IOnvifLibraryWrapper _sharpOnvifWrapper;
        private readonly IOnvifLibraryWrapper _onvifCoreWrapper;
        private readonly IOnvifLibraryWrapper _solriRexWrapper;
        private readonly IOnvifLibraryWrapper _xiaoFengWrapper;
        private readonly IOnvifLibraryWrapper _mictlanixWrapper;
        /// <summary>
        /// Readonly fixes only the reference, so the list's contents can still be changed and need
        /// not match the five fields above.
        /// </summary>
        private readonly List<IOnvifLibraryWrapper> _allWrappers;
        /// <summary>
        /// Dictionary keys are unique, so each OnvifLibraryType maps to at most one wrapper.
        /// </summary>
        private readonly Dictionary<OnvifLibraryType, IOnvifLibraryWrapper> _wrappersByType;
        private const int ValidateOrUpdateDeviceIPsConnectionTimeoutCapSeconds = 20;
        private const int ValidateOrUpdateDeviceIPsDiscoveryReserveSeconds = 15;
        private const int TestConnectionWrapperLaunchSpacingMilliseconds = 100;
        private const int EndpointOpenPortConnectTimeoutMilliseconds = 150;
        private const int EndpointProbeRequestTimeoutMilliseconds = 2500;
        private const int EndpointMaxDegreeOfParallelism = 64;
        private const string StandardOnvifPath = "/onvif/device_service";
        private const string LegacyDeviceInformationPath = "/deviceInformation/device_service";
        /// <summary>
        /// Public constants are copied into assemblies that read them, so changing these values
        /// requires rebuilding those callers.
        /// </summary>
        public const string NoAuthUsername = "NOUSERNAME";
        public const string NoAuthPassword = "NOPASSWORD";
        private const float ContinuousPulseEmulationDefaultSpeed = 0.8f;
        private const float ContinuousPulseEmulationMinSpeed = 0.65f;
    }
}
