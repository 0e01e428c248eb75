/*
 * Offers a row of images for the user to pick one. Clicks change only marked, and only OK copies
 * it into the public index, so Cancel leaves index as it was passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
	/// <summary>
	/// File/Choose Deck: shows the card backs, the one at index marked. A click on a back marks it,
	/// and OK closes with index set to the marked back.
	/// </summary>
	public class back_image_chooser : System.Windows.Forms.Form
	{
		public int index;
		private int marked;
		private System.Windows.Forms.PictureBox[] pictures;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;

		public back_image_chooser(Image[] images, int index)
		{
			this.index = index;
			this.marked = index;
			InitializeComponent(images);
			Mark(index);
		}

		private void InitializeComponent(Image[] images)
		{
			this.pictures = new System.Windows.Forms.PictureBox[images.Length];
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			for( int ix = 0; ix < images.Length; ix++ )
			{
				// 
				// pictures: each back at half its size, on a frame that shows the mark
				// 
				this.pictures[ix] = new System.Windows.Forms.PictureBox();
				this.pictures[ix].Image = images[ix];
				this.pictures[ix].Location = new System.Drawing.Point(12 + ix * 107, 12);
				this.pictures[ix].Name = "picture" + ix;
				this.pictures[ix].Padding = new System.Windows.Forms.Padding(4);
				this.pictures[ix].Size = new System.Drawing.Size(103, 144);
				this.pictures[ix].SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
				this.pictures[ix].Tag = ix;
				this.pictures[ix].Click += new System.EventHandler(this.picture_Click);
				this.Controls.Add(this.pictures[ix]);
			}
			// 
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(images.Length * 107 - 158, 168);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(images.Length * 107 - 75, 168);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.Text = "Cancel";
			// 
			// back_image_chooser
			// 
			this.AcceptButton = this.button_OK;
			this.CancelButton = this.button_Cancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(images.Length * 107 + 17, 203);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "back_image_chooser";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choose Deck";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Only the picture at ix is highlighted, through the back colour showing in its padding;
		/// an ix out of range leaves none marked.
		/// </summary>
		private void Mark(int ix)
		{
			marked = ix;
			for( int i = 0; i < pictures.Length; i++ )
			{
				if( i == ix ) pictures[i].BackColor = System.Drawing.SystemColors.Highlight;
				else pictures[i].BackColor = System.Drawing.SystemColors.Control;
			}
		}

		private void picture_Click(object sender, System.EventArgs e)
		{
			// Tag holds the picture's position, set in InitializeComponent.
			Mark((int)((Control)sender).Tag);
		}

		private void button_OK_Click(object sender, System.EventArgs e)
		{
			index = marked;
		}
	}
}
