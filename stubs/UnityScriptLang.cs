// Stand-in for the UnityScript runtime (UnityScript.Lang): its growing Array and the loop helpers
// that compiled UnityScript calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        private readonly List<object> items = new List<object>();

        /// <summary>Setting an index past the end grows the array, filling the gap with nulls.</summary>
        public object this[int index]
        {
            get => items[index];
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }

        public System.Array ToBuiltin(System.Type type)
        {
            System.Array array = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
            return array;
        }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();

        /// <summary>
        /// Writes a for-in loop's variable back into a list of values. src/ loops only over arrays
        /// of components and never changes the loop variable, so there is nothing to write.
        /// </summary>
        public static void Update(IEnumerator enumerator, object newValue)
        {
        }
    }
}
