/*
 * Starts the WinForms app and runs MainDialog. DisplayForm draws a histogram held in unmanaged
 * memory onto a 1024x768 bitmap when it loads, and the picture box shows that bitmap stretched.
 * The form keeps raw pointers to the histogram and the node name, which Load reads. Bitmap_Create
 * must run before either drawing helper, and Dispose releases the bitmap, font and graphics.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Histograms;
using QD;
namespace CodeDiag
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainDialog());
		}
	}
	public unsafe partial class DisplayForm : Form
	{
		private Bitmap mBitmap;
		private Font mFont;
		private Graphics mGraphics;
		private Counter_Histogram* mData;
		private sbyte* mNodeName;
		private MenuStrip menuStrip1;
		private StatusStrip statusStrip1;
		private PictureBox mPictureBox;
		private Container components;

		public DisplayForm(Counter_Histogram* aData, sbyte* aNodeName)
		{
			mData = aData;
			mNodeName = aNodeName;
			// If InitializeComponent throws, the half-built form is disposed before the exception
			// propagates.
			bool initialized = false;
			try
			{
				InitializeComponent();
				initialized = true;
			}
			finally
			{
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}
		private void ReleaseResources()
		{
			// The bitmap, font and graphics are released only once a Graphics exists, that is,
			// after Bitmap_Create has run.
			if (null != mGraphics)
			{
				if (mBitmap != null)
				{
					mBitmap.Dispose();
				}
				if (mFont != null)
				{
					mFont.Dispose();
				}
				if (mGraphics != null)
				{
					mGraphics.Dispose();
				}
			}
			if (components != null)
			{
				components.Dispose();
			}
		}
		private void DisplayForm_Load(object sender, EventArgs e)
		{
			Bitmap_Create();
			Bitmap_DrawString(Module1.StringWideToString(mNodeName), 10, 10);
			// Each series gets a band: its name, then its bars, the largest bin at full height.
			uint band = (uint)((mBitmap.Height - 50) / (int)mData->mDefNum);
			for (ulong s = 0; s < mData->mDefNum; ++s)
			{
				// With a 768 height and four series, each band is 179 pixels and bars can reach
				// 139 pixels.
				uint top = 50 + (uint)s * band;
				Bitmap_DrawString(Module1.StringWideToString(mData->mDefs[s]->mName), 10, top);
				var bins = mData->mBins + s * (ulong)mData->mBinNum;
				// Starting at 1 keeps the division below from hitting zero when every bin is
				// empty.
				ulong max = 1;
				for (int b = 0; b < mData->mBinNum; ++b) max = Math.Max(max, bins[b]);
				for (int b = 0; b < mData->mBinNum; ++b)
				{
					// For example, bin 5 with max 10 in a 179-pixel band gives 5*139/10 = 69. Each
					// bar's bottom sits 5 pixels above the band's end.
					uint height = (uint)(bins[b] * (band - 40) / max);
					Bitmap_FillRectangle(10 + (uint)b * 100, top + band - 5 - height, 90, height);
				}
			}
			mPictureBox.Image = mBitmap;
		}
		private void Bitmap_Create()
		{
			// The screen Graphics only supplies the resolution for the bitmap and is freed right
			// after.
			Graphics graphics = mPictureBox.CreateGraphics();
			mBitmap = new Bitmap(1024, 768, graphics);
			graphics.Dispose();
			mFont = new Font(FontFamily.GenericSansSerif, 18f);
			mGraphics = Graphics.FromImage(mBitmap);
		}
		private void Bitmap_DrawString(string aString, uint aX_pixel, uint aY_pixel)
		{
			mGraphics.DrawString(aString, mFont, Brushes.Black, aX_pixel, aY_pixel, StringFormat.GenericDefault);
		}
		private void Bitmap_FillRectangle(uint aX_pixel, uint aY_pixel, uint aSizeX_pixel, uint aSizeY_pixel)
		{
			// Empty bins still show as a one-pixel line.
			uint sizeY = (0u >= aSizeY_pixel) ? 1u : aSizeY_pixel;
			mGraphics.FillRectangle(Brushes.Black, (int)aX_pixel, (int)aY_pixel, (int)aSizeX_pixel, (int)sizeY);
		}
		private void InitializeComponent()
		{
			this.menuStrip1 = new MenuStrip();
			this.statusStrip1 = new StatusStrip();
			this.mPictureBox = new PictureBox();
			((ISupportInitialize)this.mPictureBox).BeginInit();
			this.SuspendLayout();
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(685, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			this.statusStrip1.Location = new Point(0, 512);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new Size(685, 22);
			this.statusStrip1.TabIndex = 1;
			this.statusStrip1.Text = "statusStrip1";
			this.mPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.mPictureBox.Location = new Point(0, 27);
			this.mPictureBox.Name = "mPictureBox";
			this.mPictureBox.Size = new Size(685, 482);
			this.mPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			this.mPictureBox.TabIndex = 2;
			this.mPictureBox.TabStop = false;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(685, 534);
			this.Controls.Add(this.mPictureBox);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "DisplayForm";
			this.Text = "Display";
			this.Load += new EventHandler(this.DisplayForm_Load);
			((ISupportInitialize)this.mPictureBox).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseResources();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
