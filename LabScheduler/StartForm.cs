/*
 * Creates the single main window lazily on the first read of Instance; the private constructor
 * keeps other code from making another. It shows the resource view and the user view on two tabs,
 * each filling the window.
 */
using System;
using System.Windows.Forms;

namespace LabScheduler
{
	/// <summary>
	/// The main window, holding the user view and the resource view; there is one, through Instance.
	/// </summary>
	public class StartForm : System.Windows.Forms.Form
	{
		private static StartForm _instance;

		private System.Windows.Forms.TabControl tabViews;
		private System.Windows.Forms.TabPage tabUsers;
		private System.Windows.Forms.TabPage tabResources;
		private LabScheduler.UserViewControl userViewControl1;
		private LabScheduler.ResourceViewControl resourceViewControl1;

		private StartForm()
		{
			InitializeComponent();
		}

		public static StartForm Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new StartForm();
				}
				return _instance;
			}
		}

		private void InitializeComponent()
		{
			this.tabViews = new System.Windows.Forms.TabControl();
			this.tabUsers = new System.Windows.Forms.TabPage();
			this.tabResources = new System.Windows.Forms.TabPage();
			this.userViewControl1 = new LabScheduler.UserViewControl();
			this.resourceViewControl1 = new LabScheduler.ResourceViewControl();
			this.tabViews.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabViews
			// 
			this.tabViews.Controls.Add(this.tabResources);
			this.tabViews.Controls.Add(this.tabUsers);
			this.tabViews.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabViews.Name = "tabViews";
			this.tabViews.TabIndex = 0;
			// 
			// tabResources
			// 
			this.tabResources.Controls.Add(this.resourceViewControl1);
			this.tabResources.Name = "tabResources";
			this.tabResources.TabIndex = 0;
			this.tabResources.Text = "Resources";
			// 
			// tabUsers
			// 
			this.tabUsers.Controls.Add(this.userViewControl1);
			this.tabUsers.Name = "tabUsers";
			this.tabUsers.TabIndex = 1;
			this.tabUsers.Text = "Users";
			// 
			// resourceViewControl1
			// 
			this.resourceViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resourceViewControl1.Name = "resourceViewControl1";
			// 
			// userViewControl1
			// 
			this.userViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.userViewControl1.Name = "userViewControl1";
			// 
			// StartForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Controls.Add(this.tabViews);
			this.Name = "StartForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Lab Scheduler";
			this.tabViews.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
