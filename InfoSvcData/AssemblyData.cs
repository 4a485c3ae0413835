/*
 * Reflects over the assembly this code is compiled into. It lists that assembly's types and the
 * namespaces that contain classes, resolves a type by its full name, and creates single instances
 * or typed arrays from a name. Every member calls Assembly.GetExecutingAssembly afresh, so nothing
 * is cached, and a name from another assembly resolves to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace InfoSvc.Data
{
    public class AssemblyData
    {
        public static Type[] Types
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetTypes();
            }
        }

        public static string[] Namespaces
        {
            get
            {
                List<string> results = new List<string>();
                // Grouping by Namespace yields one key per distinct namespace that holds a class,
                // so each namespace appears once in the result; a class in the global namespace
                // adds a null key.
                var nspaces = from t in Assembly.GetExecutingAssembly().GetTypes()
                              where t.IsClass
                              group t by t.Namespace;

                foreach (IGrouping<string, Type> g in nspaces)
                {
                    results.Add(g.Key);
                }

                return results.ToArray();
            }
        }

        public static Type GetType(string s)
        {
            return Assembly.GetExecutingAssembly().GetType(s);
        }

        public static object CreateInstance(string className)
        {
            return Assembly.GetExecutingAssembly().CreateInstance(className);
        }

        public static Array CreateInstance(string className, int size)
        {
            // Strips the last two characters, so "InfoSvc.Data.Card[]" becomes "InfoSvc.Data.Card"
            // and the result is a Card[] of the given size with null elements. An unknown name
            // makes GetType return null, and Array.CreateInstance then throws.
            return Array.CreateInstance(GetType(className.Substring(0, className.Length - 2)), size);
        }
    }
}
