/*
 * Exposes the diagnostics server to clients. Register and Unregister hook this manager into
 * DiagnosticsManagementConnector, and RegisterClient hands each caller a new Server and records it
 * in shared state.
 */
using Ixvera.IFace.DiagI;
using Ixvera.Proglibs.Dus;

namespace Ixvera.Dvcprx.DiagServer
{
    internal class Manager : IDiagnosticsManagement
    {
        public void Register()
        {
            DiagnosticsManagementConnector.RegisterServer(this);
        }

        public void Unregister()
        {
            DiagnosticsManagementConnector.UnregisterServer();
        }

        public IDiagnostics RegisterClient(IDiagnosticsObserver client)
        {
            var server = new Server();
            // The Server is returned at once, but it is stored and the client attached only later,
            // in the scheduled callback. The assert allows only one recorded Server at a time.
            State.Get.ActiveObject.Schedule(() =>
            {
                var data = State.Get.InnerData;
                Dus.Assert(data.Server == null, "", "DUS");
                data.Server = server;
                server.RegisterClient(client);
            });
            return server;
        }
    }
}
