/*
 * Judges connectivity only from local interface state. It keeps the non-loopback interfaces that
 * are up, then can require at least one of them, and at least one with a gateway.
 */
using System.Linq;
using System.Net.NetworkInformation;

namespace BatteryCheckBL
{
    /// <summary>
    /// Tells from the machine's own network interfaces, without sending anything, whether it
    /// has a usable connection.
    /// </summary>
    public class InternetConnect
    {
        public bool IsConnectionAllowed(bool checkInterfaceUp, bool checkGateway)
        {
            NetworkInterface[] upInterfaces = NetworkInterface.GetAllNetworkInterfaces()
                .Where(adapter => adapter.OperationalStatus == OperationalStatus.Up
                    && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .ToArray();

            if (checkInterfaceUp && upInterfaces.Length == 0)
            {
                return false;
            }
            // With only checkGateway set and no interface up, Any is false, so this still returns
            // false.
            if (checkGateway && !upInterfaces.Any(adapter => adapter.GetIPProperties().GatewayAddresses.Count > 0))
            {
                return false;
            }
            // With both flags false, the result is always true.
            return true;
        }
    }
}
