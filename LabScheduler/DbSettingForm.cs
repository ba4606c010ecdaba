using System;
using LabScheduler.BusinessLogicLayer;
using LabScheduler.Utils;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace LabScheduler
{
	/// <summary>
	/// Edits the database connection settings and writes them to the settings file once
	/// DatabaseSettingsBL accepts them.
	/// </summary>
	public class DbSettingForm : Form
	{
		private GroupBox grpDatabase;

		private TextBox txtSQLPassword;

		private Label lblSQLPassword;

		private TextBox txtSQLUser;

		private Label lblSQLUser;

		private TextBox txtSQLInitialCatalog;

		private Label lblSQLInitialCatalog;

		private TextBox txtSQLDataSource;

		private Label lblSQLDataSource;

		private TextBox txtAccessPassword;

		private Label lblAccessPassword;

		private Button btnAccessFilePath;

		private TextBox txtAccessFilePath;

		private Label lblAccessFilePath;

		private RadioButton chkSqlServer;

		private RadioButton chkAccess;

		private Janus.Windows.UI.CommandBars.UICommandManager uiCommandManager1;

		private Janus.Windows.UI.CommandBars.UICommand cmdSave;

		private ImageList imageList1;

		private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar1;

		private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;

		private Janus.Windows.UI.CommandBars.UICommand cmdSave1;

		private Janus.Windows.UI.CommandBars.UICommand cmdCancel;

		private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;

		private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;

		private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;

		private IContainer components;

		private OpenFileDialog openFileDialog1;

		private DatabaseSettingsBL _dbSettingsBL;

		private DatabaseSettingsDataSet DataSource
		{
			get
			{
				DatabaseSettingsDataSet ds = new DatabaseSettingsDataSet();
				DatabaseSettingsDataSet.SettingsRow sr = ds.Settings.NewSettingsRow();
				// Any state other than Access checked is stored as SqlServer. This includes
				// neither button checked, which is the state after a first start.
				sr.DatabaseType = chkAccess.Checked ? "Access" : "SqlServer";
				// Both the Access and the SQL Server fields are stored, whichever type is chosen.
				sr.AccessFilePath = txtAccessFilePath.Text;
				sr.AccessPassword = txtAccessPassword.Text;
				sr.SQLDataSource = txtSQLDataSource.Text;
				sr.SQLInitialCatalog = txtSQLInitialCatalog.Text;
				sr.SQLUser = txtSQLUser.Text;
				sr.SQLPassword = txtSQLPassword.Text;
				ds.Settings.AddSettingsRow(sr);
				return ds;				
			}
			set
			{
				DatabaseSettingsDataSet.SettingsRow settings = value.Settings[0];
				// Only the fields of the stored type are filled. With an empty or unknown type, no
				// button is checked, so the controls stay disabled.
				if(settings.DatabaseType == "Access")
				{
					chkAccess.Checked = true;
					txtAccessFilePath.Text = settings.AccessFilePath;
					txtAccessPassword.Text = settings.AccessPassword;
				}
				else if(settings.DatabaseType == "SqlServer")
				{
					chkSqlServer.Checked = true;
					txtSQLDataSource.Text = settings.SQLDataSource;
					txtSQLInitialCatalog.Text = settings.SQLInitialCatalog;
					txtSQLUser.Text = settings.SQLUser;
					txtSQLPassword.Text = settings.SQLPassword;
				}
			}

		}

		public DbSettingForm()
		{
			this.InitializeComponent();
			this._dbSettingsBL = new DatabaseSettingsBL();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ResourceManager resources = new ResourceManager(typeof(DbSettingForm));
			this.grpDatabase = new GroupBox();
			this.txtSQLPassword = new TextBox();
			this.lblSQLPassword = new Label();
			this.txtSQLUser = new TextBox();
			this.lblSQLUser = new Label();
			this.txtSQLInitialCatalog = new TextBox();
			this.lblSQLInitialCatalog = new Label();
			this.txtSQLDataSource = new TextBox();
			this.lblSQLDataSource = new Label();
			this.txtAccessPassword = new TextBox();
			this.lblAccessPassword = new Label();
			this.btnAccessFilePath = new Button();
			this.txtAccessFilePath = new TextBox();
			this.lblAccessFilePath = new Label();
			this.chkSqlServer = new RadioButton();
			this.chkAccess = new RadioButton();
			this.uiCommandManager1 = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
			this.cmdSave1 = new Janus.Windows.UI.CommandBars.UICommand("cmdSave");
			this.cmdSave = new Janus.Windows.UI.CommandBars.UICommand("cmdSave");
			this.cmdCancel = new Janus.Windows.UI.CommandBars.UICommand("cmdCancel");
			this.imageList1 = new ImageList(this.components);
			this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.openFileDialog1 = new OpenFileDialog();
			this.grpDatabase.SuspendLayout();
			this.uiCommandManager1.BeginInit();
			this.uiCommandManager1.EditContextMenu.BeginInit();
			this.BottomRebar1.BeginInit();
			this.uiCommandBar1.BeginInit();
			this.LeftRebar1.BeginInit();
			this.RightRebar1.BeginInit();
			this.TopRebar1.BeginInit();
			this.TopRebar1.SuspendLayout();
			base.SuspendLayout();
			this.grpDatabase.Controls.Add(this.txtSQLPassword);
			this.grpDatabase.Controls.Add(this.lblSQLPassword);
			this.grpDatabase.Controls.Add(this.txtSQLUser);
			this.grpDatabase.Controls.Add(this.lblSQLUser);
			this.grpDatabase.Controls.Add(this.txtSQLInitialCatalog);
			this.grpDatabase.Controls.Add(this.lblSQLInitialCatalog);
			this.grpDatabase.Controls.Add(this.txtSQLDataSource);
			this.grpDatabase.Controls.Add(this.lblSQLDataSource);
			this.grpDatabase.Controls.Add(this.txtAccessPassword);
			this.grpDatabase.Controls.Add(this.lblAccessPassword);
			this.grpDatabase.Controls.Add(this.btnAccessFilePath);
			this.grpDatabase.Controls.Add(this.txtAccessFilePath);
			this.grpDatabase.Controls.Add(this.lblAccessFilePath);
			this.grpDatabase.Controls.Add(this.chkSqlServer);
			this.grpDatabase.Controls.Add(this.chkAccess);
			this.grpDatabase.Location = new Point(24, 48);
			this.grpDatabase.Name = "grpDatabase";
			this.grpDatabase.Size = new Size(568, 224);
			this.grpDatabase.TabIndex = 3;
			this.grpDatabase.TabStop = false;
			this.grpDatabase.Text = "Select the database";
			this.txtSQLPassword.Location = new Point(224, 192);
			this.txtSQLPassword.Name = "txtSQLPassword";
			this.txtSQLPassword.Size = new Size(150, 20);
			this.txtSQLPassword.TabIndex = 14;
			this.txtSQLPassword.Text = "";
			this.lblSQLPassword.Location = new Point(144, 192);
			this.lblSQLPassword.Name = "lblSQLPassword";
			this.lblSQLPassword.Size = new Size(64, 16);
			this.lblSQLPassword.TabIndex = 13;
			this.lblSQLPassword.Text = "Password:";
			this.txtSQLUser.Location = new Point(224, 168);
			this.txtSQLUser.Name = "txtSQLUser";
			this.txtSQLUser.Size = new Size(150, 20);
			this.txtSQLUser.TabIndex = 12;
			this.txtSQLUser.Text = "";
			this.lblSQLUser.Location = new Point(144, 168);
			this.lblSQLUser.Name = "lblSQLUser";
			this.lblSQLUser.Size = new Size(64, 16);
			this.lblSQLUser.TabIndex = 11;
			this.lblSQLUser.Text = "User:";
			this.txtSQLInitialCatalog.Location = new Point(224, 144);
			this.txtSQLInitialCatalog.Name = "txtSQLInitialCatalog";
			this.txtSQLInitialCatalog.Size = new Size(150, 20);
			this.txtSQLInitialCatalog.TabIndex = 10;
			this.txtSQLInitialCatalog.Text = "";
			this.lblSQLInitialCatalog.Location = new Point(144, 144);
			this.lblSQLInitialCatalog.Name = "lblSQLInitialCatalog";
			this.lblSQLInitialCatalog.Size = new Size(64, 16);
			this.lblSQLInitialCatalog.TabIndex = 9;
			this.lblSQLInitialCatalog.Text = "Catalog:";
			this.txtSQLDataSource.Location = new Point(224, 118);
			this.txtSQLDataSource.Name = "txtSQLDataSource";
			this.txtSQLDataSource.Size = new Size(150, 20);
			this.txtSQLDataSource.TabIndex = 8;
			this.txtSQLDataSource.Text = "";
			this.lblSQLDataSource.Location = new Point(144, 120);
			this.lblSQLDataSource.Name = "lblSQLDataSource";
			this.lblSQLDataSource.Size = new Size(72, 16);
			this.lblSQLDataSource.TabIndex = 7;
			this.lblSQLDataSource.Text = "Data Source:";
			this.txtAccessPassword.Location = new Point(224, 56);
			this.txtAccessPassword.Name = "txtAccessPassword";
			this.txtAccessPassword.Size = new Size(150, 20);
			this.txtAccessPassword.TabIndex = 6;
			this.txtAccessPassword.Text = "";
			this.lblAccessPassword.Location = new Point(144, 56);
			this.lblAccessPassword.Name = "lblAccessPassword";
			this.lblAccessPassword.Size = new Size(64, 16);
			this.lblAccessPassword.TabIndex = 5;
			this.lblAccessPassword.Text = "Password:";
			this.btnAccessFilePath.BackColor = SystemColors.Control;
			this.btnAccessFilePath.Location = new Point(528, 32);
			this.btnAccessFilePath.Name = "btnAccessFilePath";
			this.btnAccessFilePath.Size = new Size(24, 20);
			this.btnAccessFilePath.TabIndex = 4;
			this.btnAccessFilePath.Text = "...";
			this.btnAccessFilePath.Click += new EventHandler(this.btnAccessFilePath_Click);
			this.txtAccessFilePath.Location = new Point(224, 32);
			this.txtAccessFilePath.Name = "txtAccessFilePath";
			this.txtAccessFilePath.ReadOnly = true;
			this.txtAccessFilePath.Size = new Size(300, 20);
			this.txtAccessFilePath.TabIndex = 3;
			this.txtAccessFilePath.Text = "";
			this.lblAccessFilePath.Location = new Point(144, 32);
			this.lblAccessFilePath.Name = "lblAccessFilePath";
			this.lblAccessFilePath.Size = new Size(64, 16);
			this.lblAccessFilePath.TabIndex = 2;
			this.lblAccessFilePath.Text = "File Path:";
			this.chkSqlServer.Location = new Point(24, 120);
			this.chkSqlServer.Name = "chkSqlServer";
			this.chkSqlServer.Size = new Size(104, 16);
			this.chkSqlServer.TabIndex = 1;
			this.chkSqlServer.Text = "SQL Server";
			this.chkSqlServer.CheckedChanged += new EventHandler(this.chkSqlServer_CheckedChanged);
			this.chkAccess.Location = new Point(24, 32);
			this.chkAccess.Name = "chkAccess";
			this.chkAccess.TabIndex = 0;
			this.chkAccess.Text = "Access";
			this.chkAccess.CheckedChanged += new EventHandler(this.chkAccess_CheckedChanged);
			this.uiCommandManager1.BottomRebar = this.BottomRebar1;
			this.uiCommandManager1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[]
			{
				this.uiCommandBar1
			});
			this.uiCommandManager1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[]
			{
				this.cmdSave,
				this.cmdCancel
			});
			this.uiCommandManager1.ContainerControl = this;
			this.uiCommandManager1.Id = new Guid("007d5267-a71f-44ce-94cf-19d27b1d0f8a");
			this.uiCommandManager1.ImageList = this.imageList1;
			this.uiCommandManager1.LeftRebar = this.LeftRebar1;
			this.uiCommandManager1.RightRebar = this.RightRebar1;
			this.uiCommandManager1.TopRebar = this.TopRebar1;
			this.uiCommandManager1.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiCommandManager1_CommandClick);
			this.BottomRebar1.CommandManager = this.uiCommandManager1;
			this.BottomRebar1.Dock = DockStyle.Bottom;
			this.BottomRebar1.Location = new Point(0, 0);
			this.BottomRebar1.Name = "BottomRebar1";
			this.BottomRebar1.TabIndex = 0;
			this.uiCommandBar1.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
			this.uiCommandBar1.AllowMerge = Janus.Windows.UI.InheritableBoolean.False;
			this.uiCommandBar1.CommandManager = this.uiCommandManager1;
			this.uiCommandBar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[]
			{
				this.cmdSave1
			});
			this.uiCommandBar1.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.Text;
			this.uiCommandBar1.Key = "CommandBar1";
			this.uiCommandBar1.Location = new Point(0, 0);
			this.uiCommandBar1.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
			this.uiCommandBar1.Name = "uiCommandBar1";
			this.uiCommandBar1.RowIndex = 0;
			this.uiCommandBar1.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
			this.uiCommandBar1.Size = new Size(54, 26);
			this.uiCommandBar1.TabIndex = 0;
			this.uiCommandBar1.Text = "CommandBar1";
			this.cmdSave1.Key = "cmdSave";
			this.cmdSave1.Name = "cmdSave1";
			this.cmdSave.ImageIndex = 0;
			this.cmdSave.Key = "cmdSave";
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Text = "Save";
			this.cmdCancel.ImageIndex = 1;
			this.cmdCancel.Key = "cmdCancel";
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Text = "Cancel";
			this.imageList1.ImageSize = new Size(16, 16);
			this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = Color.Transparent;
			this.LeftRebar1.CommandManager = this.uiCommandManager1;
			this.LeftRebar1.Dock = DockStyle.Left;
			this.LeftRebar1.Location = new Point(0, 0);
			this.LeftRebar1.Name = "LeftRebar1";
			this.LeftRebar1.TabIndex = 0;
			this.RightRebar1.CommandManager = this.uiCommandManager1;
			this.RightRebar1.Dock = DockStyle.Right;
			this.RightRebar1.Location = new Point(0, 0);
			this.RightRebar1.Name = "RightRebar1";
			this.RightRebar1.TabIndex = 0;
			this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[]
			{
				this.uiCommandBar1
			});
			this.TopRebar1.CommandManager = this.uiCommandManager1;
			this.TopRebar1.Controls.Add(this.uiCommandBar1);
			this.TopRebar1.Dock = DockStyle.Top;
			this.TopRebar1.Location = new Point(0, 0);
			this.TopRebar1.Name = "TopRebar1";
			this.TopRebar1.Size = new Size(664, 26);
			this.TopRebar1.TabIndex = 4;
			base.AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = SystemColors.ControlLightLight;
			base.ClientSize = new Size(664, 317);
			base.Controls.Add(this.grpDatabase);
			base.Controls.Add(this.TopRebar1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "DbSettingForm";
			this.Text = "Lab And Resource Scheduler";
			base.Load += new EventHandler(this.DbSettingForm_Load);
			this.grpDatabase.ResumeLayout(false);
			this.uiCommandManager1.EditContextMenu.EndInit();
			this.uiCommandManager1.EndInit();
			this.BottomRebar1.EndInit();
			this.uiCommandBar1.EndInit();
			this.LeftRebar1.EndInit();
			this.RightRebar1.EndInit();
			this.TopRebar1.EndInit();
			this.TopRebar1.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		private void DbSettingForm_Load(object sender, EventArgs e)
		{
			// Must run before DataSource is set: checking a button there raises CheckedChanged,
			// which enables the matching group. If no type is stored, everything stays disabled.
			this.DisableAll();
			this.DataSource = this._dbSettingsBL.GetDatabaseSettings();
		}

		private void uiCommandManager1_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// Only Save is handled here.
			if(e.Command.Key == "cmdSave")
				this.SaveAction();
		}

		private void chkAccess_CheckedChanged(object sender, EventArgs e)
		{
			this.EnableAccess(true);
		}

		private void chkSqlServer_CheckedChanged(object sender, EventArgs e)
		{
			this.EnableAccess(false);
		}

		private void btnAccessFilePath_Click(object sender, EventArgs e)
		{
			// The path box is read-only, so this dialog is the only way to set the Access file
			// path.
			this.openFileDialog1.Filter = "Access databases (*.mdb)|*.mdb";
			// On cancel, the path is left unchanged.
			if(this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
				this.txtAccessFilePath.Text = this.openFileDialog1.FileName;
		}

		private void EnableAccess(bool enable)
		{
			this.btnAccessFilePath.Enabled = enable;
			this.txtAccessPassword.Enabled = enable;
			this.txtSQLDataSource.Enabled = !enable;
			this.txtSQLInitialCatalog.Enabled = !enable;
			this.txtSQLUser.Enabled = !enable; 
			this.txtSQLPassword.Enabled = !enable; 
		}

		private void DisableAll()
		{
			this.btnAccessFilePath.Enabled = false;
			this.txtAccessPassword.Enabled = false;
			this.txtSQLDataSource.Enabled = false;
			this.txtSQLInitialCatalog.Enabled = false;
			this.txtSQLUser.Enabled = false; 
			this.txtSQLPassword.Enabled = false; 
		}
		
		private void SaveAction()
		{
			// Read once so that validation and saving see the same values.
			DatabaseSettingsDataSet ds = this.DataSource;
			if(this._dbSettingsBL.IsValid(ds))
			{
				// The connection string is reread on every database call. The helper in
				// DatabaseProxy, once created, keeps its database type.
				DatabaseSettingsReader.SaveDatabaseSettings(ds);
				this.Close();
			}
			else
			{
				UIHelper.ShowError(this._dbSettingsBL.Errors);
			}
		}

		public void BehaveLikeControl()
		{
			// A form must stop being top-level before it can be added to another control's
			// Controls, so call this before embedding it.
			base.SetTopLevel(false);
			base.FormBorderStyle = FormBorderStyle.None;
		}
	}
}
