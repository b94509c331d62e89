using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EZContactBook;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EZContactBook.Tests
{
    /// <summary>
    /// Starts the program's main window on a fresh per-user folder and drives it: private members
    /// through reflection, modal dialogs through a timer that answers them.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public readonly string Home = Path.Combine(Path.GetTempPath(), "ezcb-" + Guid.NewGuid().ToString("N"));
        public frmMain Form;
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public AppFixture()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, ".config"));
            // The program reads its bitmaps and templates beside the executable, which in a test
            // run is the test host.
            foreach (string name in new[] { "CONTACTS.FDB", "skin.bmp", "close.bmp", "Envelope.rtf" })
            {
                string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
                string target = Path.Combine(Application.StartupPath, name);
                if (!File.Exists(target) || !File.ReadAllBytes(target).SequenceEqual(File.ReadAllBytes(source))) File.Copy(source, target, true);
            }
            // Each test starts from the settings' defaults, never set, as a new user does.
            Settings.PropertyValues.Clear();
            foreach (SettingsProperty p in Settings.Properties) Settings.PropertyValues.Add(new SettingsPropertyValue(p));
        }

        /// <summary>The program's user settings (internal to it).</summary>
        public static ApplicationSettingsBase Settings
        {
            get { return (ApplicationSettingsBase)typeof(frmMain).Assembly.GetType("EZContactBook.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        public string DataFolder
        {
            get { return Path.Combine(Home, ".config", "E-Z Contact Book"); }
        }

        public void Start()
        {
            Form = new frmMain();
            Form.Show();
            Application.DoEvents();
        }

        public void Restart()
        {
            Stop();
            Start();
        }

        public void Stop()
        {
            if (Form == null) return;
            Call("frmMain_FormClosed", null, null);
            Form.Dispose();
            Form = null;
        }

        public void Dispose()
        {
            foreach (Timer timer in answerers) timer.Dispose();
            Stop();
            if (savedPath != null) Environment.SetEnvironmentVariable("PATH", savedPath);
        }

        string savedPath;

        /// <summary>
        /// Puts first on PATH an xdg-open that records each URL or file handed to it (read them with
        /// Opened), or with record false leaves no xdg-open on PATH at all.
        /// </summary>
        public void FakeOpener(bool record = true)
        {
            savedPath = savedPath ?? Environment.GetEnvironmentVariable("PATH");
            string bin = Path.Combine(Home, "bin");
            Directory.CreateDirectory(bin);
            if (record)
            {
                string script = Path.Combine(bin, "xdg-open");
                File.WriteAllText(script, "#!/bin/sh\necho \"$1\" >> '" + Path.Combine(Home, "opened.txt") + "'\n");
                Process.Start("chmod", "+x '" + script + "'").WaitForExit();
            }
            Environment.SetEnvironmentVariable("PATH", record ? bin + ":" + savedPath : Home);
        }

        /// <summary>What the recording xdg-open was handed, waiting up to 5 s for count entries.</summary>
        public string[] Opened(int count)
        {
            string file = Path.Combine(Home, "opened.txt");
            for (int i = 0; i < 100 && (!File.Exists(file) || File.ReadAllLines(file).Length < count); i++)
            {
                System.Threading.Thread.Sleep(50);
            }
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        public object Call(string method, params object[] args)
        {
            try
            {
                return typeof(frmMain).GetMethod(method, Any).Invoke(Form, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public T Get<T>(string field)
        {
            return (T)typeof(frmMain).GetField(field, Any).GetValue(Form);
        }

        public TreeView Tree { get { return Get<TreeView>("tvCategories"); } }
        public DataGridView Grid { get { return Get<DataGridView>("dataGridView1"); } }

        /// <summary>Runs SQL on the program's own connection; returns the first value, if any.</summary>
        public object Sql(string sql, params object[] values)
        {
            using (FbCommand cmd = new FbCommand(sql, frmMain.conn))
            {
                foreach (object v in values) cmd.Parameters.Add(new FbParameter { Value = v });
                return cmd.ExecuteScalar();
            }
        }

        public int AddGroup(string name, bool business = false)
        {
            return (int)Sql("INSERT INTO category (category, is_business) VALUES (?, ?) RETURNING id", name, business ? 1 : 0);
        }

        public int AddContact(int groupId, string first, string last, string extraColumns = "", params object[] extraValues)
        {
            string cols = "category_id, first_name, last_name" + extraColumns;
            object[] values = new object[] { groupId, first, last }.Concat(extraValues).ToArray();
            string marks = string.Join(", ", values.Select(v => "?"));
            return (int)Sql("INSERT INTO contacts (" + cols + ") VALUES (" + marks + ") RETURNING id", values);
        }

        /// <summary>Rebuilds the groups and selects the named one (or the root), as the user would.</summary>
        public void ShowGroup(string name)
        {
            frmMain.GetGroupList();
            Call("BuildTreeView", name);
            if (name == "") Tree.SelectedNode = Tree.Nodes[0];
            Application.DoEvents();
        }

        /// <summary>Clicks a menu item as the user would, after the idle update of the actions.</summary>
        public void Click(string menuItem)
        {
            Application.RaiseIdle(EventArgs.Empty);
            Get<ToolStripMenuItem>(menuItem).PerformClick();
            Application.DoEvents();
        }

        public void SelectRows(params int[] indexes)
        {
            Grid.ClearSelection();
            foreach (int i in indexes) Grid.Rows[i].Selected = true;
            Application.DoEvents();
        }

        /// <summary>Answers the next form of type T that opens, while the code under test waits on it.</summary>
        public void OnDialog<T>(Action<T> answer) where T : Form
        {
            OnForm(f => f is T && f != Form, f => answer((T)f));
        }

        /// <summary>Answers the next message box with the button that answer picks from its text.</summary>
        public void OnMessage(Func<string, DialogResult> answer)
        {
            OnForm(IsMessageBox, f => f.DialogResult = answer(MessageText(f)));
        }

        /// <summary>Answers the next message boxes in turn with the buttons given; returns their texts.</summary>
        public List<string> OnMessages(params DialogResult[] answers)
        {
            return AnswerInTurn(IsMessageBox, answers.Length, (box, i) =>
            {
                string text = MessageText(box);
                box.DialogResult = answers[i];
                return text;
            });
        }

        /// <summary>
        /// Answers the next count forms that match, in turn, with answer(form, turn); returns what
        /// each answer read from its form.
        /// </summary>
        public List<string> AnswerInTurn(Func<Form, bool> match, int count, Func<Form, int, string> answer)
        {
            List<string> seen = new List<string>();
            Action next = null;
            next = () =>
            {
                if (seen.Count < count) OnForm(match, f => { seen.Add(answer(f, seen.Count)); next(); });
            };
            next();
            return seen;
        }

        static bool IsMessageBox(Form f)
        {
            return f.GetType().Name == "MessageBoxForm";
        }

        /// <summary>
        /// Answers the next file dialog of the field named: under Mono it is a form, so the path
        /// is typed into its file name box and its Open/Save button pressed, as a user would.
        /// </summary>
        public void OnFileDialog(string dialogField, string path)
        {
            FileDialog dialog = Get<FileDialog>(dialogField);
            OnForm(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm", f =>
            {
                ((Control)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = path;
                ((Button)f.AcceptButton).PerformClick();
            });
        }

        static string MessageText(Form box)
        {
            return box.GetType().GetFields(Any).Where(fi => fi.FieldType == typeof(string))
                .Select(fi => (string)fi.GetValue(box)).Where(s => s != null && s != box.Text)
                .OrderByDescending(s => s.Length).FirstOrDefault();
        }

        // The answerers still waiting when the test ends, so none answers a later test's forms.
        readonly List<Timer> answerers = new List<Timer>();

        void OnForm(Func<Form, bool> match, Action<Form> answer)
        {
            Timer timer = new Timer();
            answerers.Add(timer);
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x));
                if (f == null) return;
                timer.Dispose();
                answer(f);
            };
            timer.Start();
        }
    }
}
