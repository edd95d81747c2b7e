/*
 * Runs the diagnostics module once as a file-based program: after Load, it registers a Printer
 * through the connector, sends two starts and a stop, then calls Unload, and Printer writes each
 * reply it gets to the console.
 */
#:project ../src/diagserver.stub/DiagServer.csproj
#:property PublishAot=false
// Does the Pri2 host's part: loads the module, serves one client, unloads it.
using Ixvera.IFace.DiagI;

var module = new Ixvera.Dvcprx.DiagServer.Module();
module.Load();
// Server stays null until RegisterServer runs, so this call has to follow Load.
var server = DiagnosticsManagementConnector.Server.RegisterClient(new Printer());
server.StartTestRequest("T1", "fan", false, null);
server.StartTestRequest("T2", "disk", true, new TestValue());
server.StopTestRequest("T1", "fan");
module.Unload();

class Printer : IDiagnosticsObserver
{
    public void StartTestRequestReady(string testId, string resource, StartTestResult result)
    {
        Console.WriteLine($"StartTestRequestReady {testId} {resource} {result}");
    }

    public void StopTestReply(string testId, string resource)
    {
        Console.WriteLine($"StopTestReply {testId} {resource}");
    }
}
