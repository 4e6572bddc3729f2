/*
 * Shared test helpers: a separate data folder for each test, reflection access to non-public
 * methods and fields, automatic answers to modal windows, message pumping while waiting, X input
 * through xdotool, and shell scripts. Parallel test runs are turned off because the helpers change
 * process-wide state, namely the XDG_DATA_HOME variable and Application.OpenForms. Tests that save
 * data are expected to call FreshData before creating the forms that read it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ValsaTia.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// テスト用の補助: 専用のデータ フォルダー、非公開メンバーの呼び出し、モーダル ウィンドウの自動応答。
internal static class Ui
{
    /// <summary>
    /// Searches public and non-public, instance and static members. Combined with DeclaredOnly when
    /// walking base types, each type level is searched only once.
    /// </summary>
    private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    // このテストだけのデータ フォルダーを使わせ、DB1.0 フォルダーのパスを返す
    public static string FreshData()
    {
        // A new GUID for every call means no test sees the settings or boards written by another
        // test.
        string root = Path.Combine(Path.GetTempPath(), "fbtest-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
        // LocalApplicationData is read after XDG_DATA_HOME is set, so the path points inside the
        // new root folder.
        string db = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BRIRITO Factory\\FileBoard\\DB1.0");
        Directory.CreateDirectory(db);
        return db;
    }

    public static string TempFile(string name, string content = "x")
    {
        // Each file gets its own new directory, so the same name can be reused across calls and
        // the directory holds only that file.
        string dir = Path.Combine(Path.GetTempPath(), "fbfiles-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, name);
        File.WriteAllText(path, content);
        return path;
    }

    public static object Call(object target, string name, params object[] args)
    {
        // A Type can be passed as the target to call a static method, which is then invoked with a
        // null instance.
        Type type = target as Type ?? target.GetType();
        foreach (MethodInfo m in AllMethods(type, name))
        {
            ParameterInfo[] ps = m.GetParameters();
            // An overload is chosen by argument count and then by each non-null argument being an
            // instance of its parameter type. A null argument matches any parameter, and the first
            // method that fits wins.
            if (ps.Length != args.Length)
                continue;
            bool fits = true;
            for (int i = 0; i < ps.Length; i++)
                if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i]))
                    fits = false;
            if (fits)
                return m.Invoke(target is Type ? null : target, args);
        }
        throw new MissingMethodException(type.Name, name);
    }

    // メニュー項目のイベント ハンドラーを呼ぶ
    public static void Click(object form, string handler)
    {
        // The form itself is the sender, which matches the (object, EventArgs) shape of menu
        // handlers.
        Call(form, handler, form, EventArgs.Empty);
    }

    public static T Field<T>(object target, string name)
    {
        // Walks the base types with DeclaredOnly because GetField on a derived type does not
        // return the private fields of its base classes.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
            if (f != null)
                return (T)f.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    // スプラッシュの有無を設定してから Library を開く (起動と同じ手順)
    public static FileBoard.Library StartLibrary(bool splash = false)
    {
        // The setting is saved before the Library is constructed so that the Library reads the new
        // splash flag.
        FileBoard.FileBoardSetting setting = FileBoard.FileBoardSetting.LoadSetting();
        setting.LibShowSplashWindow = splash;
        setting.SaveSetting();
        FileBoard.Library library = new FileBoard.Library();
        library.Show();
        return library;
    }

    // Library の一覧の項目が持つボード (開いていなければ null)
    public static FileBoard.Board Handle(ListViewItem item)
    {
        return Field<FileBoard.Board>(item.Tag, "handle");
    }

    public static FileBoardListView View(FileBoard.Board board)
    {
        return Field<FileBoardListView>(board, "m_fileBoardListView");
    }

    public static ListView BoardList(FileBoard.Library library)
    {
        return Field<ListView>(library, "m_boardList");
    }

    // action の間に開いたモーダル ウィンドウ (メッセージ ボックスやダイアログ) を answer で閉じ、その本文を返す
    public static List<string> Answering(DialogResult answer, Action action)
    {
        return Answering((form, text) => answer, action);
    }

    public static List<string> Answering(Func<Form, string, DialogResult> answer, Action action)
    {
        List<string> texts = new List<string>();
        HashSet<Form> answered = new HashSet<Form>();
        // This is a Windows Forms timer, so its Tick runs on the UI thread whenever a modal loop
        // opened by the action pumps messages.
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            // Iterates over a snapshot of the open forms because closing a form changes
            // Application.OpenForms.
            foreach (Form form in new List<Form>(OpenForms()))
            {
                // The HashSet makes sure each modal form is answered and recorded only once, even
                // if it is still open on a later tick.
                if (!form.Modal || !form.Visible || !answered.Add(form))
                    continue;
                // Message box forms carry their body in msgbox_text. Any other form reports its
                // title instead.
                FieldInfo field = form.GetType().GetField("msgbox_text", All);
                string text = field != null ? (string)field.GetValue(form) : form.Text;
                texts.Add(text);
                // Setting DialogResult on a modal form closes it with that result.
                form.DialogResult = answer(form, text);
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
            timer.Dispose();
        }
        return texts;
    }

    // 条件が満たされるまでメッセージを処理しながら待つ (最大 5 秒)。メッセージ ループと同じく、処理し終えるたびに Idle を起こす
    public static bool WaitFor(Func<bool> condition)
    {
        DateTime limit = DateTime.Now.AddSeconds(5);
        while (!condition() && DateTime.Now < limit)
        {
            Application.DoEvents();
            Application.RaiseIdle(EventArgs.Empty);
            System.Threading.Thread.Sleep(20);
        }
        // The condition is checked once more after the loop, so it returns false only if the
        // condition still fails after the five seconds.
        return condition();
    }

    // X のキーやマウスの入力を xdotool で送る。ウィンドウ マネージャーがないので、ポインターを control の上に置く
    // (キーは Mono が最後にフォーカスしたコントロールに届く)
    public static void Input(Control control, Point point, string actions)
    {
        Point screen = control.PointToScreen(point);
        // The point is in client coordinates of the control. The actions text is appended after
        // mousemove as further xdotool commands, and the call waits for xdotool to exit.
        System.Diagnostics.Process.Start("xdotool", "mousemove " + screen.X + " " + screen.Y + " " + actions).WaitForExit();
    }

    public static void SetField(object target, string name, object value)
    {
        // Finds the field the same way Field does, including private fields of base classes.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    // 実行可能なシェル スクリプトを作る
    public static string Script(string name, string body)
    {
        string path = TempFile(name, "#!/bin/sh\n" + body + "\n");
        // The path is quoted because it could contain spaces. The method waits for chmod to finish
        // before returning the path.
        System.Diagnostics.Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        return path;
    }

    private static IEnumerable<Form> OpenForms()
    {
        // Exposes Application.OpenForms as Form values so it can be copied into a List.
        foreach (Form form in Application.OpenForms)
            yield return form;
    }

    private static IEnumerable<MethodInfo> AllMethods(Type type, string name)
    {
        // Yields methods from the most derived type first, so a method declared lower in the
        // hierarchy is tried before one of the same name in a base class.
        for (Type t = type; t != null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(All | BindingFlags.DeclaredOnly))
                if (m.Name == name)
                    yield return m;
    }
}
