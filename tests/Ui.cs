using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Drives the program's windows as a user would: the program runs on its own UI thread, and the
/// test finds each window in Application.OpenForms, fills its controls and clicks its buttons.
/// Every test gets a fresh mailbox store folder for the stand-in server.
/// </summary>
public abstract class UiTest : IDisposable
{
    protected const string User = "dana@example.com";
    protected readonly string Work = Path.Combine(Path.GetTempPath(), "pst-migration-tests", Guid.NewGuid().ToString("N"));
    protected static readonly string SamplePst = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(UiTest).Assembly.Location), "..", "..", "..", "..", "stubs", "sample.pst"));
    private Thread program;

    protected UiTest()
    {
        Directory.CreateDirectory(Work);
        Environment.SetEnvironmentVariable("PST_MIGRATION_MAILBOXES", Path.Combine(Work, "store"));
    }

    public void Dispose()
    {
        if (program != null && !program.Join(20000))
        {
            // Closes what the failed test left open, so that the next test starts clean.
            foreach (Form form in Forms())
            {
                form.BeginInvoke(new MethodInvoker(form.Close));
            }
            program.Join(5000);
            throw new Exception("the program did not end");
        }
    }

    protected string Mailbox(string address, params string[] folder)
    {
        return Path.Combine(new[] { Work, "store", address }.Concat(folder).ToArray());
    }

    protected static string[] Items(string folder)
    {
        return Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f).Select(File.ReadAllText).ToArray() : new string[0];
    }

    /// <summary>Starts Program.Main with these arguments.</summary>
    protected void Start(params string[] args)
    {
        program = new Thread(() => typeof(ImportItem).Assembly.EntryPoint.Invoke(null, new object[] { args }));
        program.SetApartmentState(ApartmentState.STA);
        program.IsBackground = true;
        program.Start();
    }

    protected static string Token(int id)
    {
        return StringLookup.avd(id);
    }

    protected static T Wait<T>(Func<T> find, string what, int seconds = 60) where T : class
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end)
        {
            T found = null;
            try
            {
                found = find();
            }
            catch (Exception)
            {
            }
            if (found != null)
            {
                return found;
            }
            Thread.Sleep(50);
        }
        throw new TimeoutException("waited in vain for " + what + "; open: " + string.Join(", ", Forms().Select(f => f.GetType().Name + (f.Enabled ? "" : " (disabled)"))));
    }

    /// <summary>Waits for a shown window of that type.</summary>
    protected static Form Window(string typeName)
    {
        return Wait(() => Forms().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible && f.IsHandleCreated), typeName);
    }

    protected static bool IsOpen(string typeName)
    {
        return Forms().Any(f => f.GetType().Name == typeName);
    }

    /// <summary>The open windows; Application.OpenForms may change while it is read from this thread.</summary>
    private static Form[] Forms()
    {
        while (true)
        {
            try
            {
                return Application.OpenForms.Cast<Form>().Where(f => f != null).ToArray();
            }
            catch (Exception)
            {
            }
        }
    }

    protected static T Control<T>(Form form, string field)
    {
        FieldInfo found = null;
        for (Type type = form.GetType(); found == null; type = type.BaseType)
        {
            found = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
        }
        return (T)found.GetValue(form);
    }

    protected static void Do(Form form, Action action)
    {
        form.Invoke(action);
    }

    /// <summary>
    /// Clicks once the button can be clicked (a modal window disables the others while it is
    /// open), without waiting for the click to end, since it may open a modal window.
    /// </summary>
    protected static void Click(Form form, string button)
    {
        Button control = Control<Button>(form, button);
        int[] state = { 0 };
        Wait(() =>
        {
            if (Volatile.Read(ref state[0]) == 0 && control.CanSelect)
            {
                state[0] = 1;
                form.BeginInvoke(new MethodInvoker(() =>
                {
                    bool enabled = control.CanSelect;
                    Volatile.Write(ref state[0], enabled ? 2 : 0);
                    if (enabled)
                    {
                        control.PerformClick();
                    }
                }));
            }
            return Volatile.Read(ref state[0]) == 2 ? control : null;
        }, button + " to be clicked");
    }

    /// <summary>Waits for a message box, answers it with OK and gives its text.</summary>
    protected static string Message()
    {
        Form box = Window("MessageBoxForm");
        string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        box.Invoke(new MethodInvoker(() => box.DialogResult = DialogResult.OK));
        Wait(() => box.Visible ? null : box, "the message box to close", 10);
        return text;
    }

    /// <summary>Raises a control's Click, as for the browse pictures.</summary>
    protected static void ClickControl(Form form, string field)
    {
        Control control = Control<Control>(form, field);
        form.BeginInvoke(new MethodInvoker(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty })));
    }

    /// <summary>Answers an open-file dialog: types the path into the file name box and opens it.</summary>
    protected static void ChooseFile(string path)
    {
        Form dialog = Window("DialogForm");
        Settle();
        Do(dialog, () =>
        {
            dialog.Controls.OfType<ComboBox>().First(c => !c.Text.Contains("*")).Text = path;
            dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
        });
        Settle();
    }

    /// <summary>
    /// Gives a file or folder dialog the time a user would: Mono's dialogs read the folders on
    /// worker threads, and closing a dialog while they still run can crash the runtime.
    /// </summary>
    private static void Settle()
    {
        Thread.Sleep(500);
    }

    /// <summary>Browses for a folder: the folder dialog opens at that folder and OK takes it.</summary>
    protected static void ChooseFolder(Form form, string dialogField, string browseField, string path)
    {
        Do(form, () => Control<FolderBrowserDialog>(form, dialogField).SelectedPath = path);
        ClickControl(form, browseField);
        Form dialog = Window("DialogForm");
        Settle();
        Do(dialog, () => dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
        Settle();
    }

    /// <summary>Writes a stand-in PST of many mail folders, so that a run lasts long enough to pause.</summary>
    protected string BigPst(int folders)
    {
        return Pst(Enumerable.Range(0, folders).Select(f => "Folder " + f).ToArray());
    }

    /// <summary>Writes a stand-in PST with these mail folders of 20 mails each.</summary>
    protected string Pst(params string[] folders)
    {
        string path = Path.Combine(Work, "big.pst");
        using (StreamWriter writer = new StreamWriter(path))
        {
            writer.WriteLine("<pst><folder name=\"Personal Folders\" class=\"\">");
            foreach (string folder in folders)
            {
                writer.WriteLine("<folder name=\"" + folder + "\" class=\"IPF.Note\">");
                for (int m = 0; m < 20; m++)
                {
                    writer.WriteLine("<message class=\"IPM.Note\" subject=\"Mail " + m + "\" date=\"2025-01-01T10:00:00\"><body>text</body></message>");
                }
                writer.WriteLine("</folder>");
            }
            writer.WriteLine("</folder></pst>");
        }
        return path;
    }

    protected int ItemCount(string address)
    {
        string mailbox = Mailbox(address);
        return Directory.Exists(mailbox) ? Directory.GetFiles(mailbox, "*", SearchOption.AllDirectories).Length : 0;
    }

    /// <summary>Signs in to the stand-in server with the Office 365 sign-in dialog.</summary>
    protected static void SignIn()
    {
        Form signIn = Window("ExportOptionsDialog");
        Do(signIn, () =>
        {
            Control<TextBox>(signIn, "textUser").Text = User;
            Control<TextBox>(signIn, "textPassword").Text = "secret";
        });
        Click(signIn, "buttonSignIn");
    }

    /// <summary>Answers the licence dialog: trial, activate or cancel.</summary>
    protected static void License(string button)
    {
        Click(Window("LicenseDialog"), button);
    }
}
