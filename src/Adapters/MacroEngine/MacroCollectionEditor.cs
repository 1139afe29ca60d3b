/*
 * Supplies a collection editor whose creatable item types are the classes in the executing
 * assembly that are assignable to MacroEvent, excluding MacroEvent itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Reflection;

namespace Spectrum.Adapters.MacroEngine
{
    class MacroCollectionEditor : CollectionEditor
    {
        private Type[] _Types;
        public MacroCollectionEditor(Type type)
            : base(type)
        {
            // The list is computed once here and then reused by CreateNewItemTypes.
            _Types = GetAssignableClasses(typeof(MacroEvent)).ToArray();
        }
        protected override Type[] CreateNewItemTypes()
        {
            // Mono's CollectionEditor asks for the types in its own constructor, before _Types is set.
            return _Types ?? GetAssignableClasses(typeof(MacroEvent)).ToArray();
        }
        /// <summary>
        /// IsAssignableFrom also accepts indirect subclasses, and the list is sorted by full type
        /// name, so the types are offered in a stable alphabetical order.
        /// </summary>
        List<Type> GetAssignableClasses(Type classType)
        {

            Type[] assemblyTypes = Assembly.GetExecutingAssembly().GetTypes();

            List<Type> rtnList = new List<Type>();
            foreach (Type t in assemblyTypes)
            {
                if (classType.IsAssignableFrom(t) && t != typeof(MacroEvent))
                    rtnList.Add(t);
            }
            rtnList.Sort(delegate(Type t1, Type t2)
            {
                return t1.ToString().CompareTo(t2.ToString());
            });
            return rtnList;
        }
    }
}
