/*
 * Label that displays an assembly file version.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace mm50toolbox
{
    public partial class ucVersion : UserControl
    {
        public ucVersion()
        {
            InitializeComponent();

        }

        public void doShow()
        {
            // GetCallingAssembly returns the assembly of doShow's caller; if that assembly lacks
            // the attribute, a is null and reading Version throws.
            Attribute att = Attribute.GetCustomAttribute(Assembly.GetCallingAssembly(), typeof(AssemblyFileVersionAttribute));
            AssemblyFileVersionAttribute a = (AssemblyFileVersionAttribute)att;
            this.label1.Text = a.Version;

        }
    }
}
