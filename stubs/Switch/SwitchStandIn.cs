// Stand-in for the switch that connects its hub to one of two host PCs. It keeps its state and
// answers each command as the real switch frames its replies: the echo of the command with its
// "\r", then "\n" and the value where the command asks for one, then "\n\r", then "ACK\n\r".
namespace Stubs.Switch;

public class SwitchStandIn
{
    const string Firmware = "1.02";
    readonly string[] currents = { "0.25", "0.10", "0.00" };
    readonly int[] hubPower = { 1, 1, 0 };

    public int Host { get; private set; } = 1;
    public string Cause { get; private set; } = "Power On";
    public bool ManualSwitch { get; private set; }
    public bool Events { get; private set; }
    public bool ButtonLock { get; private set; }
    public bool LevelGpi { get; private set; }

    /// <summary>What the switch sends back for one command as written on the line; "" for one it does not know.</summary>
    public string Answer(string command)
    {
        string[] words = command.TrimEnd('\r').Split(' ');
        string verb = words[0];
        int n = words.Length > 1 && int.TryParse(words[1], out var value) ? value : -1;
        bool port = n >= 1 && n <= 3;
        switch (verb)
        {
            case "FW": return Reply(command, Firmware);
            case "GH": return Reply(command, Host.ToString());
            case "GCAUSE": return Reply(command, Cause);
            case "GDI" when port: return Reply(command, currents[n - 1]);
            case "GHPW" when port: return Reply(command, hubPower[n - 1].ToString());
            case "SH" when n >= 0 && n <= 2:
                bool changed = n != Host;
                Host = n;
                Cause = "Command";
                return Reply(command) + (Events && changed ? "EVT:" + (n == 0 ? "HOST_OFF" : "HOST_" + n) + "\n\r" : "");
            case "SM" when n >= 0: ManualSwitch = n == 1; return Reply(command);
            case "SEV" when n >= 0: Events = n == 1; return Reply(command);
            case "SLCK" when n >= 0: ButtonLock = n == 1; return Reply(command);
            case "SGMOD" when n >= 0: LevelGpi = n == 1; return Reply(command);
            case "RST": return Reply(command) + "USB TOGGLE by stand-in switch\n\r";
            case "DEF":
                ManualSwitch = Events = ButtonLock = LevelGpi = false;
                return Reply(command);
            default: return "";
        }
    }

    static string Reply(string command, string value = null)
    {
        return command.TrimEnd('\r') + "\r" + (value == null ? "" : "\n" + value) + "\n\rACK\n\r";
    }
}
