/*
 * Reads the running assembly's AssemblyFileVersionAttribute and returns its version string.
 */
using System;
using System.Reflection;

namespace KdbCsvDataHealth
{
    internal class mmProperty
    {
        internal static string myVersion()
        {
            var customAttribute =
                Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(),
                    typeof(AssemblyFileVersionAttribute));

            // Without that attribute the cast yields null and reading Version throws.
            var assemblyFileVersionAttribute = (AssemblyFileVersionAttribute)customAttribute;
            return assemblyFileVersionAttribute.Version;
        }
    }
}
