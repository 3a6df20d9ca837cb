/*
 * Extends the ONVIF client so that disposing it shuts down the underlying device client once: a
 * graceful close when its communication state allows, and an abort otherwise. Dispose reads the
 * state through GetDeviceClientState, then calls CloseDeviceClient. Any failure, including a
 * failed state read, goes to AbortDeviceClientQuietly, which logs the reason and swallows abort
 * errors. The protected virtual hooks let a subclass replace state reading, closing and aborting.
 */
using SolriRex.Onvif;
using SolriRex.Onvif.Device;
using SolriRex.Onvif.Media;
using SolriRex.Onvif.Media2;
using SolriRex.Onvif.Common;
using Device = SolriRex.Onvif.Device.DeviceClient;

namespace EvvaZa.Core
{
    public class CustomQuickOnvifClient : OnvifClient, IDisposable
    {
        /// <summary>
        /// Starts at 0; the first Dispose call sets it to 1, and later calls see 1 and return.
        /// </summary>
        private int _disposeState;

        public CustomQuickOnvifClient(OnvifClientOptions options) : base(options)
        {
        }

        public void Dispose()
        {
            // Interlocked.Exchange makes the check and the set one atomic step, so concurrent
            // Dispose calls run the shutdown only once.
            if (Interlocked.Exchange(ref _disposeState, 1) != 0)
            {
                return;
            }

            var deviceClient = DeviceClient;
            if (deviceClient == null)
            {
                return;
            }

            System.ServiceModel.CommunicationState state;
            try
            {
                state = GetDeviceClientState(deviceClient);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                AbortDeviceClientQuietly(deviceClient, $"failed to read client state: {ex}");
                return;
            }

            // A client already closed or closing needs no further work.
            if (state == System.ServiceModel.CommunicationState.Closed ||
                state == System.ServiceModel.CommunicationState.Closing)
            {
                return;
            }

            // A faulted WCF channel cannot be closed gracefully because Close would throw, so it
            // is aborted directly.
            if (state == System.ServiceModel.CommunicationState.Faulted)
            {
                AbortDeviceClientQuietly(deviceClient, "client is faulted");
                return;
            }

            try
            {
                CloseDeviceClient(deviceClient);
            }
            catch (ThreadInterruptedException ex)
            {
                Logging.Debug(ex);
                AbortDeviceClientQuietly(deviceClient, $"DeviceClient.Close was interrupted: {ex}");
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                AbortDeviceClientQuietly(deviceClient, $"DeviceClient.Close timed out: {ex}");
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                Logging.Debug(ex);
                AbortDeviceClientQuietly(deviceClient, $"DeviceClient.Close failed: {ex}");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                AbortDeviceClientQuietly(deviceClient, $"DeviceClient.Close failed unexpectedly: {ex}");
            }
        }

        protected virtual System.ServiceModel.CommunicationState GetDeviceClientState(DeviceClient deviceClient)
        {
            return deviceClient.State;
        }

        protected virtual void CloseDeviceClient(DeviceClient deviceClient)
        {
            deviceClient.Close();
        }

        protected virtual void AbortDeviceClient(DeviceClient deviceClient)
        {
            deviceClient.Abort();
        }

        /// <summary>
        /// Logs the reason before aborting; an exception from the abort is logged as a warning and
        /// not rethrown, so Dispose does not throw from here.
        /// </summary>
        private void AbortDeviceClientQuietly(DeviceClient deviceClient, string reason)
        {
            Logging.Debug($"[ONVIF SolriRex] {nameof(CustomQuickOnvifClient)}: {reason}");

            try
            {
                AbortDeviceClient(deviceClient);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"[ONVIF SolriRex] {nameof(CustomQuickOnvifClient)}: aborting client failed: {ex}");
            }
        }
    }
}
