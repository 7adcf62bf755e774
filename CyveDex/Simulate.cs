using System;
using CyveDex.Channels;

namespace CyveDex.Servers.Simulate
{
    internal static class Clock
    {
        /// <summary>How far through its period, from 0 to 1, a wave is now.</summary>
        public static double Cycle(double period, double phase)
        {
            double cycles = (DateTime.Now.Ticks / (double)TimeSpan.TicksPerSecond + phase) / period;
            return cycles - Math.Floor(cycles);
        }
    }

    public class Noise : NumericChannel
    {
        private static readonly Random random = new Random();

        public override double Number => Minimum + (Maximum - Minimum) * random.NextDouble();
    }

    public class SineWave : NumericChannel
    {
        public double Period { get; set; } = 10;
        public double Phase { get; set; }

        public override double Number =>
            Minimum + (Maximum - Minimum) * (1 + Math.Sin(2 * Math.PI * Clock.Cycle(Period, Phase))) / 2;
    }

    public class SawToothWave : NumericChannel
    {
        public double Period { get; set; } = 10;
        public double Phase { get; set; }

        public override double Number => Minimum + (Maximum - Minimum) * Clock.Cycle(Period, Phase);
    }

    public class TriangleWave : NumericChannel
    {
        public double Period { get; set; } = 10;

        public override double Number
        {
            get
            {
                double cycle = Clock.Cycle(Period, 0);
                return Minimum + (Maximum - Minimum) * (cycle < 0.5 ? 2 * cycle : 2 - 2 * cycle);
            }
        }
    }
}
