using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace VCLClasses
{
    /// <summary>
    /// A Delphi-style string list: strings with an optional object each, "name=value" lookups and
    /// the whole list as text, one string a line.
    /// </summary>
    public class TStringList
    {
        private List<string> strings = new List<string>();
        private List<object> objects = new List<object>();
        public bool CaseSensitive = false;

        public int Count
        {
            get { return strings.Count; }
        }

        public string this[int index]
        {
            get { return strings[index]; }
        }

        public int Add(string s)
        {
            return AddObject(s, null);
        }

        public int AddObject(string s, object obj)
        {
            strings.Add(s);
            objects.Add(obj);
            return strings.Count - 1;
        }

        public object Objects(int index)
        {
            return objects[index];
        }

        public void Clear()
        {
            strings.Clear();
            objects.Clear();
        }

        private bool SameText(string a, string b)
        {
            return string.Compare(a, b, !CaseSensitive) == 0;
        }

        public int IndexOf(string s)
        {
            for (int i = 0; i < strings.Count; i++)
            {
                if (SameText(strings[i], s)) return i;
            }
            return -1;
        }

        /// <summary>
        /// The name of a "name=value" entry is the text before its first '='.
        /// </summary>
        public int IndexOfName(string name)
        {
            for (int i = 0; i < strings.Count; i++)
            {
                int p = strings[i].IndexOf('=');
                if (p > -1 && SameText(strings[i].Substring(0, p), name)) return i;
            }
            return -1;
        }

        /// <summary>
        /// The name of the first entry whose value is AValue, or "" when there is none.
        /// </summary>
        public string NameOfValue(string AValue)
        {
            for (int i = 0; i < strings.Count; i++)
            {
                int p = strings[i].IndexOf('=');
                if (p > -1 && SameText(ValueFromIndex(i), AValue)) return strings[i].Substring(0, p);
            }
            return "";
        }

        /// <summary>
        /// The text after the first '=' of entry index; "" for an index outside the list.
        /// </summary>
        public string ValueFromIndex(int index)
        {
            if (index < 0 || index >= strings.Count) return "";
            int p = strings[index].IndexOf('=');
            return p > -1 ? strings[index].Substring(p + 1) : "";
        }

        public string Text
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (string s in strings) sb.Append(s).Append("\r\n");
                return sb.ToString();
            }
        }

        public void SaveToFile(string fileName)
        {
            File.WriteAllText(fileName, Text, new UTF8Encoding(false));
        }
    }
}
