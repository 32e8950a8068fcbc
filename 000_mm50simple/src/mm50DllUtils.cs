/*
 * Reads the title, description and file version attributes of the assembly that called the method,
 * giving "" when an attribute is absent.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Norrevo.Multimarker.Utils
{
    /// <summary>
    /// 呼び出したプラグインのアセンブリ情報
    /// </summary>
    public static class mm50DllUtils
    {
        /// <summary>
        /// NoInlining keeps each method a separate frame, so Assembly.GetCallingAssembly names the
        /// plugin that called it and not that plugin's caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string myAppTitle()
        {
            var a = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetCallingAssembly(), typeof(AssemblyTitleAttribute));
            return a == null ? "" : a.Title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string myAppDescription()
        {
            var a = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(Assembly.GetCallingAssembly(), typeof(AssemblyDescriptionAttribute));
            return a == null ? "" : a.Description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string myAppVersion()
        {
            var a = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetCallingAssembly(), typeof(AssemblyFileVersionAttribute));
            return a == null ? "" : a.Version;
        }
    }
}
