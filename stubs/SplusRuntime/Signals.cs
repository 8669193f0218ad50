// Stand-in for the SIMPL+ runtime's signals and strings. The host sets inputs and reads outputs;
// input handlers run through the owning module, one at a time.
using System;
using System.Collections.Generic;

namespace Crestron.Logos.SplusObjects
{
    /// <summary>A string with a fixed capacity; longer values are cut to it.</summary>
    public class CrestronString
    {
        readonly int capacity;
        string value = "";

        public CrestronString(CrestronStringEncoding encoding, int capacity, SplusObject owner) { this.capacity = capacity; }

        public void UpdateValue(string text) { value = text.Length > capacity ? text.Substring(0, capacity) : text; }

        public static implicit operator string(CrestronString s) { return s.value; }
        public static bool operator ==(CrestronString a, string b) { return (string)a == b; }
        public static bool operator !=(CrestronString a, string b) { return (string)a != b; }
        public override bool Equals(object obj) { return obj?.ToString() == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value; }
    }

    /// <summary>Array of signals, indexed 1 to count as in SIMPL+.</summary>
    public class InOutArray<T>
    {
        readonly T[] items;
        public InOutArray(int count, SplusObject owner) { items = new T[count]; }
        public T this[uint index] { get { return items[index - 1]; } set { items[index - 1] = value; } }
    }

    public class DigitalInput
    {
        readonly SplusObject owner;
        readonly int arrayIndex;
        ushort value;

        public readonly List<InputChangeHandlerWrapper> OnDigitalPush = new List<InputChangeHandlerWrapper>();
        public readonly List<InputChangeHandlerWrapper> OnDigitalChange = new List<InputChangeHandlerWrapper>();

        public DigitalInput(uint join, SplusObject owner) { this.owner = owner; }
        public DigitalInput(uint join, uint arrayBaseJoin, SplusObject owner)
        {
            this.owner = owner;
            arrayIndex = (int)(join - arrayBaseJoin + 1);
        }

        /// <summary>The level; the host sets it, and each change runs the change handlers, a rise also the push handlers.</summary>
        public ushort Value
        {
            get { return value; }
            set
            {
                ushort before = this.value;
                this.value = value;
                if (before == value) return;
                var args = new SignalEventArgs(arrayIndex);
                if (before == 0) foreach (var h in OnDigitalPush) owner.RunExclusive(() => h.Handler(args));
                foreach (var h in OnDigitalChange) owner.RunExclusive(() => h.Handler(args));
            }
        }
    }

    /// <summary>Serial input that keeps what the host appends until the module gathers it.</summary>
    public class BufferInput
    {
        readonly SplusObject owner;
        readonly int capacity;
        internal string Text = "";

        public readonly List<InputChangeHandlerWrapper> OnSerialChange = new List<InputChangeHandlerWrapper>();

        public BufferInput(uint join, int capacity, SplusObject owner)
        {
            this.owner = owner;
            this.capacity = capacity;
        }

        /// <summary>The host appends received text; the oldest text goes when the buffer is full.</summary>
        public void Append(string text)
        {
            owner.RunExclusive(() =>
            {
                Text += text;
                if (Text.Length > capacity) Text = Text.Substring(Text.Length - capacity);
                foreach (var h in OnSerialChange) h.Handler(new SignalEventArgs(0));
            });
        }

        public static implicit operator string(BufferInput b) { return b.Text; }
    }

    public class DigitalOutput
    {
        ushort value;
        public DigitalOutput(uint join, SplusObject owner) { }

        /// <summary>Tells the host of each change of the level.</summary>
        public event Action<ushort> Changed;

        public ushort Value
        {
            get { return value; }
            set
            {
                if (this.value == value) return;
                this.value = value;
                Changed?.Invoke(value);
            }
        }
    }

    public class StringOutput
    {
        public StringOutput(uint join, SplusObject owner) { }

        /// <summary>Tells the host of each value sent, repeated values included, as a serial line does.</summary>
        public event Action<string> Changed;

        public string Value { get; private set; } = "";

        public void UpdateValue(string text)
        {
            Value = text;
            Changed?.Invoke(text);
        }
    }
}
