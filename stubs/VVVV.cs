// Stand-in for vvvv's plugin interfaces (VVVV.PluginInterfaces, VVVV.Utils, VVVV.Core): vvvv is a host
// program and is not rebuilt here. Only what the node uses, and the host's part that joins a node to its pins.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace VVVV.PluginInterfaces.V1
{
    public interface IPluginEvaluate
    {
        void Evaluate(int SpreadMax);
    }
}

namespace VVVV.PluginInterfaces.V2
{
    public class PluginInfoAttribute : Attribute
    {
        public string Name, Category, Author, Tags, Help;
    }

    public class InputAttribute : Attribute
    {
        public InputAttribute(string name)
        {
            Name = name;
        }
        public string Name;
        public bool IsSingle, AsInt;
        public double DefaultValue, MinValue, MaxValue, StepSize;
    }

    public class OutputAttribute : Attribute
    {
        public OutputAttribute(string name)
        {
            Name = name;
        }
        public string Name;
    }

    public interface ISpread<T>
    {
        int SliceCount { get; set; }
        T this[int index] { get; set; }
    }

    public interface IDiffSpread<T> : ISpread<T>
    {
        bool IsChanged { get; }
    }

    public class Spread<T> : IDiffSpread<T>
    {
        internal readonly List<T> slices = new List<T>();

        /// <summary>
        /// IsChanged is a plain settable flag in this stub: Pins.Set turns it on and nothing here
        /// turns it off, unlike vvvv, where the host sets it.
        /// </summary>
        public bool IsChanged { get; set; }

        public int SliceCount
        {
            get { return slices.Count; }
            set
            {
                if (value < slices.Count)
                {
                    slices.RemoveRange(value, slices.Count - value);
                }
                else
                {
                    slices.AddRange(new T[value - slices.Count]);
                }
            }
        }

        public T this[int index]
        {
            get { return slices[index]; }
            set { slices[index] = value; }
        }
    }

    // vvvv's part: gives the node's pin field of that name a new spread of these slices, marked changed
    public static class Pins
    {
        /// <summary>
        /// Replaces the first field whose pin name, with trailing spaces trimmed, equals name, so
        /// spreads fetched earlier stop being the node's; throws ArgumentException if none matches.
        /// </summary>
        public static Spread<T> Set<T>(object node, string name, params T[] slices)
        {
            foreach (FieldInfo field in node.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                string pin = field.GetCustomAttribute<InputAttribute>()?.Name ?? field.GetCustomAttribute<OutputAttribute>()?.Name;
                if (pin != null && pin.TrimEnd() == name)
                {
                    Spread<T> spread = new Spread<T> { IsChanged = true };
                    spread.slices.AddRange(slices);
                    field.SetValue(node, spread);
                    return spread;
                }
            }
            throw new ArgumentException("no pin " + name);
        }
    }
}

namespace VVVV.Utils.VMath
{
    public struct Vector4D
    {
        public double x, y, z, w;

        public Vector4D(double x, double y, double z, double w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }
}

namespace VVVV.Utils.VColor
{
}

namespace VVVV.Core.Logging
{
    public interface ILogger
    {
    }
}
