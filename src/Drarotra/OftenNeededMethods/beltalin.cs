/*
 * Static helpers for a Windows Forms program cover four areas. The first is text statistics and
 * cleanup: word, line and paragraph counts, capitalization, whitespace collapsing and wrapping.
 * The second is character-class tests and file reading and writing. The third is Windows
 * integration: idle time through GetLastInputInfo, shortcuts in the Startup folder, and the
 * per-user Run registry key. The last places points relative to a form centered on the primary
 * screen. Many helpers build on one another: paragraph averages use returnNumParagraphs, word
 * parsing and per-line cleanup use the whitespace collapsers, and distinct counting uses getSHA1.
 * Other pairs are shortcut deletion with GetShortcutTargetFile, file saving with isValidPath, and
 * character replacement with isAlphanumeric. The only shared mutable state is the public
 * splitChars array and one Random instance. Several methods change the array they are given in
 * place, as well as returning it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Media;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;

using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography;
using Shell32;
using IWshRuntimeLibrary;

using System.Text;

namespace Drarotra.OftenNeededMethods
{
    public class beltalin
    {

        /// <summary>
        /// This is a public static array, so its elements can be changed by any caller, and every
        /// other user of the field sees the change.
        /// </summary>
        public static char[] splitChars = { ' ', '-', '\t' };


        /// <summary>
        /// Win32 fills the struct with the tick count of the last input event in the session and
        /// returns false on failure. The cbSize field must hold the struct size before the call.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);
        /// <summary>
        /// The field order and the 32-bit unsigned types must match the native layout.
        /// Marshal.SizeOf gives 8 for this struct, and that value goes into cbSize.
        /// </summary>
        internal struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        /// <summary>
        /// GetLastInputTime reads this after a failed GetLastInputInfo and uses the code as its
        /// exception message.
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern uint GetLastError();


        /// <summary>
        /// The framework reports true when any interface is up and is not loopback or tunnel.
        /// Internet reachability is not tested.
        /// </summary>
        public static bool networkIsUp()
        {
            bool isConnectionAvailable = NetworkInterface.GetIsNetworkAvailable();
            return isConnectionAvailable;
        }


        /// <summary>
        /// This is the only instance method, so a caller needs a beltalin object. The file is
        /// written next to the executable: a fileName of "logo.png" becomes StartupPath +
        /// "//logo.png".
        /// </summary>
        public void extractImgResourceToFile(Image imgResource, string fileName)
        {
            string assemblyLocation = Application.StartupPath;
            string fullPath = assemblyLocation + "//" + fileName;
            Assembly a = Assembly.GetExecutingAssembly();

            imgResource.Save(fullPath);
        }


        /// <summary>
        /// The input is trimmed, and then the first character and every character right after a
        /// space are uppercased. All other characters are left as they are, so "joHN smith" gives
        /// "JoHN Smith" and "mary-ann" gives "Mary-ann". Empty input returns an empty string.
        /// </summary>
        public static string authorNamePresentedWithCorrectCase(string _name)
        {
            string correctName = string.Empty;
            _name = _name.Trim();
            char[] name = _name.ToCharArray();
            for (int i = 0; i < _name.Length; i++)
            {
                if (i == 0)
                {
                    correctName += name[i].ToString().ToUpper();
                }
                else
                {
                    char az = name[(i - 1)];
                    if (az == ' ')
                    {
                        correctName += name[i].ToString().ToUpper();
                    }
                    else
                    {
                        correctName += name[i].ToString();
                    }
                }
            }
            return correctName;
        }


        public static string nthToStringWithOrdinalSuffix(int _num)
        {

            string retStr = string.Empty;
            string lastDigit = string.Empty;

            // Single-digit values, and any negative number, switch on the whole number's text, so
            // 0 maps to "th" and -5 falls to the default "th".
            if (_num < 10)
            {
                lastDigit = _num.ToString();
            }
            else
            {
                // The last digit decides the suffix: 23 gives "rd", 40 gives "th", save for the
                // teens, 11 to 13 (and 111 to 113), which take "th". Only the suffix is returned,
                // not the number.
                lastDigit = _num.ToString().Substring(_num.ToString().Length - 1, 1);
                // Using % 100 catches the teens in every hundred: 212 % 100 = 12 forces "0", which
                // maps to "th".
                if (_num % 100 >= 11 && _num % 100 <= 13)
                {
                    lastDigit = "0";
                }
            }

            switch (lastDigit)
            {
                case "0":
                    retStr = "th";
                    break;
                case "1":
                    retStr = "st";
                    break;
                case "2":
                    retStr = "nd";
                    break;
                case "3":
                    retStr = "rd";
                    break;
                default:
                    retStr = "th";
                    break;
            }

            return retStr;
        }

        /// <summary>
        /// The point is computed from the primary working area's width and height only, not from
        /// its origin. With a 1920x1040 area and an 800x600 form, x = 960 + 400 - 20 = 1340 and y =
        /// 520 - 300 = 220.
        /// </summary>
        public static Point returnLocationOfXbutton(int form_width, int form_height)
        {
            Point p = new Point(0, 0);

            int screen_width, screen_height, form_x, form_y;

            Rectangle wa = Screen.PrimaryScreen.WorkingArea;
            screen_width = wa.Width;

            screen_height = Screen.PrimaryScreen.WorkingArea.Height;
            form_x = ((screen_width / 2) + (form_width / 2)) - 20;
            form_y = ((screen_height / 2) - (form_height / 2));

            p = new Point(form_x, form_y);
            return p;
        }

        /// <summary>
        /// The expression (screen/2 + form/2) - form_width is the left edge of a centered form.
        /// With a 1920x1040 area and an 800x600 form, x = 960 + 400 - 800 + 38 = 598 and y = 220 +
        /// 34 = 254.
        /// </summary>
        public static Point returnLocationOfFileMenu(int form_width, int form_height)
        {
            Point p = new Point(0, 0);

            int screen_width, screen_height, form_x, form_y;

            Rectangle wa = Screen.PrimaryScreen.WorkingArea;
            screen_width = wa.Width;
            screen_height = Screen.PrimaryScreen.WorkingArea.Height;
            form_x = ((screen_width / 2) + (form_width / 2)) - form_width + 38;
            form_y = ((screen_height / 2) - (form_height / 2)) + 34;
            p = new Point(form_x, form_y);
            return p;
        }


        /// <summary>
        /// The method returns how many characters, starting at pos, fit on a line of at most max
        /// characters without splitting a word. It scans back from pos+max-1 to the nearest
        /// whitespace, then back over that whitespace run. For "hello world", pos 0 and max 8, it
        /// stops at the space at index 5, backs up to 'o' at index 4, and returns 5. With no
        /// whitespace in range, it returns max as a hard break. The caller must keep pos+max-1
        /// inside text.
        /// </summary>
        public static int BreakLine(string text, int pos, int max)
        {
            int i = max - 1;
            while (i >= 0 && !Char.IsWhiteSpace(text[pos + i]))
            {
                --i;
            }
            if (i < 0)
            {
                return max;
            }
            while (i >= 0 && Char.IsWhiteSpace(text[pos + i]))
            {
                --i;
            }
            return i + 1;
        }


        public static int calcAverageParagraphLength(string text, string[] lines_of_text)
        {
            int avgParagraphLength;
            // The divisor is blank lines plus one, so it is at least 1. For example, 1000
            // characters with 3 blank lines gives 1000 / 4 = 250, using integer division.
            avgParagraphLength = text.Length / returnNumParagraphs(lines_of_text);
            return avgParagraphLength;
        }


        /// <summary>
        /// The integer sum is divided by the integer count before Math.Floor, so lines of 3, 4 and
        /// 6 characters give 13 / 3 = 4. An empty array leaves lineCount at 0, and the division
        /// throws DivideByZeroException.
        /// </summary>
        public static int calcAverageLineLength(string[] lines)
        {
            int lineCount = 0;
            int cumulativeCharCount = 0;

            for (int i = 0; i < lines.Length; i++)
            {
                cumulativeCharCount += lines[i].Length;
                lineCount++;
            }

            return (int)Math.Floor((double)(cumulativeCharCount / lineCount));
        }


        /// <summary>
        /// The text is split on single spaces, so consecutive spaces yield empty words that still
        /// count toward wordCount. Only one trailing character from . ? ! " ; : is removed per
        /// word. The quotient is computed in integers and then stored as a float. For "Hi there.",
        /// the lengths 2 + 5 = 7 divided by 2 give 3.0.
        /// </summary>
        public static float calcAverageWordLength(string text)
        {
            int wordCount = 0;
            float averageWordLength = 0f;
            int charCount = 0;
            string[] words = text.Split(' ');
            wordCount = words.GetUpperBound(0) + 1;

            for (int i = 0; i < words.GetUpperBound(0) + 1; i++)
            {
                string word = words[i].Trim();
                char[] c = word.ToCharArray();
                string s = new string(c);

                if ((s.EndsWith(".")) || (s.EndsWith("?")) || (s.EndsWith("!"))
                    || (s.EndsWith("\"")) || (s.EndsWith(";")) || (s.EndsWith(":")))
                {
                    // The trimmed form is written back only when a character is stripped.
                    // Otherwise the untrimmed words[i] is what gets measured.
                    s = s.Substring(0, s.Length - 1);
                    c = s.ToCharArray();
                    words[i] = new string(c);


                }


                charCount += words[i].Length;

            }

            averageWordLength = charCount / wordCount;
            return averageWordLength;

        }


        public static int calcCarriageReturnLineFeeds(string text)
        {
            int retVal = 0;

            // Only CR LF pairs match, so lone "\n" line ends are not counted. Multiline changes
            // nothing for a pattern without ^ or $.
            Regex crlfPattern = new Regex("\r\n", RegexOptions.Multiline);

            MatchCollection matches = crlfPattern.Matches(text);

            retVal = matches.Count;

            return retVal;


        }



        /// <summary>
        /// After trimming, the first character is uppercased, and so is the letter after each '.',
        /// '?' or '!'. That letter must follow a single space, or a CR LF pair. For example, "hi.
        /// there!\r\nok" becomes "Hi. There!\r\nOk". The input must contain a non-whitespace
        /// character, because c[0] is read unconditionally.
        /// </summary>
        public static string capitalizeFirstLetterOfEachSentence(string text)
        {
            string retVal = text.Trim();

            char[] c = retVal.ToCharArray();

            // This first check shifts only ASCII a–z, by subtracting 32, so 'h' (104) becomes 'H'
            // (72). The later checks use culture-aware ToUpper, which also handles non-ASCII
            // letters.
            if ((Convert.ToInt32(c[0]) >= 97) && (Convert.ToInt32(c[0]) <= 122))
            {
                c[0] = Convert.ToChar(Convert.ToInt32(c[0]) - 32);
            }

            for (int i = 0; i < c.GetUpperBound(0) + 1; i++)
            {
                if ((c[i] == '.') || (c[i] == '?') || (c[i] == '!'))
                {
                    // The && operator short-circuits, so the bounds test runs before c[i + 2] is
                    // read. A mark within two characters of the end is skipped. A space followed
                    // by CR is also left alone.
                    if (((i + 2) <= c.GetUpperBound(0)) && (c[i + 1] == ' ') && (Convert.ToInt32(c[i + 2]) != 13))
                    {
                        string upper = c[i + 2].ToString().ToUpper();
                        char[] oneCharArr = upper.ToCharArray();
                        c[i + 2] = oneCharArr[0];
                    }

                    if (((i + 3) <= c.GetUpperBound(0)) && (Convert.ToInt32(c[i + 1]) == 13) && (Convert.ToInt32(c[i + 2]) == 10))
                    {
                        string upper = c[i + 3].ToString().ToUpper();
                        char[] oneCharArr = upper.ToCharArray();
                        c[i + 3] = oneCharArr[0];
                    }

                }

            }

            retVal = new string(c);

            return retVal;
        }

        /// <summary>
        /// newArr is the caller's array, not a copy, so the caller sees each change. The first line
        /// is never touched. A line right after an empty line must itself be non-empty, since
        /// charArr[0] is read.
        /// </summary>
        public static string[] capitalizeLineFollowingBlankLine(string[] _lines)
        {
            string[] newArr = _lines;
            for (int i = 0; i < newArr.GetUpperBound(0) + 1; i++)
            {
                if ((i > 0) && (newArr[i - 1].Length == 0))
                {
                    string theStr = newArr[i];
                    char[] charArr = theStr.ToCharArray();
                    charArr[0] = Char.ToUpper(charArr[0]);
                    theStr = new string(charArr);
                    newArr[i] = theStr;
                }
            }

            return newArr;
        }

        /// <summary>
        /// Only char 32 counts as a space, so a tab makes the result false. An empty string returns
        /// true.
        /// </summary>
        public static bool containsOnlySpaces(string p)
        {
            bool retVal = true;
            foreach (char c in p.ToCharArray())
            {
                if (Convert.ToInt32(c) != 32)
                {
                    retVal = false;
                    return retVal;
                }
            }

            return retVal;
        }


        /// <summary>
        /// Only char 32 counts as a space. Tabs are ignored, and an empty string returns false.
        /// </summary>
        public static bool containsOneOrMoreSpaces(string p)
        {
            bool retVal = false;
            foreach (char c in p.ToCharArray())
            {
                if (Convert.ToInt32(c) == 32)
                {
                    return true;
                }
            }

            return retVal;
        }


        public static string[] convertArrayListToStringArray(ArrayList ar)
        {
            int cntr = 0;
            string[] arr = new string[ar.Count];
            // The foreach casts each element to string, so a non-string element throws
            // InvalidCastException. The order is kept.
            foreach (string aWord in ar)
            {
                arr[cntr] = aWord;
                cntr++;
            }
            return arr;
        }


        public static string convertWhitespacesToSingleSpace(string value)
        {
            // \s matches spaces, tabs, CR and LF, so multi-line text becomes one line. Nothing is
            // trimmed: " a  b " gives " a b ".
            value = Regex.Replace(value, @"\s+", " ");
            return value;
        }

        public static string getSHA1(string ipString)
        {
            SHA1 sha = new SHA1CryptoServiceProvider();

            // Encoding.Default depends on the runtime and machine: the ANSI code page on .NET
            // Framework, UTF-8 on .NET Core. Non-ASCII text can therefore hash differently across
            // systems. The result is always 40 lowercase hex characters.
            byte[] SHA1Data = Encoding.Default.GetBytes(ipString.ToCharArray());
            byte[] Result = sha.ComputeHash(SHA1Data);
            StringBuilder sb = new StringBuilder(40); // because SHA1 returns 20 bytes
            for (int i = 0; i < Result.Length; i++)
            {
                // "x2" on the line below corresponds to to {0:x2} which is a
                // format string. You're basically saying output this as a hexadecimal
                // (base 16) number (which is what the x is - the 2 tells it to output
                // in 2 digits). This is then appended to your string builder.
                sb.Append(Result[i].ToString("x2"));
            }

            return sb.ToString();
        }

        public static bool isAsciiForUpperCaseLetter(int asciiValue)
        {
            bool retVal = false;

            // The range 65–90 is 'A'–'Z' in ASCII.
            if ((asciiValue >= 65) && (asciiValue <= 90))
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// This tests the same ASCII range as isAsciiForUpperCaseLetter, so an accented capital
        /// such as 'É' returns false, unlike Char.IsUpper.
        /// </summary>
        public static bool isUpperCaseLetter(char p)
        {
            bool retVal = false;
            int asciiVal = Convert.ToInt32(p);

            if ((asciiVal >= 65) && (asciiVal <= 90))
            {
                retVal = true;
            }



            return retVal;
        }

        /// <summary>
        /// A path must start with a drive letter and colon, or with a backslash. After that comes
        /// either a lone backslash or segments, each made of a backslash, a non-backslash
        /// character, and characters other than / : * ? &lt; &gt; " |. "C:\dir\file.txt" and
        /// "\\server\share" match. "dir\file.txt" and "C:/dir" do not.
        /// </summary>
        public static bool isValidPath(string path)
        {
            Regex validPathPattern = new Regex(
    @"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$");
            if (validPathPattern.IsMatch(path))
            {
                return true;
            }
            return false;
        }

        public static bool isVowel(char p)
        {
            bool retVal = false;
            // 'y' counts as a vowel. The lowercase comparison makes 'A' and 'a' both match.
            string vowelString = "aeiouy";

            if (vowelString.Contains(p.ToString().ToLower()))
            {
                retVal = true;
            }

            return retVal;
        }


        /// <summary>
        /// Only ASCII '0'–'9' (48–57) return true, so other Unicode digits return false.
        /// </summary>
        public static bool isNumeric(char p)
        {
            bool retVal = true;

            int i = Convert.ToInt32(p);

            if (i < 48)
            {
                retVal = false;
                return retVal;
            }

            if (i > 57)
            {
                retVal = false;
                return retVal;
            }


            return retVal;
        }


        /// <summary>
        /// The method returns true only for 48–57, 65–90 and 97–122, which are ASCII digits and
        /// letters. Every gap between those ranges, and every non-ASCII character, returns false.
        /// </summary>
        public static bool isAlphanumeric(char p)
        {
            bool retVal = true;

            int i = Convert.ToInt32(p);

            if (i < 48)
            {
                retVal = false;
                return retVal;
            }

            if ((i >= 58) && (i < 65))
            {
                retVal = false;
                return retVal;
            }

            if ((i >= 91) && (i < 97))
            {
                retVal = false;
                return retVal;
            }

            if (i > 122)
            {
                retVal = false;
                return retVal;
            }


            return retVal;
        }

        /// <summary>
        /// The caller's array is changed in place. Trailing '.', ',', ':' and ';' are each stripped
        /// at most once, in that fixed order, so "end;." becomes "end" but "end.;" becomes "end.".
        /// For example, {"cat.", "horse,"} with minLength 4 gives 1.
        /// </summary>
        public static int numWordsOfMinimumLength(string[] words, int minLength)
        {
            int retVal = 0;
            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].EndsWith("."))
                {
                    words[i] = words[i].Substring(0, words[i].Length - 1);
                }
                if (words[i].EndsWith(","))
                {
                    words[i] = words[i].Substring(0, words[i].Length - 1);
                }
                if (words[i].EndsWith(":"))
                {
                    words[i] = words[i].Substring(0, words[i].Length - 1);
                }
                if (words[i].EndsWith(";"))
                {
                    words[i] = words[i].Substring(0, words[i].Length - 1);
                }

                if (words[i].Length >= minLength)
                {
                    retVal++;
                }
            }
            return retVal;
        }

        public static string[] parseWordsViaSinglespaceDelimeter(string p)
        {
            // Trimming and collapsing first make tabs and line breaks act as word separators too.
            // RemoveEmptyEntries makes empty input return an empty array.
            p = returnStringAfterRemovingExcessWhitespace(p.Trim());

            string[] retVal = p.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            return retVal;
        }


        /// <summary>
        /// The first two lines are copied with a newline each, whatever they hold. After that, an
        /// empty line adds a newline only when the previous line is non-empty, so any run of blank
        /// lines shrinks to one. For example, {"a", "b", "", "", "c"} becomes "a\nb\n\nc". No
        /// newline follows a non-empty last line.
        /// </summary>
        public static string removeDoubleBlanklines(string[] lines_of_text)
        {
            string retVal = string.Empty;

            for (int i = 0; i < lines_of_text.GetUpperBound(0) + 1; i++)
            {
                if (i < 2)
                {
                    retVal = retVal + lines_of_text[i] + Environment.NewLine;
                    continue;
                }

                if (lines_of_text[i].Length > 0)
                {
                    retVal = retVal + lines_of_text[i];
                    if (i < lines_of_text.GetUpperBound(0))
                    {
                        retVal = retVal + Environment.NewLine;
                    }
                }
                else
                {
                    if ((lines_of_text[i - 1].Length != 0) && (i < lines_of_text.GetLength(0)))
                    {
                        retVal = retVal + Environment.NewLine;
                    }
                }

            }

            return retVal;

        }


        ///<summary>
        /// Returns the number of milliseconds since the system was started
        ///</summary>
        /// <returns>The number of milliseconds</returns>
        public static long GetTickCount()
        {
            // Environment.TickCount is an int that turns negative after about 24.9 days of uptime.
            // Widening to long keeps that sign.
            return Environment.TickCount;
        }


        public static uint GetIdleTime()
        {
            LASTINPUTINFO lastInPut = new LASTINPUTINFO();
            // cbSize must hold the struct size (8) before the call. If GetLastInputInfo fails,
            // dwTime stays 0 and the result equals the current tick count.
            lastInPut.cbSize = (uint)Marshal.SizeOf(lastInPut);
            GetLastInputInfo(ref lastInPut);

            // Casting to uint gives the same 32-bit counter that dwTime uses. Unsigned subtraction
            // wraps, so the gap stays correct across a rollover: now 5 and last 4294967290 gives
            // 11.
            return ((uint)Environment.TickCount - lastInPut.dwTime);


        }


        ///<Summary>
        /// Returns the tick count at the time of the last input event
        ///</Summary>
        /// <returns>The number of milliseconds</returns>
        public static long GetLastInputTime()
        {
            LASTINPUTINFO lastInPut = new LASTINPUTINFO();
            lastInPut.cbSize = (uint)Marshal.SizeOf(lastInPut);
            // Unlike GetIdleTime, a failed call throws, with the Win32 error code as the message.
            // The returned value is the raw 32-bit tick count widened to long.
            if (!GetLastInputInfo(ref lastInPut))
            {
                throw new Exception(GetLastError().ToString());
            }
            return lastInPut.dwTime;
        }



        public static void CreateStartupFolderShortcut()
        {
            WshShell wsh = new WshShell();
            IWshShortcut shortcut;
            // The Startup folder is per user. The shortcut is named after Application.ProductName
            // and points at the running executable.
            string startUpFolderPath =
          Environment.GetFolderPath(Environment.SpecialFolder.Startup);

            // Create the shortcut
            shortcut = (IWshShortcut)wsh.CreateShortcut(startUpFolderPath +
                "\\" + Application.ProductName + ".lnk");

            shortcut.TargetPath = Application.ExecutablePath;
            shortcut.WorkingDirectory = Application.StartupPath;
            shortcut.Description = "Launch " + Application.ProductName;
            // The ",0" suffix selects the first icon in the file. The .ico file is expected in the
            // executable's folder, and its existence is not checked here.
            shortcut.IconLocation = Path.Combine(Application.StartupPath, "white_hands.ico") + ",0";

            shortcut.Save();
        }

        /// <summary>
        /// The full name is split into folder and file so that the Shell COM objects can resolve
        /// the link. The folder must exist. If the folder has no item of that name, an empty string
        /// is returned.
        /// </summary>
        public static string GetShortcutTargetFile(string shortcutFilename)
        {
            string pathOnly = System.IO.Path.GetDirectoryName(shortcutFilename);
            string filenameOnly = System.IO.Path.GetFileName(shortcutFilename);

            Shell32.Shell shell = new Shell();
            Shell32.Folder folder = shell.NameSpace(pathOnly);
            Shell32.FolderItem folderItem = folder.ParseName(filenameOnly);
            if (folderItem != null)
            {
                Shell32.ShellLinkObject link = (Shell32.ShellLinkObject)folderItem.GetLink;
                return link.Path;
            }

            return string.Empty;
        }

        public static void DeleteStartupFolderShortcuts(string targetExeName)
        {
            string sh;
            sh = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            DirectoryInfo di = new DirectoryInfo(sh);
            FileInfo[] files = di.GetFiles("*.lnk");
            foreach (System.IO.FileInfo file in files)
            {
                string target = GetShortcutTargetFile(file.FullName);
                // The match is a case-insensitive suffix test, so "app.exe" also matches a
                // shortcut to "myapp.exe".
                if (target.EndsWith(targetExeName, StringComparison.InvariantCultureIgnoreCase))
                {
                    System.IO.File.Delete(file.FullName);
                }
            }
        }

        public static void SetStartup(string AppName, bool enable)
        {
            RegistrySecurity rs = new RegistrySecurity();
            string user = Environment.UserDomainName + "\\" + Environment.UserName;
            // The rule grants the current domain user these rights. It is used only if
            // CreateSubKey actually creates the Run key.
            rs.AddAccessRule(new RegistryAccessRule(user, RegistryRights.QueryValues | RegistryRights.SetValue | RegistryRights.CreateSubKey | RegistryRights.EnumerateSubKeys | RegistryRights.Notify | RegistryRights.Delete | RegistryRights.ReadPermissions, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow));
            string runKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            RegistryKey Regkey = Registry.CurrentUser.CreateSubKey(runKey, RegistryKeyPermissionCheck.Default, rs);
            if (enable)
            {
                // A value that already exists is left as it is, even if it points at another path.
                if (Regkey.GetValue(AppName) == null)
                {
                    Regkey.Close();
                    Regkey = Registry.CurrentUser.OpenSubKey(runKey, true);
                    Regkey.SetValue(AppName, Application.ExecutablePath);
                }
                Regkey.Close();
            }
            else
            {
                Regkey.Close();
                Regkey = Registry.CurrentUser.OpenSubKey(runKey, true);
                // Passing false to DeleteValue means a missing value throws nothing.
                Regkey.DeleteValue(AppName, false);
                Regkey.Close();
            }
        }

        /// <summary>
        /// The first occurrence of each string is kept, in order, and empty strings are dropped.
        /// The comparison is case-sensitive: {"a", "b", "a", ""} gives ["a", "b"]. Each Contains
        /// call is a linear scan.
        /// </summary>
        public static ArrayList removeDuplicatesFromStringArray(string[] p)
        {
            ArrayList retVal = new ArrayList();
            retVal.Clear();

            for (int i = 0; i < p.Length; i++)
            {
                if (!retVal.Contains(p[i]) && (p[i] != string.Empty))
                {
                    retVal.Add(p[i]);
                }
                else
                {
                    int x = p[i].Length;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Each of the three passes strips at most one trailing character and one leading '"' or
        /// '('. So "(\"Hi!\")" becomes "\"Hi!\"", then "Hi!", and then "Hi".
        /// </summary>
        public static string removePrecedingOrEndingPunctuationInString(string p)
        {
            string retVal = p;

            for (int i = 0; i < 3; i++)
            {
                if (retVal.EndsWith("!") || retVal.EndsWith(".") || retVal.EndsWith(",") || retVal.EndsWith("?")
                    || retVal.EndsWith(";") || retVal.EndsWith(":") || retVal.EndsWith("\"") || retVal.EndsWith(")"))
                {
                    retVal = retVal.Substring(0, retVal.Length - 1);
                }

                if (retVal.StartsWith("\"") || retVal.StartsWith("("))
                {
                    retVal = retVal.Substring(1, retVal.Length - 1);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Each round takes the first remaining item, trims and lowercases it, and counts every
        /// item that matches. Those items are removed from a copy, and the copy replaces ar. The
        /// first item always matches itself, so every round shrinks the list and the loop ends.
        /// Entries appear lowercased, in first-seen order: {"Cat", " cat", "dog"} gives "cat 2" and
        /// "dog 1". The caller's list is never modified. The caller owns the returned ListBox.
        /// </summary>
        public static ListBox convertArrayListIntoListboxOfUniqueEntriesWithFreqCntDisregardingCase(ArrayList ar)
        {
            ListBox lb = new ListBox();
            List<string> entriesPlusCounts = new List<string>();

            for (int _cnt = ar.Count; _cnt > 0; _cnt = ar.Count)
            {
                ArrayList newList = new ArrayList(ar);
                string entry = ar[0].ToString().Trim().ToLower();
                int entryCount = 0;
                foreach (string s in ar)
                {
                    if (s.Trim().ToLower() == entry)
                    {
                        // s, not entry: the copy in the list keeps its case and spaces.
                        newList.Remove(s);
                        entryCount++;
                    }
                }
                if (entryCount > 0)
                {
                    entriesPlusCounts.Add(entry + " " + entryCount.ToString());
                }
                ar = new ArrayList(newList);
            }

            foreach (string entryPlusCount in entriesPlusCounts)
            {
                lb.Items.Add(entryPlusCount);
            }

            return lb;
        }


        public static int returnNumberDistinctEntries(ArrayList ar)
        {
            int retVal = 0;
            List<string> entryValues = new List<string>();
            bool includeInList;
            string shaConverted, shaEntry;

            foreach (string s in ar)
            {
                includeInList = true;
                // The two strings are compared through SHA-1 hex of the trimmed, lowercased text.
                // Entries count as one when those forms encode to the same bytes: {"Cat", "cat ",
                // "Dog"} gives 2. Each entry is hashed against every kept entry.
                shaConverted = beltalin.getSHA1(s.Trim().ToLower());
                foreach (string t in entryValues)
                {
                    shaEntry = beltalin.getSHA1(t.Trim().ToLower());
                    if (shaConverted == shaEntry)
                    {
                        includeInList = false;
                    }
                }
                if (includeInList)
                {
                    entryValues.Add(s);
                }
            }

            retVal = entryValues.Count;


            return retVal;
        }

        /// <summary>
        /// This works like the case-insensitive variant but with exact, untrimmed comparison.
        /// Entries appear as written: {"Cat", "cat", "Cat"} gives "Cat 2" and "cat 1".
        /// </summary>
        public static ListBox convertArrayListIntoListboxOfUniqueEntriesWithFrequencyCount(ArrayList ar)
        {
            ListBox lb = new ListBox();
            List<string> entriesPlusCounts = new List<string>();

            for (int _cnt = ar.Count; _cnt > 0; _cnt = ar.Count)
            {
                ArrayList newList = new ArrayList(ar);
                string entry = ar[0].ToString();
                int entryCount = 0;
                foreach (string s in ar)
                {
                    if (s == entry)
                    {
                        newList.Remove(entry);
                        entryCount++;
                    }
                }
                if (entryCount > 0)
                {
                    entriesPlusCounts.Add(entry + " " + entryCount.ToString());
                }
                ar = new ArrayList(newList);
            }

            foreach (string entryPlusCount in entriesPlusCounts)
            {
                lb.Items.Add(entryPlusCount);
            }

            return lb;
        }

        /// <summary>
        ///        collapses several spaces between words into one  
        /// 
        /// </summary>
        /// <param name="lines_of_text"></param>
        /// <returns></returns>
        public static string[] removeExtraWhitespaceWithinEachLine(string[] lines_of_text)
        {
            // The caller's array is overwritten element by element, and the same array is
            // returned. Embedded line breaks inside an element also become single spaces.
            string[] retVal = lines_of_text;

            for (int i = 0; i < retVal.GetUpperBound(0) + 1; i++)
            {
                retVal[i] = convertWhitespacesToSingleSpace(retVal[i]).Trim();
            }

            return retVal;
        }

        public static string[] returnTwoElementStringArrayFromStringSplitByDelimiter(string p, char[] _delimiter, bool _removeEmptyEntries)
        {
            // This array is replaced by the Split result, so the length is however many pieces
            // Split yields: "a,b,c" with ',' gives three.
            string[] retVal = new string[2];

            if (_removeEmptyEntries)
            {
                retVal = p.Split(_delimiter, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                retVal = p.Split(_delimiter, StringSplitOptions.None);
            }

            return retVal;
        }

        public static long returnFileLength(string p)
        {
            // File.Exists returns false for a directory or a missing file, and both give -1.
            if (System.IO.File.Exists(p))
            {
                FileInfo fi = new FileInfo(p);
                return fi.Length;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Char.IsWhiteSpace uses Unicode categories, so this count plus returnWhitespaceChars
        /// always equals text.Length.
        /// </summary>
        public static int returnNumNonWhitespaceChars(string text)
        {
            int retVal = 0;
            char[] myArr = text.ToCharArray();

            for (int i = 0; i < myArr.GetUpperBound(0) + 1; i++)
            {
                if (!Char.IsWhiteSpace(myArr[i]))
                {
                    retVal++;
                }
            }

            return retVal;
        }

        public static int returnNumParagraphs(string[] lines_of_text)   //blank lines
        {
            int retVal = 0;

            for (int i = 0; i < lines_of_text.GetUpperBound(0) + 1; i++)
            {
                // Only zero-length lines count, so a line of spaces is not blank. {"a", "", "b"}
                // gives 2.
                if (lines_of_text[i].Length == 0)
                {
                    retVal++;
                }
            }

            return (retVal + 1); //last line wouldn't normally be counted, but counts as a carriage return/line feed
        }

        // One generator for every call, so calls made within the same clock tick still differ.
        private static Random r = new Random();

        public static int returnRandomIntegerBetweenMin_And_MaxMinusOne(int min, int max)
        {
            // min is inclusive and max exclusive. If min equals max, min is returned. If min is
            // greater than max, ArgumentOutOfRangeException is thrown.
            int retVal = r.Next(min, max);

            return retVal;

        }


        public static string returnStringAfterRemovingExcessWhitespace(string p)
        {
            // This gives the same result as convertWhitespacesToSingleSpace, with no trim.
            p = Regex.Replace(p, @"\s+", " ");

            return p;


        }

        // returns substring ending with a period, inclusive of the period
        public static string returnSubstringEndedByPeriod(string text)
        {
            string retVal = string.Empty;
            int periodIndex;
            // Only the first period counts: "a.b.c" gives "a.". Text without a period gives an
            // empty string.
            periodIndex = text.IndexOf('.');
            if (periodIndex > -1)
            {
                retVal = text.Substring(0, periodIndex + 1);
            }

            return retVal;
        }

        public static string returnTextFileContentsUntrimmed(string p)
        {
            if (System.IO.File.Exists(p))
            {
                // Both a missing file and an empty file return an empty string. Otherwise
                // StreamReader reads the whole file and detects a byte-order mark, defaulting to
                // UTF-8.
                if (beltalin.returnFileLength(p) == 0)
                {
                    p = string.Empty;
                }
                else
                {
                    using (StreamReader sr = new StreamReader(p))
                    {
                        p = sr.ReadToEnd();
                    }
                }
            }
            else
            {
                p = string.Empty;
            }

            return p;
        }


        public static int returnWhitespaceChars(string text)
        {
            int retVal = 0;
            char[] myArr = text.ToCharArray();

            for (int i = 0; i < myArr.GetUpperBound(0) + 1; i++)
            {
                if (Char.IsWhiteSpace(myArr[i]))
                {
                    retVal++;
                }
            }

            return retVal;
        }

        public static void saveStringToFile(string p, string fullpath)
        {
            // Paths that fail isValidPath are skipped without any error. A missing parent folder
            // throws DirectoryNotFoundException. Under Mono on Linux a path is rooted at '/', which
            // the Windows pattern of isValidPath cannot match, so a rooted path passes there.
            if (isValidPath(fullpath) || (Path.DirectorySeparatorChar == '/' && Path.IsPathRooted(fullpath)))
            {
                // For a root path such as "C:\", GetDirectoryName returns null.
                // Directory.Exists(null) is false, so the exception below is thrown.
                string dirpath = Path.GetDirectoryName(fullpath);
                if (!Directory.Exists(dirpath))
                {
                    throw new DirectoryNotFoundException();
                }

                 // The StreamWriter overwrites any existing file and writes UTF-8 without a
                 // byte-order mark.
                 using (StreamWriter writetext = new StreamWriter(fullpath))
                {
                    writetext.Write(p);
                }
            }
        }

        public static int wordCount(string text)
        {
            int retVal = 0;

            // The result counts the pieces of a split on single spaces, so "" gives 1 and "a  b"
            // gives 3.
            string[] words = text.Split(' ');
            for (int i = 0; i < words.GetUpperBound(0) + 1; i++)
            {
                retVal++;
            }

            return retVal;
        }

        public static string wordWrapper(string input, int charCount, bool cutOff, string breakText)
        {
            StringBuilder builder = new StringBuilder(input.Length + 100);
            // This mode cuts at exactly charCount characters: "abcdefg", 3, "|" gives "abc|def|g".
            // Only the last chunk gets no break, and no break follows a final full chunk.
            // charCount must be positive here, or position never advances.
            if (cutOff)
            {
                int position = 0;
                while (position < input.Length)
                {
                    if (input.Length > position + charCount)
                    {
                        builder.Append(input.Substring(position, charCount));
                        builder.Append(breakText);
                    }
                    else
                    {
                        builder.Append(input.Substring(position));
                    }
                    position += charCount;
                }
            }
            else
            {
                string[] words = input.Split(' ');
                int counter = 0;
                for (int i = 0; i < words.Length; ++i)
                {
                    counter += words[i].Length + 1;
                    // The word that overflows starts the new line, so the counter restarts at
                    // that word's length. Example: "aa bb cc", 5, "\n" gives "aa \nbb \ncc".
                    if (i != 0 && counter > charCount)
                    {
                        builder.Append(breakText);
                        counter = words[i].Length + 1;
                    }
                    builder.Append(words[i] + ' ');
                }
            }
            // TrimEnd drops the space appended after the last word. It also drops any trailing
            // whitespace that comes from breakText or the input.
            return builder.ToString().TrimEnd();
        }

        /// <summary>
        /// Each UTF-16 code unit is XORed with key, so applying the same key twice restores the
        /// text. For example, 'A' (65) with key 1 gives 64. ConvertFromUtf32 throws when a result
        /// lands in the surrogate range or outside 0–0x10FFFF.
        /// </summary>
        public static string xorString(string p, int key)
        {
            string retVal = string.Empty;

            for (int i = 0; i < p.Length; i++)
            {

                int ascii = Convert.ToInt32(p[i]);
                ascii ^= key;
                retVal += char.ConvertFromUtf32(ascii);

            }

            return retVal;
        }

        public static string replaceNonAlphanumericsWith(string p, char replacement)
        {
            string retVal = string.Empty;

            // The length is preserved because each character maps to exactly one character: "a b!"
            // with '_' gives "a_b_".
            foreach (char c in p)
            {
                if (isAlphanumeric(c))
                {
                    retVal += Char.ToString(c);
                }
                else
                {
                    retVal += Char.ToString(replacement);
                }
            }

            return retVal;
        }


    }
}
