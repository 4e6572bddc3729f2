// スタンドイン: Windows シェルが返すファイルのコンテキスト メニュー オブジェクト (IContextMenu2) の代わり。
// Mono にはシェルが無いため、1 つのパスに対するメニューであることだけを表す。
namespace ValsaTia.Windows.Forms
{
    internal class ShellContextMenu : IContextMenu2
    {
        private readonly string m_path;

        public ShellContextMenu(string path)
        {
            m_path = path;
        }
    }
}
