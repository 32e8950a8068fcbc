/*
 * Adds the sheet-level interop interfaces. Sheets is the collection type returned by a workbook's
 * Worksheets property, and _Worksheet copies a sheet or reads and renames it. A caller indexes
 * Sheets, gets back an IDispatch object and casts it to _Worksheet before calling Copy or Name.
 * Each interface is matched to Excel's type by its Guid.
 */
namespace Microsoft.Office.Interop.Excel
{

    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("000208D8-0000-0000-C000-000000000046")]
    public interface _Worksheet
    {
        /// <summary>
        /// Both positional arguments are optional VARIANTs that choose where the copy goes.
        /// LCIDConversion(2) places the locale ID right after them, as the third unmanaged
        /// argument.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(551)]
        [global::System.Runtime.InteropServices.LCIDConversionAttribute(2)]
        void Copy(
[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Before, 
[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object After);
        
        /// <summary>
        /// The getter and setter share one dispatch ID and marshal the name as a BSTR, so assigning
        /// this property renames the sheet inside Excel.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(110)]
        string Name {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(110)]
            get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(110)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }

    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("000208D7-0000-0000-C000-000000000046")]
    public interface Sheets : global::System.Collections.IEnumerable
    {
        /// <summary>
        /// Dispatch ID 0 marks this as the default member. The index is sent as a VARIANT, so a
        /// number or a sheet name can be passed. The result is a late-bound IDispatch object that
        /// must be cast to the interface the caller needs.
        /// </summary>
        [global::System.Runtime.CompilerServices.IndexerName("_Default")]
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[
[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            get;
        }
    }
}
