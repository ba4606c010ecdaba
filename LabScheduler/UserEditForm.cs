/*
 * Form for creating or editing a user, built on EditFormBase, which receives the mode and user id.
 * The overrides supply the user-specific steps. IsValid checks the field values through UserBL and
 * shows its errors. InsertAction and UpdateAction save the fields, and FillData copies a stored
 * user into the controls.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LabScheduler.BusinessLogicLayer;

namespace LabScheduler
{
	public class UserEditForm : LabScheduler.EditFormBase
	{
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblPhone;
		private System.Windows.Forms.Label lblMail;
		private System.Windows.Forms.Label lblAdmin;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.TextBox txtPhone;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.TextBox txtPass;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// One business object serves validation, saving and loading, so the Errors read after
		/// IsValid come from the same instance that checked the fields.
		/// </summary>
		private UserBL _userBL = new UserBL();
		private System.Windows.Forms.TextBox txtMail;
		private System.Windows.Forms.CheckBox chkAdmin;

		public UserEditForm(EditFormType formType, int userId):base(formType, userId)
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.lblUserName = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblPhone = new System.Windows.Forms.Label();
			this.lblMail = new System.Windows.Forms.Label();
			this.lblAdmin = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.txtPhone = new System.Windows.Forms.TextBox();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.txtMail = new System.Windows.Forms.TextBox();
			this.chkAdmin = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(26, 48);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(65, 20);
			this.lblUserName.TabIndex = 0;
			this.lblUserName.Text = "User Name:";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(26, 80);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(65, 20);
			this.lblPassword.TabIndex = 1;
			this.lblPassword.Text = "Pasword:";
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(26, 110);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(65, 20);
			this.lblTitle.TabIndex = 2;
			this.lblTitle.Text = "Title:";
			// 
			// lblPhone
			// 
			this.lblPhone.Location = new System.Drawing.Point(26, 144);
			this.lblPhone.Name = "lblPhone";
			this.lblPhone.Size = new System.Drawing.Size(65, 20);
			this.lblPhone.TabIndex = 3;
			this.lblPhone.Text = "Phone:";
			// 
			// lblMail
			// 
			this.lblMail.Location = new System.Drawing.Point(26, 176);
			this.lblMail.Name = "lblMail";
			this.lblMail.Size = new System.Drawing.Size(65, 20);
			this.lblMail.TabIndex = 4;
			this.lblMail.Text = "Email:";
			// 
			// lblAdmin
			// 
			this.lblAdmin.Location = new System.Drawing.Point(26, 208);
			this.lblAdmin.Name = "lblAdmin";
			this.lblAdmin.Size = new System.Drawing.Size(65, 20);
			this.lblAdmin.TabIndex = 5;
			this.lblAdmin.Text = "Is Admin?";
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new System.Drawing.Point(96, 48);
			this.txtUserName.MaxLength = 50;
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(300, 20);
			this.txtUserName.TabIndex = 1;
			this.txtUserName.Text = "";
			// 
			// txtPhone
			// 
			this.txtPhone.Location = new System.Drawing.Point(96, 144);
			this.txtPhone.MaxLength = 50;
			this.txtPhone.Name = "txtPhone";
			this.txtPhone.Size = new System.Drawing.Size(300, 20);
			this.txtPhone.TabIndex = 4;
			this.txtPhone.Text = "";
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(96, 110);
			this.txtTitle.MaxLength = 50;
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(300, 20);
			this.txtTitle.TabIndex = 3;
			this.txtTitle.Text = "";
			// 
			// txtPass
			// 
			this.txtPass.Location = new System.Drawing.Point(96, 80);
			this.txtPass.MaxLength = 50;
			this.txtPass.Name = "txtPass";
			this.txtPass.PasswordChar = '*';
			this.txtPass.Size = new System.Drawing.Size(300, 20);
			this.txtPass.TabIndex = 2;
			this.txtPass.Text = "";
			// 
			// txtMail
			// 
			this.txtMail.Location = new System.Drawing.Point(96, 176);
			this.txtMail.MaxLength = 50;
			this.txtMail.Name = "txtMail";
			this.txtMail.Size = new System.Drawing.Size(300, 20);
			this.txtMail.TabIndex = 5;
			this.txtMail.Text = "";
			// 
			// chkAdmin
			// 
			this.chkAdmin.Location = new System.Drawing.Point(96, 206);
			this.chkAdmin.Name = "chkAdmin";
			this.chkAdmin.TabIndex = 6;
			// 
			// UserEditForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(448, 253);
			this.Controls.Add(this.chkAdmin);
			this.Controls.Add(this.txtMail);
			this.Controls.Add(this.txtPass);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.txtPhone);
			this.Controls.Add(this.txtUserName);
			this.Controls.Add(this.lblAdmin);
			this.Controls.Add(this.lblMail);
			this.Controls.Add(this.lblPhone);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.lblUserName);
			this.EntityName = "User";
			this.Name = "UserEditForm";
			this.Text = "Lab Scheduler: Add new User";
			this.ResumeLayout(false);

		}
	
		/// <summary>
		/// Passes the current EntityId along with every field value. On failure it shows the errors
		/// UserBL collected and returns false.
		/// </summary>
		protected override bool IsValid()
		{
			bool isValid = _userBL.IsValid(base.EntityId,this.txtUserName.Text, this.txtPass.Text,this.txtTitle.Text, this.txtPhone.Text, this.txtMail.Text, this.chkAdmin.Checked);
			if(isValid == false)
			{
				UIHelper.ShowError(_userBL.Errors);		
			}

			return isValid;
		}

		protected override void  InsertAction()
		{
			_userBL.InsertUser(this.txtUserName.Text, this.txtPass.Text, this.txtTitle.Text, this.txtPhone.Text, this.txtMail.Text, this.chkAdmin.Checked);
		}

		protected override void  UpdateAction()
		{
			// Takes the same fields as insert, plus EntityId to select the user that changes.
			_userBL.UpdateUser(base.EntityId, this.txtUserName.Text, this.txtPass.Text, this.txtTitle.Text, this.txtPhone.Text, this.txtMail.Text, this.chkAdmin.Checked);
		}
	
		protected override void FillData()
		{
			// Loads the stored user by EntityId and copies each field into the controls, the
			// password included.
			User user = _userBL.GetUser(base.EntityId);
			this.txtUserName.Text = user.UserName;
			this.txtPass.Text = user.Pass;
			this.txtTitle.Text = user.Title;
			this.txtPhone.Text = user.Phone;
			this.txtMail.Text = user.Mail;
			this.chkAdmin.Checked = user.IsAdmin;
		}
	}
}
