using Crestron.Logos.SplusObjects;
using Example;
using UserModule_ZALLATRA;

namespace Tests;

/// <summary>The module as the host joins it: started with the three start members, its signals found by name.</summary>
sealed class Rig
{
    readonly Dictionary<string, DigitalInput> inputs;
    readonly Dictionary<string, DigitalOutput> digital;
    readonly Dictionary<string, StringOutput> strings;
    readonly BufferInput rx;
    public readonly List<string> Tx = new();

    public Rig(string instanceName)
    {
        var module = new UserModuleClass_ZALLATRA(instanceName, "1", CrestronStringEncoding.eEncodingASCII);
        module.LogosSplusInitialize();
        inputs = SignalNames.Of(module, module.m_DigitalInputList, "DigitalInput");
        digital = SignalNames.Of(module, module.m_DigitalOutputList, "DigitalOutput");
        strings = SignalNames.Of(module, module.m_StringOutputList, "AnalogSerialOutput");
        rx = SignalNames.Of(module, module.m_StringInputList, "AnalogSerialInput")["RX$"];
        strings["TX$"].Changed += text => { lock (Tx) Tx.Add(text); };
        module.LogosSimplSharpInitialize();
        module.FunctionMain(null);
    }

    public void Push(string name) { inputs[name].Value = 1; inputs[name].Value = 0; }
    public void Set(string name, ushort level) { inputs[name].Value = level; }
    public void Rx(params string[] chunks) { foreach (var chunk in chunks) rx.Append(chunk); }
    public ushort D(string name) { return digital[name].Value; }
    public string S(string name) { return strings[name].Value; }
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
