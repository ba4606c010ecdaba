using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LabScheduler
{
	/// <summary>
	/// Base of the edit forms: a Save / Cancel command bar on top, under which the forms place
	/// their fields from y=48. On load it fills the controls, then, when editing, the entity's data;
	/// Save validates, then inserts or updates and closes with OK.
	/// </summary>
	public abstract class EditFormBase : System.Windows.Forms.Form
	{
		private Janus.Windows.UI.CommandBars.UICommandManager uiCommandManager1;
		private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar1;
		private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
		private Janus.Windows.UI.CommandBars.UICommand cmdSave;
		private Janus.Windows.UI.CommandBars.UICommand cmdCancel;
		private Janus.Windows.UI.CommandBars.UICommand cmdSave1;
		private Janus.Windows.UI.CommandBars.UICommand cmdCancel1;
		private System.ComponentModel.IContainer components;

		private EditFormType _formType;
		private int _entityId;
		private string _entityName;

		protected EditFormBase(EditFormType formType, int entityId)
		{
			_formType = formType;
			_entityId = entityId;
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.uiCommandManager1 = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
			this.cmdSave1 = new Janus.Windows.UI.CommandBars.UICommand("cmdSave");
			this.cmdCancel1 = new Janus.Windows.UI.CommandBars.UICommand("cmdCancel");
			this.cmdSave = new Janus.Windows.UI.CommandBars.UICommand("cmdSave");
			this.cmdCancel = new Janus.Windows.UI.CommandBars.UICommand("cmdCancel");
			this.SuspendLayout();
			// 
			// uiCommandManager1
			// 
			this.uiCommandManager1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
																										  this.uiCommandBar1});
			this.uiCommandManager1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
																									  this.cmdSave,
																									  this.cmdCancel});
			this.uiCommandManager1.ContainerControl = this;
			this.uiCommandManager1.TopRebar = this.TopRebar1;
			this.uiCommandManager1.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiCommandManager1_CommandClick);
			// 
			// uiCommandBar1
			// 
			this.uiCommandBar1.CommandManager = this.uiCommandManager1;
			this.uiCommandBar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
																								 this.cmdSave1,
																								 this.cmdCancel1});
			this.uiCommandBar1.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.Text;
			this.uiCommandBar1.Key = "CommandBar1";
			this.uiCommandBar1.Text = "CommandBar1";
			// 
			// cmdSave
			// 
			this.cmdSave.Key = "cmdSave";
			this.cmdSave.Text = "Save";
			// 
			// cmdCancel
			// 
			this.cmdCancel.Key = "cmdCancel";
			this.cmdCancel.Text = "Cancel";
			// 
			// TopRebar1
			// 
			this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
																								   this.uiCommandBar1});
			this.TopRebar1.CommandManager = this.uiCommandManager1;
			this.TopRebar1.Controls.Add(this.uiCommandBar1);
			this.TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopRebar1.Size = new System.Drawing.Size(448, 26);
			// 
			// EditFormBase
			// 
			this.Controls.Add(this.TopRebar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		#region Properties
		/// <summary>
		/// Id of the entity edited; 0 when adding a new one
		/// </summary>
		protected int EntityId
		{
			get { return _entityId; }
		}

		/// <summary>
		/// Name of the kind of entity, shown in the title as "Add new" or "Edit" it
		/// </summary>
		protected string EntityName
		{
			get { return _entityName; }
			set { _entityName = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Fills the lists and other controls the fields need
		/// </summary>
		protected virtual void FillControls()
		{
		}

		/// <summary>
		/// Shows the data of the entity edited
		/// </summary>
		protected virtual void FillData()
		{
		}

		/// <summary>
		/// Checks the fields, showing the errors found
		/// </summary>
		protected abstract bool IsValid();

		protected abstract void InsertAction();

		protected abstract void UpdateAction();

		protected override void OnLoad(EventArgs e)
		{
			if (_entityName != null)
			{
				this.Text = string.Format("Lab Scheduler: {0} {1}"
					, _formType == EditFormType.Insert ? "Add new" : "Edit", _entityName);
			}
			FillControls();
			if (_formType == EditFormType.Update)
			{
				FillData();
			}
			base.OnLoad(e);
		}

		private void uiCommandManager1_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			if (e.Command.Key == "cmdSave")
			{
				SaveAction();
			}
			else if (e.Command.Key == "cmdCancel")
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}

		private void SaveAction()
		{
			if (!IsValid())
			{
				return;
			}

			if (_formType == EditFormType.Insert)
			{
				InsertAction();
			}
			else
			{
				UpdateAction();
			}
			this.DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
