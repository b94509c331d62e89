/*
 * Tests the birthday reminder through AppFixture. Each test writes contacts whose birthdays are
 * set relative to today, then restarts the app or calls CheckBirthdays, and checks the
 * TaskbarNotifier popup's text and visibility and the b_day_remind_stop column. Private notifier
 * members are reached by reflection, so their names must match the notifier's code. All dates are
 * built from DateTime.Today, so the expected texts hold on any day the tests run.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class BirthdayTests
    {
        /// <summary>
        /// Finds members whatever their access level, so private fields and handlers of
        /// TaskbarNotifier can be reached.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Writes a contact with b_day_known set to 1 and a reminder window of remindDays days. The
        /// three values line up with the three columns named in the string.
        /// </summary>
        static void Birthday(AppFixture app, int group, string first, string last, DateTime day, int remindDays)
        {
            app.AddContact(group, first, last, ", b_day, b_day_known, b_day_remind_days", day, 1, remindDays);
        }

        static TaskbarNotifier Notifier(AppFixture app)
        {
            return app.Get<TaskbarNotifier>("taskbarNotifier");
        }

        static string PopupText(AppFixture app)
        {
            // Reads the popup text from the notifier's private content field.
            return (string)typeof(TaskbarNotifier).GetField("content", Any).GetValue(Notifier(app));
        }

        /// <summary>A left click at the top left of the area, as the popup receives it.</summary>
        static void Click(AppFixture app, Point at)
        {
            // Moves two pixels in so the click lands inside a rectangle that starts at the given
            // corner. The handler is invoked directly with a null sender.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, at.X + 2, at.Y + 2, 0);
            typeof(TaskbarNotifier).GetMethod("TaskbarNotifier_MouseClick", Any).Invoke(Notifier(app), new object[] { null, e });
        }

        static object StopFlag(AppFixture app, string first)
        {
            // The asserts compare the result with a short, the type this query returns for the
            // column.
            return app.Sql("SELECT b_day_remind_stop FROM contacts WHERE first_name = ?", first);
        }

        [Fact]
        public void PopupAtStartListsBirthdaysTodayPastAndComing()
        {
            using (AppFixture app = new AppFixture())
            {
                // Start creates the database before any rows are added, and Restart later makes
                // the app read them and check birthdays as it starts.
                app.Start();
                DateTime today = DateTime.Today;
                int g = app.AddGroup("Friends");
                // Whole multiples of 4 years keep a 29 February a valid date; 28 would also keep the weekday.
                Birthday(app, g, "Tom", "Today", today.AddYears(-36), 7);
                // Paula's birthday was two days ago, inside her seven-day window, and her age is
                // the difference in years.
                DateTime past = today.AddDays(-2).AddYears(-40);
                Birthday(app, g, "Paula", "Past", past, 7);
                Birthday(app, g, "Yves", "Yesterday", today.AddDays(-1).AddYears(-32), 7);
                DateTime tomorrow = today.AddDays(1);
                Birthday(app, g, "Tim", "Tomorrow", tomorrow.AddYears(-32), 7);
                // Year 1 means the year is not known: no age is shown.
                int ahead = today.AddDays(3).Day == 29 && today.AddDays(3).Month == 2 ? 4 : 3;
                // ahead becomes 4 when three days from today is 29 February, because year 1 is not
                // a leap year and that date could not be built.
                DateTime coming = today.AddDays(ahead);
                Birthday(app, g, "Fred", "Future", new DateTime(1, coming.Month, coming.Day), 7);
                // Al is 20 days ahead, past his 7-day window. Sue is 3 days ahead but her window
                // is 2 days. Olga is 6 days past. None of the three may appear.
                Birthday(app, g, "Al", "Later", today.AddDays(20).AddYears(-28), 7);
                Birthday(app, g, "Sue", "Soon", today.AddDays(3).AddYears(-28), 2);
                Birthday(app, g, "Olga", "Over", today.AddDays(-6).AddYears(-28), 7);
                // Six days past is out of the window: the next birthday, a year on, counts.
                DateTime born = today.AddDays(-6).AddYears(-30);
                Birthday(app, g, "Nat", "Next", born, 365);
                // b_day_known is 0 here, so even a birthday of today must not be shown.
                app.AddContact(g, "No", "Date", ", b_day, b_day_known", today, 0);
                app.Restart();

                string text = PopupText(app);
                Assert.True(Notifier(app).Visible);
                Assert.StartsWith("  ", text);
                Assert.Contains("Tom Today birthday (36 years) is TODAY", text);
                Assert.Contains("Paula Past birthday (" + (today.Year - past.Year) + " years) was 2 days ago", text);
                Assert.Contains("Yves Yesterday birthday (", text);
                Assert.Contains(" years) was yesterday", text);
                Assert.Contains("Tim Tomorrow birthday (", text);
                Assert.Contains(" years) is tomorrow, " + tomorrow.ToString("dddd, MMMM d"), text);
                Assert.Contains("Fred Future birthday in " + ahead + " days - on " + coming.ToString("dddd, MMMM d"), text);
                // born plus 31 years is the next birthday, which is 359 days ahead, or 360 when a
                // 29 February falls in between.
                DateTime next = born.AddYears(31);
                Assert.Contains("Nat Next birthday (" + (today.Year - born.Year) + " years) in " + (next - today).Days + " days - on " + next.ToString("dddd, MMMM d"), text);
                foreach (string name in new[] { "Al Later", "Sue Soon", "Olga Over", "No Date" })
                {
                    Assert.DoesNotContain(name, text);
                }
            }
        }

        [Fact]
        public void ClickingTheTextAndYesStopsThoseContactsUntilNextYear()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                int g = app.AddGroup("Friends");
                Birthday(app, g, "Tom", "Today", DateTime.Today.AddYears(-36), 7);
                Birthday(app, g, "Paula", "Past", DateTime.Today.AddDays(-2).AddYears(-40), 7);
                Birthday(app, g, "Al", "Later", DateTime.Today.AddDays(20).AddYears(-28), 7);
                app.Restart();

                string asked = null;
                // OnMessage answers the next message box and keeps its text so the question can be
                // checked.
                app.OnMessage(t => { asked = t; return DialogResult.Yes; });
                Rectangle text = Notifier(app).ContentRectangle;
                // A click on the content area asks about every listed contact, here Tom and Paula,
                // but not Al, who is outside his window.
                Click(app, text.Location);
                Assert.StartsWith("Stop notifying on birthday of ", asked);
                Assert.Contains("Tom Today", asked);
                Assert.Contains("Paula Past", asked);
                Assert.Equal((short)1, StopFlag(app, "Tom"));
                Assert.Equal((short)1, StopFlag(app, "Paula"));
                Assert.Equal((short)0, StopFlag(app, "Al"));

                // After the restart both stopped contacts are skipped, and with nobody left the
                // popup stays hidden.
                app.Restart();
                Assert.False(Notifier(app).Visible);
            }
        }

        [Fact]
        public void StopFlagsAreReArmedOnceTheBirthdayIsOutOfTheWindow()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                int g = app.AddGroup("Friends");
                Birthday(app, g, "Old", "Past", DateTime.Today.AddDays(-6).AddYears(-28), 7);
                Birthday(app, g, "Far", "Ahead", DateTime.Today.AddDays(10).AddYears(-28), 7);
                Birthday(app, g, "Tom", "Today", DateTime.Today.AddYears(-36), 7);
                Birthday(app, g, "Near", "Ahead", DateTime.Today.AddDays(5).AddYears(-28), 7);
                // Every contact starts stopped. A direct CheckBirthdays call then clears the flag
                // for Old, six days past, and Far, ten days ahead, and leaves Tom (today) and Near
                // (five days ahead) stopped.
                app.Sql("UPDATE contacts SET b_day_remind_stop = 1");

                app.Call("CheckBirthdays");
                Assert.Equal((short)0, StopFlag(app, "Old"));
                Assert.Equal((short)0, StopFlag(app, "Far"));
                Assert.Equal((short)1, StopFlag(app, "Tom"));
                Assert.Equal((short)1, StopFlag(app, "Near"));
            }
        }

        [Fact]
        public void TitleOrCloseAndYesStopThePopupsForThisRunOnly()
        {
            using (AppFixture app = new AppFixture())
            {
                app.Start();
                int g = app.AddGroup("Friends");
                Birthday(app, g, "Tom", "Today", DateTime.Today.AddYears(-36), 7);
                app.Restart();
                TaskbarNotifier popup = Notifier(app);
                Assert.True(popup.Visible);

                // The close button sits at the skin's right edge, as InitializeTaskbarNotifier puts it.
                app.OnMessage(t => DialogResult.No);
                // Width minus 20 at a height of 8 falls on the close button. Answering No only
                // hides the popup, so the next CheckBirthdays shows it again.
                Click(app, new Point(popup.ClientSize.Width - 20, 8));
                Assert.False(popup.Visible);
                app.Call("CheckBirthdays");
                Assert.True(popup.Visible);

                string asked = null;
                app.OnMessage(t => { asked = t; return DialogResult.Yes; });
                Rectangle title = popup.TitleRectangle;
                // Answering Yes on the title stops popups, so Ann, added afterwards, is not shown.
                // This lasts for the current run only, since Ann appears after the restart.
                Click(app, title.Location);
                Assert.StartsWith("Stop showing popup notification?", asked);
                Birthday(app, g, "Ann", "New", DateTime.Today.AddYears(-28), 7);
                app.Call("CheckBirthdays");
                Assert.DoesNotContain("Ann New", PopupText(app));

                app.Restart();
                Assert.Contains("Ann New", PopupText(app));
                // Tom's flag is still 0, so this answer writes nothing to contact rows, unlike a
                // click on the content area.
                Assert.Equal((short)0, StopFlag(app, "Tom"));
            }
        }
    }
}
