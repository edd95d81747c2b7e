// Stand-ins for the Ixvera platform, which is not to be had: the members the module calls, Load/Unload and Server.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Ixvera.IFace.AO
{
    public interface IActiveObject
    {
        void Schedule(Action action);
        Inner<T> CreateInner<T>(T value);
    }

    public class Inner<T>
    {
        public T Value;
    }

    public static class ActiveObjectFactory
    {
        public static IActiveObject CreateActiveObject()
        {
            return new ActiveObject();
        }
    }

    internal class ActiveObject : IActiveObject
    {
        private readonly BlockingCollection<Action> actions = new BlockingCollection<Action>();

        internal ActiveObject()
        {
            new Thread(this.Run) { IsBackground = true }.Start();
        }

        public void Schedule(Action action)
        {
            this.actions.Add(action);
        }

        public Inner<T> CreateInner<T>(T value)
        {
            return new Inner<T> { Value = value };
        }

        private void Run()
        {
            foreach (var action in this.actions.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
        }
    }
}

namespace Ixvera.Proglibs.Dus
{
    public static class Dus
    {
        public static void Assert(bool condition, string message, string component)
        {
            if (!condition)
            {
                throw new InvalidOperationException(component + ": " + message);
            }
        }
    }
}

namespace Ixvera.IFace.DiagI
{
    public interface IDiagnosticsManagement
    {
        IDiagnostics RegisterClient(IDiagnosticsObserver client);
    }

    public interface IDiagnostics
    {
        void StartTestRequest(string testId, string resource, bool startInfoProvided, TestValue startInfo);
        void StopTestRequest(string testId, string resource);
        void UnregisterClient(IDiagnosticsObserver client);
    }

    public interface IDiagnosticsObserver
    {
        void StartTestRequestReady(string testId, string resource, StartTestResult result);
        void StopTestReply(string testId, string resource);
    }

    public class TestValue
    {
    }

    public enum StartTestResult
    {
        Accepted
    }

    public static class DiagnosticsManagementConnector
    {
        public static IDiagnosticsManagement Server;

        public static void RegisterServer(IDiagnosticsManagement server)
        {
            Server = server;
        }

        public static void UnregisterServer()
        {
            Server = null;
        }
    }
}

namespace Ixvera.IFace.Pri2
{
    public abstract class Module
    {
        private readonly SemaphoreSlim confirmed = new SemaphoreSlim(0);

        public void Load()
        {
            this.Init();
            this.confirmed.Wait();
            this.Register();
            this.confirmed.Wait();
            this.Start();
            this.confirmed.Wait();
        }

        public void Unload()
        {
            this.Terminate();
            this.confirmed.Wait();
        }

        protected abstract void Init();
        protected abstract void Register();
        protected abstract void Start();
        protected abstract void Terminate();

        protected void ConfirmInit()
        {
            this.confirmed.Release();
        }

        protected void ConfirmRegister()
        {
            this.confirmed.Release();
        }

        protected void ConfirmStart()
        {
            this.confirmed.Release();
        }

        protected void ConfirmTerminate()
        {
            this.confirmed.Release();
        }
    }
}
