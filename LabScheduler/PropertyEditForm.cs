/*
 * Lets the user add or edit a property by picking its category from a list and typing its name. On
 * load the base fills the list from CategoryBL first, then, when editing, shows the stored name
 * and category. Save checks only the name through PropertyBL and passes the chosen category id to
 * the insert or update.
 */
using System.Data;
using System.Windows.Forms;
using LabScheduler.BusinessLogicLayer;

namespace LabScheduler
{
	/// <summary>
	/// This class to add, edit a property of a resource category
	/// </summary>
	public class PropertyEditForm : LabScheduler.EditFormBase
	{
		private System.Windows.Forms.Label lblCategory;
		private System.Windows.Forms.Label lblPropertyName;
		private System.Windows.Forms.ComboBox cboCategory;
		private System.Windows.Forms.TextBox txtPropertyName;
		private PropertyBL _propertyBL = new PropertyBL();

		public PropertyEditForm(EditFormType formType, int propertyId):base(formType, propertyId)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblCategory = new System.Windows.Forms.Label();
			this.lblPropertyName = new System.Windows.Forms.Label();
			this.cboCategory = new System.Windows.Forms.ComboBox();
			this.txtPropertyName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblCategory
			// 
			this.lblCategory.Location = new System.Drawing.Point(26, 48);
			this.lblCategory.Name = "lblCategory";
			this.lblCategory.Size = new System.Drawing.Size(90, 20);
			this.lblCategory.TabIndex = 0;
			this.lblCategory.Text = "Category:";
			// 
			// lblPropertyName
			// 
			this.lblPropertyName.Location = new System.Drawing.Point(26, 80);
			this.lblPropertyName.Name = "lblPropertyName";
			this.lblPropertyName.Size = new System.Drawing.Size(90, 20);
			this.lblPropertyName.TabIndex = 2;
			this.lblPropertyName.Text = "Property Name:";
			// 
			// cboCategory
			// 
			this.cboCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCategory.Location = new System.Drawing.Point(120, 48);
			this.cboCategory.Name = "cboCategory";
			this.cboCategory.Size = new System.Drawing.Size(300, 21);
			this.cboCategory.TabIndex = 1;
			// 
			// txtPropertyName
			// 
			this.txtPropertyName.Location = new System.Drawing.Point(120, 80);
			this.txtPropertyName.MaxLength = 50;
			this.txtPropertyName.Name = "txtPropertyName";
			this.txtPropertyName.Size = new System.Drawing.Size(300, 20);
			this.txtPropertyName.TabIndex = 3;
			this.txtPropertyName.Text = "";
			// 
			// PropertyEditForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(448, 125);
			this.Controls.Add(this.txtPropertyName);
			this.Controls.Add(this.cboCategory);
			this.Controls.Add(this.lblPropertyName);
			this.Controls.Add(this.lblCategory);
			this.EntityName = "Property";
			this.Name = "PropertyEditForm";
			this.Text = "Lab Scheduler: Add new Property";
			this.ResumeLayout(false);

		}

		protected override bool IsValid()
		{
			bool isValid = _propertyBL.IsValid(this.txtPropertyName.Text);
			if(isValid == false)
			{
				UIHelper.ShowError(_propertyBL.Errors);
			}

			return isValid;
		}

		protected override void InsertAction()
		{
			// The cast to int needs a selected category whose categoryId value is an int.
			_propertyBL.InsertProperty((int)this.cboCategory.SelectedValue, this.txtPropertyName.Text);
		}

		protected override void UpdateAction()
		{
			_propertyBL.UpdateProperty(base.EntityId, (int)this.cboCategory.SelectedValue, this.txtPropertyName.Text);
		}

		protected override void FillControls()
		{
			this.cboCategory.ValueMember = "categoryId";
			this.cboCategory.DisplayMember = "categoryName";
			this.cboCategory.DataSource = new CategoryBL().GetCategories();
		}

		protected override void FillData()
		{
			DataRow property = _propertyBL.GetProperty(base.EntityId);
			this.txtPropertyName.Text = property["PropertyName"].ToString();
			// Parsed through a string so the value is an int like the list's values, whatever
			// numeric type the column holds; the list is already filled here.
			this.cboCategory.SelectedValue = int.Parse(property["CategoryId"].ToString());
		}
	}
}
