// Module1 の extern 宣言が使うネイティブ型。どの extern も呼ばれないため、中身の無い構造体として宣言する。

internal struct HMENU__
{
}

/// <summary>
/// Like the other structs here, it has no fields, so code can name it or point to it but never read
/// members.
/// </summary>
internal struct tagMENUITEMINFOW
{
}

internal struct HWND__
{
}

internal struct tagRECT
{
}

internal struct _SHELLEXECUTEINFOW
{
}

internal struct _FILETIME
{
}

internal struct _SYSTEMTIME
{
}

internal struct IShellFolder
{
}

internal struct _ITEMIDLIST
{
}

internal struct HICON__
{
}

internal struct _GUID
{
}

internal struct _SHFILEINFOW
{
}
