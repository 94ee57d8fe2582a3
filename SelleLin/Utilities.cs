/*
 * Gathers general helpers for a Windows Forms program: text cleanup and clamping, file pick, read
 * and write through common dialogs, nearest-value lookup, fixed-width number formatting, control
 * font sizing and search, quote-aware line splitting with key/value pairing, big-endian packet
 * decoding, text-box number parsing, spaced value arrays, delimited file loading into a DataTable,
 * and a two-point line class. FileDialogRead and FileDialogWrite both go through FileDialog,
 * SelectClosestVal goes through SelectClosestIndex, and parseIntTxtBox and txtBoxToDbl wrap
 * parseInt and parseDbl. SplitLine returns an array in the shape KeyValConvert reads. Most members
 * are static, but QuotedBin, the Packet readers and PolyTest are instance methods and need a
 * clsUtil2 object. The static properties, including the Colors palette and the enc encoding shared
 * by both QuotedBin overloads, are settable process-wide state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Data;
using MathNet.Numerics;
using Control = System.Windows.Forms.Control;
using System.Runtime.CompilerServices;

namespace SelleLin
{
    public class clsUtil2
    {
        #region static classes
        /// <summary>
        /// Each color has a public setter, so a change made anywhere is seen by every later reader
        /// of that property.
        /// </summary>
        public static class Colors
        {
            public static Color Grey { get; set; } = Color.LightGray;
            public static Color Red { get; set; } = Color.LightCoral;
            public static Color Blue { get; set; } = Color.RoyalBlue;
            public static Color Yellow { get; set; } = Color.Yellow;
            public static Color LightYellow { get; set; } = Color.LightYellow;
            public static Color Green { get; set; } = Color.LimeGreen;
        }
        #endregion

        #region Util commands
        /// <summary>
        /// Cuts to maxLen before trimming, so trimming works on the shortened text, then keeps only
        /// characters from space to tilde. For example, "  ab\tc  " with maxLen 5 becomes "  ab\t",
        /// which trims to "ab". onlySpaces is cleared by any non-space, including dropped ones, so
        /// with trim false, "  \t" returns "  " rather than "". A negative maxLen makes Substring
        /// throw.
        /// </summary>
        public static string strCln(string str, int maxLen, bool trim = true)
        {
            str = str.Substring(0, Math.Min(maxLen, str.Length));
            if (trim)
                str = str.Trim();
            StringBuilder sb = new StringBuilder();
            bool onlySpaces = true;

            foreach (char c in str)
            {
                if ((c >= ' ') && (c <= '~')) // printable
                    sb.Append(c);
                if (c != ' ')
                    onlySpaces = false;
            }
            if (onlySpaces)
                return "";
            return sb.ToString();
        }
        /// <summary>
        /// Checks min before max, so if min is greater than max the result is not in a range:
        /// Coerce(5, 10, 0) returns 10.
        /// </summary>
        public static int Coerce(int number, int min, int max)
        {
            if (number < min)
                return min;
            if (number > max)
                return max;
            return number;
        }
        public static double Coerce(double number, double min, double max)
        {
            if (number < min)
                return min;
            if (number > max)
                return max;
            return number;
        }

        #endregion

        #region file

        public enum E_FileFilter { all, hex, text };
        public static bool FactoryMode { get; set; } = false;
        public static bool Test { get; set; } = false;
        public static bool Debug { get; set; } = true;
        /// <summary>
        /// Both QuotedBin overloads convert with this encoding, so replacing it changes how escaped
        /// text maps to bytes in both directions.
        /// </summary>
        public static Encoding enc { get; set; } = Encoding.GetEncoding(1252);
        /// <summary>
        /// Ends with a backslash so a file name can be appended directly.
        /// </summary>
        public static string LocalAppDataFolder { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\";

        /// <summary>
        /// newFile picks a save dialog, otherwise an open dialog, and fileName takes the dialog's
        /// FileName even when the user cancels. The overwrite prompt covers any existing file when
        /// warnOverwrite is true, including one picked in the open dialog. In that case only Yes
        /// returns true.
        /// </summary>
        public static bool FileDialog(E_FileFilter filter, out string fileName, bool warnOverwrite = true, bool newFile = false)
        {
            fileName = "";
            string sFilter = "";
            switch (filter)
            {
                case E_FileFilter.all:
                    sFilter = "all files (*.*)|*.*";
                    break;
                case E_FileFilter.hex:
                    sFilter = "hex files (*.hex)|*.hex";
                    break;
                case E_FileFilter.text:
                    sFilter = "text files (*.txt)|*.txt";
                    break;
            }
            DialogResult result;

            if (newFile)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = sFilter;
                result = dlg.ShowDialog();
                fileName = dlg.FileName;
            }
            else
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = sFilter;
                result = dlg.ShowDialog();
                fileName = dlg.FileName;
            }
            if (result != DialogResult.OK)
                return false;
            if (File.Exists(fileName) & warnOverwrite)
            {
                DialogResult rz = MessageBox.Show("Overwrite existing file?", fileName, MessageBoxButtons.YesNo);
                if (rz == DialogResult.Yes)
                    return true;
                else
                    return false;
            }
            return true;
        } // dlg:FileDialog

        /// <summary>
        /// An empty fileName opens the file dialog with no overwrite prompt. A missing file returns
        /// false and leaves fileText empty. The file is read with StreamReader's default encoding
        /// detection, not with enc.
        /// </summary>
        public static bool FileDialogRead(E_FileFilter filter, out string fileText, string fileName = "")
        {
            fileText = "";
            if (fileName == "")
                if (!FileDialog(filter, out fileName, false, false)) return false;
            if (!File.Exists(fileName))
                return false;
            StreamReader sr = new StreamReader(fileName);
            fileText = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            return true;
        } // end FileDialogRead

        /// <summary>
        /// Return values mean different things: null means the dialog was cancelled or the reread
        /// failed. "" means the user declined to overwrite, or creating the directory or writing
        /// failed. Any other value is the trimmed file content as read back from disk. A null
        /// NewText skips writing and only reads the file. A name chosen in the dialog clears
        /// overWriteWarn, because the save dialog has already handled overwrite through its own
        /// OverwritePrompt, which defaults to true.
        /// </summary>
        public static string FileDialogWrite(string NewText, string fileName = "", bool overWriteWarn = true)
        {    // write file, return new contents
            // (if overWriteWarn the no warning mbox if not exist)

            string sRtn;
            if (fileName == "")
            {
                bool good = FileDialog(E_FileFilter.all, out fileName, false, true);
                if (!good)
                    return null;
                overWriteWarn = false;
            }
            if (NewText != null)
            {
                // The directory is created only in the else branch. When the prompt is shown, the
                // file, and so its directory, already exists.
                if (File.Exists(fileName) & overWriteWarn)
                {
                    DialogResult rz = MessageBox.Show("file already exists, overwrite?", fileName, MessageBoxButtons.OKCancel);
                    if (rz != DialogResult.OK)
                        return "";
                }
                else
                {
                    string dir = Path.GetDirectoryName(fileName);
                    try
                    {
                        // GetDirectoryName returns "" for a bare file name, which is then written
                        // relative to the current directory without creating anything.
                        if (dir != "" && !Directory.Exists(dir))
                            Directory.CreateDirectory(dir);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Error: creating directory failed");
                        return "";
                    }
                }
                try
                {
                    File.WriteAllText(fileName, NewText);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Error: file write failed");
                    return "";
                }
            } // end if (NewText

            // Reading the file back makes the return value reflect what actually reached the disk
            // rather than NewText.
            try
            {
                StreamReader sr = new StreamReader(fileName);
                sRtn = sr.ReadToEnd();
                sr.Close();
            }
            catch    
            {
                sRtn = null;
            }
            return sRtn?.Trim();
        } // end FileDialogWrite

        #endregion file

        #region swap
        public static void swap<T>(ref T lhs, ref T rhs)
            {
            T temp;
            temp = lhs;
            lhs = rhs;
            rhs = temp;
            }
        #endregion

        #region Rounding and Range
        public enum ROUNDING { exact, close, up, down};
        /// <summary>
        /// Indexes with the result of SelectClosestIndex, so an empty array gives -1 and the
        /// indexing throws.
        /// </summary>
        public static double SelectClosestVal(double[] valA, double val)
            {
            return valA[clsUtil2.SelectClosestIndex(valA, val, clsUtil2.ROUNDING.close)];
            }
        /// <summary>
        /// Scans every element, and a later element wins only with a strictly smaller distance, so
        /// ties keep the first index and the array need not be sorted. For valA {1, 2.5, 4} and val
        /// 3: close gives 1 (distance 0.5), up gives 2 (only 4 is at or above 3), down gives 1. The
        /// result is -1 when nothing qualifies: an empty array, exact with no value equal under ==,
        /// up with every value below val, or down with every value above it.
        /// </summary>
        public static int SelectClosestIndex(double[] valA, double val, ROUNDING rnd = clsUtil2.ROUNDING.close)
            {
            int index = -1;
            double dif = double.MaxValue;

            for (int i = 0; i < valA.Count(); i++ )
            {
                switch (rnd)
                {
                    case ROUNDING.exact:
                        if (valA[i] == val)
                            return i;
                        break;
                    case ROUNDING.close:
                        if (Math.Abs(valA[i]-val) < dif)
                        {
                            index = i;
                            dif = Math.Abs(valA[i] - val);
                        }
                        break;
                    case ROUNDING.up:
                        if (Math.Abs(valA[i] - val) < dif)
                            if (valA[i] - val >= 0)
                            {
                                index = i;
                                dif = Math.Abs(valA[i] - val);
                            }
                        break;
                    case ROUNDING.down:
                        if (Math.Abs(valA[i] - val) < dif)
                            if (valA[i] - val <= 0)
                            {
                                index = i;
                                dif = Math.Abs(valA[i] - val);
                            }
                        break;
                } // switch
            } // end for loop
            return index;
            }
        #endregion

        #region format
            /// <summary>
            /// Fits a value into strLen characters. len counts the integer digits of the magnitude,
            /// plus one for the decimal point and one for the sign. The remaining characters become
            /// decimal places. For example, 12.5 with strLen 6 gives len 4 and two decimals,
            /// "12.50". Positive values get no leading space, so they can be one character shorter
            /// than strLen. strLen 0 uses plain ToString, and values past ±99999 return "99999" or
            /// "-99999" whatever strLen is. Formatting follows the current culture.
            /// </summary>
            public static string ToDistLen(double dblVal, int strLen)
            {
                if (strLen == 0)
                    return dblVal.ToString();

                if (dblVal > 99999)
                    return ("99999");
                if (dblVal < -99999)
                    return ("-99999");

                string sRtn;
                int len = 0;
                if (Math.Abs(dblVal) > 1000000) len = 7;
                else if (Math.Abs(dblVal) > 100000) len = 6;
                else if (Math.Abs(dblVal) >= 10000) len = 5;
                else if (Math.Abs(dblVal) >= 1000) len = 4;
                else if (Math.Abs(dblVal) >= 100) len = 3;
                else if (Math.Abs(dblVal) >= 10) len = 2;
                else len = 1;

                len++;                      // add one for decimal position
                len++;                      // add one for sign ' ' or '-'

                // Too wide: 5000 with strLen 5 has len 6, so the result is a space or minus sign
                // followed by strLen-1 nines, here " 9999".
                if (len > strLen)
                {
                    string nines = new string('9', strLen-1);
                    if (dblVal >= 0) return " " + nines;
                    else return "-" + nines;
                }

                // Exact fit drops the fraction by casting, which truncates toward zero: 5000.7
                // with strLen 6 gives "5000".
                if (len == strLen) return ((int)dblVal).ToString();

                int decPoints = strLen - len;
                switch (decPoints)
                {
                    case 1:
                        sRtn = dblVal.ToString("F1");
                        break;
                    case 2:
                        sRtn = dblVal.ToString("F2");
                        break;
                    case 3:
                        sRtn = dblVal.ToString("F3");
                        break;
                    case 4:
                        sRtn = dblVal.ToString("F4");
                        break;
                    case 5:
                        sRtn = dblVal.ToString("F5");
                        break;
                    case 6:
                        sRtn = dblVal.ToString("F6");
                        break;
                    case 7:
                        sRtn = dblVal.ToString("F7");
                        break;
                    // Eight or more spare characters fall back to general format, so 1.5 with
                    // strLen 11 gives "1.5", not a padded string.
                    default:
                        sRtn = dblVal.ToString("G");
                        break;
                }
                return sRtn;
            } // end ToDistLen
            /// <summary>
            /// Runs the same steps as ToDistLen, line for line, so both give the same string for
            /// the same arguments.
            /// </summary>
            public static string ToDist(double dist, int strLen)
            {
                if (strLen == 0)
                    return dist.ToString();

                if (dist > 99999)
                    return ("99999");
                if (dist < -99999)
                    return ("-99999");

                string sRtn;
                int len = 0;
                if (Math.Abs(dist) > 1000000) len = 7;
                else if (Math.Abs(dist) > 100000) len = 6;
                else if (Math.Abs(dist) >= 10000) len = 5;
                else if (Math.Abs(dist) >= 1000) len = 4;
                else if (Math.Abs(dist) >= 100) len = 3;
                else if (Math.Abs(dist) >= 10) len = 2;
                else len = 1;

                len++;                      // add one for decimal position
                len++;                      // add one for sign ' ' or '-'

                if (len > strLen)
                {
                    string nines = new string('9', strLen - 1);
                    if (dist >= 0) return " " + nines;
                    else return "-" + nines;
                }

                if (len == strLen) return ((int)dist).ToString();

                int decPoints = strLen - len;
                switch (decPoints)
                {
                    case 1:
                        sRtn = dist.ToString("F1");
                        break;
                    case 2:
                        sRtn = dist.ToString("F2");
                        break;
                    case 3:
                        sRtn = dist.ToString("F3");
                        break;
                    case 4:
                        sRtn = dist.ToString("F4");
                        break;
                    case 5:
                        sRtn = dist.ToString("F5");
                        break;
                    case 6:
                        sRtn = dist.ToString("F6");
                        break;
                    case 7:
                        sRtn = dist.ToString("F7");
                        break;
                    default:
                        sRtn = dist.ToString("G");
                        break;
                }
                return sRtn;
            } // end ToDist
            #endregion

        #region GUI funcs

        /// <summary>
        /// Tries point sizes from 4 upward and stops at the first size whose measured text is wider
        /// or taller than the display area minus padding. It then applies the size one below that.
        /// Buttons use 90% of the area. If size 4 is already too big, the control gets size 3. If
        /// nothing overflows up to 150, the loop ends at 151 and the control gets 150. Only the
        /// font family is kept, so any bold or italic style is dropped. Empty text leaves the font
        /// as it is.
        /// </summary>
        public static void FontAutoSize(Control cntr, string text = "")
        {
            if (text == "") text = cntr.Text;
            if (text.Length == 0)
                return;
            int cntr_wid = cntr.DisplayRectangle.Width - cntr.Padding.Horizontal;
            int cntr_hgt = cntr.DisplayRectangle.Height - cntr.Padding.Vertical;
            if (cntr is Button)
            {
                cntr_wid = (int)(cntr_wid * .9);
                cntr_hgt = (int)(cntr_hgt * .9);
            }

            int i = 4;
            for (; i <= 150; i++)
            {
                // Each trial font is disposed by the using block. The font assigned at the end is
                // kept by the control.
                using (Font font = new Font(cntr.Font.FontFamily, i))
                {
                    System.Drawing.Size size = TextRenderer.MeasureText(text, font);
                    if (size.Width > cntr_wid || size.Height > cntr_hgt)
                    {
                        break;
                    }
                }
            }
            cntr.Font = new Font(cntr.Font.FontFamily, i - 1);
        } // end FontAutoSize

        public static List<Control> FindControls(Control container, string preFix, List<Control> controls = null)
        {
            return FindControls(container, preFix, "", controls);
        } // end  FindControls
        /// <summary>
        /// Walks direct children only and descends only into controls whose exact type is
        /// TabControl, so panels and group boxes are not searched. A control matching both the
        /// prefix and the suffix is added twice. With both filters empty, the result is empty. When
        /// a list is passed in, matches are appended to that same list, which is then sorted in
        /// place and returned.
        /// </summary>
        public static List<Control> FindControls(Control container, string preFix, string suffix, List<Control> controls = null)
        {
            List<Control> foundControls;
            if (controls == null)
                foundControls = new List<Control>();
            else 
                foundControls = controls;
            // Loop through direct child controls of the container
            foreach (Control control in container.Controls)
            {
                if (control.GetType() == typeof(TabControl))  // look inside tab control
                    {
                    TabControl tcntr = (TabControl)control;
                    foreach (TabPage pg in tcntr.TabPages)
                        {
                        // Each tab page gets its own fresh list. Its results are merged here, and
                        // the TabControl itself can still match on the checks that follow.
                        List<Control> rcntrl = FindControls(pg, preFix, suffix, null);
                        foundControls.AddRange(rcntrl);
                        }
                    }
                // Check if the control name starts with the specified prefix
                if (preFix != "" && control.Name.StartsWith(preFix))
                    foundControls.Add(control);
                if (suffix != "" && control.Name.EndsWith(suffix))
                    foundControls.Add(control);
            } // end foreach

            // CompareTo on strings is culture-sensitive, so the order follows the current culture,
            // not ordinal code values.
            foundControls.Sort((f1, f2) => f1.Name.CompareTo(f2.Name));
            return foundControls;
        } // end FindControls
        #endregion

        #region Message split
        /// <summary>
        /// Undoes the escaping done by the byte[] overload: backslash-backslash becomes a
        /// backslash, backslash-L a newline, and backslash-Q a double quote. Any other character
        /// after a backslash drops both bytes. Surrounding quote characters are kept as ordinary
        /// bytes. The input must not end in a lone backslash, because the lookahead would index
        /// past the array.
        /// </summary>
        public byte[] QuotedBin(string s)
        {
            List<byte> bL = new List<byte>();
            byte[] bA = enc.GetBytes(s);
            for (int i = 0; i < bA.Length; i++)
            {
                if (bA[i] == 0x5C)
                {
                    i++;
                    if (bA[i] == 0x5C)
                        bL.Add(0x5C);   // /
                    if (bA[i] == 0x4C)
                        bL.Add(0x0A);       // L -> \L
                    if (bA[i] == 0x51)
                        bL.Add(0x22);   // Q -> \Q
                }
                else bL.Add(bA[i]);
            }
            return bL.ToArray();
        }
        /// <summary>
        /// Escapes backslash, newline and double quote as two-byte sequences, then decodes with enc
        /// and wraps the result in quotes. For example, the bytes a"b followed by a newline give
        /// "a\Qb\L" with outer quotes. Passing the inner text to the string overload returns the
        /// original bytes.
        /// </summary>
        public string QuotedBin(byte[] bA)
        {
            List<byte> bL = new List<byte>();
            for (int i = 0; i < bA.Length; i++)
            {
                if (bA[i] == '\\')  //0x5C
                {
                    bL.Add(0x5C);
                    bL.Add(0x5C);
                } else if (bA[i] == '\n')
                {
                    bL.Add(0x5C); // -> \L
                    bL.Add((byte)'L');
                } else if (bA[i] == '"')
                {
                    bL.Add(0x5C); // -> \Q
                    bL.Add((byte)'Q');
                } else bL.Add(bA[i]);
            }
            return '"' + enc.GetString(bL.ToArray()) + '"';
        }


        public static string[] SplitLine(string s)
        {
            return clsUtil2.SplitLine(s, new char[] { ' ', '\t' });
        }
        /// <summary>
        /// Splits on any character in sepA, after trimming whitespace from the ends. Each double
        /// quote toggles quoted mode and is dropped, and separators inside quotes are kept. A run
        /// of separators counts as one, so no empty fields come from doubled separators. For
        /// example, set "a b" 3 gives ["set", "a b", "3"], and x "" gives ["x", ""]. A null input
        /// returns null, and blank input returns a single empty string.
        /// </summary>
        public static string[] SplitLine(string s, char[] sepA)
        {
            if (s == null)
                return null;
            s = s.Trim();
            if (string.IsNullOrEmpty(s))
                return new string[] { "" };
            StringBuilder sb = new StringBuilder();
            bool incString = false;
            bool lastSep = false;
            List<string> sL = new List<string>();
            for (int i = 0; i < s.Length; i++)
            {
                // When the first separator is a newline, only newlines split, the other entries of
                // sepA are ignored, and quotes stay in the output so newlines inside quoted text
                // are preserved. A carriage return before a newline stays at the end of its field.
                if (sepA[0] == '\n')        // csv file ignore \n inside "string"
                {
                    if (s[i] == '"')
                    {
                        lastSep = false;
                        incString = !incString;
                    }
                    if (s[i] == '\n' && !incString)
                    {
                        if (lastSep)
                            continue;
                        sL.Add(sb.ToString());
                        sb.Clear();
                        lastSep = true;
                    }
                    else
                    {
                        lastSep = false;
                        sb.Append(s[i]);
                    }
                    continue;
                }
                if (s[i] == '"')      //  "\""
                {
                    lastSep = false;
                    incString = !incString;
                    continue;
                }
                if (incString)
                {
                    sb.Append(s[i]);
                    continue;
                }
                if (Array.Exists(sepA, (e => e == s[i])))
                {
                    if (lastSep)
                        continue;
                    sL.Add(sb.ToString());
                    sb.Clear();
                    lastSep = true;
                }
                else
                {
                    lastSep = false;
                    sb.Append(s[i]);
                }
            } // end i loop
            // After a trailing separator the last field has already been added, so "a,b," split on
            // a comma gives ["a", "b"] with no empty last field.
            if (!lastSep)
            {
                sL.Add(sb.ToString());
            }
            return sL.ToArray();
        }
        /// <summary>
        /// Pairs consecutive items into keys and values. An empty cmd starts at index 0. A cmd of
        /// "*" skips the first item whatever it is. Any other cmd must equal the first item, or the
        /// result is null. For example, ["set", "gain", "5", "offset", "2"] with cmd "set" gives
        /// {gain: 5, offset: 2}. An odd item left over at the end is ignored, and a duplicate key
        /// makes Dictionary.Add throw.
        /// </summary>
        public static Dictionary<string, string> KeyValConvert(string[] strA, string cmd = "")
        {
            if (strA == null)
                return null;
            if (strA.Length == 0)
                return null;
            Dictionary<string, string> dict = new Dictionary<string, string>();
            int ndx = 0;
            if (cmd != "")
            {
                ndx++;
                if (cmd != "*")
                {
                    if (cmd != strA[0])
                        return null;
                }
            }
            // Requires at least one full pair after the starting index: with a cmd and only two
            // items, 2 > 1, so the result is null.
            if (ndx + 1 > strA.Length - 1)
                return null;
            while (ndx < strA.Length - 1)
            {
                string key = strA[ndx++];
                string val = strA[ndx++];
                dict.Add(key, val);
            }
            return dict;
        }

        /// <summary>
        /// Reads four big-endian bytes at start. They are reversed because BitConverter reads in
        /// the host's byte order, which this code treats as little-endian. Returns NaN when the
        /// packet is null or fewer than four bytes remain. start must not be negative, or
        /// Array.Copy throws.
        /// </summary>
        public float PacketSingle(byte[] packet, int start)
        {
            byte[] bytes = new byte[4];
            if (packet == null)
                return float.NaN;
            if (packet.Length - start < bytes.Length)
                return float.NaN;
            Array.Copy(packet, start, bytes, 0, bytes.Length);

            return BitConverter.ToSingle(bytes.Reverse().ToArray(), 0);
        }
        /// <summary>
        /// Big-endian two-byte read. The bytes 0x12 0x34 give 0x1234, which is 4660. A null or
        /// short packet returns 0, which looks the same as a real zero.
        /// </summary>
        public ushort PacketUint16(byte[] packet, int start)
        {
            byte[] bytes = new byte[2];
            if (packet == null)
                return 0;
            if (packet.Length - start < bytes.Length)
                return 0;
            Array.Copy(packet, start, bytes, 0, bytes.Length);

            return BitConverter.ToUInt16(bytes.Reverse().ToArray(), 0);
        }
        /// <summary>
        /// Places the three bytes after a zero high byte, so after reversal the top byte of the
        /// 32-bit value is zero. The bytes 01 02 03 give 0x010203, which is 66051.
        /// </summary>
        public uint PacketUint24(byte[] packet, int start)
        {
            byte[] bytes = new byte[4];
            if (packet == null)
                return 0;
            if (packet.Length - start < 3)
                return 0;
            bytes[0] = 0;
            Array.Copy(packet, start, bytes, 1, 3);

            return BitConverter.ToUInt32(bytes.Reverse().ToArray(), 0);
        }

        #endregion

        #region Parsing

        /// <summary>
        /// bRtn, iRtn and tRtn show a message box and hand back a value, so a caller can report and
        /// return in one statement such as return bRtn("msg");.
        /// </summary>
        public static bool bRtn(string str, bool rtn = false)
            {
            MessageBox.Show(str);
            return rtn;
            }
        public static int iRtn(string str, int i = 0)
            {
            MessageBox.Show(str);
            return i;
            }
        /// <summary>
        /// methodName is filled in at the call site with the calling member's name, so the message
        /// shows where it came from.
        /// </summary>
        public static T tRtn<T>(string message, T rtn, [CallerMemberName] string methodName = null)
            {
            MessageBox.Show(message + " :caller: " + methodName);
            return rtn;
            }
        // (int value, bool err)
        public static (int, bool) parseInt(string str, int defVal = 0, int min = int.MinValue, int max = int.MaxValue)
        {   // if error returns default value
            // Returns (value, error). Text that does not parse, including numbers too large for
            // int such as "99999999999", returns defVal unclamped with error set to true. Parsed
            // values outside min to max are clamped without an error, so "250" with max 100 gives
            // (100, false).
            int val;
            if (!int.TryParse(str, out val))
                return (defVal, true);
            if (val < min)
                val = min;
            if (val > max)
                val = max;
            return (val, false);
        } // end parseInt
        /// <summary>
        /// Rewrites the box only on a parse error. A clamped value is returned, but the box keeps
        /// its original text: "250" with max 100 returns 100 and still shows "250".
        /// </summary>
        public static int parseIntTxtBox(System.Windows.Forms.TextBox txt, int defVal, int min, int max, bool overWrite = true)
        {
            (int val, bool err) = parseInt(txt.Text, defVal, min, max);
            if (err && overWrite)
                txt.Text = val.ToString();
            return val;
        } // end parseIntTxtBox

        /// <summary>
        /// Parses with the current culture, so the decimal separator depends on the user's
        /// settings.
        /// </summary>
        public static double parseDbl(string str, double defVal = double.NaN)
        {   // if error returns default value
            double val;
            if (double.TryParse(str, out val))
                return val;
            return defVal;
        } // end parseDbl
        /// <summary>
        /// NaN marks a parse failure. The warning appears only when a warning text is given, and
        /// def is returned instead of NaN.
        /// </summary>
        public static double txtBoxToDbl(System.Windows.Forms.TextBox txt, string warning = "", double def = double.NaN)
        {
            double val = parseDbl(txt.Text, double.NaN);
            if (double.IsNaN(val) && warning != "")
                MessageBox.Show(warning);
            return double.IsNaN(val) ? def : val;
        } // end txtBoxToDbl

        #endregion

        #region General functions
        /// <summary>
        /// Builds count values from min to max, spaced evenly in value or, in log mode, in base-10
        /// exponent. For example, min 0, max 10, count 4 gives 0, 3.33, 6.67, 10, which floors to
        /// 0, 3, 6, 10. In log mode a min of 0 becomes 1, because its logarithm would be minus
        /// infinity. count must be at least 1. With count 1 the step divides by zero and the single
        /// point is then replaced by max, giving [max].
        /// </summary>
        public static double[] SpacedArray(double min, double max, int count, bool rndDown = true, bool log = false, bool FirstPtOmit = false)
        {
            List<double> rtnVals = new List<double>();
            if (log)
            {
                if (min == 0) min = 1;
                double logMax = Math.Log10(max);
                double logMin = Math.Log10(min);
                double logRng = (logMax - logMin) / (count - 1);
                for (int i = 0; i < count; i++)
                {
                    double val = (logMin) + i * (logRng);
                    val = Math.Pow(10, val);
                    if (rndDown) val = Math.Floor(val);
                    rtnVals.Add(val);
                } // end for loop
            }
            else
            {
                double rng = (max - min) / (count - 1);
                for (int i = 0; i < count; i++)
                {
                    double val = min + i * rng;
                    if (rndDown)
                        val = Math.Floor(val);
                    rtnVals.Add(val);
                }
            }
            // The last point is set to max exactly, after any flooring, so rounding error in the
            // step never leaves the end short. With FirstPtOmit the result has count-1 values.
            rtnVals[rtnVals.Count - 1] = max;
            if (FirstPtOmit)
                rtnVals.RemoveAt(0);
            return rtnVals.ToArray();
        } // end spaceArray


        /// <summary>
        /// Fits a fifth-degree polynomial to fixed sample data using MathNet's normal-equations
        /// regression. The coefficients come in ascending power order, with index 0 as the
        /// constant. It evaluates the fit at each x, computes R-squared as 1 - RSS/TSS, and writes
        /// that value to the console.
        /// </summary>
        public void PolyTest()
        {
        double[] x = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        double[] y = { 1, 4, 9, 16, 20, 36, 49, 64, 81, 100 };

        // Fit a 5th-degree polynomial
        double[] coefficients = MathNet.Numerics.Fit.Polynomial(x, y, 5, MathNet.Numerics.LinearRegression.DirectRegressionMethod.NormalEquations);

        // Calculate the fitted values using the polynomial coefficients
        double[] yFit = x.Select(xi => coefficients[0] + coefficients[1] * xi + coefficients[2] * Math.Pow(xi, 2) + coefficients[3] * Math.Pow(xi, 3) + coefficients[4] * Math.Pow(xi, 4) + coefficients[5] * Math.Pow(xi, 5)).ToArray();

        // Calculate the residuals
        double[] residuals = y.Zip(yFit, (yi, yPred) => yi - yPred).ToArray();

        double yMean = y.Average();
        // Calculate the total sum of squares (TSS)
        double TSS = y.Sum(yi => Math.Pow(yi - yMean, 2));
        // Calculate the residual sum of squares (RSS)
        double RSS = residuals.Sum(r => Math.Pow(r, 2));
        // Calculate the coefficient of determination (R-squared)
        double R2 = 1 - (RSS / TSS);

        Console.WriteLine("R-squared: " + R2);


        // Calculate the projected y values using the polynomial coefficients
        double[] yy = x.Select(xi => coefficients[0] + coefficients[1] * xi + coefficients[2] * Math.Pow(xi, 2) + coefficients[3] * Math.Pow(xi, 3) + coefficients[4] * Math.Pow(xi, 4) + coefficients[5] * Math.Pow(xi, 5)).ToArray();
        double yyMean = y.Average();

        // Calculate the total sum of squares (TSS)
        double TSSy = y.Sum(yi => Math.Pow(yi - yyMean, 2));
        // Calculate the residual sum of squares (RSS)
        double RSSy = y.Zip(yy, (yi, yPred) => Math.Pow(yi - yPred, 2)).Sum();
        // Calculate the coefficient of determination (R-squared)
        double R2y = 1 - (RSSy / TSSy);
        }

        #endregion

        #region Data Table
        /// <summary>
        /// Loads a delimited text file as string cells, tab-separated by default. Rows split only
        /// on newlines after trailing CR/LF is trimmed from the whole text, so lines ending in CRLF
        /// keep a carriage return in their last cell. Columns get default names and are added as
        /// wider rows appear. Shorter rows fill only their leading cells, and the rest stay DBNull.
        /// An empty file gives one row holding one empty cell.
        /// </summary>
        public static DataTable FileToDataTable(string FileName, char[] cellDelimiter = null)
            {
            if (cellDelimiter == null)
                cellDelimiter = new char[] { '\t' };

            DataTable results = new DataTable();
            // The name TestScan reads no file and returns 101 rows of two columns, each cell a
            // random value from 0 up to 5 stored as text.
            if (FileName == "TestScan")
                {
                Random rnd = new Random();
                string[] txt = {"", ""};
                results.Columns.Add();
                results.Columns.Add();
                for (int i = 0; i < 101; i++)
                    {
                    txt[0] = (rnd.NextDouble() * 5).ToString();
                    txt[1] = (rnd.NextDouble() * 5).ToString();
                    results.Rows.Add(txt);
                    }
                    return results;
                }
            StreamReader sr = new StreamReader(FileName);
            string txtFile = sr.ReadToEnd();
            sr.Close();
            string[] allRows = txtFile.TrimEnd(new char[] { '\r', '\n' }).Split('\n');
            foreach (string sRow in allRows)
                {
                string[] line = sRow.Split(cellDelimiter);
                while (results.Columns.Count < line.Count())
                    results.Columns.Add();
                results.Rows.Add(line);
                }
                return results;
            }

        #endregion
        }

    #region old Gauss
    public class Lines
        {
        public Lines()
            {
            }
        /// <summary>
        /// A mutable point. The second constructor copies the coordinates of another point.
        /// </summary>
        public class pointXY
            {
            public double X { get; set; } = 0;
            public double Y { get; set; } = 0;
            public  pointXY(double x, double y)
                {
                X = x;
                Y = y;
                }
            public pointXY(Lines.pointXY p)
                {
                X = p.X;
                Y = p.Y;
                }
            }
        /// <summary>
        /// Both constructors create new points, so later changes to points passed in do not move
        /// the line.
        /// </summary>
        public class lineXY
            {
            public lineXY(double x1, double y1, double x2, double y2)
                {
                P1 = new pointXY(x1, y1);
                P2 = new pointXY(x2, y2);
                }
            public lineXY(Lines.pointXY p1, Lines.pointXY p2)
                {
                P1 = new pointXY(p1);
                P2 = new pointXY(p2);
                }

            public pointXY P1 { get; set; }
            public pointXY P2 { get; set; }

            /// <summary>
            /// Slope and intercept of the line through P1 and P2. For example, (0,1) and (2,5) give
            /// m 2 and b 1. Equal X values divide by zero in double arithmetic, so m and b come out
            /// infinite, or NaN when both points coincide.
            /// </summary>
            public (double m, double b) line_mb()
                {
                double m = (P2.Y - P1.Y) / (P2.X - P1.X);
                double b = P1.Y - m * P1.X;
                return (m, b);
                }
            }
        }
    #endregion

    }
