/*
 * Declares just the subset of Excel's Font and Interior COM members that this program reads or
 * writes, as dispatch-only interfaces. A call finds its member by DispId at run time, not by its
 * place in the interface. That lets the declarations list only the members they need, in any
 * order.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeIdentifier with this Guid makes the runtime treat the interface as equivalent to Excel's
    /// Font type. InterfaceIsIDispatch makes it dispatch-only, so each call goes through IDispatch by
    /// DispId. Every DispId must match Excel's exactly, or the call reaches a different member.
    /// Values travel as VARIANT, hence object.
    /// </summary>
    [ComImport, Guid("0002084D-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Font
    {
        /// <summary>
        /// Every accessor repeats the property's DispId, and InternalCall with the Runtime code
        /// type means the runtime, not C# code, supplies the body. Get and set share one DispId,
        /// and IDispatch tells them apart by the kind of invoke.
        /// </summary>
        [DispId(0x60)]
        object Bold { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Shares DispId 0x63 with Interior.Color, which is fine because DispIds only need to be
        /// unique within one dispatch interface.
        /// </summary>
        [DispId(0x63)]
        object Color { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x63)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x63)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(0x65)]
        object Italic { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Written in decimal, unlike its neighbours, but only the value counts: 110 equals 0x6E.
        /// </summary>
        [DispId(110)]
        object Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(110)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(110)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Each value crosses as a VARIANT, so assigning a C# int or double here reaches Excel with
        /// that numeric type.
        /// </summary>
        [DispId(0x68)]
        object Size { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(0x6a)]
        object Underline { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6a)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6a)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
    }
}
