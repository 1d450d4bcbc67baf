using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;

namespace Dratador.Mobile.Core.SignalR
{
    /// <summary>
    /// The SignalR connection and hub proxy that a hub client builds on: set the url, proxy name
    /// and tracing, call Init, register the proxy's handlers, then StartHubInternal.
    /// </summary>
    public abstract class BaseHubClient
    {
        protected HubConnection _hubConnection;
        protected IHubProxy _myHubProxy;

        public event EventHandler hubConnectionClosedEvent;

        public string HubConnectionUrl { get; set; }
        public string HubProxyName { get; set; }
        public TraceLevels HubTraceLevel { get; set; }
        public TextWriter HubTraceWriter { get; set; }

        public IHubProxy HubProxy
        {
            get { return _myHubProxy; }
        }

        public ConnectionState State
        {
            get { return _hubConnection == null ? ConnectionState.Disconnected : _hubConnection.State; }
        }

        /// <summary>
        /// Builds a new connection on HubConnectionUrl and its proxy; it does not connect.
        /// </summary>
        protected void Init()
        {
            _hubConnection = new HubConnection(HubConnectionUrl, true);
            _hubConnection.TraceLevel = HubTraceLevel;
            if (HubTraceWriter != null)
                _hubConnection.TraceWriter = HubTraceWriter;
            _myHubProxy = _hubConnection.CreateHubProxy(HubProxyName);
            _hubConnection.Closed += () => hubConnectionClosedEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void StartHub()
        {
            Init();
        }

        protected async Task StartHubInternal()
        {
            try
            {
                await _hubConnection.Start();
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        public void CloseHub()
        {
            _hubConnection?.Stop();
        }

        public void PostException(Exception Message)
        {
            MvvmCross.Mvx.IoCProvider.Resolve<Dratador.Mobile.Core.Contracts.Services.IMainService>().PostExceptionInfo(Message);
        }
    }
}
