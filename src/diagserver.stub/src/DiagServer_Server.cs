/*
 * Answers diagnostics test requests for the single attached observer without running any test.
 * Each start request is acknowledged as Accepted, and each stop request is answered straight away.
 */
using Ixvera.IFace.DiagI;
using Ixvera.Proglibs.Dus;

namespace Ixvera.Dvcprx.DiagServer
{
    internal partial class Server : IDiagnostics
    {
        /// <summary>
        /// Called from inside the Manager's scheduled callback, so it runs directly without
        /// scheduling again. It asserts that no observer is attached yet.
        /// </summary>
        internal void RegisterClient(IDiagnosticsObserver client)
        {
            var data = State.Get.InnerData;
            Dus.Assert(data.DiagnosticsObserverClient == null, "", "DUS");
            data.DiagnosticsObserverClient = client;
        }

        public void StartTestRequest(string testId, string resource, bool startInfoProvided, TestValue startInfo)
        {
            // The reply is sent from the scheduled callback, not from this call, and an observer
            // must already be attached.
            State.Get.ActiveObject.Schedule(() =>
            {
                var data = State.Get.InnerData;
                Dus.Assert(data.DiagnosticsObserverClient != null, "", "DUS");
                data.DiagnosticsObserverClient.StartTestRequestReady(testId, resource, StartTestResult.Accepted);
            });
        }

        public void StopTestRequest(string testId, string resource)
        {
            State.Get.ActiveObject.Schedule(() =>
            {
                var data = State.Get.InnerData;
                Dus.Assert(data.DiagnosticsObserverClient != null, "", "DUS");
                data.DiagnosticsObserverClient.StopTestReply(testId, resource);
            });
        }

        public void UnregisterClient(IDiagnosticsObserver client)
        {
            // Detaches both the observer and the recorded Server, so a later RegisterClient passes
            // its asserts again.
            State.Get.ActiveObject.Schedule(() =>
            {
                State.Get.InnerData.DiagnosticsObserverClient = null;
                State.Get.InnerData.Server = null;
            });
        }
    }
}
