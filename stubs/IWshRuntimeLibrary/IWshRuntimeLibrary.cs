// Stand-in for the Windows Script Host Object Model (the IWshRuntimeLibrary COM interop), which
// can't be had here. It holds only what Tab_Keyboard calls. These are plain interfaces, not COM
// ones: the WshShell object that COM creates can't be cast to them, so Tab_Keyboard's own catch
// takes the shortcut file itself for the icon.
namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
    }
}
