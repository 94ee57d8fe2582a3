/*
 * Button handlers that each exercise one clsUtil2 helper and show what comes back, mostly in the
 * multiline txt1, with txt2 serving as input for Parse and as second output for Test5. The
 * handlers share no state besides the text boxes, so they can be clicked in any order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelleLin;

namespace Util2{
	///<summary>Form1, just for testing the clsUtil2.</summary>
	public partial class frmUtil2 : Form{
		public frmUtil2(){
			InitializeComponent();
		}//ctor
		private void btnRW_Click(object sender, EventArgs e){
			string s="row test 1a\r\n"+
					 "rowtest 2a";
			// Writes the two-row text through a file dialog that offers testDef.ini under the
			// local app data folder; txt1 is cleared so it shows only the returned string.
			string resFile=clsUtil2.FileDialogWrite(s,clsUtil2.LocalAppDataFolder+"testDef.ini",true);
			this.txt1.Clear();
			this.txt1.AppendText(resFile);
		}//btnRW_Click
		private void btnTest2_Click(object sender, EventArgs e){
			// Names of controls found under the form with the txtTX prefix are listed first, then
			// the btnTX ones; txt1 is not cleared, so repeated clicks pile up.
			List <Control> list1=clsUtil2.FindControls(this,"txtTX",null);
			foreach(Control p in list1) txt1.AppendText(p.Name+"\r\n");
			List <Control> list2=clsUtil2.FindControls(this,"btnTX",null);
			foreach(Control p in list2) txt1.AppendText(p.Name+"\r\n");
		}//btnTest2_Click
		private void btnParse_Click(object sender, EventArgs e){
			string text2=txt2.Text;
			string[]rows=clsUtil2.SplitLine(text2);
			// Assigning Text replaces earlier output, so the row count always comes first,
			// followed by one row per line.
			txt1.Text=@"rows="+rows.Length.ToString()+"\r\n";
			for (int i=0;i<rows.Length;i++) txt1.AppendText(rows[i]+"\r\n");
		}//btnParse_Click
		private void btnTest5_Click(object sender, EventArgs e){
			clsUtil2 ut=new clsUtil2();
			byte[]bs=new byte[256];
			// Every byte value 0..255 appears once, so the round trip covers the whole byte range.
			for(int i=0;i<bs.Length;i++)bs[i]=Convert.ToByte(i);
			string s1=ut.QuotedBin(bs);
			txt1.Text=s1.Length.ToString()+"\r\n";
			txt1.AppendText(s1);
			// Drops the first and last character of the encoded string before decoding it back, so
			// s1 must be at least two characters long; the decoded bytes go to txt2 separated by
			// spaces.
			byte[]bs2=ut.QuotedBin(s1.Substring(1,s1.Length-2));
			foreach (byte b in bs2) txt2.AppendText(b.ToString()+@" ");
		}//btnTest5_Click
		private void btnByteToNum_Click(object sender, EventArgs e){
			//IEEE single float
			clsUtil2 ut=new clsUtil2();
			byte[]b4=new byte[]{0xC7,0xF1,0x20,0};//=-123456
			byte[]b2=new byte[]{0x01,0x02};//=256+2=258
			byte[]b3=new byte[]{0x01,0x02,0x03};//=65536+512+3=66051
			float f=ut.PacketSingle(b4,0);
			int i=ut.PacketUint16(b2,0);
			uint u=ut.PacketUint24(b3,0);
		}//btnByteToNum_Click
//___FileDialogRead/Write____________________________________________
		private void btnFileTest_Click(object sender, EventArgs e){
			//read an Intel HEX file
			string content;
			clsUtil2.E_FileFilter filt=clsUtil2.E_FileFilter.hex;
			clsUtil2.FileDialogRead(filt,out content);
			MessageBox.Show(@"file length:"+content.Length.ToString());
		}//btnFileTest_Click
		private void btnFileTestTxt_Click(object sender, EventArgs e){
			string content;
			clsUtil2.FileDialogRead(clsUtil2.E_FileFilter.text,out content);
			MessageBox.Show(@"file length:"+content.Length.ToString());
		}//btnFileTestTxt_Click
//____________________________________________________________________
		private void btnSpacedArray_Click(object sender, EventArgs e){
			double[]log1=clsUtil2.SpacedArray(10,1e6,41,true,true,false);
		}//btnSpacedArray_Click
		private void btnPoly_Click(object sender, EventArgs e){
			new clsUtil2().PolyTest();
		}//btnPoly_Click
	}//cls
}//ns
