/*
 * Declares native entry points in kernel32, user32 and shell32 for building and showing popup
 * menus, reading shell items, icons and image lists, converting file times, launching items and
 * pausing a thread, plus a float round-up helper. Most imports take raw native pointers, so
 * callers must run in an unsafe context and own the memory they pass. Each import uses stdcall,
 * records the Win32 last error for Marshal.GetLastWin32Error, and skips the runtime's per-call
 * security stack walk.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal class Module1
{
	/// <summary>
	/// Blocks the calling thread for the given time; on a UI thread, messages are not pumped during
	/// that time.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "Sleep", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void Sleep(uint milliseconds);

	/// <summary>
	/// The flags say whether position is a command ID or a zero-based index; if the item opens a
	/// submenu, that submenu is destroyed as well.
	/// </summary>
	[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DeleteMenu", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int DeleteMenu(HMENU__* menu, uint position, uint flags);

	/// <summary>
	/// A nonzero byPosition makes item a zero-based index; the caller must set cbSize and fMask in
	/// itemInfo first, and a zero return means failure.
	/// </summary>
	[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetMenuItemInfoW", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int GetMenuItemInfoW(HMENU__* menu, uint item, int byPosition, tagMENUITEMINFOW* itemInfo);

	/// <summary>
	/// maxCount counts characters and includes the terminating null; the return value is the number
	/// of characters copied, without the null.
	/// </summary>
	[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetMenuStringW", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int GetMenuStringW(HMENU__* menu, uint item, char* text, int maxCount, uint flags);

	/// <summary>
	/// Returns -1 on failure, so a loop from zero up to the count runs no times.
	/// </summary>
	[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetMenuItemCount", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int GetMenuItemCount(HMENU__* menu);

	/// <summary>
	/// The new item goes before the given item, which is read as a position when byPosition is
	/// nonzero.
	/// </summary>
	[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "InsertMenuItemW", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int InsertMenuItemW(HMENU__* menu, uint item, int byPosition, tagMENUITEMINFOW* itemInfo);

	/// <summary>
	/// The new menu is empty; unless it is attached to another menu, it must be freed with
	/// DestroyMenu.
	/// </summary>
	[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CreatePopupMenu", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern HMENU__* CreatePopupMenu();

	/// <summary>
	/// When the flags include TPM_RETURNCMD, the return value is the chosen command ID, or 0 if the
	/// menu was dismissed; reserved must be 0.
	/// </summary>
	[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "TrackPopupMenu", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int TrackPopupMenu(HMENU__* menu, uint flags, int x, int y, int reserved, HWND__* window, tagRECT* rect);

	/// <summary>
	/// The type and size of the buffer that value points to depend on action.
	/// </summary>
	[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SystemParametersInfoW", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int SystemParametersInfoW(uint action, uint param, void* value, uint winIni);

	[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DestroyMenu", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int DestroyMenu(HMENU__* menu);

	/// <summary>
	/// cbSize in executeInfo must be set before the call.
	/// </summary>
	[DllImport("shell32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ShellExecuteExW", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int ShellExecuteExW(_SHELLEXECUTEINFOW* executeInfo);

	/// <summary>
	/// The result is still UTC unless the input was first passed through FileTimeToLocalFileTime.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "FileTimeToSystemTime", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int FileTimeToSystemTime(_FILETIME* fileTime, _SYSTEMTIME* systemTime);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "FileTimeToLocalFileTime", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int FileTimeToLocalFileTime(_FILETIME* fileTime, _FILETIME* localFileTime);

	/// <summary>
	/// idList must be relative to folder; size is the byte length of the data buffer.
	/// </summary>
	[DllImport("shell32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SHGetDataFromIDListW", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int SHGetDataFromIDListW(IShellFolder* folder, _ITEMIDLIST* idList, int format, void* data, int size);

	/// <summary>
	/// Returns an HRESULT; the ID list that is returned is owned by the caller and must be freed
	/// with CoTaskMemFree.
	/// </summary>
	[DllImport("shell32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SHGetSpecialFolderLocation", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int SHGetSpecialFolderLocation(HWND__* owner, int folder, _ITEMIDLIST** idList);

	/// <summary>
	/// The returned interface pointer carries a reference that the caller must Release.
	/// </summary>
	[DllImport("shell32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SHGetDesktopFolder", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int SHGetDesktopFolder(IShellFolder** folder);

	[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DestroyIcon", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int DestroyIcon(HICON__* icon);

	/// <summary>
	/// interfaceId names the interface that is written to result; the return value is an HRESULT.
	/// </summary>
	[DllImport("shell32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SHGetImageList", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int SHGetImageList(int imageList, _GUID* interfaceId, void** result);

	/// <summary>
	/// What the return value means depends on flags; fileInfoSize must be the byte size of the
	/// structure.
	/// </summary>
	[DllImport("shell32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SHGetFileInfoW", SetLastError = true)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint SHGetFileInfoW(char* path, uint fileAttributes, _SHFILEINFOW* fileInfo, uint fileInfoSize, uint flags);

	// ライセンスキーの照合。キーの算法はこのソースに含まれていないため、どの組も拒否する。
	internal static bool eo(string userName, string licenseKey)
	{
		return false;
	}

	/// <summary>
	/// Returns the smallest whole number that is not less than value, for floats in int range: 2.3
	/// gives 3, 4.0 gives 4, -2.7 gives -2.
	/// </summary>
	internal static int RoundUp(float value)
	{
		// The cast truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
		int whole = (int)value;
		// Only a positive fraction is left above the truncated value; for negatives, truncation
		// has already rounded up.
		if (value > whole)
		{
			return whole + 1;
		}
		return whole;
	}
}
