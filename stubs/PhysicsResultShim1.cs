// Stand-in: the physics framework that hosts these algorithms is not part of this project. This is
// a plain placeholder for that framework's base class of result shims, so HardbopEventHandlerShim
// builds; the framework's own class adds nothing that this library calls.
namespace Agilent.Physics
{
    public class PhysicsResultShim1
    {
    }
}
