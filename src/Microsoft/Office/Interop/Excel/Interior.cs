namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Same dispatch-only pattern as Font, for a cell range's fill: the Guid ties it to Excel's
    /// Interior type, and members resolve by DispId.
    /// </summary>
    [Guid("00020870-0000-0000-C000-000000000046"), TypeIdentifier, ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Interior
    {
        [DispId(0x63)]
        object Color { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x63)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x63)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Pattern is read and written as a VARIANT object, like Color, so any numeric code set
        /// here passes through unchanged.
        /// </summary>
        [DispId(0x5f)]
        object Pattern { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5f)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5f)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
    }
}
