using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using VCLClasses;

namespace EZContactBook
{
    /// <summary>
    /// Helpers shared by the forms: string, phone, date and CSV handling, highlighted drawing and
    /// the hand-over of links and calls to other programs.
    /// </summary>
    public class UUtils
    {
        const string startTag = "<h>";
        const string endTag = "</h>";

        /// <summary>
        /// Returns the text before the first case-insensitive occurrence of ADelimiter, puts the
        /// occurrence as found into AFound and removes both from AText. Without an occurrence the
        /// whole text is returned and AText becomes empty.
        /// </summary>
        public string CutStrToken(ref string AText, ref string AFound, string ADelimiter)
        {
            string res;
            int p = AText.ToUpper().IndexOf(ADelimiter.ToUpper());
            if (p == -1 || ADelimiter.Length == 0)
            {
                res = AText;
                AFound = "";
                AText = "";
                return res;
            }
            res = AText.Substring(0, p);
            AFound = AText.Substring(p, ADelimiter.Length);
            AText = AText.Substring(p + ADelimiter.Length);
            return res;
        }

        public bool NotEmpty(string s)
        {
            return s != null && s.Trim().Length > 0;
        }

        public bool Empty(string s)
        {
            return !NotEmpty(s);
        }

        /// <summary>
        /// "" for null and database nulls.
        /// </summary>
        public static string GetStrValue(object AValue)
        {
            if (AValue == null || AValue == DBNull.Value) return "";
            return AValue.ToString();
        }

        public static int GetIntValue(object AValue)
        {
            if (AValue == null || AValue == DBNull.Value) return 0;
            return Convert.ToInt32(AValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True for a true bool or a non-zero number; false for nulls.
        /// </summary>
        public static bool GetBoolValue(object AValue)
        {
            if (AValue == null || AValue == DBNull.Value) return false;
            if (AValue is bool) return (bool)AValue;
            return GetIntValue(AValue) != 0;
        }

        public static string NumbersOnly(string AText)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in GetStrValue(AText))
            {
                if (char.IsDigit(c)) sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes a stored number in the North American way: 7 digits as 555-1234, 10 as
        /// (555) 123-4567, 11 starting with 1 as 1 (555) 123-4567. Any other text is kept as it is.
        /// </summary>
        public static string FormatPhoneNo(string APhoneNo)
        {
            string s = GetStrValue(APhoneNo);
            string d = NumbersOnly(s);
            if (d.Length != s.Trim().Length) return s;
            switch (d.Length)
            {
                case 7:
                    return d.Substring(0, 3) + "-" + d.Substring(3);
                case 10:
                    return "(" + d.Substring(0, 3) + ") " + d.Substring(3, 3) + "-" + d.Substring(6);
                case 11:
                    if (d[0] == '1') return "1 " + FormatPhoneNo(d.Substring(1));
                    return s;
                default:
                    return s;
            }
        }

        public bool IsFieldPhoneNo(string AFieldName)
        {
            switch (AFieldName)
            {
                case "h_phone_no":
                case "h_cell_no":
                case "w_phone_no":
                case "w_toll_free":
                case "w_cell_no":
                case "w_fax":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Finds ASearch in a formatted phone number: as typed, or else by its digits alone, skipping
        /// the formatting characters. APos is -1 when it is not there; ALength spans the match in
        /// AValue.
        /// </summary>
        public void GetSearchStringParams(string AValue, string ASearch, ref int APos, ref int ALength)
        {
            APos = -1;
            ALength = 0;
            if (Empty(ASearch)) return;
            int p = AValue.ToUpper().IndexOf(ASearch.ToUpper());
            if (p > -1)
            {
                APos = p;
                ALength = ASearch.Length;
                return;
            }
            string digits = NumbersOnly(ASearch);
            if (digits.Length == 0) return;
            List<int> places = new List<int>();
            for (int i = 0; i < AValue.Length; i++)
            {
                if (char.IsDigit(AValue[i])) places.Add(i);
            }
            p = NumbersOnly(AValue).IndexOf(digits);
            if (p > -1)
            {
                APos = places[p];
                ALength = places[p + digits.Length - 1] - APos + 1;
            }
        }

        /// <summary>
        /// Quotes a value that holds a comma, a quote or a line break, doubling its quotes.
        /// </summary>
        public static string EscapeCsvString(string AText)
        {
            string s = GetStrValue(AText);
            if (s.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) > -1)
            {
                return "\"" + s.Replace("\"", "\"\"") + "\"";
            }
            return s;
        }

        public string TruncateStr(string AText, int AMaxLength)
        {
            string s = GetStrValue(AText);
            return s.Length > AMaxLength ? s.Substring(0, AMaxLength) : s;
        }

        public static string GetMonthName(int AMonth, bool AShort)
        {
            DateTimeFormatInfo fi = CultureInfo.InvariantCulture.DateTimeFormat;
            return AShort ? fi.GetAbbreviatedMonthName(AMonth) : fi.GetMonthName(AMonth);
        }

        public static void ClearObjects(TStringList AList)
        {
            AList.Clear();
        }

        /// <summary>
        /// A date as the user wrote it, or DateTime.MinValue when it is none.
        /// </summary>
        public DateTime StringToDateTime(string AText)
        {
            DateTime dt;
            if (DateTime.TryParse(GetStrValue(AText), CultureInfo.CurrentCulture, DateTimeStyles.None, out dt)) return dt.Date;
            return DateTime.MinValue;
        }

        /// <summary>
        /// Days from AToday to the birthday: positive ahead, negative past. It is the coming
        /// birthday, or the last one while it is at most five days past (as long as CheckBirthdays
        /// still reports it), so the turn of the year is crossed both ways. A 29 February birthday
        /// falls on 28 February in a common year.
        /// </summary>
        public int GetDaysBetween(DateTime ABirthday, DateTime AToday)
        {
            int days = 0;
            for (int year = AToday.Year + 1; year >= AToday.Year - 1; year--)
            {
                int day = Math.Min(ABirthday.Day, DateTime.DaysInMonth(year, ABirthday.Month));
                int d = (new DateTime(year, ABirthday.Month, day) - AToday.Date).Days;
                if (d < -5) break;
                days = d;
            }
            return days;
        }

        public string JoinWithSeparator(List<string> AList, string ASeparator)
        {
            return string.Join(ASeparator, AList.ToArray());
        }

        /// <summary>
        /// Draws AText, painting the parts between the highlight tags on a yellow background.
        /// </summary>
        public void DrawTaggedString(Graphics g, string AText, Font AFont, Brush ABrush, RectangleF ABounds, StringFormat AFormat, bool ASelected)
        {
            float x = ABounds.X;
            bool highlighted = false;
            AFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
            string rest = AText;
            string found = "";
            while (rest.Length > 0 && x < ABounds.Right)
            {
                string part = CutStrToken(ref rest, ref found, highlighted ? endTag : startTag);
                if (part.Length > 0)
                {
                    SizeF size = g.MeasureString(part, AFont, PointF.Empty, AFormat);
                    RectangleF r = new RectangleF(x, ABounds.Y, Math.Min(size.Width, ABounds.Right - x), ABounds.Height);
                    if (highlighted)
                    {
                        g.FillRectangle(Brushes.Yellow, r.X, r.Y, r.Width, AFont.Height);
                        g.DrawString(part, AFont, Brushes.Black, r, AFormat);
                    }
                    else
                    {
                        g.DrawString(part, AFont, ABrush, r, AFormat);
                    }
                    x += size.Width;
                }
                highlighted = !highlighted;
            }
        }

        /// <summary>
        /// Hands a URL or file to the system's handler; a failure is reported, not thrown.
        /// Mono's shell execute finds xdg-open but never runs it, so on Unix it is started here.
        /// </summary>
        public void StartProcessSafely(string AUrl)
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    Process.Start(new ProcessStartInfo("xdg-open", "\"" + AUrl.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"") { UseShellExecute = false });
                else
                    Process.Start(AUrl);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to open " + AUrl + Environment.NewLine + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private static bool IsRegistered(RegistryKey ARoot, string AKey)
        {
            try
            {
                using (RegistryKey key = ARoot.OpenSubKey(AKey))
                {
                    return key != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsSkypeInstalled()
        {
            return IsRegistered(Registry.CurrentUser, @"Software\Skype\Phone");
        }

        public bool IsOutlookInstalled()
        {
            return IsRegistered(Registry.ClassesRoot, @"Outlook.Application");
        }

        /// <summary>
        /// Dials a number, or a "callto:" link from the card, through Skype.
        /// </summary>
        public static void CallSkype(string APhoneNo)
        {
            string number = APhoneNo;
            if (number.StartsWith("callto:")) number = number.Substring("callto:".Length);
            try
            {
                new SKYPE4COMLib.Skype().PlaceCall(Uri.UnescapeDataString(number).Trim('/'));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to call " + number + Environment.NewLine + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
