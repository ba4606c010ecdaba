/*
 * Provides the add and edit dialog for one resource, built on EditFormBase, which supplies
 * EntityId and calls the overridden fill, validation and save hooks. FillControls binds the
 * category list, and changing the category reloads the property grid with that category's
 * properties. In edit mode FillData loads the stored name, category and property values. On save,
 * GetProperties collects the non-empty grid values, which are passed with the selected category
 * and name to ResourceBL for insert or update.
 */
namespace LabScheduler
{
    using System;
    using System.Data;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Janus.Windows.GridEX;

    using LabScheduler.BusinessLogicLayer;
    using PropertyCollection = LabScheduler.BusinessLogicLayer.PropertyCollection;

    /// <summary>
    /// This class to add, edit resource
    /// </summary>
    public class ResourceEditForm : LabScheduler.EditFormBase
    {
        private LabScheduler.BusinessLogicLayer.ResourceBL _resourceBL;
        private System.Windows.Forms.ComboBox cboCategory;
        private System.Windows.Forms.Label lblCategory;
        private System.Windows.Forms.Label lblResourceName;
        private Janus.Windows.GridEX.GridEX grdProperty;
        private System.Windows.Forms.Label lblProperty;
        private System.Windows.Forms.TextBox txtResourceName;
        private System.Windows.Forms.ImageList imageList1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout grdProperty_DesignTimeLayout;
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResourceEditForm));
            this.cboCategory = new System.Windows.Forms.ComboBox();
            this.lblCategory = new System.Windows.Forms.Label();
            this.lblResourceName = new System.Windows.Forms.Label();
            this.grdProperty = new Janus.Windows.GridEX.GridEX();
            this.imageList1 = new ImageList(this.components);
            this.lblProperty = new System.Windows.Forms.Label();
            this.txtResourceName = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.grdProperty)).BeginInit();
            this.SuspendLayout();
            // 
            // cboCategory
            // 
            this.cboCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCategory.Location = new System.Drawing.Point(129, 44);
            this.cboCategory.Name = "cboCategory";
            this.cboCategory.Size = new System.Drawing.Size(200, 21);
            this.cboCategory.TabIndex = 9;
            this.cboCategory.SelectedIndexChanged += new EventHandler(this.cboCategory_SelectedIndexChanged);
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new System.Drawing.Point(12, 52);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(53, 16);
            this.lblCategory.TabIndex = 7;
            this.lblCategory.Text = "Category:";
            // 
            // lblResourceName
            // 
            this.lblResourceName.AutoSize = true;
            this.lblResourceName.Location = new System.Drawing.Point(12, 78);
            this.lblResourceName.Name = "lblResourceName";
            this.lblResourceName.Size = new System.Drawing.Size(89, 16);
            this.lblResourceName.TabIndex = 8;
            this.lblResourceName.Text = "Resource Name:";
            // 
            // grdProperty
            // 
            grdProperty_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            grdProperty_DesignTimeLayout.LayoutString = "<GridEXLayoutData><RootTable><Columns Collection=\"true\"><Column0 ID=\"PropertyId\"><Caption>PropertyId</Caption><DataMember>Id</DataMember><EditType>NoEdit</EditType><Key>PropertyId</Key><Position>0</Position><Visible>False</Visible></Column0><Column1 ID=\"colImage\"><Bound>False</Bound><ColumnType>Image</ColumnType><EditType>NoEdit</EditType><ImageIndex>0</ImageIndex><Key>colImage</Key><Position>1</Position><Width>21</Width></Column1><Column2 ID=\"PropertyName\"><Caption>Property Name</Caption><DataMember>Name</DataMember><EditType>NoEdit</EditType><Key>PropertyName</Key><Position>2</Position></Column2><Column3 ID=\"PropertyValue\"><Caption>Property Value</Caption><DataMember>Value</DataMember><Key>PropertyValue</Key><Position>3</Position><Width>200</Width><CellStyle><ForeColor>Blue</ForeColor></CellStyle></Column3></Columns><GroupCondition ID=\"\" /></RootTable></GridEXLayoutData>";
            this.grdProperty.DesignTimeLayout = grdProperty_DesignTimeLayout;
            this.grdProperty.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.grdProperty.ExternalImageList = this.imageList1;
            this.grdProperty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdProperty.GroupByBoxVisible = false;
            this.grdProperty.Location = new System.Drawing.Point(129, 110);
            this.grdProperty.Name = "grdProperty";
            this.grdProperty.Size = new System.Drawing.Size(323, 197);
            this.grdProperty.TabIndex = 10;
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblProperty
            // 
            this.lblProperty.AutoSize = true;
            this.lblProperty.Location = new System.Drawing.Point(12, 110);
            this.lblProperty.Name = "lblProperty";
            this.lblProperty.Size = new System.Drawing.Size(111, 16);
            this.lblProperty.TabIndex = 11;
            this.lblProperty.Text = "Resource Properties:";
            // 
            // txtResourceName
            // 
            this.txtResourceName.Location = new System.Drawing.Point(129, 72);
            this.txtResourceName.Name = "txtResourceName";
            this.txtResourceName.Size = new System.Drawing.Size(200, 20);
            this.txtResourceName.TabIndex = 12;
            this.txtResourceName.Text = "";
            // 
            // ResourceEditForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(488, 319);
            this.Controls.Add(this.txtResourceName);
            this.Controls.Add(this.lblProperty);
            this.Controls.Add(this.grdProperty);
            this.Controls.Add(this.lblCategory);
            this.Controls.Add(this.lblResourceName);
            this.Controls.Add(this.cboCategory);
            this.Name = "ResourceEditForm";
            this.Text = "Add / Edit Resource";
            ((System.ComponentModel.ISupportInitialize)(this.grdProperty)).EndInit();
            this.ResumeLayout(false);

        }
        #region Member Variables
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceEditForm"/> class.
        /// </summary>
        public ResourceEditForm(EditFormType formType, int resourceId)
            : base(formType, resourceId)
        {
            // Created before InitializeComponent, because the category change handler wired there
            // calls _resourceBL.
            _resourceBL = new ResourceBL();
            InitializeComponent();
        }
        #endregion

        #region Base Class Interface Member Implementation
        /// <summary>
        /// insert action.
        /// </summary>
        protected override void InsertAction()
        {

            // Unboxes SelectedValue as int, so a category must be selected; with the DropDownList
            // style the user cannot type a free-text value.
            _resourceBL.InsertResource((int)cboCategory.SelectedValue, txtResourceName.Text, GetProperties());
        }

        /// <summary>
        /// update action 
        /// </summary>
        protected override void UpdateAction()
        {
            _resourceBL.UpdateResource(EntityId, (int)cboCategory.SelectedValue, txtResourceName.Text, GetProperties());
        }

        /// <summary>
        /// check edit form data validity.
        /// if valid true
        /// else false, and the errors are shown to the user.
        /// </summary>
        /// <returns>validity</returns>
        protected override bool IsValid()
        {
            // Passes EntityId together with the name, so the business layer can tell the record
            // being edited from other resources.
            bool isValid = this._resourceBL.IsValid(EntityId, txtResourceName.Text);
            if (!isValid)
            {
                UIHelper.ShowError(_resourceBL.Errors);
            }

            return isValid;
        }

        /// <summary>
        /// fill controls according to form type
        /// </summary>
        protected override void FillControls()
        {
            this.cboCategory.ValueMember = "categoryId";
            this.cboCategory.DisplayMember = "categoryName";
            this.cboCategory.DataSource = new CategoryBL().GetCategories();
            // Lets the user pick a category only when EntityId is 0; an existing resource keeps
            // its category.
            this.cboCategory.Enabled = (EntityId == 0);
        }

        /// <summary>
        /// fill data in edit mode
        /// </summary>
        protected override void FillData()
        {
            DataRow dtrData = this._resourceBL.GetResource(EntityId);
            txtResourceName.Text = dtrData["ResourceName"].ToString();
            // Setting SelectedValue can raise SelectedIndexChanged, which binds the grid to the
            // category's blank properties; the next line must run after it so the resource's
            // stored values win.
            this.cboCategory.SelectedValue = int.Parse(dtrData["CategoryId"].ToString());
            this.grdProperty.DataSource = this._resourceBL.GetResourceProperties(EntityId);
        }

        #endregion

        private PropertyCollection GetProperties()
        {
            PropertyCollection properties = new PropertyCollection();
            Property property;
            foreach (GridEXRow row in this.grdProperty.GetRows())
            {
                // Reads cells by position as laid out: 0 is Id, 2 is Name, 3 is Value; 1 is the
                // unbound image column.
                property = new Property(int.Parse(row.Cells[0].Value.ToString()), row.Cells[2].Value.ToString(), row.Cells[3].Value.ToString());
                // A property whose value was left empty is not saved.
                if (property.Value != string.Empty)
                {
                    properties.Add(property);
                }
            }
            return properties;
        }

        private void cboCategory_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Shows the property list defined for the selected category.
            this.grdProperty.DataSource = _resourceBL.GetProperties((int)cboCategory.SelectedValue);
        }
    }
}
