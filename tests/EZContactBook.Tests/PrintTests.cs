/*
 * Drives the running contact book through its print preview and envelope menus and checks what
 * reaches the system. The preview is written as HTML to a temp file and handed to the faked
 * opener. With no print server reachable, the envelope's text ends up in a message box, and the
 * tests split that text into lines. Each test gets a fresh fixture with one "Friends" group. The
 * constructor sets the print server variable before starting the app, and Dispose removes it only
 * after the app is gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class PrintTests : IDisposable
    {
        /// <summary>
        /// The running application, built anew for every fact because xUnit creates a new instance
        /// of this class for each test.
        /// </summary>
        readonly AppFixture app = new AppFixture();
        /// <summary>
        /// Id returned by AddGroup for the group that every contact in these tests is added to.
        /// </summary>
        readonly int friends;

        public PrintTests()
        {
            // No printer, as on CI, even where a CUPS server runs: the envelope's text is then shown.
            Environment.SetEnvironmentVariable("CUPS_SERVER", "/nonexistent/cups.sock");
            // The variable is set before Start, so the app never sees a print server at any point
            // in its life.
            app.Start();
            friends = app.AddGroup("Friends");
        }

        public void Dispose()
        {
            app.Dispose();
            // Removes the variable again so later tests in the same process don't inherit it.
            Environment.SetEnvironmentVariable("CUPS_SERVER", null);
        }

        static string[] Lines(string text)
        {
            // Splits on \n only and trims each piece, which also drops the \r of a CRLF, then
            // discards blank pieces: "a\r\n\r\n b" gives ["a", "b"].
            return text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        }

        int AddSender()
        {
            // The first text is a comma-led list of column names, paired in order with the values
            // after it. This contact, with a full USA home address and "Personal" in both custom
            // fields, is the one the envelope tests expect as sender.
            return app.AddContact(friends, "Sam", "Sender", ", h_street_address1, h_city, h_state_prov, h_zip_postal, h_country, custom_1, custom_2",
                "5 Elm St", "Boston", "MA", "02101", "USA", "Personal", "Personal");
        }

        [Fact]
        public void PrintPreviewWritesTheShownCardsAndHandsThemToTheSystem()
        {
            app.AddContact(friends, "Ann", "Able", ", h_phone_no, w_company", "5551234", "Acme");
            app.AddContact(friends, "Bob", "Both", ", notes", "Likes tea");
            app.AddContact(friends, "Carl", "Nowhere");
            app.ShowGroup("Friends");
            app.FakeOpener();
            // The preview always goes to this fixed temp file, so deleting it first proves the
            // click below wrote it.
            string file = Path.Combine(Path.GetTempPath(), "TempPrint.html");
            File.Delete(file);

            app.Get<ToolStripMenuItem>("miPrintPreview").PerformClick();
            Assert.Equal(new[] { file }, app.Opened(1));
            string html = File.ReadAllText(file);
            // One <hr> per card, so the count equals the three contacts shown.
            Assert.Equal(3, Regex.Matches(html, "<hr>").Count);
            // Phone digits come back formatted, for example 5551234 as 555-1234, and each section
            // is labelled in parentheses.
            foreach (string part in new[] { "Ann Able", "(Personal)", "555-1234", "(Business)", "Acme", "Bob Both", "(Notes)", "Likes tea", "Carl Nowhere" })
            {
                Assert.Contains(part, html);
            }

            // The card's own preview (its menu is disabled here: the browser has no engine) holds
            // the selected contact only.
            ReachTests.Select(app, "Bob");
            // Invoked by name because its menu item can't be clicked here; the handler accepts
            // null sender and arguments.
            app.Call("actCardPrintPreview_Execute", null, null);
            // The opener list now holds both opens, and the second one rewrote the same temp file.
            Assert.Equal(2, app.Opened(2).Length);
            html = File.ReadAllText(file);
            Assert.Contains("Bob Both", html);
            Assert.DoesNotContain("Ann Able", html);
        }

        [Fact]
        public void PrintEnvelopeAsksWhichAddressAndPutsBothAddressesWithTheirCountries()
        {
            AddSender();
            app.AddContact(friends, "Bob", "Both", ", h_street_address1, h_city, h_zip_postal, h_country, w_company, w_street_address_1, w_city, w_country",
                "22 Maple Rd", "Toronto", "M5V 2T6", "Canada", "Acme Ltd", "9 Bay St", "Toronto", "Canada");
            app.ShowGroup("Friends");
            ReachTests.Select(app, "Bob");
            // Registers the answer for the next address picker, recording the offered lines and
            // choosing the first, home address.
            List<string> shown = ReachTests.Pick<frmSelectAddress>(app, 0);
            // Every message box is answered OK and its text collected; here the envelope's text
            // arrives this way.
            List<string> messages = app.OnMessages(DialogResult.OK);

            app.Get<ToolStripMenuItem>("miPrintEnvelope").PerformClick();
            // Each offered line is labelled Personal or Business, and the business line leads with
            // the company.
            Assert.Equal(new[] { "Personal : 22 Maple Rd, Toronto  M5V 2T6", "Business : Acme Ltd, 9 Bay St, Toronto" }, shown);
            // Country lines appear because the two countries differ, and the recipient's country
            // is in capitals.
            Assert.Equal(new[] { "No printer is available, so this envelope was not printed:",
                "Sam Sender", "5 Elm St", "Boston MA 02101", "USA",
                "Bob Both", "22 Maple Rd", "Toronto  M5V 2T6", "CANADA" }, Lines(messages.Single()));
        }

        [Fact]
        public void EnvelopeNeedsASenderAndSkipsARecipientWithoutAddress()
        {
            app.AddContact(friends, "Ann", "Able", ", w_company, w_street_address_1, w_city, w_country", "Acme", "1 Main St", "Springfield", "USA");
            app.AddContact(friends, "Carl", "Nowhere");
            app.ShowGroup("Friends");
            // Both rows are selected so one click handles an envelope for each.
            app.SelectRows(0, 1);
            List<string> messages = app.OnMessages(DialogResult.OK);
            app.Get<ToolStripMenuItem>("miGridPrintEnvelope").PerformClick();
            // Without a sender, exactly one message appears, so neither recipient gets a message
            // of its own.
            Assert.StartsWith("Sender address not specified, please setup one.", messages.Single());

            AddSender();
            // Two OK answers are queued, one for each message expected below.
            messages = app.OnMessages(DialogResult.OK, DialogResult.OK);
            app.Get<ToolStripMenuItem>("miGridPrintEnvelope").PerformClick();
            Assert.Equal(2, messages.Count);
            Assert.Contains("Recipient Carl Nowhere address is empty." + Environment.NewLine + "Envelope can not be printed.", messages);
            // Ann's work address, the sender's in the same country: no country lines.
            Assert.Equal(new[] { "No printer is available, so this envelope was not printed:",
                "Sam Sender", "5 Elm St", "Boston MA 02101", "Ann Able", "Acme", "1 Main St", "Springfield" },
                Lines(messages.Single(m => m.StartsWith("No printer"))));
        }
    }
}
