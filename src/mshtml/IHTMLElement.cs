/*
 * Declares two COM interop interfaces over HTML element objects. One is a collection that foreach
 * can walk and that is indexed through its default item member. The other is an element whose
 * inner HTML and inner text are read and written as BSTR strings.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
    [ComImport, DefaultMember("item"), Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeIdentifier]
    public interface IHTMLElementCollection : IEnumerable
    {
        [DispId(0x5dc)]
        int length { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5dc)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5dc)] [param: In] set; }
        /// <summary>
        /// DispId -4 is the standard enumerator ID. The custom marshaler turns the returned COM
        /// enumerator into an IEnumerator, and new replaces the inherited IEnumerable method.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Both arguments are optional VARIANTs, and DispId 0 matches DefaultMember. The result
        /// comes back as an IDispatch object that callers cast.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)]
        object item([In, Optional, MarshalAs(UnmanagedType.Struct)] object name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object index);
    }

    [ComImport, Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeIdentifier]
    public interface IHTMLElement
    {
        /// <summary>
        /// Assigning innerHTML replaces the element's content with parsed markup, whereas assigning
        /// innerText replaces it with plain text.
        /// </summary>
        [DispId(-2147417086)]
        string innerHTML { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-2147417086)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-2147417086)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(-2147417085)]
        string innerText { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-2147417085)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-2147417085)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
