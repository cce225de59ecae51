/*
 * Declares Text Object Model interfaces as dispatch-only COM imports, so each property or method
 * call is resolved by its DispId at run time rather than by vtable position. ITextDocument hands
 * out an ITextSelection through Selection and an ITextRange through Range. The selection extends
 * the range with a Font property, whose ITextFont exposes Duplicate and the subscript and
 * superscript settings.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace tom
{
    /// <summary>
    /// Windows text object model interfaces. Calls go through IDispatch, so the GUIDs and DispIds
    /// must match the system's own definitions, or calls reach the wrong member.
    /// </summary>
    [ComImport, DefaultMember("Text"), Guid("8CC497C2-A1DF-11CE-8098-00AA0047BE5D"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITextRange
    {
        /// <summary>
        /// DispId 0 is the dispatch default member, matching DefaultMember("Text"), so reading the
        /// range object's default value yields its text.
        /// </summary>
        [DispId(0)]
        string Text { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    [ComImport, DefaultMember("Duplicate"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("8CC497C3-A1DF-11CE-8098-00AA0047BE5D")]
    public interface ITextFont
    {
        /// <summary>
        /// Duplicate also carries DispId 0, which makes it this interface's default member. It
        /// returns and accepts another ITextFont rather than a plain value.
        /// </summary>
        [DispId(0)]
        ITextFont Duplicate { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// Typed as int rather than bool, so the raw value reported by the font object passes
        /// through unchanged; Superscript below works the same way.
        /// </summary>
        [DispId(805)]
        int Subscript { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(805)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(805)] [param: In] set; }

        [DispId(806)]
        int Superscript { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(806)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(806)] [param: In] set; }
    }

    [ComImport, DefaultMember("Text"), Guid("8CC497C1-A1DF-11CE-8098-00AA0047BE5D"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITextSelection : ITextRange
    {
        /// <summary>
        /// Redeclared with new, which hides the inherited Text. Both declarations map to DispId 0,
        /// so calls through either interface reach the same member.
        /// </summary>
        [DispId(0)]
        new string Text { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// The returned font object describes the character formatting of the selection and can be
        /// assigned back.
        /// </summary>
        [DispId(518)]
        ITextFont Font { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(518)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(518)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }

    [DefaultMember("Name"), Guid("8CC497C0-A1DF-11CE-8098-00AA0047BE5D"), ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITextDocument
    {
        /// <summary>
        /// Only a getter is declared, so the name cannot be assigned through this interface.
        /// </summary>
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1)]
        ITextSelection Selection { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Returns a range spanning character positions cp1 to cp2 in the document.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(15)]
        ITextRange Range([In] int cp1, [In] int cp2);
    }
}
