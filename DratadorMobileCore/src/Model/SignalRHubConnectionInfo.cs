/*
 * Holds the URL used to open a SignalR hub connection.
 */
namespace Dratador.Mobile.Core.Model
{
    public class SignalRHubConnectionInfo
    {
        public string HubConnectionURL { get; set; }
    }
}
