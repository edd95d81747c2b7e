using Ixvera.IFace.DiagI;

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
            var s = new Server();
            State.Get.ActiveObject.Schedule(() =>
            {
                var q = State.Get.InnerData;
                Ixvera.Proglibs.Dus.Dus.Assert(q.Server == null, "", "DUS");
                q.Server = s;
                s.RegisterClient(client);
            });
            return s;
        }
    }
}
