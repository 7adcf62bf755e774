/*
 * Checks the channel logic on its own, with no form: expressions that name other children of a
 * Configuration, the simulated noise and wave channels, what happens when two children share a
 * name, and which base type each channel kind has. Each test builds its own objects, so none
 * depends on another.
 */
using System.Linq;
using CyveDex;
using CyveDex.Logic.Channels;
using CyveDex.Servers.Simulate;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The assembly attribute above makes every test class in the assembly run one at a time, so the
/// timing-based sampling here and the message-loop tests elsewhere never overlap.
/// </summary>
public class ChannelTests
{
    [Fact]
    public void FuelFlowIsTheSumOfItsChannelsAndNumbers()
    {
        Configuration configuration = new Configuration();
        NumericVariable setpoint = new NumericVariable();
        configuration.Children.Add("FuelFlowSetpoint", setpoint);
        configuration.Children.Add("Noise", new Noise { Maximum = 3 });
        NumericExpression fuelFlow = new NumericExpression(), difference = new NumericExpression();
        configuration.Children.Add("Fuel Flow", fuelFlow);
        configuration.Children.Add("Difference", difference);
        fuelFlow.Text = "FuelFlowSetpoint + Noise";
        difference.Text = "FuelFlowSetpoint - 2.5 - Unknown";
        // Connect comes after every child is added and both texts are set, so the names in the
        // texts can be found among the children.
        configuration.Connect();

        setpoint.Value = new CyveDex.Values.Double(10);
        // The setpoint of 10 plus noise, whose maximum is 3, gives a value from 10 to 13.
        Assert.InRange(fuelFlow.Number, 10, 13);
        // The name Unknown matches no child, and the test expects the whole expression to give NaN
        // rather than treat it as zero.
        Assert.True(double.IsNaN(difference.Number));
        difference.Text = "FuelFlowSetpoint - 2.5";
        // The text is changed after Connect and is read again without another Connect: 10 - 2.5
        // gives 7.5.
        Assert.Equal(7.5, difference.Number);
    }

    [Fact]
    public void SimulatedChannelsSweepTheirRangeAndStayInIt()
    {
        var channels = new CyveDex.Channels.NumericChannel[]
        {
            new Noise { Minimum = 0, Maximum = 3 },
            new SineWave { Minimum = 19.5, Maximum = 35.5, Period = 0.002, Phase = 7 },
            new SawToothWave { Maximum = 100, Period = 0.002, Phase = 10 },
            new TriangleWave { Maximum = 100, Period = 0.002 },
        };
        foreach (var channel in channels)
        {
            // Sampled for ten periods, however fast the machine.
            var values = new System.Collections.Generic.List<double>();
            // Reads the channel as fast as the loop can for 20 ms, which is ten periods of 0.002
            // each.
            for (var watch = System.Diagnostics.Stopwatch.StartNew(); watch.ElapsedMilliseconds < 20;)
            {
                values.Add(channel.Number);
            }
            Assert.All(values, value => Assert.InRange(value, channel.Minimum, channel.Maximum));
            // The spread seen must be over 90% of the range. For the sine wave, 35.5 - 19.5 = 16,
            // so the spread must exceed 14.4. The type name labels whichever channel fails.
            Assert.True(values.Max() - values.Min() > 0.9 * (channel.Maximum - channel.Minimum), channel.GetType().Name);
        }
    }

    [Fact]
    public void ASecondChildUnderAHeldNameKeepsTheFirst()
    {
        Configuration configuration = new Configuration();
        Noise first = new Noise();
        configuration.Children.Add("Noise", first);
        // The second Add under the same name leaves the first child and its name in place, and an
        // unknown name gives null.
        configuration.Children.Add("Noise", new Noise());

        Assert.Same(first, configuration.Children.GetObject("Noise"));
        Assert.Equal("Noise", first.Name);
        Assert.Null(configuration.Children.GetObject("Missing"));
    }

    [Fact]
    public void ChannelKindsDeriveDirectlyFromTheTypesThatDropsMatch()
    {
        // BaseType compares only the direct parent, so a channel kind with another class in
        // between would fail.
        Assert.All(new[] { typeof(Noise), typeof(SineWave), typeof(SawToothWave), typeof(TriangleWave), typeof(NumericVariable), typeof(NumericExpression) },
            type => Assert.Equal("CyveDex.Channels.NumericChannel", type.BaseType.FullName));
        Assert.Equal("CyveDex.TextChannel", typeof(TextVariable).BaseType.FullName);
        Assert.Equal("CyveDex.TextChannel", typeof(Now).BaseType.FullName);
    }
}
