// Plain stand-in of Photon Fusion's Fusion.Sockets written for this project (only so the `using` line compiles); not the real package.
namespace Fusion.Sockets
{
    public struct NetAddress { }
}
