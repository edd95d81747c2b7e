/*
 * Tests the diagnostics module through the connector: each test loads the module, registers itself
 * as the observer, sends requests through the returned IDiagnostics, and after Unload compares the
 * reply strings it collected. xUnit creates a new instance for each test, so module and replies
 * start empty every time, but the connector's Server is a static field shared by all tests.
 */
using System.Collections.Generic;
using Ixvera.Dvcprx.DiagServer;
using Ixvera.IFace.DiagI;
using Xunit;

public class ModuleTests : IDiagnosticsObserver
{
    private readonly List<string> replies = new List<string>();
    private readonly Module module = new Module();

    /// <summary>
    /// Formats each start reply the way the asserts expect it, so T1, fan and Accepted give "start
    /// T1 fan Accepted".
    /// </summary>
    void IDiagnosticsObserver.StartTestRequestReady(string testId, string resource, StartTestResult result)
    {
        this.replies.Add($"start {testId} {resource} {result}");
    }

    void IDiagnosticsObserver.StopTestReply(string testId, string resource)
    {
        this.replies.Add($"stop {testId} {resource}");
    }

    /// <summary>
    /// Load has to come first, because Server is read right after it and RegisterClient is called
    /// on it without a null check.
    /// </summary>
    private IDiagnostics Load()
    {
        this.module.Load();
        return DiagnosticsManagementConnector.Server.RegisterClient(this);
    }

    [Fact]
    public void LoadServesTheManagerAndUnloadWithdrawsIt()
    {
        this.module.Load();
        Assert.NotNull(DiagnosticsManagementConnector.Server);
        this.module.Unload();
        Assert.Null(DiagnosticsManagementConnector.Server);
    }

    [Fact]
    public void EachStartIsAcceptedInOrderAndASecondClientIsRefused()
    {
        var server = this.Load();
        // Used only for its replies list; this instance's own module is never loaded.
        var second = new ModuleTests();
        DiagnosticsManagementConnector.Server.RegisterClient(second);
        server.StartTestRequest("T1", "fan", false, null);
        server.StartTestRequest("T2", "disk", true, new TestValue());
        this.module.Unload();
        Assert.Equal(new[] { "start T1 fan Accepted", "start T2 disk Accepted" }, this.replies);
        Assert.Empty(second.replies);
    }

    [Fact]
    public void StopIsAnswered()
    {
        this.Load().StopTestRequest("T1", "fan");
        this.module.Unload();
        Assert.Equal(new[] { "stop T1 fan" }, this.replies);
    }

    [Fact]
    public void AfterUnregisterNothingIsAnsweredUntilTheClientRegistersAgain()
    {
        var server = this.Load();
        server.StartTestRequest("T1", "fan", false, null);
        server.UnregisterClient(this);
        // Sent while no client is registered, so the expected list has no "stop T1 fan" entry,
        // only the two starts.
        server.StopTestRequest("T1", "fan");
        DiagnosticsManagementConnector.Server.RegisterClient(this).StartTestRequest("T2", "disk", false, null);
        this.module.Unload();
        Assert.Equal(new[] { "start T1 fan Accepted", "start T2 disk Accepted" }, this.replies);
    }
}
