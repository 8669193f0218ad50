using Xunit;

namespace Tests;

/// <summary>The framing rules the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void PartialFrameWaitsForTheChunkThatCompletesIt()
    {
        var rig = new Rig("rule-partial");
        // The reply arrives split in the middle of its value and its terminator, so "1.0" and "2"
        // must be joined, and the leading "\r" of this chunk closes the value frame.
        rig.Rx("FW\r\n1.0", "2\n");
        rig.Rx("\rAC");
        // The value frame is complete, but FIRMWARE_FB stays empty until the ACK frame arrives.
        Assert.Equal("", rig.S("FIRMWARE_FB"));
        rig.Rx("K\n\r");
        Assert.Equal("1.02", rig.S("FIRMWARE_FB"));
    }

    [Fact]
    public void EachFrameOfOneChunkIsHandled()
    {
        var rig = new Rig("rule-chunk");
        // Each ACK in this chunk must apply its own reply, and the EVT frame between them must not
        // join them.
        rig.Rx("GDI 1\r\n0.25\n\rACK\n\rEVT:OC\n\rGDI 3\r\n0.50\n\rACK\n\r");
        Assert.Equal(("0.25", "0.50"), (rig.S("DEVICE_CURRENT_FB[1]"), rig.S("DEVICE_CURRENT_FB[3]")));
        Assert.Equal(1, rig.D("OVER_CURRENT_FB"));
    }

    [Fact]
    public void EventBetweenEchoAndAckStaysOutOfTheReply()
    {
        var rig = new Rig("rule-event");
        rig.Rx("SH 1\r\n\r", "EVT:HOST_2\n\r");
        // The event is applied at once, ahead of the reply still waiting for its ACK.
        Assert.Equal(new[] { "HOST_PC2_FB" }, rig.Hosts());
        rig.Rx("ACK\n\r");
        Assert.Equal(new[] { "HOST_PC1_FB" }, rig.Hosts());
        Assert.Equal("HOST_2\n\r", rig.S("EVENTDATA_FB"));
    }

    [Fact]
    public void ReplyIsParsedAtItsAckThenForgotten()
    {
        var rig = new Rig("rule-once");
        rig.Rx("SH 1\r\n\r");
        Assert.Empty(rig.Hosts());
        rig.Rx("ACK\n\r");
        Assert.Equal(new[] { "HOST_PC1_FB" }, rig.Hosts());
        rig.Rx("EVT:HOST_2\n\r", "FW\r\n1.02\n\rACK\n\r");
        // The FW reply at the next ACK does not apply the earlier SH reply again.
        Assert.Equal(new[] { "HOST_PC2_FB" }, rig.Hosts());
        Assert.Equal("1.02", rig.S("FIRMWARE_FB"));
    }
}
