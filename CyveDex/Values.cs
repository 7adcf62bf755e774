namespace CyveDex.Values
{
    /// <summary>A value that a display or a channel holds.</summary>
    public abstract class Value
    {
    }

    /// <summary>A numeric value.</summary>
    public class Double : Value
    {
        public Double(double number)
        {
            Number = number;
        }

        public double Number { get; }

        public override string ToString()
        {
            return Number.ToString();
        }
    }

    public static class Values
    {
        public static readonly Double Zero = new Double(0);
    }
}
