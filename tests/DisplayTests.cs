/*
 * Tests the Display control on its own, with no form, by feeding it keys and events directly and
 * pumping messages so that its update timer runs.
 */
using System.Collections.Generic;
using CyveDex.Controls;
using CyveDex.Logic.Channels;
using Xunit;

public class DisplayTests
{
    [Fact]
    public void TypedInputReachesTheDestinationOnEnterAndStaysUntilTheChannelChanges()
    {
        NumericVariable variable = new NumericVariable();
        // The same variable is both source and destination, so committed input comes back to the
        // display as the channel's new value.
        using (Display display = new Display { SourceChannel = variable, DestinationChannel = variable })
        {
            Ui.Type(display, "x");
            // Text that is not a number gives a NaN value.
            Assert.True(double.IsNaN(((CyveDex.Values.Double)display.Value).Number));
            // The backspace removes the x, and the carriage return commits 12 to the channel.
            Ui.Type(display, "\b12\r");
            Assert.Equal(12, variable.Number);
            Ui.Pump(300);

            Ui.Type(display, "3");
            Ui.Pump(300);
            // Typed text that has not been committed stays on screen through timer updates, until
            // the channel itself changes and replaces it with the value in N2 form.
            Assert.Equal("3", display.Text);
            variable.Value = new CyveDex.Values.Double(4);
            Ui.Pump(300);
            Assert.Equal(4.ToString("N2"), display.Text);
        }
    }

    [Fact]
    public void EachSetterRaisesPropertyChangedWithItsName()
    {
        using (Display display = new Display())
        {
            List<string> names = new List<string>();
            display.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            display.Source = "Noise";
            display.Shape = Shapes.Ellipse;
            display.BorderStyle = BorderStyles.Flat;
            display.Orientation = TextOrientations.Up;
            display.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            display.UpdateSpeed = UpdateSpeeds.Slow;
            // Expects exactly one event per setter, raised in the order the setters run.
            Assert.Equal(new[] { "Source", "Shape", "BorderStyle", "Orientation", "TextAlign", "UpdateSpeed" }, names);
        }
    }
}
