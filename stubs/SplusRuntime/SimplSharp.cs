// Stand-in for the SIMPL# primitives the module's wrappers call, handed on to .NET's own.
using System;
using System.Linq;
using System.Net;
using System.Threading;
using Crestron.Logos.SplusObjects;

namespace Crestron.SimplSharp
{
    public class CCriticalSection { }

    /// <summary>An auto-reset event: Set releases one waiter.</summary>
    public class CEvent
    {
        readonly AutoResetEvent handle = new AutoResetEvent(false);
        public void Close() { handle.Close(); }
        public bool Reset() { return handle.Reset(); }
        public bool Set() { return handle.Set(); }
        public bool Wait(int timeOutInMs) { return handle.WaitOne(timeOutInMs); }
    }

    public class CMutex
    {
        readonly Mutex mutex = new Mutex();
        public void Close() { mutex.Close(); }
        public void ReleaseMutex() { mutex.ReleaseMutex(); }
        public bool WaitForMutex() { return mutex.WaitOne(); }
    }
}

namespace Crestron
{
    public class SocketInfo
    {
        public SocketInfo(int count, SplusObject owner) { }

        /// <summary>The first address of a host name, through the system's resolver.</summary>
        public string ResolveHostName(string hostName) { return Dns.GetHostAddresses(hostName).First().ToString(); }
    }

    public static class InitialParametersClass
    {
        public static Func<string, string> ResolveHostName;
    }
}
