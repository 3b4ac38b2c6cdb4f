// Stand-in for the COM interop type IWshRuntimeLibrary.IWshShortcut (Windows Script Host Object
// Model), declared as the compiler embeds an interop type: only the members MainForm.CreateShortcut
// uses, with _VtblGap placeholders keeping the dual interface's v-table order. Mono has no COM, so
// nothing creates one here.
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    [ComImport, TypeIdentifier, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWshShortcut
    {
        void _VtblGap1_1();
        [DispId(1000)] string Arguments { get; set; }
        [DispId(1001)] string Description { get; set; }
        void _VtblGap2_2();
        [DispId(1003)] string IconLocation { get; set; }
        void _VtblGap3_1();
        [DispId(1005)] string TargetPath { get; set; }
        void _VtblGap4_2();
        [DispId(1007)] string WorkingDirectory { get; set; }
        void _VtblGap5_1();
        [DispId(2001)] void Save();
    }
}
