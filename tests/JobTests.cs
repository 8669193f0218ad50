using System.Diagnostics;
using Example;
using Xunit;

namespace Tests;

/// <summary>One test for each job of the module; the waits run in real time.</summary>
public class JobTests
{
    [Fact]
    public async Task StartUpShowsStoredStateAndQueriesFirmwareThenHost()
    {
        // The clock starts before the rig, so the elapsed time covers all of start-up; the lower
        // bound of 1900 ms shows GH is not sent at once.
        var clock = Stopwatch.StartNew();
        var rig = new Rig("start-up");
        Assert.Equal("Pulse_Mode", rig.S("GPI_MODE_FB"));
        for (int n = 1; n <= 3; n++) Assert.Equal("Not Detected", rig.S($"HUB_POWER_STATUS_FB[{n}]"));
        Assert.Equal(0, rig.D("DEVICE_DETECTED_FB"));
        // Right after start-up only FW has gone out; GH waits for the start-up timer.
        Assert.Equal(new[] { "FW\r" }, rig.Tx);
        Assert.True(await Rig.Within(6000, () => rig.Count("GH\r") == 1));
        Assert.InRange(clock.ElapsedMilliseconds, 1900, 6000);
    }

    [Fact]
    public void HostSelectionSendsSelectAndReplyLeavesOneHostHigh()
    {
        var rig = new Rig("host-select");
        rig.Push("SELECT_HOST_PC1");
        Assert.Equal("SH 1\r", rig.LastTx);
        // The reply comes in two chunks; Gather takes nothing until a whole frame up to its
        // delimiter is buffered, so the feedback is checked only after the second chunk.
        rig.Rx("SH 1\r\n\r", "ACK\n\r");
        Assert.Equal(new[] { "HOST_PC1_FB" }, rig.Hosts());
        rig.Push("SELECT_HOST_NONE");
        Assert.Equal("SH 0\r", rig.LastTx);
        rig.Rx("SH 0\r\n\rACK\n\r");
        Assert.Equal(new[] { "HOST_NONE_FB" }, rig.Hosts());
        rig.Push("SELECT_HOST_PC2");
        Assert.Equal("SH 2\r", rig.LastTx);
        // The reply is a GH frame, not the SH echo; the test expects PC2 feedback from it.
        rig.Rx("GH\r\n2\n\r", "ACK\n\r");
        Assert.Equal(new[] { "HOST_PC2_FB" }, rig.Hosts());
    }

    [Fact]
    public void FirmwareReplyGivesFirmwareText()
    {
        var rig = new Rig("firmware");
        rig.Push("GET_FIRMWARE");
        Assert.Equal("FW\r", rig.LastTx);
        rig.Rx("FW\r\n1.02\n\r", "ACK\n\r");
        Assert.Equal("1.02", rig.S("FIRMWARE_FB"));
        Assert.Equal(1, rig.D("DEVICE_DETECTED_FB"));
    }

    [Fact]
    public void LastSwitchCauseReplyGivesCause()
    {
        var rig = new Rig("switch-cause");
        rig.Push("GET_LAST_SWITCH_CAUSE");
        Assert.Equal("GCAUSE\r", rig.LastTx);
        rig.Rx("GCAUSE\r\nButton\n\r", "ACK\n\r");
        Assert.Equal("Button", rig.S("LAST_SWITCHING_CAUSE_FB"));
    }

    [Fact]
    public void PortCurrentGoesToThatPortOnly()
    {
        var rig = new Rig("port-current");
        rig.Push("GET_DEVICE_CURENT[2]");
        Assert.Equal("GDI 2\r", rig.LastTx);
        rig.Rx("GDI 2\r\n0.25\n\r", "ACK\n\r");
        Assert.Equal("0.25", rig.S("DEVICE_CURRENT_FB[2]"));
        // A StringOutput starts as "", so an element the reply did not touch stays empty.
        Assert.Equal("", rig.S("DEVICE_CURRENT_FB[1]"));
    }

    [Fact]
    public void HubPowerMapsZeroAndOneAndKeepsTextForOtherValues()
    {
        var rig = new Rig("hub-power");
        rig.Push("GET_HUB_POWERSTATUS[3]");
        Assert.Equal("GHPW 3\r", rig.LastTx);
        // Seven is neither 0 nor 1, and the feedback keeps its earlier text, here the start-up
        // "Not Detected".
        rig.Rx("GHPW 3\r\n7\n\rACK\n\r");
        Assert.Equal("Not Detected", rig.S("HUB_POWER_STATUS_FB[3]"));
        rig.Rx("GHPW 3\r\n1\n\rACK\n\r");
        Assert.Equal("Enable", rig.S("HUB_POWER_STATUS_FB[3]"));
        rig.Rx("GHPW 3\r\n0\n\rACK\n\r");
        Assert.Equal("Disabled", rig.S("HUB_POWER_STATUS_FB[3]"));
        Assert.Equal("Not Detected", rig.S("HUB_POWER_STATUS_FB[1]"));
    }

    [Theory]
    [InlineData("SET_MANUAL_SWITCH_MODE", "SM")]
    [InlineData("ENABLE_EVENT_FB", "SEV")]
    [InlineData("BUTTON_LOCK", "SLCK")]
    public void LevelInputSendsItsLevel(string input, string command)
    {
        var rig = new Rig("level-" + command);
        // Set leaves the level held; each change of level runs the change handlers, so 1 and then
        // 0 give two sends.
        rig.Set(input, 1);
        Assert.Equal(command + " 1\r", rig.LastTx);
        rig.Set(input, 0);
        Assert.Equal(command + " 0\r", rig.LastTx);
    }

    [Fact]
    public void GpiModeIsSentShownAndKeptAcrossRestart()
    {
        var rig = new Rig("gpi-mode");
        rig.Set("SET_GPI_MODE", 1);
        Assert.Equal("SGMOD 1\r", rig.LastTx);
        Assert.Equal("Level_Mode", rig.S("GPI_MODE_FB"));
        // A second rig under the same name reads the file that was saved when the earlier handler
        // ended.
        var restarted = new Rig("gpi-mode");
        Assert.Equal("Level_Mode", restarted.S("GPI_MODE_FB"));
        // The new input starts at 0, and setting 0 is no change and runs no handler, so the level
        // is raised first.
        restarted.Set("SET_GPI_MODE", 1);
        restarted.Set("SET_GPI_MODE", 0);
        Assert.Equal("SGMOD 0\r", restarted.LastTx);
        Assert.Equal("Pulse_Mode", restarted.S("GPI_MODE_FB"));
        // A third start shows that the return to 0 was stored as well.
        Assert.Equal("Pulse_Mode", new Rig("gpi-mode").S("GPI_MODE_FB"));
    }

    [Theory]
    [InlineData("RESET_TOGGLE", "RST\r")]
    [InlineData("FACTORY_DEFAULT", "DEF\r")]
    public void PushSendsCommand(string input, string command)
    {
        var rig = new Rig("push-" + input);
        rig.Push(input);
        Assert.Equal(command, rig.LastTx);
    }

    [Fact]
    public void EventFramesSetHostPowerAndOverCurrent()
    {
        var rig = new Rig("events");
        // An event frame arrives with no command before it.
        rig.Rx("EVT:HOST_2\n\r");
        Assert.Equal(new[] { "HOST_PC2_FB" }, rig.Hosts());
        Assert.Equal("HOST_2\n\r", rig.S("EVENTDATA_FB"));
        Assert.Equal(1, rig.D("DEVICE_DETECTED_FB"));
        rig.Rx("EVT:HOST_OFF\n\r");
        Assert.Equal(new[] { "HOST_NONE_FB" }, rig.Hosts());
        rig.Rx("EVT:PWR_5V\n\r");
        Assert.Equal((1, 0), (rig.D("POWER_MODE_5V_FB"), rig.D("POWER_MODE_12V_FB")));
        rig.Rx("EVT:PWR_12V\n\r");
        Assert.Equal((0, 1), (rig.D("POWER_MODE_5V_FB"), rig.D("POWER_MODE_12V_FB")));
        rig.Rx("EVT:OC\n\r");
        Assert.Equal(1, rig.D("OVER_CURRENT_FB"));
        rig.Rx("EVT:NO_OC\n\r");
        Assert.Equal(0, rig.D("OVER_CURRENT_FB"));
        Assert.Equal(new[] { "HOST_NONE_FB" }, rig.Hosts());
    }

    [Fact]
    public async Task BannerQueriesHostLaterOnlyWhileEventsAreOff()
    {
        var quiet = new Rig("banner-events-off");
        var reporting = new Rig("banner-events-on");
        // Events are turned on before the banner, so only the quiet rig should schedule the later
        // host query.
        reporting.Set("ENABLE_EVENT_FB", 1);
        // The quiet rig gets its banner before the clock starts, so the measured time counts from
        // about that banner.
        quiet.Rx("USB TOGGLE by switch\n\r");
        var clock = Stopwatch.StartNew();
        reporting.Rx("USB TOGGLE by switch\n\r");
        Assert.Equal((1, 1), (quiet.D("DEVICE_DETECTED_FB"), reporting.D("DEVICE_DETECTED_FB")));
        // Each sends one start-up query 2 s after starting; the quiet one adds one 4 s after the banner.
        Assert.True(await Rig.Within(8000, () => quiet.Count("GH\r") == 2));
        Assert.InRange(clock.ElapsedMilliseconds, 3900, 8000);
        // A further half second confirms the reporting rig never sent a second GH.
        await Task.Delay(500);
        Assert.Equal(1, reporting.Count("GH\r"));
    }

    [Fact]
    public async Task SilenceAfterCommandMarksDeviceOfflineUnlessAFrameArrives()
    {
        var silent = new Rig("offline-silent");
        var answering = new Rig("offline-answering");
        foreach (var rig in new[] { silent, answering })
        {
            // The event frame sets DEVICE_DETECTED_FB to 1 first, so a later drop to 0 is visible.
            rig.Rx("EVT:PWR_5V\n\r");
            rig.Push("GET_FIRMWARE");
        }
        var clock = Stopwatch.StartNew();
        await Task.Delay(1000);
        // One second in, only the answering rig gets a reply; the silent one should drop about 3 s
        // after its command.
        answering.Rx("FW\r\n1.02\n\rACK\n\r");
        Assert.True(await Rig.Within(7000, () => silent.D("DEVICE_DETECTED_FB") == 0));
        Assert.InRange(clock.ElapsedMilliseconds, 2900, 7000);
        await Task.Delay(500);
        Assert.Equal(1, answering.D("DEVICE_DETECTED_FB"));
    }

    [Fact]
    public async Task ExampleHostRunsModuleWithStandInSwitch()
    {
        var output = new StringWriter();
        await Program.Run(new StringReader("SELECT_HOST_PC2\nGET_DEVICE_CURENT[1]\nNO_SUCH 1\n"), output, true, "example-test");
        string printed = output.ToString();
        Assert.Contains("TX$ = \"SH 2\\r\"", printed);
        Assert.Contains("FIRMWARE_FB = \"1.02\"", printed);
        Assert.Contains("HOST_PC2_FB = 1", printed);
        Assert.Contains("DEVICE_CURRENT_FB[1] = \"0.25\"", printed);
        Assert.Contains("no input named NO_SUCH", printed);
    }
}
