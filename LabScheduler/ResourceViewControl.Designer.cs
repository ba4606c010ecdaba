namespace LabScheduler
{
    partial class ResourceViewControl
    {
        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.GridEX.GridEX grdResource;
        private System.Windows.Forms.ImageList imageList1;
        private Janus.Windows.UI.CommandBars.UICommandManager uiCommandManager1;
        private Janus.Windows.UI.CommandBars.UICommand cmdNewCategory;
        private Janus.Windows.UI.CommandBars.UICommand cmdNewResource;
        private Janus.Windows.UI.CommandBars.UICommand cmdNewProperty;
        private Janus.Windows.UI.CommandBars.UIContextMenu uiContextMenu1;
        private Janus.Windows.UI.CommandBars.UICommand cmdNewCategory1;
        private Janus.Windows.UI.CommandBars.UICommand cmdNewResource1;
        private Janus.Windows.UI.CommandBars.UICommand cmdNewProperty1;
        private Janus.Windows.UI.CommandBars.UICommand cmdEditCategory;
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteCategory;
        private Janus.Windows.UI.CommandBars.UICommand cmdEditResource;
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteResource;
        private Janus.Windows.UI.CommandBars.UICommand cmdEditProperty;
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteProperty;
        private Janus.Windows.UI.CommandBars.UICommand cmdEditCategory1;
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteCategory1;
        private Janus.Windows.UI.CommandBars.UICommand cmdEditResource1;
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteResource1;
        private Janus.Windows.UI.CommandBars.UICommand cmdEditProperty1;
        private Janus.Windows.UI.CommandBars.UICommand cmdDeleteProperty1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout grdResource_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResourceViewControl));
            this.grdResource = new Janus.Windows.GridEX.GridEX();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.uiCommandManager1 = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.uiContextMenu1 = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.cmdNewCategory1 = new Janus.Windows.UI.CommandBars.UICommand("cmdNewCategory");
            this.cmdNewResource1 = new Janus.Windows.UI.CommandBars.UICommand("cmdNewResource");
            this.cmdNewProperty1 = new Janus.Windows.UI.CommandBars.UICommand("cmdNewProperty");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdEditCategory1 = new Janus.Windows.UI.CommandBars.UICommand("cmdEditCategory");
            this.cmdDeleteCategory1 = new Janus.Windows.UI.CommandBars.UICommand("cmdDeleteCategory");
            this.cmdEditResource1 = new Janus.Windows.UI.CommandBars.UICommand("cmdEditResource");
            this.cmdDeleteResource1 = new Janus.Windows.UI.CommandBars.UICommand("cmdDeleteResource");
            this.cmdEditProperty1 = new Janus.Windows.UI.CommandBars.UICommand("cmdEditProperty");
            this.cmdDeleteProperty1 = new Janus.Windows.UI.CommandBars.UICommand("cmdDeleteProperty");
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.cmdNewCategory = new Janus.Windows.UI.CommandBars.UICommand("cmdNewCategory");
            this.cmdNewResource = new Janus.Windows.UI.CommandBars.UICommand("cmdNewResource");
            this.cmdNewProperty = new Janus.Windows.UI.CommandBars.UICommand("cmdNewProperty");
            this.cmdEditCategory = new Janus.Windows.UI.CommandBars.UICommand("cmdEditCategory");
            this.cmdDeleteCategory = new Janus.Windows.UI.CommandBars.UICommand("cmdDeleteCategory");
            this.cmdEditResource = new Janus.Windows.UI.CommandBars.UICommand("cmdEditResource");
            this.cmdDeleteResource = new Janus.Windows.UI.CommandBars.UICommand("cmdDeleteResource");
            this.cmdEditProperty = new Janus.Windows.UI.CommandBars.UICommand("cmdEditProperty");
            this.cmdDeleteProperty = new Janus.Windows.UI.CommandBars.UICommand("cmdDeleteProperty");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            ((System.ComponentModel.ISupportInitialize)(this.grdResource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1.EditContextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiContextMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.SuspendLayout();
            // 
            // grdResource
            // 
            this.grdResource.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdResource.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.uiCommandManager1.SetContextMenu(this.grdResource, this.uiContextMenu1);
            grdResource_Layout_0.LayoutString = "<GridEXLayoutData><RootTable><ChildTables Collection=\"true\"><Table0 ID=\"Table1\"" +
                "><ChildTables Collection=\"true\"><Table0 ID=\"Table1\"><Columns Collection=\"true" +
                "\"><Column0 ID=\"PropertyName\"><Caption>PropertyName</Caption><DataMember>Proper" +
                "tyName</DataMember><EditType>NoEdit</EditType><Key>PropertyName</Key><Position>0" +
                "</Position></Column0><Column1 ID=\"PropertyValue\"><Caption>PropertyValue</Captio" +
                "n><DataMember>PropertyValue</DataMember><EditType>NoEdit</EditType><Key>Property" +
                "Value</Key><Position>1</Position></Column1></Columns><GroupCondition ID=\"\" /><Key" +
                ">Table1</Key></Table0></ChildTables><Columns Collection=\"true\"><Column0 ID=\"Res" +
                "ourceName\"><Caption>ResourceName</Caption><DataMember>ResourceName</DataMember><" +
                "EditType>NoEdit</EditType><Key>ResourceName</Key><Position>0</Position></Column0" +
                "></Columns><GroupCondition ID=\"\" /><Key>Table1</Key></Table0></ChildTables><Colu" +
                "mnHeaders>False</ColumnHeaders><Columns Collection=\"true\"><Column0 ID=\"colImage" +
                "\"><Bound>False</Bound><ColumnType>Image</ColumnType><EditType>NoEdit</EditType>" +
                "<ImageIndex>4</ImageIndex><Key>colImage</Key><Position>0</Position><Visible>Fals" +
                "e</Visible><Width>20</Width></Column0><Column1 ID=\"CategoryName\"><Caption>Catego" +
                "ryName</Caption><DataMember>CategoryName</DataMember><EditType>NoEdit</EditType><" +
                "Key>CategoryName</Key><Position>1</Position><Width>400</Width></Column1></Columns" +
                "><GroupCondition ID=\"\" /><RowFormatStyle><Font>Microsoft Sans Serif, 8.25pt, styl" +
                "e=Bold</Font></RowFormatStyle></RootTable></GridEXLayoutData>";
            this.grdResource.DesignTimeLayout = grdResource_Layout_0;
            this.grdResource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdResource.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.grdResource.ExternalImageList = this.imageList1;
            this.grdResource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.grdResource.GridLineColor = System.Drawing.Color.White;
            this.grdResource.GridLines = Janus.Windows.GridEX.GridLines.Horizontal;
            this.grdResource.GroupByBoxVisible = false;
            this.grdResource.Hierarchical = true;
            this.grdResource.Location = new System.Drawing.Point(0, 0);
            this.grdResource.Name = "grdResource";
            this.grdResource.Size = new System.Drawing.Size(592, 369);
            this.grdResource.TabIndex = 1;
            this.grdResource.TreeLines = false;
            this.grdResource.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // uiCommandManager1
            // 
            this.uiCommandManager1.BottomRebar = this.BottomRebar1;
            this.uiCommandManager1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdNewCategory,
            this.cmdNewResource,
            this.cmdNewProperty,
            this.cmdEditCategory,
            this.cmdDeleteCategory,
            this.cmdEditResource,
            this.cmdDeleteResource,
            this.cmdEditProperty,
            this.cmdDeleteProperty});
            this.uiCommandManager1.ContainerControl = this;
            this.uiCommandManager1.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.uiContextMenu1});
            this.uiCommandManager1.Id = new System.Guid("dec74135-2cc5-4a52-89e6-48870a7d527d");
            this.uiCommandManager1.ImageList = this.imageList1;
            this.uiCommandManager1.LeftRebar = this.LeftRebar1;
            this.uiCommandManager1.RightRebar = this.RightRebar1;
            this.uiCommandManager1.TopRebar = this.TopRebar1;
            // 
            // uiContextMenu1
            // 
            this.uiContextMenu1.CommandManager = this.uiCommandManager1;
            this.uiContextMenu1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdNewCategory1,
            this.cmdNewResource1,
            this.cmdNewProperty1,
            this.Separator1,
            this.cmdEditCategory1,
            this.cmdDeleteCategory1,
            this.cmdEditResource1,
            this.cmdDeleteResource1,
            this.cmdEditProperty1,
            this.cmdDeleteProperty1});
            this.uiContextMenu1.Key = "ContextMenu1";
            this.uiContextMenu1.Popup += new System.EventHandler(this.uiContextMenu1_Popup);
            this.uiContextMenu1.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiContextMenu1_CommandClick);
            // 
            // cmdNewCategory1
            // 
            this.cmdNewCategory1.ImageIndex = 2;
            this.cmdNewCategory1.Key = "cmdNewCategory";
            this.cmdNewCategory1.Name = "cmdNewCategory1";
            // 
            // cmdNewResource1
            // 
            this.cmdNewResource1.ImageIndex = 2;
            this.cmdNewResource1.Key = "cmdNewResource";
            this.cmdNewResource1.Name = "cmdNewResource1";
            // 
            // cmdNewProperty1
            // 
            this.cmdNewProperty1.ImageIndex = 2;
            this.cmdNewProperty1.Key = "cmdNewProperty";
            this.cmdNewProperty1.Name = "cmdNewProperty1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator1.Key = "Separator";
            this.Separator1.Name = "Separator1";
            // 
            // cmdEditCategory1
            // 
            this.cmdEditCategory1.ImageIndex = 3;
            this.cmdEditCategory1.Key = "cmdEditCategory";
            this.cmdEditCategory1.Name = "cmdEditCategory1";
            // 
            // cmdDeleteCategory1
            // 
            this.cmdDeleteCategory1.ImageIndex = 1;
            this.cmdDeleteCategory1.Key = "cmdDeleteCategory";
            this.cmdDeleteCategory1.Name = "cmdDeleteCategory1";
            // 
            // cmdEditResource1
            // 
            this.cmdEditResource1.ImageIndex = 3;
            this.cmdEditResource1.Key = "cmdEditResource";
            this.cmdEditResource1.Name = "cmdEditResource1";
            // 
            // cmdDeleteResource1
            // 
            this.cmdDeleteResource1.ImageIndex = 1;
            this.cmdDeleteResource1.Key = "cmdDeleteResource";
            this.cmdDeleteResource1.Name = "cmdDeleteResource1";
            // 
            // cmdEditProperty1
            // 
            this.cmdEditProperty1.ImageIndex = 3;
            this.cmdEditProperty1.Key = "cmdEditProperty";
            this.cmdEditProperty1.Name = "cmdEditProperty1";
            // 
            // cmdDeleteProperty1
            // 
            this.cmdDeleteProperty1.ImageIndex = 1;
            this.cmdDeleteProperty1.Key = "cmdDeleteProperty";
            this.cmdDeleteProperty1.Name = "cmdDeleteProperty1";
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.uiCommandManager1;
            this.BottomRebar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomRebar1.Location = new System.Drawing.Point(0, 0);
            this.BottomRebar1.Name = "BottomRebar1";
            this.BottomRebar1.TabIndex = 0;
            // 
            // cmdNewCategory
            // 
            this.cmdNewCategory.Key = "cmdNewCategory";
            this.cmdNewCategory.Name = "cmdNewCategory";
            this.cmdNewCategory.Text = "New Category";
            // 
            // cmdNewResource
            // 
            this.cmdNewResource.Key = "cmdNewResource";
            this.cmdNewResource.Name = "cmdNewResource";
            this.cmdNewResource.Text = "New Resource";
            // 
            // cmdNewProperty
            // 
            this.cmdNewProperty.Key = "cmdNewProperty";
            this.cmdNewProperty.Name = "cmdNewProperty";
            this.cmdNewProperty.Text = "New Property";
            // 
            // cmdEditCategory
            // 
            this.cmdEditCategory.Key = "cmdEditCategory";
            this.cmdEditCategory.Name = "cmdEditCategory";
            this.cmdEditCategory.Text = "Edit Selected Category";
            // 
            // cmdDeleteCategory
            // 
            this.cmdDeleteCategory.Key = "cmdDeleteCategory";
            this.cmdDeleteCategory.Name = "cmdDeleteCategory";
            this.cmdDeleteCategory.Text = "Delete Selected Category";
            // 
            // cmdEditResource
            // 
            this.cmdEditResource.Key = "cmdEditResource";
            this.cmdEditResource.Name = "cmdEditResource";
            this.cmdEditResource.Text = "Edit Selected Resource";
            // 
            // cmdDeleteResource
            // 
            this.cmdDeleteResource.Key = "cmdDeleteResource";
            this.cmdDeleteResource.Name = "cmdDeleteResource";
            this.cmdDeleteResource.Text = "Delete Selected Resource";
            // 
            // cmdEditProperty
            // 
            this.cmdEditProperty.Key = "cmdEditProperty";
            this.cmdEditProperty.Name = "cmdEditProperty";
            this.cmdEditProperty.Text = "Edit Selected Property";
            // 
            // cmdDeleteProperty
            // 
            this.cmdDeleteProperty.Key = "cmdDeleteProperty";
            this.cmdDeleteProperty.Name = "cmdDeleteProperty";
            this.cmdDeleteProperty.Text = "Delete Selected Property";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.uiCommandManager1;
            this.LeftRebar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftRebar1.Location = new System.Drawing.Point(0, 0);
            this.LeftRebar1.Name = "LeftRebar1";
            this.LeftRebar1.TabIndex = 0;
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.uiCommandManager1;
            this.RightRebar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightRebar1.Location = new System.Drawing.Point(0, 0);
            this.RightRebar1.Name = "RightRebar1";
            this.RightRebar1.TabIndex = 0;
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandManager = this.uiCommandManager1;
            this.TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopRebar1.Location = new System.Drawing.Point(0, 0);
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.TabIndex = 0;
            // 
            // ResourceViewControl
            // 
            this.Controls.Add(this.grdResource);
            this.Name = "ResourceViewControl";
            this.Size = new System.Drawing.Size(592, 369);
            this.Load += new System.EventHandler(this.ResourceViewControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdResource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1.EditContextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiContextMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
