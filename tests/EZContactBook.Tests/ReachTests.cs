/*
 * Exercises the contact actions that leave the app (calling, e-mail, web page and map lookups)
 * against four contacts with differing data. Together they cover a single choice, a picker for
 * several, and none. Start builds the fixture and fakes the system opener, and Select picks a grid
 * row by name. Pick must be called before the click, since it only registers the answer for the
 * next picker and fills its list when that dialog appears. Calls are checked through console
 * output, the other actions through the targets the faked opener received.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class ReachTests
    {
        // Ann: two phones, two email addresses, a web page and a work address. Bob: one phone, one
        // email address, both addresses. Carl: nothing. Dora: only a Bus. Cell and an additional
        // email address. URLs go to a recording xdg-open.
        static AppFixture Start()
        {
            AppFixture app = new AppFixture();
            app.Start();
            int g = app.AddGroup("Friends");
            app.AddContact(g, "Ann", "Able", ", h_phone_no, w_phone_no, h_email_1, w_email, w_web_page, w_street_address_1, w_city, w_state_prov, w_zip_postal, w_country",
                "5551234", "2125559876", "ann@home.example", "ann@work.example", "http://ann.example", "1 Main St", "Springfield", "IL", "62701", "USA");
            app.AddContact(g, "Bob", "Both", ", h_phone_no, h_email_1, h_street_address1, h_city, h_country, w_street_address_1, w_city",
                "5550000", "bob@home.example", "22 Maple Rd", "Toronto", "Canada", "9 Bay St", "Toronto");
            app.AddContact(g, "Carl", "Nowhere");
            app.AddContact(g, "Dora", "Desk", ", w_cell_no, h_email_2", "2125551111", "dora@extra.example");
            app.ShowGroup("Friends");
            // Faking the opener last means every URL the tests trigger is recorded instead of
            // being opened.
            app.FakeOpener();
            return app;
        }

        internal static void Select(AppFixture app, string name)
        {
            // Takes the first row whose fullname cell contains the text, so the name must not
            // occur in an earlier row; First throws if no row matches.
            app.SelectRows(app.Grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["fullname"].Value.ToString().Contains(name)).Index);
        }

        /// <summary>Answers the next picker of type T with its entry at index; returns the entries it showed.</summary>
        internal static List<string> Pick<T>(AppFixture app, int index) where T : frmSelectItem
        {
            List<string> shown = new List<string>();
            // The callback only runs when the dialog opens, so the returned list is still empty
            // here and fills during the later click.
            app.OnDialog<T>(f =>
            {
                // The picker must hold exactly one ListBox, or Single throws.
                ListBox items = f.Controls.OfType<ListBox>().Single();
                shown.AddRange(items.Items.Cast<string>());
                // Setting the index and then pressing the accept button is the same as a user
                // choosing and confirming.
                items.SelectedIndex = index;
                ((Button)f.AcceptButton).PerformClick();
            });
            return shown;
        }

        [Fact]
        public void CallOffersTheNumbersAndCallsTheChosenOneThroughSkype()
        {
            // Console output is captured because the call action shows only in what it writes.
            // Restoring it in finally keeps a failed assert from leaving later tests writing into
            // this buffer.
            TextWriter stdout = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                using (AppFixture app = Start())
                {
                    Select(app, "Ann");
                    // Index 1 chooses the second, business number, whose digits are the first call
                    // expected at the end.
                    List<string> shown = Pick<frmSelectPhone>(app, 1);
                    app.Get<ToolStripMenuItem>("miCall").PerformClick();
                    // Numbers are offered formatted and labelled, while the call itself uses the
                    // raw digits.
                    Assert.Equal(new[] { "Phone No : 555-1234", "Bus. Phone No : (212) 555-9876" }, shown);
                    Select(app, "Bob");
                    // A contact with one phone gets no picker, so none is registered before this
                    // click.
                    app.Get<ToolStripMenuItem>("miGridCall").PerformClick();
                    Select(app, "Dora");
                    // Click by name covers the contact whose only number is a business cell.
                    app.Click("miCall");
                }
            }
            finally
            {
                Console.SetOut(stdout);
            }
            // One line per call, in click order: the chosen number first, then the two single
            // numbers.
            Assert.Equal("Skype stand-in: calling 2125559876" + Environment.NewLine + "Skype stand-in: calling 5550000" + Environment.NewLine
                + "Skype stand-in: calling 2125551111" + Environment.NewLine, output.ToString());
        }

        [Fact]
        public void SendEmailOffersTheAddressesAndHandsMailtoOfTheChosenOneToTheSystem()
        {
            using (AppFixture app = Start())
            {
                Select(app, "Ann");
                // Chooses the second, work address from the two offered.
                List<string> shown = Pick<frmSelectHyperlink>(app, 1);
                app.Get<ToolStripMenuItem>("miSendEmail").PerformClick();
                Assert.Equal(new[] { "ann@home.example", "ann@work.example" }, shown);
                Select(app, "Bob");
                // The toolbar button reaches the same action as the menu item.
                app.Get<ToolStripButton>("btnEmail").PerformClick();
                Select(app, "Dora");
                app.Click("miSendEmail");
                // Each address is handed on as a mailto URL, and the additional address is used
                // when it is the only one.
                Assert.Equal(new[] { "mailto:ann@work.example", "mailto:bob@home.example", "mailto:dora@extra.example" }, app.Opened(3));
            }
        }

        [Fact]
        public void OpenWebPageHandsTheOnlyPageToTheSystem()
        {
            using (AppFixture app = Start())
            {
                Select(app, "Ann");
                // With a single web page no picker is shown.
                app.Get<ToolStripMenuItem>("miOpenWebPage").PerformClick();
                Assert.Equal(new[] { "http://ann.example" }, app.Opened(1));
            }
        }

        [Fact]
        public void GoogleMapsOpensTheOnlyAddressAsksBetweenTwoAndRefusesNone()
        {
            using (AppFixture app = Start())
            {
                Select(app, "Ann");
                app.Get<ToolStripMenuItem>("miGoogleMaps").PerformClick();
                Select(app, "Bob");
                List<string> shown = Pick<frmSelectAddress>(app, 0);
                app.Get<ToolStripMenuItem>("miGridGoogleMaps").PerformClick();
                // Offered lines join each address part with commas.
                Assert.Equal(new[] { "Personal : 22 Maple Rd, Toronto, Canada", "Business : 9 Bay St, Toronto" }, shown);
                // The map query joins the chosen address's parts with + and leaves spaces inside a
                // part alone. Absent parts such as state or zip are left out, and the query ends
                // with &ie=UTF-8.
                Assert.Equal(new[] { "http://maps.google.com/maps?q=1 Main St+Springfield+IL+62701+USA&ie=UTF-8",
                    "http://maps.google.com/maps?q=22 Maple Rd+Toronto+Canada&ie=UTF-8" }, app.Opened(2));

                Select(app, "Carl");
                string message = null;
                // Records the message text and answers OK, so no box waits for input.
                app.OnMessage(text => { message = text; return DialogResult.OK; });
                app.Get<ToolStripMenuItem>("miGoogleMaps").PerformClick();
                // A contact with no address parts gets this message.
                Assert.Equal("Insufficient Address - can not show location in Google Maps", message);
            }
        }

        [Fact]
        public void WithoutAUrlHandlerTheFailureIsReportedNotThrown()
        {
            using (AppFixture app = Start())
            {
                // From here on the faked opener fails, as when no handler is registered for URLs.
                app.FakeOpener(false);
                Select(app, "Ann");
                string message = null;
                app.OnMessage(text => { message = text; return DialogResult.OK; });
                app.Get<ToolStripMenuItem>("miOpenWebPage").PerformClick();
                // The failure surfaces as a message naming the URL, and the click returns without
                // throwing.
                Assert.StartsWith("Unable to open http://ann.example", message);
            }
        }
    }
}
