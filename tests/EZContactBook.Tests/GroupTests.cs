/*
 * Tests adding, renaming and removing groups and moving contacts between them. OnGroupDialog
 * queues an answer for the next InputBoxDialog and returns a function that reads what the dialog
 * first showed. The tree's root node holds one child per group, and results are also checked in
 * the category and contacts tables.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class GroupTests
    {
        /// <summary>Answers the next group-name dialog; returns what it showed first.</summary>
        static Func<string> OnGroupDialog(AppFixture app, string name, bool business, DialogResult result = DialogResult.OK)
        {
            // The returned lambda captures shown, so it can be read after the dialog has run, and
            // it is null until then.
            string shown = null;
            app.OnDialog<InputBoxDialog>(d =>
            {
                // Records the dialog's initial name and flag, such as "Office (business)", before
                // they are replaced.
                shown = d.DefaultValue + (d.IsBusiness ? " (business)" : "");
                d.DefaultValue = name;
                d.IsBusiness = business;
                d.DialogResult = result;
            });
            return () => shown;
        }

        static string[] GroupNodes(AppFixture app)
        {
            // A node with a Tag shows it in brackets, so a business group reads "Office
            // (business)".
            return app.Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text + (n.Tag != null ? " (" + n.Tag + ")" : "")).ToArray();
        }

        [Fact]
        public void AddedGroupsAppearSelectedAndBlankOrDuplicateNamesAreRefused()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                OnGroupDialog(app, "Friends", false);
                app.Click("miAddNewGroup");
                OnGroupDialog(app, "Office", true);
                app.Click("miAddGroup");
                // Both menu items add a group, and the bracketed tag shows that Office was saved
                // as business.
                Assert.Equal(new[] { "Friends", "Office (business)" }, GroupNodes(app));
                Assert.Equal("Office", app.Tree.SelectedNode.Text);

                // Blanks around a name are dropped before the duplicate check.
                string warned = null;
                // "  " trims to an empty name. "FRIENDS " trims to a name that differs from
                // Friends only in case, which counts as a duplicate, and the warning shows the
                // trimmed name.
                foreach (string name in new[] { "  ", "FRIENDS " })
                {
                    OnGroupDialog(app, name, false);
                    app.OnMessage(text => { warned = text; return DialogResult.OK; });
                    app.Click("miAddNewGroup");
                    Assert.Equal(name == "  " ? "Group Name cannot be blank" : "Group FRIENDS already exists - duplicates not allowed", warned);
                }
                // A cancelled dialog adds nothing, so the count stays at 2.
                OnGroupDialog(app, "Family", false, DialogResult.Cancel);
                app.Click("miAddNewGroup");
                Assert.Equal(2, Convert.ToInt32(app.Sql("SELECT COUNT(*) FROM category")));
            }
        }

        [Fact]
        public void RenamingChangesTheNameOrOnlyTheBusinessFlagAndRefusesDuplicates()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                app.AddGroup("Friends");
                app.AddGroup("Office", true);
                app.ShowGroup("Friends");
                Func<string> shown = OnGroupDialog(app, "Pals", false);
                // A double click on the node opens the rename dialog for the selected group, and
                // null arguments are enough here.
                app.Call("tvCategories_NodeMouseDoubleClick", app.Tree, null);
                Assert.Equal("Friends", shown());
                Assert.Equal("Pals", app.Tree.SelectedNode.Text);

                app.ShowGroup("Office");
                // Keeping the name Office but clearing business changes only the flag. The dialog
                // opened showing the old flag.
                shown = OnGroupDialog(app, "Office", false);
                app.Click("miRenameGroup");
                Assert.Equal("Office (business)", shown());

                string warned = null;
                OnGroupDialog(app, "pals", true);
                app.OnMessage(text => { warned = text; return DialogResult.OK; });
                // "pals" matches "Pals" when case is ignored, so the rename is refused.
                app.Click("miRenameGroup");
                Assert.Equal("Group pals already exists - duplicates not allowed", warned);
                OnGroupDialog(app, "Work", true, DialogResult.Cancel);
                app.Click("miRenameGroup");

                app.Restart();
                // Office has lost its business tag, and the groups come back in name order.
                Assert.Equal(new[] { "Office", "Pals" }, GroupNodes(app));
            }
        }

        [Fact]
        public void RemovingAGroupAsksAboutItsRecordsAndDeletesThemWithIt()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                int friends = app.AddGroup("Friends");
                int office = app.AddGroup("Office");
                app.AddContact(friends, "Jane", "Doe");
                app.AddContact(friends, "John", "Smith");
                app.AddContact(office, "Ann", "Lee");
                app.ShowGroup("Friends");
                string asked = null;
                // No keeps the group and Yes then removes it, and asked holds the question that
                // came before Yes.
                foreach (DialogResult answer in new[] { DialogResult.No, DialogResult.Yes })
                {
                    app.OnMessage(text => { asked = text; return answer; });
                    app.Click("miRemoveGroup");
                }
                Assert.Equal("There are 2 records in this group. Are you sure to delete group Friends with all the records?", asked);
                Assert.Equal(new[] { "Office" }, GroupNodes(app));
                // Friends' two contacts are deleted with it, and Ann in Office stays.
                Assert.Equal(1, Convert.ToInt32(app.Sql("SELECT COUNT(*) FROM contacts")));

                // An empty group goes at once.
                int empty = app.AddGroup("Empty");
                app.ShowGroup("Empty");
                // An empty group is removed without a question, so no answer is queued.
                app.Click("miRemoveGroup");
                Assert.Equal(new[] { "Office" }, GroupNodes(app));
                // app.Sql gives null when no row matches.
                Assert.Null(app.Sql("SELECT id FROM category WHERE id = ?", empty));
            }
        }

        [Fact]
        public void SelectedContactsMoveToAGroupOfTheGridMenuThatLeavesOutTheShownGroup()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                int friends = app.AddGroup("Friends");
                int office = app.AddGroup("Office");
                app.AddContact(friends, "Jane", "Doe");
                app.AddContact(friends, "John", "Smith");
                app.ShowGroup("Friends");
                app.SelectRows(0, 1);

                // A right click on a selected row, which opens the grid menu, keeps both selected.
                var cell = app.Grid.GetCellDisplayRectangle(app.Grid.Columns["fullname"].Index, 0, false);
                // OnMouseDown is invoked by reflection because it is protected on Control.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(app.Grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0) });
                // The move submenu lists every group except the one shown, and its text counts the
                // selected rows.
                app.Call("cmGrid_Opening", null, null);
                ToolStripMenuItem move = app.Get<ToolStripMenuItem>("miGridMoveContacts");
                Assert.Equal("Move 2 contacts to...", move.Text);
                Assert.Equal(new[] { "Office" }, move.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

                // Clicking Office moves both contacts, so the Friends grid becomes empty.
                move.DropDownItems[0].PerformClick();
                Assert.Equal(0, app.Grid.RowCount);
                Assert.Equal(2, Convert.ToInt32(app.Sql("SELECT COUNT(*) FROM contacts WHERE category_id = ?", office)));
            }
        }
    }
}
