/*
 * Exercises Tag2 through the frmTag_v2 form, through a Tag2 fetched with GetTagX, and through the
 * Xt_ extension methods on controls. The states seen are Off, Call, Start, On and Stop. UpdateUI
 * and the CheckBox hookup paint a caption and a colour from these states, and Reset turns a
 * control off, showing a message box when it is given text.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SelleLin.Tests
{
    public class Tag2Tests
    {
        [Fact]
        public void FormButtonGoesOnThenOff()
        {
            using (Form form = new Tag_v2.frmTag_v2())
            {
                // Show makes the button visible; PerformClick raises Click only on a selectable
                // control, which a button on an unshown form is not.
                form.Show();
                Button btn = (Button)form.Controls["btn1"];
                // The colour is captured before the first click because turning Off puts back the
                // button's own BackColor, not a fixed colour.
                Color def = btn.BackColor;
                btn.PerformClick();
                Assert.True(btn.Xt_IsON());
                Assert.Equal(clsUtil2.Colors.Green, btn.BackColor);
                btn.PerformClick();
                Assert.True(btn.Xt_IsOff());
                Assert.Equal(def, btn.BackColor);
                Assert.Equal("button1", btn.Text);
            }
        }

        /// <summary>
        /// A fresh tag is Off. ProcessON_OFF returns false when it moves a state, Off to Call or On
        /// to Stop, and returns true, leaving the state as it was, for Call, Start and Stop.
        /// </summary>
        [Fact]
        public void ProcessOnOffMovesOffAndOnOnly()
        {
            Tag2 tag = Tag2.GetTagX(new Button());
            Assert.False(tag.ProcessON_OFF());
            Assert.Equal(Tag2.E_procState.Call, tag.State);
            tag.State = Tag2.E_procState.On;
            Assert.False(tag.ProcessON_OFF());
            Assert.Equal(Tag2.E_procState.Stop, tag.State);
            foreach (Tag2.E_procState kept in new[] { Tag2.E_procState.Call, Tag2.E_procState.Start, Tag2.E_procState.Stop })
            {
                tag.State = kept;
                Assert.True(tag.ProcessON_OFF());
                Assert.Equal(kept, tag.State);
            }
        }

        /// <summary>
        /// UpdateUI picks the caption and colour from the state: Start gives TextStart on Yellow,
        /// Call gives LightYellow, On gives TextOn on Green, Stop gives TextStop on Yellow, and Off
        /// gives TextOff on the button's original colour.
        /// </summary>
        [Fact]
        public void UpdateUICaptionsAndColours()
        {
            Button btn = new Button { Text = "def" };
            Color def = btn.BackColor;
            Tag2 tag = Tag2.GetTagX(btn);
            tag.TextOn = "on"; tag.TextOff = "off"; tag.TextStart = "start"; tag.TextStop = "stop";
            tag.UpdateUI(Tag2.E_procState.Start);
            Assert.Equal(("start", clsUtil2.Colors.Yellow), (btn.Text, btn.BackColor));
            tag.UpdateUI(Tag2.E_procState.Call);   // Call keeps the caption
            Assert.Equal(("start", clsUtil2.Colors.LightYellow), (btn.Text, btn.BackColor));
            tag.UpdateUI(Tag2.E_procState.On);
            Assert.Equal(("on", clsUtil2.Colors.Green), (btn.Text, btn.BackColor));
            tag.UpdateUI(Tag2.E_procState.Stop);
            Assert.Equal(("stop", clsUtil2.Colors.Yellow), (btn.Text, btn.BackColor));
            tag.UpdateUI(Tag2.E_procState.Off);
            Assert.Equal(("off", def), (btn.Text, btn.BackColor));
        }

        /// <summary>
        /// Each setter returns the state it set, and only one state is held at a time, so setting
        /// Call makes Xt_IsON false.
        /// </summary>
        [Fact]
        public void ExtensionCallsSetAndTellTheState()
        {
            Button btn = new Button();
            Assert.True(btn.Xt_IsOff());
            Assert.Equal(Tag2.E_procState.Start, btn.Xt_Start());
            Assert.True(btn.Xt_IsStart());
            Assert.Equal(Tag2.E_procState.On, btn.Xt_ON());
            Assert.True(btn.Xt_IsON());
            Assert.Equal(Tag2.E_procState.Call, btn.Xt_state(Tag2.E_procState.Call));
            Assert.True(btn.Xt_IsCall());
            Assert.False(btn.Xt_IsON());
            Assert.Equal(Tag2.E_procState.Off, btn.Xt_Off());
        }

        [Fact]
        public void CheckBoxFollowsCheckedUnlessStandby()
        {
            // The box is already checked when the tag is attached, which is why the attach itself
            // has to paint it.
            CheckBox chk = new CheckBox { Text = "c", Checked = true };
            Color def = chk.BackColor;
            Tag2 tag = Tag2.GetTagX(chk);
            Assert.Equal(clsUtil2.Colors.Green, chk.BackColor);   // painted once when attached
            tag.TextOn = "on"; tag.TextOff = "off";
            chk.Checked = false;
            Assert.Equal(("off", def), (chk.Text, chk.BackColor));
            // While Standby is set, changes to Checked leave the caption and colour alone.
            tag.Standby = true;
            chk.Checked = true;
            Assert.Equal(("off", def), (chk.Text, chk.BackColor));
            tag.Standby = false;
            // Checked is already true from the standby step, and setting it to true again raises
            // no CheckedChanged, so it is toggled off and on to get a real change.
            chk.Checked = false;
            chk.Checked = true;
            Assert.Equal(("on", clsUtil2.Colors.Green), (chk.Text, chk.BackColor));
        }

        [Fact]
        public void ResetWithoutMessageTurnsOff()
        {
            Button btn = new Button();
            btn.Xt_ON();
            // Reset with empty text turns the button off without a box; with text it opens a modal
            // message box, which Dialogs.Answer closes and records so the test does not block.
            Tag2.GetTagX(btn).Reset("");
            Assert.True(btn.Xt_IsOff());
            Assert.Equal(new[] { "stopped" }, Dialogs.Answer(() => Tag2.GetTagX(btn).Reset("stopped")));
        }
    }
}
