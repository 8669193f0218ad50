// Example host: plays the SIMPL+ host's part for the module on the stand-in runtime, with the
// stand-in switch on its serial line (none with --no-device). Typed lines drive the inputs.
using System.Reflection;
using System.Threading.Channels;
using Crestron.Logos.SplusObjects;
using Stubs.Switch;
using UserModule_ZALLATRA;

namespace Example;

public static class Program
{
    public static Task Main(string[] args)
    {
        return Run(Console.In, Console.Out, !args.Contains("--no-device"), "ZALLATRA");
    }

    /// <summary>Starts the module as the host does, then reads typed lines until the input ends.</summary>
    public static async Task Run(TextReader input, TextWriter output, bool device, string instanceName)
    {
        output = TextWriter.Synchronized(output);
        var host = new ModuleHost(instanceName);
        var sw = new SwitchStandIn();
        // The switch's answers wait here, so each reaches RX$ only after the handler that sent
        // the command has ended, as on a serial line.
        var line = Channel.CreateUnbounded<string>();
        foreach (var (name, signal) in host.DigitalOutputs)
            signal.Changed += value => output.WriteLine($"{name} = {value}");
        foreach (var (name, signal) in host.StringOutputs)
            signal.Changed += value =>
            {
                output.WriteLine($"{name} = \"{value.Replace("\r", "\\r").Replace("\n", "\\n")}\"");
                if (device && name == "TX$") line.Writer.TryWrite(sw.Answer(value));
            };
        host.Start();
        var serial = Task.Run(async () =>
        {
            await foreach (var answer in line.Reader.ReadAllAsync())
                if (answer != "") host.Rx.Append(answer);
        });

        while (await input.ReadLineAsync() is string typed)
        {
            var parts = typed.Split(' ', 2);
            string name = parts[0].Trim();
            string level = parts.Length > 1 ? parts[1].Trim() : null;
            if (name == "") continue;
            if (name == "RX$")
                host.Rx.Append((parts.Length > 1 ? parts[1] : "").Replace("\\r", "\r").Replace("\\n", "\n"));
            else if (!host.Inputs.TryGetValue(name, out var signal))
                output.WriteLine($"no input named {name}");
            else if (level == null)
            {
                signal.Value = 1;
                signal.Value = 0;
            }
            else if (level == "0" || level == "1")
                signal.Value = ushort.Parse(level);
            else
                output.WriteLine($"{name}: the level must be 0 or 1");
        }
        line.Writer.Complete();
        await serial;
    }
}

/// <summary>The module as the host joins it: created and initialized, its signals found by name, so that
/// the host can wire them before Start runs the rest of the start sequence.</summary>
public sealed class ModuleHost
{
    readonly UserModuleClass_ZALLATRA module;
    public readonly Dictionary<string, DigitalInput> Inputs;
    public readonly Dictionary<string, DigitalOutput> DigitalOutputs;
    public readonly Dictionary<string, StringOutput> StringOutputs;
    public readonly BufferInput Rx;

    public ModuleHost(string instanceName)
    {
        module = new UserModuleClass_ZALLATRA(instanceName, "1", CrestronStringEncoding.eEncodingASCII);
        module.LogosSplusInitialize();
        Inputs = SignalNames.Of(module, module.m_DigitalInputList, "DigitalInput");
        DigitalOutputs = SignalNames.Of(module, module.m_DigitalOutputList, "DigitalOutput");
        StringOutputs = SignalNames.Of(module, module.m_StringOutputList, "AnalogSerialOutput");
        Rx = SignalNames.Of(module, module.m_StringInputList, "AnalogSerialInput")["RX$"];
    }

    public void Start()
    {
        module.LogosSimplSharpInitialize();
        module.FunctionMain(null);
    }
}

/// <summary>The module's signals by its own names, read from its join constants ("NAME__DigitalInput__"
/// and so on); array elements, which take consecutive joins from one constant, are NAME[1], NAME[2]...</summary>
public static class SignalNames
{
    public static Dictionary<string, T> Of<T>(SplusObject module, Dictionary<uint, T> joins, string kind)
    {
        string suffix = "__" + kind + "__";
        var constants = module.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Static)
            .Where(f => f.IsLiteral && f.Name.EndsWith(suffix))
            .Select(f => (Name: f.Name[..^suffix.Length].Replace("__DOLLAR__", "$"), Join: (uint)f.GetRawConstantValue()))
            .ToList();
        (string Name, uint Join) Base(uint join) => constants.Where(c => c.Join <= join).MaxBy(c => c.Join);
        var names = new Dictionary<string, T>();
        foreach (var (join, signal) in joins)
        {
            var constant = Base(join);
            bool array = joins.Keys.Count(j => Base(j) == constant) > 1;
            names[array ? $"{constant.Name}[{join - constant.Join + 1}]" : constant.Name] = signal;
        }
        return names;
    }
}
