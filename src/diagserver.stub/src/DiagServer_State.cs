/*
 * Holds the state shared by Module, Manager and Server. It has one active object that runs
 * scheduled work, plus an Inner record, created through that active object, that stores the
 * attached observer and the Server.
 */
using Ixvera.IFace.AO;
using Ixvera.IFace.DiagI;
using Ixvera.IFace.Pri2;
using Ixvera.Proglibs.Dus;

struct Defines
{
    public const string ModuleName = "DIAGSERVER";
}

namespace Ixvera.Dvcprx.DiagServer
{
    internal class State
    {
        /// <summary>
        /// Set by Module.Init and cleared on Terminate, so code that reads it outside that window
        /// gets null.
        /// </summary>
        internal static State Get = null;

        internal IActiveObject ActiveObject { get; private set; }

        private void RevokeAll()
        {
        }

        private Inner<Inner> inner;

        internal Inner InnerData { get { return inner.Value; } }

        internal State()
        {
            ActiveObject = ActiveObjectFactory.CreateActiveObject();
            this.inner = this.ActiveObject.CreateInner<Inner>(new Inner());
        }

        internal class Inner
        {
            internal IDiagnosticsObserver DiagnosticsObserverClient;
            internal Server Server;
        }
    }
}
