/*
 * Loads an assembly by name and returns the types whose namespace equals the given string exactly,
 * so types in child namespaces are left out. A failed load throws from Assembly.Load.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Cool
{
    public class TypeHelp
    {
        public static List<Type> GetClassInNameSpace(string dllName, string szNameSpace)
        {
            Assembly assembly = Assembly.Load(dllName);

            List<Type> listRet = new List<Type>();

            foreach (Type t in assembly.GetTypes())
            {
                if (t.Namespace == szNameSpace)
                {
                    listRet.Add(t);
                }             
            }

            return listRet;
        }
    }
}
