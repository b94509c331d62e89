/*
 * A modal five-button question box built in code. Each button stores its answer in Tag, a click
 * copies that answer to result and closes the form, and ShowMemoryDialog shows the box and returns
 * the answer.
 */
namespace SelriLix {
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Asks a question that repeats over a list of items, with Yes, Yes to all, No, No to all and
    /// Cancel. Closing the box counts as Cancel.
    /// </summary>
    public class MemoryBox : Form {
        private Label lblText;
        private MemoryBoxResult result = MemoryBoxResult.Cancel;

        public MemoryBox() {
            this.lblText = new Label();
            this.lblText.Location = new System.Drawing.Point(12, 12);
            this.lblText.Size = new System.Drawing.Size(420, 60);
            this.Controls.Add(this.lblText);
            // Button i gets the Tag (MemoryBoxResult)i, so this caption order must match that
            // enum's values 0 to 4.
            string[] captions = { "&Yes", "Yes to &all", "&No", "N&o to all", "&Cancel" };
            for (int i = 0; i < captions.Length; i++) {
                Button btn = new Button();
                btn.Text = captions[i];
                btn.Tag = (MemoryBoxResult)i;
                // Buttons sit 84 pixels apart and are 78 wide; the fifth starts at 12 + 4 * 84 =
                // 348 and ends at 426, inside the 444-pixel client width.
                btn.Location = new System.Drawing.Point(12 + i * 84, 84);
                btn.Size = new System.Drawing.Size(78, 23);
                btn.Click += new EventHandler(this.Button_Click);
                this.Controls.Add(btn);
            }
            this.ClientSize = new System.Drawing.Size(444, 119);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        private void Button_Click(object sender, EventArgs e) {
            this.result = (MemoryBoxResult)((Button)sender).Tag;
            this.Close();
        }

        public MemoryBoxResult ShowMemoryDialog(string text, string caption) {
            this.lblText.Text = text;
            this.Text = caption;
            // Reset before each showing, so a reused box closed without a click returns Cancel
            // rather than the previous answer.
            this.result = MemoryBoxResult.Cancel;
            this.ShowDialog();
            return this.result;
        }
    }
}
