using System;
using System.Drawing;
using System.Windows.Forms;

namespace Util2{
	partial class frmUtil2{
		//state
		private Button btnRW;
		private Button btnTest2;
		private TextBox txt1;
		private Button btnTX9;
		private Button btnTX1;
		private Button btnTX11;
		private TextBox txtTX1;
		private TextBox txtTX11;
		private TextBox txtTX9;
		private Button btnParse;
		private TextBox txt2;
		private Button btnTest5;
		private Button btnByteToNum;
		private Button btnFileTest;
		private Button btnFileTestTxt;
		private Button btnSpacedArray;
		private Button btnPoly;

		private System.ComponentModel.IContainer components=null; //for Dispose
		protected override void Dispose(bool disposing){ //for Dispose
			if (disposing && (components != null)){
				components.Dispose();
			}
			base.Dispose(disposing);
		}//for Dispose
		private void InitializeComponent(){
			this.txt1=new System.Windows.Forms.TextBox();
			this.btnRW=new System.Windows.Forms.Button();
			this.btnTest2=new System.Windows.Forms.Button();
			this.btnTX9=new System.Windows.Forms.Button();
			this.btnTX1=new System.Windows.Forms.Button();
			this.btnTX11=new System.Windows.Forms.Button();
			this.txtTX1=new System.Windows.Forms.TextBox();
			this.txtTX11=new System.Windows.Forms.TextBox();
			this.txtTX9=new System.Windows.Forms.TextBox();
			this.btnParse=new System.Windows.Forms.Button();
			this.txt2=new System.Windows.Forms.TextBox();
			this.btnTest5=new System.Windows.Forms.Button();
			this.btnByteToNum=new System.Windows.Forms.Button();
			this.btnFileTest=new System.Windows.Forms.Button();
			this.btnFileTestTxt=new System.Windows.Forms.Button();
			this.btnSpacedArray=new System.Windows.Forms.Button();
			this.btnPoly = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txt1
			// 
			this.txt1.Location=new System.Drawing.Point(452,33);
			this.txt1.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.txt1.Multiline=true;
			this.txt1.Name="txt1";
			this.txt1.ScrollBars=System.Windows.Forms.ScrollBars.Vertical;
			this.txt1.Size=new System.Drawing.Size(549,202);
			this.txt1.TabIndex=0;
			// 
			// btnRW
			// 
			this.btnRW.Location=new System.Drawing.Point(28,182);
			this.btnRW.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.btnRW.Name="btnRW";
			this.btnRW.Size=new System.Drawing.Size(116,64);
			this.btnRW.TabIndex=1;
			this.btnRW.Text="RW";
			this.btnRW.UseVisualStyleBackColor=true;
			this.btnRW.Click+= new System.EventHandler(this.btnRW_Click);
			// 
			// btnTest2
			// 
			this.btnTest2.Location=new System.Drawing.Point(152,182);
			this.btnTest2.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.btnTest2.Name="btnTest2";
			this.btnTest2.Size=new System.Drawing.Size(123,42);
			this.btnTest2.TabIndex=2;
			this.btnTest2.Text="Test 2";
			this.btnTest2.UseVisualStyleBackColor=true;
			this.btnTest2.Click+= new System.EventHandler(this.btnTest2_Click);
			// 
			// btnTX9
			// 
			this.btnTX9.Location=new System.Drawing.Point(344,31);
			this.btnTX9.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.btnTX9.Name="btnTX9";
			this.btnTX9.Size=new System.Drawing.Size(100,28);
			this.btnTX9.TabIndex=3;
			this.btnTX9.Text="button0";
			this.btnTX9.UseVisualStyleBackColor=true;
			// 
			// btnTX1
			// 
			this.btnTX1.Location=new System.Drawing.Point(344,66);
			this.btnTX1.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.btnTX1.Name="btnTX1";
			this.btnTX1.Size=new System.Drawing.Size(100,28);
			this.btnTX1.TabIndex=4;
			this.btnTX1.Text="button1";
			this.btnTX1.UseVisualStyleBackColor=true;
			// 
			// btnTX11
			// 
			this.btnTX11.Location=new System.Drawing.Point(344,102);
			this.btnTX11.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.btnTX11.Name="btnTX11";
			this.btnTX11.Size=new System.Drawing.Size(100,28);
			this.btnTX11.TabIndex=5;
			this.btnTX11.Text="button2";
			this.btnTX11.UseVisualStyleBackColor=true;
			// 
			// txtTX1
			// 
			this.txtTX1.Location=new System.Drawing.Point(203,33);
			this.txtTX1.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.txtTX1.Name="txtTX1";
			this.txtTX1.Size=new System.Drawing.Size(132,22);
			this.txtTX1.TabIndex=6;
			// 
			// txtTX11
			// 
			this.txtTX11.Location=new System.Drawing.Point(203,66);
			this.txtTX11.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.txtTX11.Name="txtTX11";
			this.txtTX11.Size=new System.Drawing.Size(132,22);
			this.txtTX11.TabIndex=7;
			// 
			// txtTX9
			// 
			this.txtTX9.Location=new System.Drawing.Point(203,106);
			this.txtTX9.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.txtTX9.Name="txtTX9";
			this.txtTX9.Size=new System.Drawing.Size(132,22);
			this.txtTX9.TabIndex=8;
			// 
			// btnParse
			// 
			this.btnParse.Location=new System.Drawing.Point(283,186);
			this.btnParse.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.btnParse.Name="btnParse";
			this.btnParse.Size=new System.Drawing.Size(157,57);
			this.btnParse.TabIndex=9;
			this.btnParse.Text="Parse";
			this.btnParse.UseVisualStyleBackColor=true;
			this.btnParse.Click+= new System.EventHandler(this.btnParse_Click);
			// 
			// txt2
			// 
			this.txt2.Location=new System.Drawing.Point(452,303);
			this.txt2.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.txt2.Multiline=true;
			this.txt2.Name="txt2";
			this.txt2.ScrollBars=System.Windows.Forms.ScrollBars.Vertical;
			this.txt2.Size=new System.Drawing.Size(519,219);
			this.txt2.TabIndex=10;
			// 
			// btnTest5
			// 
			this.btnTest5.Location=new System.Drawing.Point(164,249);
			this.btnTest5.Margin=new System.Windows.Forms.Padding(3,2,3,2);
			this.btnTest5.Name="btnTest5";
			this.btnTest5.Size=new System.Drawing.Size(172,33);
			this.btnTest5.TabIndex=11;
			this.btnTest5.Text="Test5";
			this.btnTest5.UseVisualStyleBackColor=true;
			this.btnTest5.Click+= new System.EventHandler(this.btnTest5_Click);
			// 
			// btnByteToNum
			// 
			this.btnByteToNum.Location=new System.Drawing.Point(61,330);
			this.btnByteToNum.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.btnByteToNum.Name="btnByteToNum";
			this.btnByteToNum.Size=new System.Drawing.Size(141,38);
			this.btnByteToNum.TabIndex=12;
			this.btnByteToNum.Text="byte->num";
			this.btnByteToNum.UseVisualStyleBackColor=true;
			this.btnByteToNum.Click+= new System.EventHandler(this.btnByteToNum_Click);
			// 
			// btnFileTest
			// 
			this.btnFileTest.Location=new System.Drawing.Point(61,423);
			this.btnFileTest.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.btnFileTest.Name="btnFileTest";
			this.btnFileTest.Size=new System.Drawing.Size(125,42);
			this.btnFileTest.TabIndex=13;
			this.btnFileTest.Text="fileTest";
			this.btnFileTest.UseVisualStyleBackColor=true;
			this.btnFileTest.Click+= new System.EventHandler(this.btnFileTest_Click);
			// 
			// btnFileTestTxt
			// 
			this.btnFileTestTxt.Location=new System.Drawing.Point(255,431);
			this.btnFileTestTxt.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.btnFileTestTxt.Name="btnFileTestTxt";
			this.btnFileTestTxt.Size=new System.Drawing.Size(100,28);
			this.btnFileTestTxt.TabIndex=14;
			this.btnFileTestTxt.Text="fileTestTxt";
			this.btnFileTestTxt.UseVisualStyleBackColor=true;
			this.btnFileTestTxt.Click+= new System.EventHandler(this.btnFileTestTxt_Click);
			// 
			// btnSpacedArray
			// 
			this.btnSpacedArray.Location=new System.Drawing.Point(220,330);
			this.btnSpacedArray.Margin=new System.Windows.Forms.Padding(3,2,3,2);
			this.btnSpacedArray.Name="btnSpacedArray";
			this.btnSpacedArray.Size=new System.Drawing.Size(135,38);
			this.btnSpacedArray.TabIndex=17;
			this.btnSpacedArray.Text="Spaced Array";
			this.btnSpacedArray.UseVisualStyleBackColor=true;
			this.btnSpacedArray.Click+= new System.EventHandler(this.btnSpacedArray_Click);
			// 
			// btnPoly
			// 
			this.btnPoly.Location = new System.Drawing.Point(220, 374);
			this.btnPoly.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnPoly.Name = "btnPoly";
			this.btnPoly.Size = new System.Drawing.Size(100, 28);
			this.btnPoly.TabIndex = 18;
			this.btnPoly.Text = "Poly";
			this.btnPoly.UseVisualStyleBackColor = true;
			this.btnPoly.Click+= new System.EventHandler(this.btnPoly_Click);
// 
// frmUtil2
// 
			this.AutoScaleDimensions=new System.Drawing.SizeF(8F,16F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize=new System.Drawing.Size(1067,554);
			this.Controls.Add(this.btnPoly);
			this.Controls.Add(this.btnSpacedArray);
			this.Controls.Add(this.btnFileTestTxt);
			this.Controls.Add(this.btnFileTest);
			this.Controls.Add(this.btnByteToNum);
			this.Controls.Add(this.btnTest5);
			this.Controls.Add(this.txt2);
			this.Controls.Add(this.btnParse);
			this.Controls.Add(this.txtTX9);
			this.Controls.Add(this.txtTX11);
			this.Controls.Add(this.txtTX1);
			this.Controls.Add(this.btnTX11);
			this.Controls.Add(this.btnTX1);
			this.Controls.Add(this.btnTX9);
			this.Controls.Add(this.btnTest2);
			this.Controls.Add(this.btnRW);
			this.Controls.Add(this.txt1);
			this.Margin=new System.Windows.Forms.Padding(4,4,4,4);
			this.Name="frmUtil2";
			this.Text="Util2";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}//cls
}//ns
