/*
 * Drives the frmUtil2 form's buttons and the helpers of clsUtil2 and Lines. xUnit makes a new
 * instance for each test, so the constructor shows a fresh form, creates a random temp folder and
 * sets the invariant culture, and Dispose closes the form and deletes the folder. Button tests
 * look a control up by name, click it and read txt1, txt2 or the console; those that open modal
 * boxes run inside Dialogs.Answer, which answers them and returns what they showed.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SelleLin.Tests
{
    public class Util2Tests : IDisposable
    {
        readonly Form form = new Util2.frmUtil2();
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public Util2Tests()
        {
            form.Show();
            Directory.CreateDirectory(dir);
            // With the invariant culture, numbers format and parse with a "." decimal point, as
            // expected strings such as "12.35" and "R-squared: 0.99" require; the setting stays on
            // the thread after the test.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }
        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(dir, true);
        }
        /// <summary>
        /// Finds only a direct child of the form by Name; a name that is not found gives null, and
        /// PerformClick then throws NullReferenceException.
        /// </summary>
        void Click(string button) { ((Button)form.Controls[button]).PerformClick(); }
        string Text(string box) { return form.Controls[box].Text; }

        // ---- the buttons' jobs, through the form

        [Theory]
        [InlineData("btnFileTest", "hex files (*.hex)", "a.hex")]
        [InlineData("btnFileTestTxt", "text files (*.txt)", "a.txt")]
        public void FileButtonsShowTheChosenFilesLength(string button, string filter, string name)
        {
            string file = Path.Combine(dir, name);
            File.WriteAllText(file, "0123456789");
            // Answer types the path into the open dialog and closes the message box that follows,
            // returning the dialog's filter and then the reported length, 10 for the ten
            // characters written.
            Assert.Equal(new[] { filter, "file length:10" }, Dialogs.Answer(() => Click(button), file));
        }

        [Fact]
        public void PolyPrintsRSquared()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console output is captured to read the printed fit and restored in finally, so later
            // tests write to the real console again.
            Console.SetOut(output);
            try { Click("btnPoly"); }
            finally { Console.SetOut(console); }
            Assert.StartsWith("R-squared: 0.99", output.ToString());
        }

        [Fact]
        public void Test5RoundTripListsEveryByte()
        {
            Click("btnTest5");
            // The join puts spaces between 0 and 255, and the trailing " " matches the space
            // written after the last value as well.
            Assert.Equal(string.Join(" ", Enumerable.Range(0, 256)) + " ", Text("txt2"));
            Assert.StartsWith("261\r\n\"", Text("txt1"));
        }

        [Fact]
        public void RWWritesAndShowsTheFile()
        {
            string folder = clsUtil2.LocalAppDataFolder;
            // The folder is pointed at the temp folder for the click alone and restored in
            // finally, so other tests see the original folder.
            clsUtil2.LocalAppDataFolder = dir + "/";
            try { Click("btnRW"); }
            finally { clsUtil2.LocalAppDataFolder = folder; }
            Assert.Equal("row test 1a\r\nrowtest 2a", Text("txt1"));
            Assert.True(File.Exists(Path.Combine(dir, "testDef.ini")));
        }

        [Fact]
        public void Test2ListsTheControlsByPrefixInNameOrder()
        {
            Click("btnTest2");
            // Names sort as strings, so txtTX11 comes before txtTX9, and each prefix group is
            // listed in full before the next.
            Assert.Equal("txtTX1\r\ntxtTX11\r\ntxtTX9\r\nbtnTX1\r\nbtnTX11\r\nbtnTX9\r\n", Text("txt1"));
        }

        [Fact]
        public void ParseListsTheRows()
        {
            form.Controls["txt2"].Text = "a  \"b c\"\td";
            Click("btnParse");
            // Runs of spaces and tabs separate fields, and the quotes keep "b c" as one field,
            // which gives 3 rows.
            Assert.Equal("rows=3\r\na\r\nb c\r\nd\r\n", Text("txt1"));
        }

        // ---- the rules of clsUtil2

        [Fact]
        public void SplitLine()
        {
            // Outer blanks go and quoted spaces stay; a blank-only line gives a single empty
            // field, while null gives null rather than an empty array.
            Assert.Equal(new[] { "a", "b  c", "d" }, clsUtil2.SplitLine("  a \t \"b  c\" d \t"));
            Assert.Equal(new[] { "" }, clsUtil2.SplitLine("   "));
            Assert.Null(clsUtil2.SplitLine(null));
            // CSV mode: a newline inside quotes stays in the row, quotes are kept, empty rows go
            Assert.Equal(new[] { "x,\"y\nz\"", "w" }, clsUtil2.SplitLine("x,\"y\nz\"\n\nw", new[] { '\n' }));
        }

        [Fact]
        public void QuotedBinEscapes()
        {
            clsUtil2 ut = new clsUtil2();
            // In the quoted form a backslash doubles, a newline becomes \L and a quote becomes \Q,
            // with the whole string wrapped in quotes; the reverse call takes the text without
            // quotes.
            Assert.Equal("\"\\\\\\L\\Qa\"", ut.QuotedBin(new byte[] { 0x5C, 0x0A, 0x22, 0x61 }));
            // an unknown escape is dropped with its backslash
            Assert.Equal(new byte[] { 0x5C, 0x0A, 0x22, 0x61 }, ut.QuotedBin("\\\\\\L\\Q\\Xa"));
        }

        [Fact]
        public void PacketDecoders()
        {
            clsUtil2 ut = new clsUtil2();
            // Values are read big-endian from the offset: 3F 80 00 00 is 1.0 as an IEEE-754
            // single, 01 02 is 258, and 01 02 03 is 65536 + 512 + 3 = 66051.
            Assert.Equal(1.0f, ut.PacketSingle(new byte[] { 0, 0x3F, 0x80, 0, 0 }, 1));
            Assert.Equal(-123456f, ut.PacketSingle(new byte[] { 0xC7, 0xF1, 0x20, 0 }, 0));
            Assert.Equal((ushort)258, ut.PacketUint16(new byte[] { 1, 2 }, 0));
            Assert.Equal(66051u, ut.PacketUint24(new byte[] { 1, 2, 3 }, 0));
            // short or null packets
            Assert.True(float.IsNaN(ut.PacketSingle(new byte[] { 0x3F, 0x80, 0 }, 0)));
            Assert.True(float.IsNaN(ut.PacketSingle(null, 0)));
            Assert.Equal((ushort)0, ut.PacketUint16(new byte[] { 1, 2 }, 1));
            Assert.Equal(0u, ut.PacketUint24(new byte[] { 1, 2, 3 }, 1));
        }

        [Fact]
        public void SpacedArrayLinearAndLog()
        {
            // Five points from 0 to 10 are 2.5 apart; with the default flags they come out whole,
            // 2.5 as 2 and 7.5 as 7, so the fraction is dropped rather than rounded. With the
            // other flags the fractions stay and the first point, 0, is left out.
            Assert.Equal(new double[] { 0, 2, 5, 7, 10 }, clsUtil2.SpacedArray(0, 10, 5));
            Assert.Equal(new double[] { 2.5, 5, 7.5, 10 }, clsUtil2.SpacedArray(0, 10, 5, false, false, true));
            // log: a zero minimum starts at 1
            Assert.Equal(new double[] { 1, 10, 100, 1000 }, clsUtil2.SpacedArray(0, 1000, 4, true, true));
        }

        [Fact]
        public void FileDialogWriteToAPath()
        {
            string file = Path.Combine(dir, "sub", "f.txt");
            // The missing sub folder is created, and the returned text is the file's content
            // without its final line break; with null text the file is only read back.
            Assert.Equal("a\r\nb", clsUtil2.FileDialogWrite("a\r\nb\r\n", file));
            Assert.Equal("a\r\nb", clsUtil2.FileDialogWrite(null, file));
            // an existing file asks first; declining leaves it as it was
            string rtn = null;
            Assert.Equal(new[] { "file already exists, overwrite?" }, Dialogs.Answer(() => rtn = clsUtil2.FileDialogWrite("new", file)));
            // The closed message box counts as a refusal: the result is "" and the file keeps its
            // first content.
            Assert.Equal("", rtn);
            Assert.Equal("a\r\nb\r\n", File.ReadAllText(file));
            Assert.Null(clsUtil2.FileDialogWrite(null, Path.Combine(dir, "none.txt")));
        }

        [Fact]
        public void FindControlsBySuffixAndInsideTabPages()
        {
            Panel panel = new Panel();
            TabControl tabs = new TabControl();
            TabPage page = new TabPage();
            page.Controls.Add(new TextBox { Name = "txtB1" });
            tabs.TabPages.Add(page);
            panel.Controls.AddRange(new Control[] { new TextBox { Name = "txtA1" }, new Button { Name = "btnA2" }, tabs });
            // The test expects a control to be listed for matching either the prefix or the
            // suffix, with an empty prefix matching none; the names come back sorted and include
            // the TextBox inside the TabPage. In the last call txtA1 matches both "txtA" and "A1"
            // and is counted twice.
            Assert.Equal(new[] { "txtA1", "txtB1" }, clsUtil2.FindControls(panel, "", "1").Select(c => c.Name));
            Assert.Equal(new[] { "btnA2", "txtA1", "txtB1" }, clsUtil2.FindControls(panel, "txt", "2").Select(c => c.Name));
            Assert.Equal(2, clsUtil2.FindControls(panel, "txtA", "A1").Count);
        }

        [Fact]
        public void KeyValConvert()
        {
            string[] line = { "set", "a", "1", "b", "2", "c" };
            // Pairs start after a first word that must equal the key; "*" accepts any first word;
            // the odd "c" at the end is dropped. Without a key the pairs start at index 0, so
            // "set" maps to "a".
            Assert.Equal("a=1 b=2", string.Join(" ", clsUtil2.KeyValConvert(line, "set").Select(kv => kv.Key + "=" + kv.Value)));
            Assert.Equal("1", clsUtil2.KeyValConvert(line, "*")["a"]);
            Assert.Equal("a", clsUtil2.KeyValConvert(line)["set"]);
            Assert.Null(clsUtil2.KeyValConvert(line, "get"));
            // A first word that does not match, or a line with no complete pair after it, gives
            // null.
            Assert.Null(clsUtil2.KeyValConvert(new[] { "set", "a" }, "set"));
        }

        [Fact]
        public void ParseIntClampsAndDefaults()
        {
            // Out-of-range numbers are clamped, 500 to 100 and -5 to 0, with the flag false; text
            // that is not a number gives the default with the flag true.
            Assert.Equal((100, false), clsUtil2.parseInt("500", 0, 0, 100));
            Assert.Equal((0, false), clsUtil2.parseInt("-5", 7, 0, 100));
            Assert.Equal((7, true), clsUtil2.parseInt("x", 7));
            Assert.Equal(7.0, clsUtil2.txtBoxToDbl(new TextBox { Text = "x" }, def: 7));
        }

        [Fact]
        public void ToDistLenWidths()
        {
            // The values are rounded to fit the width: 12.345 in width 6 gives "12.35", one
            // character short, while a negative number uses the full width. With no room for
            // decimals 12.9 is cut to "12", not rounded to 13. Large values are capped, 5000 in
            // width 4 to " 999" and 123456 at 99999 even in width 9, and width 0 leaves the number
            // unformatted.
            Assert.Equal("12.35", clsUtil2.ToDistLen(12.345, 6));
            Assert.Equal("-1.2346", clsUtil2.ToDistLen(-1.23456, 7));
            Assert.Equal("12", clsUtil2.ToDistLen(12.9, 4));
            Assert.Equal(" 999", clsUtil2.ToDistLen(5000, 4));
            Assert.Equal("-999", clsUtil2.ToDistLen(-5000, 4));
            Assert.Equal("99999", clsUtil2.ToDistLen(123456, 9));
            Assert.Equal("1.5", clsUtil2.ToDistLen(1.5, 0));
        }

        [Fact]
        public void SelectClosestIndexRounding()
        {
            double[] vals = { 1, 3, 5 };
            Assert.Equal(1, clsUtil2.SelectClosestIndex(vals, 4));   // a tie keeps the first
            // Up takes the nearest value not below 4, which is 5 at index 2; down takes the one
            // not above 4, which is 3 at index 1; exact needs an equal value. Nothing above 6 and
            // nothing below 0 exists, so those calls give -1.
            Assert.Equal(2, clsUtil2.SelectClosestIndex(vals, 4, clsUtil2.ROUNDING.up));
            Assert.Equal(1, clsUtil2.SelectClosestIndex(vals, 4, clsUtil2.ROUNDING.down));
            Assert.Equal(-1, clsUtil2.SelectClosestIndex(vals, 4, clsUtil2.ROUNDING.exact));
            Assert.Equal(2, clsUtil2.SelectClosestIndex(vals, 5, clsUtil2.ROUNDING.exact));
            Assert.Equal(-1, clsUtil2.SelectClosestIndex(vals, 6, clsUtil2.ROUNDING.up));
            Assert.Equal(-1, clsUtil2.SelectClosestIndex(vals, 0, clsUtil2.ROUNDING.down));
        }

        [Fact]
        public void StrCln()
        {
            // The string is cut to the given length first, so the "x" past 6 characters never
            // shows. By default all whitespace is then removed; with false the leading spaces stay
            // and a blank-only string becomes "".
            Assert.Equal("ab", clsUtil2.strCln("  a\tb  x", 6));
            Assert.Equal("  ab", clsUtil2.strCln("  ab  ", 4, false));
            Assert.Equal("", clsUtil2.strCln("    ", 10, false));
        }

        [Fact]
        public void FileToDataTable()
        {
            string file = Path.Combine(dir, "t.txt");
            File.WriteAllText(file, "1\t2\n3\t4\t5\n\n");
            // Tab-separated lines become rows and the blank lines are skipped; the widest row sets
            // 3 columns, and the shorter row gets DBNull in its missing cell.
            DataTable table = clsUtil2.FileToDataTable(file);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(3, table.Columns.Count);
            Assert.Equal("5", table.Rows[1][2]);
            Assert.Equal(DBNull.Value, table.Rows[0][2]);
            File.WriteAllText(file, "the file is not held open");
            // The name TestScan is not a file in the temp folder, yet it still loads 101 rows.
            Assert.Equal(101, clsUtil2.FileToDataTable("TestScan").Rows.Count);
        }

        [Fact]
        public void LineMB()
        {
            // Through (1, 3) and (2, 5) the slope is m = (5 − 3) / (2 − 1) = 2 and the intercept
            // is b = 3 − 2 × 1 = 1.
            Assert.Equal((2.0, 1.0), new Lines.lineXY(new Lines.pointXY(1, 3), new Lines.pointXY(2, 5)).line_mb());
        }
    }
}
