// Stand-in for the SIMPL+ runtime's NVRAM: the string fields of a module's NVRAM structure are
// kept in a file named after the module instance, in the working directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using Crestron.Logos.SplusObjects;

namespace Crestron.SimplSharp.CrestronIO
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int index, bool isStructure, bool isNvram) { }
    }

    public class SplusStructureBase
    {
        readonly string path;
        readonly List<FieldInfo> fields = new List<FieldInfo>();
        string saved;

        public SplusStructureBase(SplusObject owner)
        {
            path = owner.InstanceName + ".nvram";
            foreach (var field in GetType().GetFields())
                if (field.FieldType == typeof(CrestronString) && field.IsDefined(typeof(SplusStructAttribute))) fields.Add(field);
        }

        string Serialize()
        {
            var values = new Dictionary<string, string>();
            foreach (var field in fields) values[field.Name] = (CrestronString)field.GetValue(this);
            return JsonSerializer.Serialize(values);
        }

        /// <summary>Loads the stored values into the live fields, once these exist.</summary>
        public void PopulateCustomAttributeList(bool load)
        {
            if (load && File.Exists(path))
            {
                var values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
                foreach (var field in fields)
                    if (values.TryGetValue(field.Name, out var value)) ((CrestronString)field.GetValue(this)).UpdateValue(value);
            }
            saved = Serialize();
        }

        /// <summary>Writes the values back when they changed since they were loaded or last written.</summary>
        internal void Save()
        {
            string now = Serialize();
            if (now == saved) return;
            File.WriteAllText(path, now);
            saved = now;
        }
    }
}
