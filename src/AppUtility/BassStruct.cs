using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace AppUtility
{
    /// <summary>
    /// Base of the data records: parseData fills each public field whose name is a key of the
    /// dictionary, converting the value to the field's type.
    /// </summary>
    public class BassStruct
    {
        public void parseData(Dictionary<string, object> dic)
        {
            if (dic == null)
                return;
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value;
                if (dic.TryGetValue(field.Name, out value))
                {
                    field.SetValue(this, value == null ? null : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
