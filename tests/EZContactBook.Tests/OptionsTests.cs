/*
 * Tests of the Options menu: column setup and name format, font, hints, window size and place,
 * reminder interval and phone links, help, the About box and closing to the notification area. The
 * private controls and handlers of each dialog are reached by reflection through Field and
 * GetMethod with the Any flags. Each test chooses its answers in OnDialog before the menu click
 * that opens the modal dialog. RestartFromSavedSettings checks that a choice is kept in the saved
 * settings and not only in memory.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// Both public and private instance members are searched, so designer fields and event
        /// handlers can be reached.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static T Field<T>(object owner, string name)
        {
            // If no field has that name, GetField returns null and the call fails with a
            // NullReferenceException; a wrong type fails the cast.
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        static ToolStripMenuItem Menu(AppFixture app, string name)
        {
            return app.Get<ToolStripMenuItem>(name);
        }

        /// <summary>Stops the program, drops the settings it holds and starts it on those saved.</summary>
        static void RestartFromSavedSettings(AppFixture app)
        {
            app.Stop();
            // Reloading drops the values held in memory, so after the restart only what the
            // program saved is left.
            AppFixture.Settings.Reload();
            app.Start();
        }

        static string[] VisibleColumns(AppFixture app)
        {
            // The names are sorted, so the checks ignore column order and look only at which
            // columns are shown.
            return app.Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name).OrderBy(n => n).ToArray();
        }

        static string[] Names(AppFixture app)
        {
            // Unlike VisibleColumns, this keeps the grid's row order, so the checks also cover
            // sorting.
            return app.Grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["fullname"].Value).ToArray();
        }

        /// <summary>Drags the column out of Available and drops it below the Visible list's items.</summary>
        static void Drag(frmColumnSetup f, string column)
        {
            // The same event args go to both handlers, so the drop sees the effect that the
            // drag-over handler set.
            DragEventArgs e = new DragEventArgs(new DataObject(column), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
            f.GetType().GetMethod("lbAvailable_DragOver", Any).Invoke(f, new object[] { Field<ListBox>(f, "lbAvailable"), e });
            f.GetType().GetMethod("ListBox_DragDrop", Any).Invoke(f, new object[] { Field<ListBox>(f, "lbVisible"), e });
        }

        /// <summary>Picks the size in the font dialog once it is open and presses its OK.</summary>
        static void OnFontDialog(AppFixture app, string size)
        {
            FontDialog dialog = app.Get<FontDialog>("fontDialog1");
            // ShowDialog blocks the test, so a Windows Forms timer, which ticks on the UI thread
            // during the modal loop, answers the dialog instead.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Ticks that come before the dialog is visible do nothing; the timer keeps polling
                // every 50 ms.
                if (!Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.GetType().Name == "DialogForm")) return;
                // The timer is disposed first, so the dialog is answered only once.
                timer.Dispose();
                ListBox sizes = Field<ListBox>(dialog, "fontsizeListBox");
                // FindStringExact returns -1 if the size isn't listed, which leaves nothing
                // selected.
                sizes.SelectedIndex = sizes.FindStringExact(size);
                Field<Button>(dialog, "okButton").PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void SetColumnsShowsTheChosenColumnsAndNameFormatAndSetDefaultBringsBackTheFirst()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                int g = app.AddGroup("Friends");
                app.AddContact(g, "Jane", "Doe", ", h_email_1, w_company", "jane@example.com", "Acme");
                app.AddContact(g, "Adam", "Zed");
                app.ShowGroup("");

                app.OnDialog<frmColumnSetup>(f =>
                {
                    foreach (string column in new[] { "Email", "Company" })
                    {
                        // The lists are edited directly, without dragging. The new columns go
                        // after the ones already visible.
                        Field<ListBox>(f, "lbAvailable").Items.Remove(column);
                        Field<ListBox>(f, "lbVisible").Items.Add(column);
                    }
                    Field<RadioButton>(f, "rbtnNameLast").Checked = true;
                    Field<Button>(f, "btnSave").PerformClick();
                });
                Menu(app, "miSetColumns").PerformClick();
                Assert.Equal(new[] { "fullname", "h_cell_no", "h_email_1", "h_phone_no", "w_company" }, VisibleColumns(app));
                // With the last-name option, names read "Doe, Jane". Rows follow the name order,
                // so Jane is row 0.
                Assert.Equal(new[] { "Doe, Jane", "Zed, Adam" }, Names(app));
                Assert.Equal("Acme", app.Grid.Rows[0].Cells["w_company"].Value);

                app.OnDialog<frmColumnSetup>(f =>
                {
                    // The saved list comes back in its saved order, the three default columns
                    // first.
                    Assert.Equal(new[] { "Name", "Phone No", "Cell", "Email", "Company" }, Field<ListBox>(f, "lbVisible").Items.Cast<string>());
                    Assert.True(Field<RadioButton>(f, "rbtnNameLast").Checked);
                    // The handlers are invoked with null sender and args, which these two
                    // tolerate.
                    f.GetType().GetMethod("lblSetDefault_LinkClicked", Any).Invoke(f, new object[] { null, null });
                    Field<Button>(f, "btnSave").PerformClick();
                });
                Menu(app, "miSetColumns").PerformClick();
                Assert.Equal(new[] { "fullname", "h_cell_no", "h_phone_no" }, VisibleColumns(app));
                // The default name format puts the first name first, so the order flips to "Adam
                // Zed" before "Jane Doe".
                Assert.Equal(new[] { "Adam Zed", "Jane Doe" }, Names(app));

                // A column dropped beside one that starts with its name lands; one whose name is
                // part of a visible one's stays available; Reset to default and Cancel change nothing.
                string[] visible = null, available = null;
                app.OnDialog<frmColumnSetup>(f =>
                {
                    Drag(f, "Company City");
                    Drag(f, "Company");
                    visible = Field<ListBox>(f, "lbVisible").Items.Cast<string>().ToArray();
                    Field<Button>(f, "btnSave").PerformClick();
                });
                Menu(app, "miSetColumns").PerformClick();
                // Both drags land, and each new item goes after the ones already visible.
                Assert.Equal(new[] { "Name", "Phone No", "Cell", "Company City", "Company" }, visible);
                app.OnDialog<frmColumnSetup>(f =>
                {
                    available = Field<ListBox>(f, "lbAvailable").Items.Cast<string>().ToArray();
                    f.GetType().GetMethod("lblSetDefault_LinkClicked", Any).Invoke(f, new object[] { null, null });
                    Field<Button>(f, "btnCancel").PerformClick();
                });
                Menu(app, "miSetColumns").PerformClick();
                Assert.Contains("City", available);
                // Cancel keeps the saved value, written as names each followed by a comma.
                Assert.Equal("Name,Phone No,Cell,Company City,Company,", AppFixture.Settings["visible_columns"]);
            }
        }

        [Fact]
        public void DefaultsFontWindowColumnsAndHintsAreKeptAfterARestart()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                app.AddContact(app.AddGroup("Friends"), "Jane", "Doe");
                RestartFromSavedSettings(app);
                app.ShowGroup("");
                Assert.Equal(new[] { "fullname", "h_cell_no", "h_phone_no" }, VisibleColumns(app));
                Assert.Equal(new[] { "Jane Doe" }, Names(app));
                // These are the defaults: toolbar tooltips on, phone numbers shown as links, and a
                // birthday timer interval of 30 minutes, or 1,800,000 ms.
                Assert.True(app.Get<ToolStrip>("toolStripMain").ShowItemToolTips);
                Assert.True(app.Get<bool>("ShowPhoneAsUrl"));
                Assert.Equal(30 * 60000, app.Get<Timer>("timBDays").Interval);

                OnFontDialog(app, "11");
                Menu(app, "miSetFont").PerformClick();
                // The chosen size applies to both the grid cells and the group tree.
                Assert.Equal(11f, app.Grid.DefaultCellStyle.Font.Size);
                Assert.Equal(11f, app.Tree.Font.Size);

                Menu(app, "miShowHints").PerformClick();
                Assert.False(app.Get<ToolStrip>("toolStripMain").ShowItemToolTips);
                app.OnDialog<frmColumnSetup>(f =>
                {
                    Field<RadioButton>(f, "rbtnNameLast").Checked = true;
                    Field<ListBox>(f, "lbVisible").Items.Add("Company");
                    Field<Button>(f, "btnSave").PerformClick();
                });
                Menu(app, "miSetColumns").PerformClick();
                // The size and place are set directly, the way a user would move the window.
                app.Form.ClientSize = new Size(700, 500);
                app.Form.DesktopLocation = new Point(120, 90);

                RestartFromSavedSettings(app);
                Assert.Equal(11f, app.Form.Font.Size);
                Assert.Equal(11f, app.Grid.DefaultCellStyle.Font.Size);
                Assert.Equal(new Size(700, 500), app.Form.ClientSize);
                Assert.Equal(new Point(120, 90), app.Form.DesktopLocation);
                Assert.False(app.Get<ToolStrip>("toolStripMain").ShowItemToolTips);
                // The check mark on miShowHints is refreshed when the Options menu opens, so that
                // handler is called before the mark is read.
                app.Call("optionsToolStripMenuItem_DropDownOpening", null, null);
                Assert.False(Menu(app, "miShowHints").Checked);
                Assert.Contains("w_company", VisibleColumns(app));
                Assert.Equal("last_name,first_name", AppFixture.Settings["name_format"]);
            }
        }

        /// <summary>Whether the grid, drawn as it is on the screen, shows dark text in the cell.</summary>
        static bool CellShowsText(DataGridView grid, int row, string column)
        {
            // The rectangle is empty when the cell is scrolled out of sight, so the loops don't
            // run and the result is false.
            Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns[column].Index, row, false);
            using (Bitmap picture = new Bitmap(grid.Width, grid.Height))
            {
                grid.DrawToBitmap(picture, new Rectangle(Point.Empty, grid.Size));
                for (int x = cell.Left; x < cell.Right; x++)
                    for (int y = cell.Top; y < cell.Bottom; y++)
                        if (picture.GetPixel(x, y).GetBrightness() < 0.3) return true;
            }
            return false;
        }

        [Fact]
        public void SetFontKeepsTheTextOfEveryCellInSight()
        {
            using (AppFixture app = new AppFixture())
            {
                // The setting is written before Start, so the grid opens with these three columns.
                AppFixture.Settings["visible_columns"] = "Name,Phone No,Email,";
                app.Start();
                app.AddContact(app.AddGroup("Friends"), "Jane", "Doe", ", h_phone_no, h_email_1", "5551234567", "jane@example.com");
                app.ShowGroup("Friends");
                foreach (string size in new[] { "12", "8" })
                {
                    OnFontDialog(app, size);
                    Menu(app, "miSetFont").PerformClick();
                    // With the selection cleared, every cell is drawn in its normal colours, and
                    // only the text is dark.
                    app.Grid.ClearSelection();
                    foreach (string column in new[] { "fullname", "h_phone_no", "h_email_1" })
                    {
                        // The message names the column and size of a failing cell.
                        Assert.True(CellShowsText(app.Grid, 0, column), column + " at " + size);
                    }
                }
            }
        }

        [Fact]
        public void OtherOptionsOkKeepsTheReminderIntervalAndPhoneLinksCancelLeavesThem()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                app.OnDialog<frmOptions>(f =>
                {
                    // The interval is in minutes: 1 is read back after the restart as 60000 ms.
                    Field<NumericUpDown>(f, "numInterval").Value = 1;
                    Field<CheckBox>(f, "chkPhoneAsUrl").Checked = false;
                    Field<Button>(f, "btnOK").PerformClick();
                });
                Menu(app, "miOtherOptions").PerformClick();
                Assert.False(app.Get<bool>("ShowPhoneAsUrl"));

                app.OnDialog<frmOptions>(f =>
                {
                    // The value kept from the first OK shows when the dialog opens again.
                    Assert.Equal(1, Field<NumericUpDown>(f, "numInterval").Value);
                    Field<NumericUpDown>(f, "numInterval").Value = 5;
                    Field<CheckBox>(f, "chkPhoneAsUrl").Checked = true;
                    Field<Button>(f, "btnCancel").PerformClick();
                });
                Menu(app, "miOtherOptions").PerformClick();
                // Cancel leaves the earlier false in place.
                Assert.False(app.Get<bool>("ShowPhoneAsUrl"));

                RestartFromSavedSettings(app);
                Assert.Equal(60000, app.Get<Timer>("timBDays").Interval);
                Assert.False(app.Get<bool>("ShowPhoneAsUrl"));
            }
        }

        [Fact]
        public void HelpHandsTheManualToTheSystemAndAboutShowsTheBox()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                // After FakeOpener, the opens are recorded, not run, and Opened returns the
                // recorded targets.
                app.FakeOpener();
                Menu(app, "miHelp").PerformClick();
                Assert.Equal(new[] { "http://manual.example/online-manual" }, app.Opened(1));

                string about = null;
                // The dialog is closed from within the answer, so the modal call returns.
                app.OnDialog<frmAbout>(f => { about = Field<Label>(f, "lblName").Text; f.Close(); });
                Menu(app, "miAboutProgram").PerformClick();
                Assert.Equal("E-Z Contact Book" + Environment.NewLine + Environment.NewLine + "Version 1.0.0.0", about);
            }
        }

        [Fact]
        public void ClosingHidesTheWindowToTheNotifyAreaWhoseOpenBringsItBack()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                app.Form.Close();
                // DoEvents lets the close run its handlers before the window is checked.
                Application.DoEvents();
                Assert.False(app.Form.Visible);
                // The form is only hidden and not disposed, so it can be shown again.
                Assert.False(app.Form.IsDisposed);

                // The menu's Opening handler chooses what the notification menu offers;
                // miOpenProgram is available only while the window is hidden.
                app.Call("cmNotifyIcon_Opening", null, new CancelEventArgs());
                Assert.True(Menu(app, "miOpenProgram").Available);
                Menu(app, "miOpenProgram").PerformClick();
                Assert.True(app.Form.Visible);
                app.Call("cmNotifyIcon_Opening", null, new CancelEventArgs());
                Assert.False(Menu(app, "miOpenProgram").Available);
            }
        }
    }
}
