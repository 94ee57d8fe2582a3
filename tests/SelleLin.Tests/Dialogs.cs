using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelleLin.Tests
{
    /// <summary>
    /// Answers the modal boxes of Mono's Windows Forms that open while an action runs: a file
    /// dialog gets fileName and Open, a message box is closed. Returns what they showed: the file
    /// dialog's filter and each message box's text.
    /// </summary>
    static class Dialogs
    {
        public static List<string> Answer(Action action, string fileName = "")
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.Close();
                    }
                    else if (f.GetType().Name == "DialogForm")
                    {
                        List<ComboBox> combos = f.Controls.OfType<ComboBox>().ToList();
                        shown.Add(combos.First(c => c.DropDownStyle == ComboBoxStyle.DropDownList).Text);
                        combos.First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                        f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return shown;
        }
    }
}
