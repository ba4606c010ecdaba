/*
 * Shows all users in a grid and offers New, Edit and Delete through a context menu. The grid is
 * filled from UserBL when the control loads. It is filled again after each edit dialog that
 * returns OK and after each confirmed delete. Edit and delete act on the first selected row and
 * read its UserId column.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LabScheduler.BusinessLogicLayer;

namespace LabScheduler
{
	public class UserViewControl : System.Windows.Forms.UserControl
	{
		private Janus.Windows.GridEX.GridEX grdUser;
		private Janus.Windows.UI.CommandBars.UICommandManager uiCommandManager1;
		private System.Windows.Forms.ImageList imageList2;
		private Janus.Windows.UI.CommandBars.UICommand cmdNewUser;
		private Janus.Windows.UI.CommandBars.UICommand cmdEditUser;
		private Janus.Windows.UI.CommandBars.UICommand cmdDeleteUser;
		private Janus.Windows.UI.CommandBars.UIContextMenu uiContextMenu1;
		private Janus.Windows.UI.CommandBars.UICommand cmdNewUser1;
		private Janus.Windows.UI.CommandBars.UICommand cmdEditUser1;
		private Janus.Windows.UI.CommandBars.UICommand cmdDeleteUser1;
		private System.Windows.Forms.ImageList imageList1;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Janus.Windows.GridEX.GridEXLayout grdUser_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserViewControl));
			this.grdUser = new Janus.Windows.GridEX.GridEX();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.uiCommandManager1 = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.cmdNewUser = new Janus.Windows.UI.CommandBars.UICommand("cmdNewUser");
			this.cmdEditUser = new Janus.Windows.UI.CommandBars.UICommand("cmdEditUser");
			this.cmdDeleteUser = new Janus.Windows.UI.CommandBars.UICommand("cmdDeleteUser");
			this.uiContextMenu1 = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.cmdNewUser1 = new Janus.Windows.UI.CommandBars.UICommand("cmdNewUser");
			this.cmdEditUser1 = new Janus.Windows.UI.CommandBars.UICommand("cmdEditUser");
			this.cmdDeleteUser1 = new Janus.Windows.UI.CommandBars.UICommand("cmdDeleteUser");
			((System.ComponentModel.ISupportInitialize)(this.grdUser)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1.EditContextMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiContextMenu1)).BeginInit();
			this.SuspendLayout();
			// 
			// grdUser
			// 
			this.uiCommandManager1.SetContextMenu(this.grdUser, this.uiContextMenu1);
			grdUser_Layout_0.LayoutString = "<GridEXLayoutData><RootTable><Columns Collection=\"true\"><Column0 ID=\"UserName\"><" +
				"Caption>UserName</Caption><CardCaption>True</CardCaption><DataMember>UserName</Da" +
				"taMember><EditType>NoEdit</EditType><HeaderImageIndex>0</HeaderImageIndex><Key>U" +
				"serName</Key><Position>0</Position><Visible>False</Visible></Column0><Column1 ID=" +
				"\"colImage\"><Bound>False</Bound><CardIcon>True</CardIcon><ColumnType>Image</Colum" +
				"nType><EditType>NoEdit</EditType><ImageIndex>0</ImageIndex><Key>colImage</Key><Po" +
				"sition>1</Position><Visible>False</Visible></Column1><Column2 ID=\"Title\"><Captio" +
				"n>Title</Caption><DataMember>Title</DataMember><EditType>NoEdit</EditType><Key>Ti" +
				"tle</Key><Position>2</Position></Column2><Column3 ID=\"Phone\"><Caption>Phone</Capt" +
				"ion><DataMember>Phone</DataMember><EditType>NoEdit</EditType><Key>Phone</Key><Pos" +
				"ition>3</Position></Column3><Column4 ID=\"Mail\"><Caption>Email</Caption><DataMembe" +
				"r>Mail</DataMember><EditType>NoEdit</EditType><Key>Mail</Key><Position>4</Positio" +
				"n></Column4><Column5 ID=\"IsAdmin\"><Caption>IsAdmin</Caption><ColumnType>CheckBox<" +
				"/ColumnType><DataMember>IsAdmin</DataMember><EditType>NoEdit</EditType><Key>IsAdm" +
				"in</Key><Position>5</Position></Column5></Columns><GroupCondition ID=\"\" /></RootT" +
				"able></GridEXLayoutData>";
			this.grdUser.DesignTimeLayout = grdUser_Layout_0;
			this.grdUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdUser.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
			this.grdUser.ExternalImageList = this.imageList1;
			this.grdUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grdUser.Location = new System.Drawing.Point(0, 0);
			this.grdUser.Name = "grdUser";
			this.grdUser.RowFormatStyle.FontBold = Janus.Windows.GridEX.TriState.True;
			this.grdUser.Size = new System.Drawing.Size(510, 334);
			this.grdUser.TabIndex = 0;
			this.grdUser.View = Janus.Windows.GridEX.View.GroupByBox;
			this.grdUser.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// uiCommandManager1
			// 
			this.uiCommandManager1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
																									  this.cmdNewUser,
																									  this.cmdEditUser,
																									  this.cmdDeleteUser});
			this.uiCommandManager1.ContainerControl = this;
			this.uiCommandManager1.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
																											  this.uiContextMenu1});
			this.uiCommandManager1.Id = new System.Guid("c4d5c951-ce4d-427c-9daa-42dc077b9df4");
			this.uiCommandManager1.ImageList = this.imageList2;
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// cmdNewUser
			// 
			this.cmdNewUser.ImageIndex = 1;
			this.cmdNewUser.Key = "cmdNewUser";
			this.cmdNewUser.Name = "cmdNewUser";
			this.cmdNewUser.Text = "New User";
			// 
			// cmdEditUser
			// 
			this.cmdEditUser.ImageIndex = 2;
			this.cmdEditUser.Key = "cmdEditUser";
			this.cmdEditUser.Name = "cmdEditUser";
			this.cmdEditUser.Text = "Edit User";
			// 
			// cmdDeleteUser
			// 
			this.cmdDeleteUser.ImageIndex = 0;
			this.cmdDeleteUser.Key = "cmdDeleteUser";
			this.cmdDeleteUser.Name = "cmdDeleteUser";
			this.cmdDeleteUser.Text = "Delete User";
			// 
			// uiContextMenu1
			// 
			this.uiContextMenu1.CommandManager = this.uiCommandManager1;
			this.uiContextMenu1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
																									this.cmdNewUser1,
																									this.cmdEditUser1,
																									this.cmdDeleteUser1});
			this.uiContextMenu1.Key = "ContextMenu1";
			this.uiContextMenu1.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiContextMenu1_CommandClick);
			// 
			// cmdNewUser1
			// 
			this.cmdNewUser1.Key = "cmdNewUser";
			this.cmdNewUser1.Name = "cmdNewUser1";
			// 
			// cmdEditUser1
			// 
			this.cmdEditUser1.Key = "cmdEditUser";
			this.cmdEditUser1.Name = "cmdEditUser1";
			// 
			// cmdDeleteUser1
			// 
			this.cmdDeleteUser1.Key = "cmdDeleteUser";
			this.cmdDeleteUser1.Name = "cmdDeleteUser1";
			// 
			// UserViewControl
			// 
			this.Controls.Add(this.grdUser);
			this.Name = "UserViewControl";
			this.Size = new System.Drawing.Size(510, 334);
			this.Load += new System.EventHandler(this.UserViewControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdUser)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1.EditContextMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiContextMenu1)).EndInit();
			this.ResumeLayout(false);

		}
		private System.ComponentModel.IContainer components = null;

		public UserViewControl()
		{
			InitializeComponent();
		}

		private void UserViewControl_Load(object sender, System.EventArgs e)
		{
			FillControls();
		}
		
		/// <summary>
		/// Menu commands share keys with the manager's commands, so dispatch goes by Key, and
		/// unknown keys do nothing.
		/// </summary>
		private void uiContextMenu1_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			if (e.Command.Key == "cmdNewUser") 
			{
				NewUserAction();
				return;
			}

			if (e.Command.Key == "cmdEditUser") 
			{
				EditUserAction();
				return;
			}

			if (e.Command.Key == "cmdDeleteUser") 
			{
				DeleteUserAction();
				return;
			}
		}

		#region Methods

		/// <summary>
		/// Returns the DataRow behind the first selected grid item. It returns null when nothing is
		/// selected or when that row is not bound to a DataRowView.
		/// </summary>
		private System.Data.DataRow GetSelectedDataRow() 
		{
			if (this.grdUser.SelectedItems.Count == 0)
			{
				return null;
			}
			Janus.Windows.GridEX.GridEXRow grdRow = this.grdUser.SelectedItems[0].GetRow();
			System.Data.DataRowView rowView = grdRow.DataRow as System.Data.DataRowView;
			if (rowView == null)
			{
				return null;
			}
			return rowView.Row;
		}
	
		private void FillControls() 
		{
			UserBL userBL = new UserBL();
			this.grdUser.DataSource = userBL.GetUsers();
		}
	
		private void NewUserAction() 
		{
			// Insert mode gets id 0, because no user exists yet.
			UserEditForm userEditForm = new UserEditForm(EditFormType.Insert, 0);
			
			if(userEditForm.ShowDialog() == DialogResult.OK)
			{
				this.FillControls();
			}
			userEditForm.Dispose();
		}

		private void EditUserAction() 
		{
			System.Data.DataRow activeRow = this.GetSelectedDataRow();
			if (activeRow == null)
			{
				return;
			}
			// The id goes through ToString and int.Parse, so the column's value must have an
			// integer text form.
			int userId = int.Parse(activeRow["UserId"].ToString());

			UserEditForm userEditForm = new UserEditForm(EditFormType.Update, userId);
			
			if(userEditForm.ShowDialog() == DialogResult.OK)
			{
				this.FillControls();
			}
			userEditForm.Dispose();
		}

		private void DeleteUserAction() 
		{
			System.Data.DataRow activeRow = this.GetSelectedDataRow();
			if (activeRow == null)
			{
				return;
			}
			int userId = int.Parse(activeRow["UserId"].ToString());

			UserBL userBL = new UserBL();
			// Business rules are checked before asking, so a user that cannot be deleted gets the
			// reasons instead of a confirmation.
			if (userBL.CanBeDeleted(userId) == false) 
			{
				UIHelper.ShowError(userBL.Errors);						
				return;
			}
			// The user name is the only argument formatted into CONFIRM_DELETE_USER.
			string message = 				
				string.Format(UserBL.CONFIRM_DELETE_USER
				, activeRow["UserName"].ToString());
			
			if( UIHelper.ShowQuestion(message) == DialogResult.Yes)
			{
				userBL.DeleteUser(userId);
				FillControls();
			}
		}
		#endregion	
	}
}
