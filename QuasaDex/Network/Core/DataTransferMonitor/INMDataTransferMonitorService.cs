namespace QuasaDex.Network.Core.DataTransferMonitor
{
    /// <summary>
    /// Shows that data is being transferred, e.g. the network activity indicator (implemented by the platform).
    /// </summary>
    public interface INMDataTransferMonitorService
    {
        void StartDataTransfer();

        void StopDataTransfer();
    }
}
