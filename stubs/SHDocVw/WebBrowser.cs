// Stand-in for the COM interop type SHDocVw.WebBrowser (Microsoft Internet Controls), which is
// made from a Windows type library and cannot be had here. Compiled into ChurchManager.
namespace SHDocVw
{
    public interface WebBrowser { }
}
