using Example;

namespace Tests;

/// <summary>The module started as the example host starts it, with what it sends on TX$ recorded.</summary>
sealed class Rig
{
    readonly ModuleHost host;
    public readonly List<string> Tx = new();

    public Rig(string instanceName)
    {
        host = new ModuleHost(instanceName);
        host.StringOutputs["TX$"].Changed += text => { lock (Tx) Tx.Add(text); };
        host.Start();
    }

    public void Push(string name) { host.Inputs[name].Value = 1; host.Inputs[name].Value = 0; }
    public void Set(string name, ushort level) { host.Inputs[name].Value = level; }
    public void Rx(params string[] chunks) { foreach (var chunk in chunks) host.Rx.Append(chunk); }
    public ushort D(string name) { return host.DigitalOutputs[name].Value; }
    public string S(string name) { return host.StringOutputs[name].Value; }
    public string LastTx { get { lock (Tx) return Tx[^1]; } }
    public int Count(string tx) { lock (Tx) return Tx.Count(t => t == tx); }
    /// <summary>Waits until the condition holds or the time is up; tells whether it holds.</summary>
    public static async Task<bool> Within(int milliseconds, Func<bool> condition)
    {
        for (var clock = System.Diagnostics.Stopwatch.StartNew(); !condition() && clock.ElapsedMilliseconds < milliseconds;) await Task.Delay(50);
        return condition();
    }

    public string[] Hosts() { return new[] { "HOST_NONE_FB", "HOST_PC1_FB", "HOST_PC2_FB" }.Where(h => D(h) == 1).ToArray(); }
}
