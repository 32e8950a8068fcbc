using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace KdbCsvDataHealth.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    var resourceManager =
                        new ResourceManager("KdbCsvDataHealth.Properties.Resources",
                            typeof(Resources).Assembly);

                    resourceMan = resourceManager;
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static Bitmap base_cylinder_32
        {
            get
            {
                var @object = ResourceManager.GetObject("base_cylinder_32", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap DatabaseProject_7342_32x_24
        {
            get
            {
                var @object = ResourceManager.GetObject("DatabaseProject_7342_32x_24", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap dbs
        {
            get
            {
                var @object = ResourceManager.GetObject("dbs", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap FilteredObject_13400_32x
        {
            get
            {
                var @object = ResourceManager.GetObject("FilteredObject_13400_32x", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Help_6522
        {
            get
            {
                var @object = ResourceManager.GetObject("Help_6522", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Intellitrace_stepback
        {
            get
            {
                var @object = ResourceManager.GetObject("Intellitrace_stepback", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Intellitrace_stepover
        {
            get
            {
                var @object = ResourceManager.GetObject("Intellitrace_stepover", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Office_Excel_Application_32xMD
        {
            get
            {
                var @object =
                    ResourceManager.GetObject("Office_Excel_Application_32xMD", resourceCulture);

                return (Bitmap)@object;
            }
        }

        internal static Bitmap StatusAnnotations_Complete_and_ok_32xLG_color
        {
            get
            {
                var @object =
                    ResourceManager.GetObject("StatusAnnotations_Complete_and_ok_32xLG_color", resourceCulture);

                return (Bitmap)@object;
            }
        }

        internal static Bitmap Warning_yellow_7231_16x16_cyan
        {
            get
            {
                var @object = ResourceManager.GetObject("Warning_yellow_7231_16x16_cyan", resourceCulture);
                return (Bitmap)@object;
            }
        }
    }
}
