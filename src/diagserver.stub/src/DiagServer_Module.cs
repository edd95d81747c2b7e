/*
 * Drives the diagnostics stub through the module lifecycle of Init, Register, Start and Terminate.
 * Each step's work runs in a callback scheduled on the shared State's active object, and the step
 * is confirmed from inside that callback.
 */
using Ixvera.IFace.Pri2;

namespace Ixvera.Dvcprx.DiagServer
{
    public class Module : Ixvera.IFace.Pri2.Module
    {
        private Manager Manager;

        protected override void Init()
        {
            // State.Get must exist before anything is scheduled, because every later step, Manager
            // and Server reach shared state through it.
            State.Get = new State();
            State.Get.ActiveObject.Schedule(() =>
            {
                this.Manager = new Manager();
                this.ConfirmInit();
            });
        }

        protected override void Register()
        {
            State.Get.ActiveObject.Schedule(() =>
            {
                this.Manager.Register();
                this.ConfirmRegister();
            });
        }

        protected override void Start()
        {
            State.Get.ActiveObject.Schedule(() =>
            {
                this.ConfirmStart();
            });
        }

        protected override void Terminate()
        {
            State.Get.ActiveObject.Schedule(() =>
            {
                this.Manager.Unregister();
                this.Manager = null;
                // Clearing State.Get after Unregister means any later call that reads State.Get
                // finds null.
                State.Get = null;
                this.ConfirmTerminate();
            });
        }
    }
}
