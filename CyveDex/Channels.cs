using System.Collections.Generic;

namespace CyveDex.Channels
{
    /// <summary>A named source of values that displays show.</summary>
    public abstract class Channel
    {
        /// <summary>The name the channel is registered under in its configuration.</summary>
        public string Name { get; internal set; }

        public string Description { get; set; }

        /// <summary>The current value, as a display shows it.</summary>
        public abstract string Read();

        public virtual void Connect(Configuration configuration)
        {
        }
    }

    public abstract class InfoChannel : Channel
    {
    }

    public abstract class NumericChannel : Channel
    {
        public string Units { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100;
        public int DecimalDigits { get; set; } = 2;
        public string Format { get; set; } = "N";

        public abstract double Number { get; }

        public override string Read()
        {
            return Number.ToString(Format + DecimalDigits);
        }
    }
}

namespace CyveDex
{
    public abstract class TextChannel : Channels.InfoChannel
    {
    }

    /// <summary>The channels of a program, by name.</summary>
    public class Configuration
    {
        public Children Children { get; } = new Children();

        public void Connect()
        {
            foreach (object child in Children.Objects)
            {
                (child as Channels.Channel)?.Connect(this);
            }
        }
    }

    public class Children
    {
        private readonly Dictionary<string, object> objects = new Dictionary<string, object>();

        internal IEnumerable<object> Objects => objects.Values;

        /// <summary>Adds a child; a name already held keeps its first object.</summary>
        public void Add(string name, object child)
        {
            if (objects.ContainsKey(name))
            {
                return;
            }
            objects.Add(name, child);
            if (child is Channels.Channel channel)
            {
                channel.Name = name;
            }
        }

        /// <summary>The child registered under the name, or null.</summary>
        public object GetObject(string name)
        {
            return name != null && objects.TryGetValue(name, out object child) ? child : null;
        }
    }
}
