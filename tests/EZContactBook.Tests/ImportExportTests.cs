/*
 * End-to-end tests of the contact book's text and Outlook import and export. Each test starts a
 * fresh AppFixture program and fills it through AddGroup and AddContact. It drives the menu items
 * and answers the dialogs that will open, always registering the answers before the click that
 * shows those dialogs. It then checks the written file, the collected message texts, or the
 * database through SQL queries. The helpers in this class wrap the menu item and dialog names, so
 * the tests read as user steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelriLix;
using Xunit;

namespace EZContactBook.Tests
{
    public class ImportExportTests
    {
        // Longer than the 4000 characters that a plain text column would hold.
        static readonly string Notes = "Likes \"tea\", and\ncoffee" + new string('.', 6000);

        // Three contacts in Friends, shown in the grid: one name with a comma, one extension with
        // a comma, one long note with quotes, a comma and a line break.
        static void AddFriends(AppFixture app)
        {
            int friends = app.AddGroup("Friends");
            // The third argument lists extra columns, each led by a comma, and the values after it
            // fill them in order; here w_company gets "Acme" and w_extension gets "5,6".
            app.AddContact(friends, "Ann", "Lee", ", w_company, w_extension", "Acme", "5,6");
            // The date and the trailing 1 fill b_day and b_day_known, which the import test later
            // reads back through b_day.
            app.AddContact(friends, "Jane", "Doe", ", h_phone_no, notes, b_day, b_day_known", "5551234567", Notes, new DateTime(1980, 3, 15), 1);
            app.AddContact(friends, "John", "Smith, Jr.", ", h_phone_no", "5550001111");
            // The contacts must be shown before an export, since the export tests expect exactly
            // these three rows to be written.
            app.ShowGroup("Friends");
        }

        static string ExportToText(AppFixture app)
        {
            // The file lives under the fixture's Home, so each fixture writes its own copy.
            string path = Path.Combine(app.Home, "export.csv");
            // The path is registered before the click, because the save dialog opens modally
            // during PerformClick and must be answered then.
            app.OnFileDialog("saveFileDialog1", path);
            app.Get<ToolStripMenuItem>("miExportToText").PerformClick();
            return path;
        }

        static void ImportFromText(AppFixture app, string path)
        {
            app.OnFileDialog("openFileDialog1", path);
            app.Get<ToolStripMenuItem>("miImportFromTextFile").PerformClick();
        }

        // Answers the duplicate prompts in turn and keeps their texts.
        static List<string> OnDuplicates(AppFixture app, params MemoryBoxResult[] answers)
        {
            // Each prompt that opens is matched to the next answer by index. Exactly
            // answers.Length prompts are handled, so a test that expects fewer prompts passes
            // fewer answers.
            return app.AnswerInTurn(f => f is MemoryBox, answers.Length, (box, i) =>
            {
                string text = box.Controls.OfType<Label>().Single().Text;
                // Each button's Tag holds its MemoryBoxResult, which is how the right button is
                // found; Single throws if no button, or more than one, carries that result.
                box.Controls.OfType<Button>().Single(b => (MemoryBoxResult)b.Tag == answers[i]).PerformClick();
                return text;
            });
        }

        static void OnSelectGroup(AppFixture app, string name)
        {
            app.OnDialog<frmSelectGroup>(f =>
            {
                // Typing the name sets the combo's text instead of picking an index, so the test
                // doesn't depend on the order of the groups.
                f.Controls["cbGroups"].Text = name;
                ((Button)f.Controls["btnOK"]).PerformClick();
            });
        }

        static object Field(AppFixture app, string first, string column)
        {
            // The column name is pasted into the query text, so it must be a real column name. The
            // first name is passed as a parameter, and each test keeps first names unique.
            return app.Sql("SELECT " + column + " FROM contacts WHERE first_name = ?", first);
        }

        static object GroupOf(AppFixture app, string first)
        {
            return app.Sql("SELECT g.category FROM contacts c JOIN category g ON g.id = c.category_id WHERE c.first_name = ?", first);
        }

        // A record's fields: commas inside quotes do not split.
        static string[] Fields(string record)
        {
            // A comma splits only when an even number of quotes follows it to the end of the
            // record. In 'Friends,John,"Smith, Jr.",…' the comma after Smith has one quote after
            // it, an odd count, so "Smith, Jr." stays one field, quotes included.
            return Regex.Split(record, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
        }

        [Fact]
        public void ExportToTextWritesAHeaderAndOneQuotedLinePerContact()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                AddFriends(app);
                // The notes' line break is a bare \n, so splitting on \r\n keeps Jane's long
                // record whole.
                string[] records = File.ReadAllText(ExportToText(app)).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                // Four records are one header plus the three friends. Every record, the header
                // included, has 33 fields.
                Assert.Equal(4, records.Length);
                Assert.All(records, r => Assert.Equal(33, Fields(r).Length));
                Assert.StartsWith("Group,First Name,Last Name,Phone No,Cell,", records[0]);
                Assert.EndsWith(",Notes,Last Modified", records[0]);
                // Phones are stored as bare digits and written out in the (555) 123-4567 form.
                Assert.StartsWith("Friends,Jane,Doe,(555) 123-4567,", records[2]);
                // Field 31 is Notes, just before Last Modified. The whole 6000-plus character note
                // comes back quoted, with each inner quote doubled.
                Assert.Equal("\"" + Notes.Replace("\"", "\"\"") + "\"", Fields(records[2])[31]);
                Assert.StartsWith("Friends,John,\"Smith, Jr.\",(555) 000-1111,", records[3]);
            }
        }

        [Fact]
        public void ImportOfAnExportIntoAFreshDatabaseCreatesItsGroupsAndContacts()
        {
            string path;
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                AddFriends(app);
                // The path outlives the first fixture, so the second, empty fixture can import the
                // file the first one wrote.
                path = ExportToText(app);
            }
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                // Messages are captured before the import, since the result box opens modally
                // during the click and is answered with OK.
                List<string> messages = app.OnMessages(DialogResult.OK);
                ImportFromText(app, path);

                // The import makes the missing Friends group itself. That is why this report has
                // an extra "Added new groups: 1" line that the reports without new groups lack.
                Assert.Equal(new[] { "Import result:\r\n\r\n - Imported 3 new records\r\n - Updated 0 records\r\n - Ignored 0 records\r\n - Added new groups: 1" }, messages);
                Assert.Equal(new[] { "Friends" }, app.Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Friends", GroupOf(app, "Ann"));
                Assert.Equal("Smith, Jr.", Field(app, "John", "last_name"));
                // The formatted (555) 123-4567 from the file is reduced back to digits on import.
                Assert.Equal("5551234567", Field(app, "Jane", "h_phone_no"));
                Assert.Equal(Notes, Field(app, "Jane", "notes"));
                Assert.Equal(new DateTime(1980, 3, 15), Field(app, "Jane", "b_day"));
                Assert.Equal("Acme", Field(app, "Ann", "w_company"));
                // The import keeps only the digits of Ext., as of phone numbers.
                Assert.Equal("56", Field(app, "Ann", "w_extension"));

                // A short row that lacks the Group field is imported all the same.
                string shortRow = Path.Combine(app.Home, "short.csv");
                // The header puts Group last, so fields are matched by header name, not position.
                // Lee's row has two fields and Kim's three.
                File.WriteAllText(shortRow, "First Name,Last Name,Group\r\nKim,Park,Friends\r\nLee,Short\r\n");
                messages = app.OnMessages(DialogResult.OK);
                ImportFromText(app, shortRow);
                Assert.StartsWith("Import result:\r\n\r\n - Imported 2 new records", messages.Single());
                Assert.Equal("Friends", GroupOf(app, "Kim"));
            }
        }

        [Fact]
        public void ImportingAgainAsksAboutEachDuplicate()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                AddFriends(app);
                string path = ExportToText(app);
                // Every stored city is changed after the export, so any contact the import updates
                // gets back its exported empty city, and one it skips keeps "Changed".
                app.Sql("UPDATE contacts SET h_city = 'Changed'");

                // No skips Ann; Yes to all updates Jane and John without asking.
                List<string> asked = OnDuplicates(app, MemoryBoxResult.No, MemoryBoxResult.YesToAll);
                List<string> messages = app.OnMessages(DialogResult.OK);
                ImportFromText(app, path);
                // Only two prompts appear: the YesToAll answer on Jane also covers John.
                Assert.Equal(2, asked.Count);
                Assert.Equal("Database already contains a contact 'Ann Lee'.\r\n\r\nWould you like to update it?", asked[0]);
                Assert.Contains("'Jane Doe'", asked[1]);
                Assert.Equal("Import result:\r\n\r\n - Imported 0 new records\r\n - Updated 2 records\r\n - Ignored 1 records", messages.Single());
                Assert.Equal("Changed", Field(app, "Ann", "h_city"));
                Assert.Equal("", Field(app, "Jane", "h_city"));
                // The three duplicates are never added again, so the count stays at 3.
                Assert.Equal(3L, Convert.ToInt64(app.Sql("SELECT COUNT(*) FROM contacts")));

                // Cancel stops: John is neither asked about nor written.
                app.Sql("UPDATE contacts SET h_city = 'Changed'");
                asked = OnDuplicates(app, MemoryBoxResult.Yes, MemoryBoxResult.Cancel);
                messages = app.OnMessages(DialogResult.OK);
                ImportFromText(app, path);
                // The second answer, Cancel, is given on Jane's prompt, so the report counts only
                // Ann's update.
                Assert.Equal(2, asked.Count);
                Assert.Contains("Updated 1 records", messages.Single());
                Assert.Equal("", Field(app, "Ann", "h_city"));
                Assert.Equal("Changed", Field(app, "Jane", "h_city"));
                Assert.Equal("Changed", Field(app, "John", "h_city"));
            }
        }

        [Fact]
        public void ImportWithoutGroupColumnAsksForAGroupAndMapsColumnsByHand()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                app.AddGroup("Friends");
                app.AddGroup("Office");
                // All groups are shown, so the group for the imported rows comes from the
                // frmSelectGroup answer.
                app.ShowGroup("");
                string path = Path.Combine(app.Home, "people.csv");
                // Bob's record is short: his phone reads as empty.
                File.WriteAllText(path, "Given,Surname,Phone No\r\nMary,Major,555-111-2222\r\nBob,Builder\r\n");

                // This collects the source headers the mapping dialog offers, which the test
                // compares after the import.
                List<string> offered = new List<string>();
                OnSelectGroup(app, "Office");
                app.OnDialog<frmImportMapping>(f =>
                {
                    ListBox source = (ListBox)f.Controls["lbSource"], target = (ListBox)f.Controls["lbTarget"];
                    offered.AddRange(source.Items.Cast<string>());
                    // Each pair selects a source header and a target field and links them. The
                    // order of the selections before btnLink matters.
                    foreach (string[] pair in new[] { new[] { "Given", "First Name" }, new[] { "Surname", "Last Name" } })
                    {
                        source.SelectedItem = pair[0];
                        target.SelectedItem = pair[1];
                        ((Button)f.Controls["btnLink"]).PerformClick();
                    }
                    ((Button)f.Controls["btnOK"]).PerformClick();
                });
                List<string> messages = app.OnMessages(DialogResult.OK);
                ImportFromText(app, path);

                // "Phone No" is not offered, because it already matches a field by name and is
                // mapped without help.
                Assert.Equal(new[] { "Given", "Surname" }, offered);
                Assert.StartsWith("Import result:\r\n\r\n - Imported 2 new records", messages.Single());
                Assert.Equal("Major", Field(app, "Mary", "last_name"));
                // Mary's 555-111-2222 is stored as digits only.
                Assert.Equal("5551112222", Field(app, "Mary", "h_phone_no"));
                Assert.Equal("Office", GroupOf(app, "Mary"));
                Assert.Equal("", Field(app, "Bob", "h_phone_no"));
            }
        }

        [Fact]
        public void ImportStopsWhenTheMappingIsCancelledOrLeavesANameUnpaired()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                app.AddGroup("Friends");
                app.ShowGroup("");
                string path = Path.Combine(app.Home, "people.csv");
                File.WriteAllText(path, "Given,Surname,Phone No\r\nMary,Major,555-111-2222\r\n");

                OnSelectGroup(app, "Friends");
                // Cancelling the mapping ends the import quietly: no message answers are
                // registered for this round.
                app.OnDialog<frmImportMapping>(f => ((Button)f.Controls["btnCancel"]).PerformClick());
                ImportFromText(app, path);

                OnSelectGroup(app, "Friends");
                // OK with nothing linked reaches the check for First Name first.
                app.OnDialog<frmImportMapping>(f => ((Button)f.Controls["btnOK"]).PerformClick());
                List<string> messages = app.OnMessages(DialogResult.OK);
                ImportFromText(app, path);
                Assert.Equal(new[] { "First Name is not mapped - cannot import" }, messages);

                // First Name paired, Last Name not.
                OnSelectGroup(app, "Friends");
                app.OnDialog<frmImportMapping>(f =>
                {
                    ((ListBox)f.Controls["lbSource"]).SelectedItem = "Given";
                    ((ListBox)f.Controls["lbTarget"]).SelectedItem = "First Name";
                    ((Button)f.Controls["btnLink"]).PerformClick();
                    ((Button)f.Controls["btnOK"]).PerformClick();
                });
                messages = app.OnMessages(DialogResult.OK);
                ImportFromText(app, path);
                Assert.Equal(new[] { "Last Name is not mapped - cannot import" }, messages);
                // None of the three tries wrote a row.
                Assert.Equal(0L, Convert.ToInt64(app.Sql("SELECT COUNT(*) FROM contacts")));
            }
            // With no group yet, a blank name for the new one stops the import.
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                string path = Path.Combine(app.Home, "people.csv");
                File.WriteAllText(path, "First Name,Last Name\r\nMary,Major\r\n");
                // OK is pressed without typing a name, so the group name is empty.
                app.OnDialog<InputBoxDialog>(d => ((Button)d.Controls["btnOK"]).PerformClick());
                // Two OK answers are ready, but only the blank-name message appears, so the import
                // ends there.
                List<string> messages = app.OnMessages(DialogResult.OK, DialogResult.OK);
                ImportFromText(app, path);
                Assert.Equal(new[] { "Group Name cannot be blank" }, messages);
                Assert.Equal(0L, Convert.ToInt64(app.Sql("SELECT COUNT(*) FROM contacts")));
            }
        }

        [Fact]
        public void OutlookExportCanBeImportedAsDuplicatesOrIntoAFreshDatabase()
        {
            string folder;
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                AddFriends(app);
                // The first message is answered Yes so the export goes on; the second is the
                // report.
                List<string> messages = app.OnMessages(DialogResult.Yes, DialogResult.OK);
                app.Get<ToolStripMenuItem>("miExportToOutlook").PerformClick();
                Assert.StartsWith("MS Outlook doesn't seem to be installed on this computer.", messages[0]);
                // The export counts all three friends, and a fast run reports 0 seconds.
                Assert.Equal("3 contacts have been exported in 0 sec", messages[1]);

                // Into another group: the same three are offered as duplicates.
                app.AddGroup("Office");
                app.ShowGroup("Office");
                OnSelectGroup(app, "Office");
                // NoToAll on the first prompt, for Ann, skips all three, so only one prompt
                // appears.
                List<string> asked = OnDuplicates(app, MemoryBoxResult.NoToAll);
                messages = app.OnMessages(DialogResult.Yes, DialogResult.OK);
                app.Get<ToolStripMenuItem>("miImportFromOutlook").PerformClick();
                Assert.Contains("'Ann Lee'", asked.Single());
                // The second message is the report; all three records are counted as ignored.
                Assert.Equal("Import result:\r\n\r\n - Imported 0 new records\r\n - Updated 0 records\r\n - Ignored 3 records", messages[1]);
                // The folder that holds the exported contacts.xml is kept for the second fixture.
                folder = Path.Combine(app.Home, ".config", "Outlook stand-in");
            }
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                string copy = Path.Combine(app.Home, ".config", "Outlook stand-in");
                Directory.CreateDirectory(copy);
                // The first fixture's exported file is copied under the new fixture's Home, where
                // the import reads it.
                File.Copy(Path.Combine(folder, "contacts.xml"), Path.Combine(copy, "contacts.xml"));
                // No group yet, so one is made first.
                app.OnDialog<InputBoxDialog>(d =>
                {
                    // A fresh database has no group, so the name typed here becomes the group that
                    // gets the rows, as GroupOf checks below.
                    d.DefaultValue = "Outlook";
                    ((Button)d.Controls["btnOK"]).PerformClick();
                });
                List<string> messages = app.OnMessages(DialogResult.Yes, DialogResult.OK);
                app.Get<ToolStripMenuItem>("miImportFromOutlook").PerformClick();
                Assert.Equal("Import result:\r\n\r\n - Imported 3 new records\r\n - Updated 0 records\r\n - Ignored 0 records", messages[1]);
                Assert.Equal("Outlook", GroupOf(app, "John"));
                // The comma in the last name survives the XML round trip just as it does in text.
                Assert.Equal("Smith, Jr.", Field(app, "John", "last_name"));
                Assert.Equal("5551234567", Field(app, "Jane", "h_phone_no"));
            }
        }

        [Fact]
        public void OutlookJobsStopWhenTheUserDoesNotConfirm()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                AddFriends(app);
                // Answering No to the confirmation stops the export, and the second No stops the
                // import.
                List<string> messages = app.OnMessages(DialogResult.No);
                app.Get<ToolStripMenuItem>("miExportToOutlook").PerformClick();
                Assert.Contains("export data to MS Outlook?", messages.Single());
                messages = app.OnMessages(DialogResult.No);
                app.Get<ToolStripMenuItem>("miImportFromOutlook").PerformClick();
                Assert.Contains("import data from MS Outlook?", messages.Single());
                // No contacts.xml is written when the export is declined.
                Assert.False(File.Exists(Path.Combine(app.Home, ".config", "Outlook stand-in", "contacts.xml")));
            }
        }

        [Fact]
        public void ProgressBarStopCountsEachSecondOnceAndWholeMinutesFromTwoOn()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                // dtStart is private, so it is set by reflection to fake when the work began.
                FieldInfo start = typeof(frmMain).GetField("dtStart", BindingFlags.NonPublic | BindingFlags.Instance);
                start.SetValue(app.Form, DateTime.Now.AddSeconds(-3));
                // With 3 s elapsed, only seconds are shown.
                Assert.Equal("3 sec", app.Call("ProgressBarStop"));
                start.SetValue(app.Form, DateTime.Now.AddSeconds(-150));
                // With 150 s elapsed, 150 = 2·60 + 30, so the text is "2 min, 30 sec".
                Assert.Equal("2 min, 30 sec", app.Call("ProgressBarStop"));
            }
        }
    }
}
