namespace ValsaTia.Windows.Forms
{
    // ファイルのシェル コンテキスト メニュー (Windows シェルの IContextMenu2)。
    public interface IContextMenu2
    {
    }
}
