// Stand-in for the SIMPL+ runtime's module base class, its waits and its event plumbing. It is
// written from what the module calls; the host (here the example or a test) drives it.
using System;
using System.Collections.Generic;
using System.Threading;
using Crestron.SimplSharp.CrestronIO;

namespace Crestron.Logos.SplusObjects
{
    public enum CrestronStringEncoding { eEncodingASCII }

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    /// <summary>What a handler receives: for an array input, which element changed (1-based).</summary>
    public class SignalEventArgs : EventArgs
    {
        internal readonly int ArrayIndex;
        internal SignalEventArgs(int arrayIndex) { ArrayIndex = arrayIndex; }
    }

    /// <summary>One handler registered on an input. The flag is kept as given; every handler runs the same way here.</summary>
    public class InputChangeHandlerWrapper
    {
        internal readonly Func<object, object> Handler;
        public InputChangeHandlerWrapper(Func<object, object> handler, bool flag) { Handler = handler; }
    }

    public class SplusObject
    {
        readonly object gate = new object();
        readonly Dictionary<string, Wait> pendingWaits = new Dictionary<string, Wait>();
        internal readonly string InstanceName;

        public readonly Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        public readonly Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        public readonly Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        public readonly Dictionary<uint, BufferInput> m_StringInputList = new Dictionary<uint, BufferInput>();

        /// <summary>The module's NVRAM structure, saved to its file whenever a handler ends.</summary>
        public SplusStructureBase NVRAM { get; set; }

        public SplusObject(string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType)
        {
            this.InstanceName = InstanceName;
        }

        public virtual void LogosSplusInitialize() { }
        public virtual void LogosSimplSharpInitialize() { }
        public virtual object FunctionMain(object __obj__) { return __obj__; }

        /// <summary>The host calls the three start members in order, so initialization is complete by FunctionMain.</summary>
        public void WaitForInitializationComplete() { }

        public SplusExecutionContext SplusThreadStartCode(object eventInfo) { return new SplusExecutionContext(); }
        public SplusExecutionContext SplusFunctionMainStartCode() { return new SplusExecutionContext(); }

        public void ObjectCatchHandler(Exception e) { Console.WriteLine(e); }
        public void ObjectFinallyHandler(SignalEventArgs eventInfo = null) { NVRAM?.Save(); }

        public void Print(string format, params object[] args) { Console.WriteLine(format, args); }

        /// <summary>Runs a handler or wait callback; those of one module never run at the same time.</summary>
        internal void RunExclusive(Action action)
        {
            lock (gate) action();
        }

        public void CreateWait(string name, int hundredths, Wait callback)
        {
            lock (gate)
            {
                if (pendingWaits.ContainsKey(name)) return;
                var wait = new Wait(callback.Callback) { Owner = this, Name = name };
                pendingWaits[name] = wait;
                wait.Timer = new Timer(_ => RunExclusive(() =>
                {
                    if (IsPending(wait)) wait.Callback(wait);
                }), null, hundredths * 10, Timeout.Infinite);
            }
        }

        public void CancelWait(string name)
        {
            lock (gate)
            {
                if (pendingWaits.Remove(name, out var wait)) wait.Timer.Dispose();
            }
        }

        internal void RemoveWait(Wait wait)
        {
            lock (gate)
            {
                if (IsPending(wait)) pendingWaits.Remove(wait.Name);
                wait.Timer.Dispose();
            }
        }

        /// <summary>Whether this wait, not a cancelled one or a later one of the same name, is pending under its name.</summary>
        bool IsPending(Wait wait)
        {
            return pendingWaits.TryGetValue(wait.Name, out var pending) && pending == wait;
        }
    }
}

namespace Crestron.Logos
{
    using Crestron.Logos.SplusObjects;

    /// <summary>A scheduled wait; its callback receives it as state and frees its name with RemoveFromList.</summary>
    public class Wait
    {
        internal readonly Action<object> Callback;
        internal SplusObject Owner;
        internal string Name;
        internal Timer Timer;

        internal Wait(Action<object> callback) { Callback = callback; }

        public void RemoveFromList() { Owner.RemoveWait(this); }
    }

    public class WaitFunction : Wait
    {
        public WaitFunction(Action<object> callback) : base(callback) { }
    }
}
