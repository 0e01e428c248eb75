/*
 * Shows the About dialog with a title taken from the assembly's title attribute, or from its name
 * if there is none, and a version taken from the assembly name.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace solitaire
{
	/// <summary>
	/// Help/About: the program's title and version, read from the assembly.
	/// </summary>
	public class about : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_Title;
		private System.Windows.Forms.Label label_Version;
		private System.Windows.Forms.Button button_OK;

		public about()
		{
			InitializeComponent();

			Assembly assembly = Assembly.GetExecutingAssembly();
			object[] titles = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
			if( titles.Length > 0 ) this.label_Title.Text = ((AssemblyTitleAttribute)titles[0]).Title;
			else this.label_Title.Text = assembly.GetName().Name;
			this.label_Version.Text = "Version " + assembly.GetName().Version.ToString();
			// The caption reuses the label, so it must be set after the title is chosen.
			this.Text = "About " + this.label_Title.Text;
		}

		private void InitializeComponent()
		{
			this.label_Title = new System.Windows.Forms.Label();
			this.label_Version = new System.Windows.Forms.Label();
			this.button_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Title
			// 
			this.label_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.label_Title.Location = new System.Drawing.Point(16, 16);
			this.label_Title.Name = "label_Title";
			this.label_Title.Size = new System.Drawing.Size(256, 24);
			this.label_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label_Version
			// 
			this.label_Version.Location = new System.Drawing.Point(16, 48);
			this.label_Version.Name = "label_Version";
			this.label_Version.Size = new System.Drawing.Size(256, 20);
			this.label_Version.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(106, 80);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.Text = "OK";
			// 
			// about
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 116);
			this.Controls.Add(this.label_Title);
			this.Controls.Add(this.label_Version);
			this.Controls.Add(this.button_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "about";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
