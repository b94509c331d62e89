/*
 * Drives the contact editor from the main window. OnEditor queues an answer for the next
 * frmEditContact, then a menu click, a key press or a direct handler call opens the editor, and
 * afterwards the database, the grid selection and the group tree are checked. The editor's
 * controls are found by name, so renaming them breaks these tests.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class ContactTests
    {
        /// <summary>Answers the next contact editor: fill runs on it, then OK (or Cancel) is clicked.</summary>
        static void OnEditor(AppFixture app, Action<frmEditContact> fill, bool ok = true)
        {
            // The handler only runs when the editor is shown, so it must be queued before the
            // action that opens the editor.
            app.OnDialog<frmEditContact>(f =>
            {
                fill(f);
                ((Button)f.Controls[ok ? "btnOK" : "btnCancel"]).PerformClick();
            });
        }

        static Control Box(Form f, string column)
        {
            // Editor text boxes are named txt_ followed by their database column, for example
            // txt_first_name.
            return f.Controls["txt_" + column];
        }

        static string SelectedName(AppFixture app)
        {
            // Assert.Single fails unless exactly one row is selected, which checks that the grid
            // kept a single selection.
            return (string)((DataGridViewRow)Assert.Single(app.Grid.SelectedRows)).Cells["fullname"].Value;
        }

        [Fact]
        public void NewContactIsSavedInTheShownGroupSelectedAndKept()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                // Raising Idle lets the app update its menu states, and with no group yet New
                // Contact is disabled.
                Application.RaiseIdle(EventArgs.Empty);
                Assert.False(app.Get<ToolStripMenuItem>("miNewContact").Enabled);

                app.AddGroup("Friends");
                int office = app.AddGroup("Office");
                app.ShowGroup("Office");
                string group = null;
                OnEditor(app, f =>
                {
                    group = f.Controls["cbGroup"].Text;
                    Box(f, "first_name").Text = "Jane";
                    Box(f, "last_name").Text = "Doe";
                    Box(f, "h_phone_no").Text = "555 123 4567";
                    Box(f, "h_email_1").Text = "jane@mail.example";
                    ((CheckBox)f.Controls["chkBirthdayKnown"]).Checked = true;
                    ((DateTimePicker)f.Controls["dtpBirthday"]).Value = new DateTime(1990, 5, 17);
                });
                app.Click("miNewContact");

                Assert.Equal("Office", group);
                Assert.Equal("Jane Doe", SelectedName(app));
                // The phone typed with spaces, 555 123 4567, is stored as digits only: 5551234567.
                Assert.Equal("5551234567", app.Grid.SelectedRows[0].Cells["h_phone_no"].Value);

                // From "All Contacts" the editor opens in the first group; Cancel saves nothing.
                app.ShowGroup("");
                // Passing false makes the helper click Cancel instead of OK.
                OnEditor(app, f => { group = f.Controls["cbGroup"].Text; Box(f, "first_name").Text = "Nobody"; }, false);
                app.Click("miNewContact");
                Assert.Equal("Friends", group);
                // Only Jane was saved, so the count is 1.
                Assert.Equal(1, Convert.ToInt32(app.Sql("SELECT COUNT(*) FROM contacts")));

                app.Restart();
                // Reading the contact back after Restart checks the stored values rather than what
                // the grid showed.
                Contact c = Contact.GetByID((int)app.Sql("SELECT id FROM contacts"));
                Assert.Equal(office, c.GroupID);
                Assert.Equal("jane@mail.example", c.HomeEmail1);
                Assert.True(c.BirthDateKnown);
                Assert.Equal(new DateTime(1990, 5, 17), c.BirthDate);
            }
        }

        [Fact]
        public void EditingSavesAndSelectsTheContactAgainAlsoInItsNewGroup()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                int friends = app.AddGroup("Friends");
                int office = app.AddGroup("Office");
                int jane = app.AddContact(friends, "Jane", "Doe", ", h_phone_no", "5551234567");
                int john = app.AddContact(friends, "John", "Smith", ", custom_1", "Personal");
                app.ShowGroup("Friends");
                // Row 0 is Jane, the contact the assertions below expect to change.
                app.SelectRows(0);

                // Enter in the grid opens the editor on the selected contact; a new envelope
                // sender takes the mark off the old one.
                string phone = null;
                OnEditor(app, f =>
                {
                    phone = Box(f, "h_phone_no").Text;
                    Box(f, "last_name").Text = "Dough";
                    ((RadioButton)f.Controls["rbBusiness"]).Checked = true;
                    ((CheckBox)f.Controls["chkSender"]).Checked = true;
                    ((CheckBox)f.Controls["chkBirthdayKnown"]).Checked = true;
                    ((DateTimePicker)f.Controls["dtpBirthday"]).Value = new DateTime(DateTime.Today.Year, 3, 20);
                });
                app.Call("dataGridView1_KeyDown", app.Grid, new KeyEventArgs(Keys.Return));
                // The editor showed the stored digits formatted as (555) 123-4567, while the
                // database still holds 5551234567.
                Assert.Equal("(555) 123-4567", phone);
                Assert.Equal("Jane Dough", SelectedName(app));
                Assert.Equal("Dough", app.Sql("SELECT last_name FROM contacts WHERE id = ?", jane));
                Assert.Equal("5551234567", app.Sql("SELECT h_phone_no FROM contacts WHERE id = ?", jane));
                // Choosing business and ticking chkSender stores Business in Jane's custom_1, and
                // John's old Personal mark becomes an empty string.
                Assert.Equal("Business", app.Sql("SELECT custom_1 FROM contacts WHERE id = ?", jane));
                Assert.Equal("", app.Sql("SELECT custom_1 FROM contacts WHERE id = ?", john));
                // A date in this year means the year is not known: it is kept as year 1.
                Assert.Equal(new DateTime(1, 3, 20), app.Sql("SELECT b_day FROM contacts WHERE id = ?", jane));

                // Cancel leaves the stored first name unchanged.
                OnEditor(app, f => Box(f, "first_name").Text = "Changed", false);
                app.Click("miEditContact");
                Assert.Equal("Jane", app.Sql("SELECT first_name FROM contacts WHERE id = ?", jane));

                // Moving Jane to Office switches the tree to that group and selects her row again
                // there.
                OnEditor(app, f => ((ComboBox)f.Controls["cbGroup"]).SelectedItem = "Office");
                app.Click("miEditContact");
                Assert.Equal(office, app.Sql("SELECT category_id FROM contacts WHERE id = ?", jane));
                Assert.Equal("Office", app.Tree.SelectedNode.Text);
                Assert.Equal("Jane Dough", SelectedName(app));
            }
        }

        [Fact]
        public void DeletingAsksAboutTheRecordOrTheCountAndNoKeepsThem()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                int friends = app.AddGroup("Friends");
                app.AddContact(friends, "Ann", "Lee");
                app.AddContact(friends, "Jane", "Doe");
                app.AddContact(friends, "John", "Smith");
                app.ShowGroup("Friends");
                string asked = null;

                // Rows 0 and 2 are Ann and John, so Jane is the one left after the delete.
                app.SelectRows(0, 2);
                app.OnMessage(text => { asked = text; return DialogResult.No; });
                app.Click("miDeleteContact");
                Assert.Equal("Are you sure you want to delete 2 contacts ?", asked);
                // Answering No keeps all three rows.
                Assert.Equal(3, app.Grid.RowCount);

                app.OnMessage(text => { asked = text; return DialogResult.Yes; });
                // The selection survives the No, so Yes deletes the same two contacts.
                app.Click("miDeleteContact");
                Assert.Equal(1, app.Grid.RowCount);

                app.SelectRows(0);
                app.OnMessage(text => { asked = text; return DialogResult.Yes; });
                // With a single row selected, the question names the record instead of giving a
                // count.
                app.Click("miGridDeleteContact");
                Assert.Equal("Are you sure you want to delete record (Jane Doe)?", asked);
                Assert.Equal(0, app.Grid.RowCount);
                // A double click on the empty list opens nothing.
                app.Call("actEdit_Execute", app.Grid, EventArgs.Empty);
                app.Restart();
                // The deletes are in the database, not only in the grid.
                Assert.Equal(0, Convert.ToInt32(app.Sql("SELECT COUNT(*) FROM contacts")));
            }
        }
    }
}
