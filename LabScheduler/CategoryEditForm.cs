/*
 * Lets the user add a category or edit its name. The base form calls FillData on load only when
 * editing, and calls IsValid before InsertAction or UpdateAction on Save. All checks and storage
 * go through the one CategoryBL the form holds, and its Errors are shown when a check fails.
 */
using System.Data;
using System.Windows.Forms;
using LabScheduler.BusinessLogicLayer;

namespace LabScheduler
{
	/// <summary>
	/// This class to add, edit a resource category
	/// </summary>
	public class CategoryEditForm : LabScheduler.EditFormBase
	{
		private System.Windows.Forms.Label lblCategoryName;
		private System.Windows.Forms.TextBox txtCategoryName;
		private CategoryBL _categoryBL = new CategoryBL();

		public CategoryEditForm(EditFormType formType, int categoryId):base(formType, categoryId)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblCategoryName = new System.Windows.Forms.Label();
			this.txtCategoryName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblCategoryName
			// 
			this.lblCategoryName.Location = new System.Drawing.Point(26, 48);
			this.lblCategoryName.Name = "lblCategoryName";
			this.lblCategoryName.Size = new System.Drawing.Size(90, 20);
			this.lblCategoryName.TabIndex = 0;
			this.lblCategoryName.Text = "Category Name:";
			// 
			// txtCategoryName
			// 
			this.txtCategoryName.Location = new System.Drawing.Point(120, 48);
			this.txtCategoryName.MaxLength = 50;
			this.txtCategoryName.Name = "txtCategoryName";
			this.txtCategoryName.Size = new System.Drawing.Size(300, 20);
			this.txtCategoryName.TabIndex = 1;
			this.txtCategoryName.Text = "";
			// 
			// CategoryEditForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(448, 93);
			this.Controls.Add(this.txtCategoryName);
			this.Controls.Add(this.lblCategoryName);
			this.EntityName = "Category";
			this.Name = "CategoryEditForm";
			this.Text = "Lab Scheduler: Add new Category";
			this.ResumeLayout(false);

		}

		protected override bool IsValid()
		{
			bool isValid = _categoryBL.IsValid(base.EntityId, this.txtCategoryName.Text);
			if(isValid == false)
			{
				UIHelper.ShowError(_categoryBL.Errors);
			}

			return isValid;
		}

		protected override void InsertAction()
		{
			_categoryBL.InsertCategory(this.txtCategoryName.Text);
		}

		protected override void UpdateAction()
		{
			_categoryBL.UpdateCategory(base.EntityId, this.txtCategoryName.Text);
		}

		protected override void FillData()
		{
			// Runs only when editing, after the base holds the id given at construction, so this
			// loads the category that the form was opened for.
			DataRow category = _categoryBL.GetCategory(base.EntityId);
			this.txtCategoryName.Text = category["CategoryName"].ToString();
		}
	}
}
