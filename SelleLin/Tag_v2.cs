/*
 * Attaches a state object to a WinForms Button or CheckBox through its Tag property, creating it
 * lazily on first lookup. For buttons it runs a small Off/Call/Start/On/Stop state machine and
 * shows the current state in the button's text and back color. The extension methods read or set
 * that state through GetTagX. A click first advances the state (Off to Call, On to Stop) and then
 * raises Xt_Click so handlers can finish the transition, while CheckBoxes are recolored and
 * relabeled from their Checked value.
 */
using INIv2;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelleLin
{
    /// <summary>
    /// Each method fetches the button's Tag2 through GetTagX, creating and wiring it on first use,
    /// so calling any of them is enough to attach click handling.
    /// </summary>
    public static class TagExtention
    {
        /// <summary>
        /// State is written here and again inside UpdateUI with the same value, so the returned
        /// value is always the state passed in.
        /// </summary>
        public static Tag2.E_procState Xt_state(this System.Windows.Forms.Button btn, Tag2.E_procState state)
        {
            Tag2 tag = Tag2.GetTagX(btn);
            tag.State = state;
            tag.UpdateUI(state);
            return tag.State;
        }
        public static bool Xt_IsCall(this System.Windows.Forms.Button btn)
        {
            Tag2 tag = Tag2.GetTagX(btn);
            if (tag.State == SelleLin.Tag2.E_procState.Call) return true; else return false;
        }
        public static bool Xt_IsON(this System.Windows.Forms.Button btn)
        {
            Tag2 tag = Tag2.GetTagX(btn);
            if (tag.State == SelleLin.Tag2.E_procState.On) return true; else return false;
        }
        public static Tag2.E_procState Xt_ON(this System.Windows.Forms.Button btn)
        {
            Tag2 tag = Tag2.GetTagX(btn);
            tag.State = SelleLin.Tag2.E_procState.On;
            tag.UpdateUI(tag.State);
            return tag.State;
        }
        public static bool Xt_IsStart(this System.Windows.Forms.Button btn)
        {
            Tag2 tag = Tag2.GetTagX(btn);
            if (tag.State == SelleLin.Tag2.E_procState.Start) return true; else return false;
        }
        public static Tag2.E_procState Xt_Start(this System.Windows.Forms.Button btn)
        {
            Tag2 tag = Tag2.GetTagX(btn);
            tag.State = SelleLin.Tag2.E_procState.Start;
            tag.UpdateUI(tag.State);
            return tag.State;
        }
        public static Tag2.E_procState Xt_Off(this System.Windows.Forms.Button btn)
        {
            Tag2 tag = Tag2.GetTagX(btn);
            tag.State = SelleLin.Tag2.E_procState.Off;
            tag.UpdateUI(tag.State);
            return tag.State;
        }
        public static bool Xt_IsOff(this System.Windows.Forms.Button btn)
        {
            Tag2 tag = Tag2.GetTagX(btn);
            if (tag.State == SelleLin.Tag2.E_procState.Off) return true; else return false;
        }
    }
    public class Tag2
    {
        /// <summary>
        /// Raised at the end of btn_Clicked, after ProcessON_OFF has moved the state, so
        /// subscribers see Call when the button started Off and Stop when it started On.
        /// </summary>
        public event Action<Button> Xt_Click = null;
        public Control Parent = null;
        /// <summary>
        /// While true, chk_CheckedChanged returns early and leaves the CheckBox's color and text
        /// unchanged.
        /// </summary>
        public bool Standby = false;
        public enum E_procState { Off, Call, Start, On, Stop }
        public eINI INIvalue;
        public E_procState State = E_procState.Off;
        public Color BackColorDef;
        public bool btnPressed = false;
        public string TextOn;
        public string TextOff;
        public string TextStart;
        public string TextStop;
        public string TextDef;
        public int HoldInt;
        public string HoldString;
        public eINI Ini = eINI.None;
        public Tag2(Control c) { TextDef = c.Text; }
        /// <summary>
        /// Tag must be null or already a Tag2, because any other object in Tag makes the final cast
        /// throw. The ini argument is stored only on the first lookup, and the exact type checks
        /// leave subclasses of Button or CheckBox unwired.
        /// </summary>
        public static Tag2 GetTagX(Control control, eINI ini = eINI.None)
        {
            if (control.Tag == null)
            {
                control.Tag = new Tag2(control);
                Tag2 tag = ((Tag2)control.Tag);
                tag.Parent = control; tag.Ini = ini;
                tag.BackColorDef = control.BackColor;
                tag.TextDef = control.Text;
                tag.TextOff = tag.TextDef;
                tag.TextOn = tag.TextDef;
                tag.TextStart = tag.TextDef;
                tag.TextStop = tag.TextDef;
                if (control.GetType() == typeof(System.Windows.Forms.CheckBox))
                {
                    CheckBox chk = (CheckBox)control;
                    // Calling the handler once before subscribing makes the first appearance match
                    // the current Checked value.
                    tag.chk_CheckedChanged(chk, EventArgs.Empty);
                    chk.CheckedChanged += new EventHandler(tag.chk_CheckedChanged);
                }
                if (control.GetType() == typeof(System.Windows.Forms.Button))
                {
                    Button btn = (Button)control;
                    tag.State = E_procState.Off;
                    tag.UpdateUI(E_procState.Off);
                    // This subscription happens once per control, since this block runs only while
                    // Tag is null, and any Click handler added earlier runs before it.
                    btn.Click += new EventHandler(tag.btn_Clicked);
                }
            }
            return (Tag2)control.Tag;
        }
        /// <summary>
        /// Returns true when the click left the state unchanged. For example, Off becomes Call and
        /// returns false, while Call, Start and Stop stay put and return true until other code
        /// moves them.
        /// </summary>
        public bool ProcessON_OFF()
        {
            E_procState sOrig = this.State;
            switch (this.State)
            {
                case E_procState.Off: this.State = E_procState.Call; break;
                case E_procState.Call: break;
                case E_procState.On: this.State = E_procState.Stop; break;
                case E_procState.Start: break;
                case E_procState.Stop: break;
            }
            UpdateUI(this.State);
            if (sOrig == this.State) return true; else return false;
        }
        /// <summary>
        /// Going through UpdateUI also sets State to Off, not only the button's look.
        /// </summary>
        public void Reset(string msg)
        {
            if (msg != "") System.Windows.Forms.MessageBox.Show(msg);
            UpdateUI(E_procState.Off);
        }
        /// <summary>
        /// Parent is set only by GetTagX, so a Tag2 built directly with its constructor has a null
        /// Parent and this check throws. Call changes only the color and keeps the current text.
        /// </summary>
        public void UpdateUI(E_procState state)
        {
            this.State = state;
            if (this.Parent.GetType() == typeof(System.Windows.Forms.Button))
            {
                Button btn = (Button)this.Parent;
                switch (state)
                {
                    case E_procState.Off: btn.Text = TextOff; btn.BackColor = BackColorDef; break;
                    case E_procState.Call: btn.BackColor = clsUtil2.Colors.LightYellow; break;
                    case E_procState.Start: btn.Text = TextStart; btn.BackColor = clsUtil2.Colors.Yellow; break;
                    case E_procState.On: btn.Text = TextOn; btn.BackColor = clsUtil2.Colors.Green; break;
                    case E_procState.Stop: btn.Text = TextStop; btn.BackColor = clsUtil2.Colors.Yellow; break;
                }
            }
        }
        public void chk_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            if (this.Standby) return;
            if (chk.Checked) { chk.BackColor = clsUtil2.Colors.Green; chk.Text = TextOn; }
            else { chk.BackColor = BackColorDef; chk.Text = TextOff; }
        }
        /// <summary>
        /// UpdateUI here repeats the drawing ProcessON_OFF already did, and Xt_Click runs last so
        /// its handlers can override the new state.
        /// </summary>
        public void btn_Clicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            ProcessON_OFF();
            UpdateUI(this.State);

            if (Xt_Click != null) Xt_Click(btn);
        }
    }
}
