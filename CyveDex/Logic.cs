using System;
using System.Text.RegularExpressions;
using CyveDex.Channels;

namespace CyveDex.Logic.Channels
{
    /// <summary>A number that displays write and read.</summary>
    public class NumericVariable : NumericChannel
    {
        private double number;

        public override double Number => number;

        public Values.Value Value
        {
            get { return new Values.Double(number); }
            set { number = ((Values.Double)value).Number; }
        }
    }

    public class TextVariable : TextChannel
    {
        public string Text { get; set; } = "";

        public override string Read()
        {
            return Text;
        }
    }

    /// <summary>The current time.</summary>
    public class Now : TextChannel
    {
        public override string Read()
        {
            return DateTime.Now.ToLongTimeString();
        }
    }

    /// <summary>A sum of channels and numbers, such as "FuelFlowSetpoint + Noise".</summary>
    public class NumericExpression : NumericChannel
    {
        private Configuration configuration;

        public string Text { get; set; } = "";

        public override void Connect(Configuration configuration)
        {
            this.configuration = configuration;
        }

        public override double Number
        {
            get
            {
                double sum = 0, sign = 1;
                foreach (string part in Regex.Split(Text, "([+-])"))
                {
                    string term = part.Trim();
                    if (term == "+" || term == "-")
                    {
                        sign = term == "+" ? 1 : -1;
                    }
                    else if (term != "")
                    {
                        sum += sign * (double.TryParse(term, out double number) ? number
                            : configuration?.Children.GetObject(term) is NumericChannel channel ? channel.Number : double.NaN);
                    }
                }
                return sum;
            }
        }
    }
}
