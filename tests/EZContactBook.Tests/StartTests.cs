/*
 * Checks a first start against an empty data folder, which should create the database file and
 * show only the tree's root node. Groups and contacts added before a restart must then reappear as
 * child nodes and grid rows. The status labels and the search box follow the selection.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCopiesTheTemplateAndBuildsTheTreeFromTheGroups()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                Assert.True(File.Exists(Path.Combine(app.DataFolder, "CONTACTS.FDB")));
                Assert.Equal("All Contacts", app.Tree.Nodes[0].Text);
                Assert.Empty(app.Tree.Nodes[0].Nodes);

                int friends = app.AddGroup("Friends");
                app.AddGroup("Office", true);
                app.AddContact(friends, "Jane", "Doe");
                app.AddContact(friends, "John", "Smith", ", notes", "50% [sale]");
                // Restarting reloads from the database, so everything asserted below comes from
                // stored data.
                app.Restart();

                Assert.Equal(new[] { "Friends", "Office" }, app.Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // After start the root node is selected, and it lists every contact.
                Assert.Same(app.Tree.Nodes[0], app.Tree.SelectedNode);
                Assert.Equal(2, app.Grid.RowCount);
                Assert.Equal(" All Contacts", app.Get<ToolStripStatusLabel>("statusLbl1").Text);
                app.Tree.SelectedNode = app.Tree.Nodes[0].Nodes[0];
                Assert.Equal(2, app.Grid.RowCount);
                Assert.Equal("Jane Doe", app.Grid.Rows[0].Cells["fullname"].Value);
                Assert.Equal(" Contact Group : Friends", app.Get<ToolStripStatusLabel>("statusLbl1").Text);
                Assert.StartsWith(" 2 rows", app.Get<ToolStripStatusLabel>("statusLbl2").Text);

                // Setting the text filters at once, and lowercase "smi" matches "Smith".
                app.Get<TextBox>("edtSearch").Text = "smi";
                Assert.Equal(1, app.Grid.RowCount);
                Message esc = Message.Create(app.Form.Handle, 0x100, (System.IntPtr)Keys.Escape, System.IntPtr.Zero);
                // Escape sent through ProcessCmdKey resets the filter and all rows return.
                app.Call("ProcessCmdKey", esc, Keys.Escape);
                Assert.Equal(2, app.Grid.RowCount);
                // Wildcards and brackets, pasted, are searched for as they are.
                app.Get<TextBox>("edtSearch").Text = "% [";
                // Only the contact whose notes contain these characters matches, so % and [ are
                // taken literally.
                Assert.Equal(1, app.Grid.RowCount);
            }
        }
    }
}
