/*
 * Shows categories, their resources and each resource's properties as a three-level hierarchical
 * grid, filled from CategoryBL.GetCategoriesResourcesProperties. The context menu is the only way
 * to change data. Popup decides which edit and delete commands appear from the selected row's
 * table, and CommandClick sends the clicked key to one action method. Each action either opens a
 * modal edit form or checks with a business-layer object before deleting, and calls FillControls
 * on success to reload the whole grid. GetSelectedDataRow is shared by Popup and the edit and
 * delete actions to find the row the user chose.
 */
using System;
using System.Windows.Forms;
using LabScheduler.BusinessLogicLayer;
using System.Data;

namespace LabScheduler
{
    public partial class ResourceViewControl : UserControl
    {
        /// <summary>
        /// Confirmation templates for the delete actions; String.Format puts the selected row's
        /// name column in place of {0}.
        /// </summary>
        private const string CONFIRM_DELETE_CATEGORY = "Are you sure you want to delete '{0}' category";
        private const string CONFIRM_DELETE_RESOURCE = "Are you sure you want to delete '{0}' resource";
        private const string CONFIRM_DELETE_PROPERTY = "Are you sure you want to delete '{0}' property";

        public ResourceViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to Load in InitializeComponent, so the grid is first filled once the control loads
        /// rather than in the constructor.
        /// </summary>
        private void ResourceViewControl_Load(object sender, EventArgs e)
        {
            FillControls();
        }

        /// <summary>
        /// The keys tested here match the Key values given to the menu commands. A key with no
        /// branch, such as the separator's, does nothing. Any exception from an action, including a
        /// failed Int32.Parse or a business-layer error, is caught and shown through
        /// UIHelper.ShowError instead of leaving the event handler.
        /// </summary>
        private void uiContextMenu1_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            try
            {
                if (e.Command.Key == "cmdNewCategory")
                {
                    NewCategoryAction();
                }
                else if (e.Command.Key == "cmdNewResource")
                {
                    NewResourceAction();
                }
                else if (e.Command.Key == "cmdNewProperty")
                {
                    NewPropertyAction();
                }
                else if (e.Command.Key == "cmdEditCategory")
                {
                    EditCategoryAction();
                }
                else if (e.Command.Key == "cmdEditResource")
                {
                    EditResourceAction();
                }
                else if (e.Command.Key == "cmdEditProperty")
                {
                    EditPropertyAction();
                }
                else if (e.Command.Key == "cmdDeleteCategory")
                {
                    DeleteCategoryAction();
                }
                else if (e.Command.Key == "cmdDeleteResource")
                {
                    DeleteResourceAction();
                }
                else if (e.Command.Key == "cmdDeleteProperty")
                {
                    DeletePropertyAction();
                }
            }
            catch (Exception ex)
            {
                UIHelper.ShowError(ex);
            }
        }

        private void uiContextMenu1_Popup(object sender, EventArgs e)
        {
            // Visibility is reset on every popup: the three New commands are always shown and
            // every edit and delete command is hidden. This stops a pair shown for the previous
            // selection from carrying over.
            uiContextMenu1.Commands["cmdNewCategory"].Visible = Janus.Windows.UI.InheritableBoolean.True;
            uiContextMenu1.Commands["cmdNewResource"].Visible = Janus.Windows.UI.InheritableBoolean.True;
            uiContextMenu1.Commands["cmdNewProperty"].Visible = Janus.Windows.UI.InheritableBoolean.True;

            uiContextMenu1.Commands["cmdEditCategory"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            uiContextMenu1.Commands["cmdDeleteCategory"].Visible = Janus.Windows.UI.InheritableBoolean.False;

            uiContextMenu1.Commands["cmdEditResource"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            uiContextMenu1.Commands["cmdDeleteResource"].Visible = Janus.Windows.UI.InheritableBoolean.False;

            uiContextMenu1.Commands["cmdEditProperty"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            uiContextMenu1.Commands["cmdDeleteProperty"].Visible = Janus.Windows.UI.InheritableBoolean.False;

            // With nothing selected, only the New commands appear. Otherwise the DataTable name of
            // the selected row picks exactly one edit and delete pair. A row from a table with any
            // other name leaves all six hidden.
            if (grdResource.SelectedItems.Count > 0)
            {
                DataRow dr = GetSelectedDataRow();
                if (dr.Table.TableName == "Category")
                {
                    uiContextMenu1.Commands["cmdEditCategory"].Visible = Janus.Windows.UI.InheritableBoolean.True;
                    uiContextMenu1.Commands["cmdDeleteCategory"].Visible = Janus.Windows.UI.InheritableBoolean.True;
                }
                else if (dr.Table.TableName == "Resource")
                {
                    uiContextMenu1.Commands["cmdEditResource"].Visible = Janus.Windows.UI.InheritableBoolean.True;
                    uiContextMenu1.Commands["cmdDeleteResource"].Visible = Janus.Windows.UI.InheritableBoolean.True;
                }
                else if (dr.Table.TableName == "Property")
                {
                    uiContextMenu1.Commands["cmdEditProperty"].Visible = Janus.Windows.UI.InheritableBoolean.True;
                    uiContextMenu1.Commands["cmdDeleteProperty"].Visible = Janus.Windows.UI.InheritableBoolean.True;
                }
            }
        }

        private void NewCategoryAction()
        {
            // Insert mode with id 0, meaning there is no existing record. The grid is reloaded
            // only when the dialog returns OK. The form is disposed either way, because a form
            // shown with ShowDialog is not disposed when it closes.
            CategoryEditForm frm = new CategoryEditForm(EditFormType.Insert, 0);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                FillControls();
            }
            frm.Dispose();
        }

        private void NewResourceAction()
        {
            ResourceEditForm frm = new ResourceEditForm(EditFormType.Insert, 0);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                FillControls();
            }
            frm.Dispose();
        }

        private void NewPropertyAction()
        {
            PropertyEditForm frm = new PropertyEditForm(EditFormType.Insert, 0);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                FillControls();
            }
            frm.Dispose();
        }

        private void EditCategoryAction()
        {
            // Relies on Popup showing this command only when a Category row is selected. The id is
            // read by turning the column value into a string and parsing it, so a value that is
            // not an integer throws here, and CommandClick reports the error.
            DataRow dr = GetSelectedDataRow();
            int categoryId = Int32.Parse(dr["CategoryId"].ToString());
            CategoryEditForm frm = new CategoryEditForm(EditFormType.Update, categoryId);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                FillControls();
            }
            frm.Dispose();
        }

        private void EditResourceAction()
        {
            // Same flow as EditCategoryAction; Popup shows this command only when a Resource row
            // is selected.
            DataRow dr = GetSelectedDataRow();
            int resourceId = Int32.Parse(dr["resourceId"].ToString());
            ResourceEditForm frm = new ResourceEditForm(EditFormType.Update, resourceId);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                FillControls();
            }
            frm.Dispose();
        }

        private void EditPropertyAction()
        {
            // Same flow as EditCategoryAction; Popup shows this command only when a Property row
            // is selected.
            DataRow dr = GetSelectedDataRow();
            int propertyId = Int32.Parse(dr["propertyId"].ToString());
            PropertyEditForm frm = new PropertyEditForm(EditFormType.Update, propertyId);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                FillControls();
            }
            frm.Dispose();
        }

        private void DeleteCategoryAction()
        {
            DataRow dr = GetSelectedDataRow();
            int categoryId = Int32.Parse(dr["CategoryId"].ToString());

            // Whether the delete is allowed is checked before the user is asked. If it is refused,
            // the business object's Errors are shown and nothing is deleted. If it is allowed and
            // the user answers No, nothing changes; on Yes the category is deleted and the grid
            // reloaded.
            CategoryBL categoryBL = new CategoryBL();
            if (categoryBL.CanDeleteCategory(categoryId))
            {
                string message = String.Format(CONFIRM_DELETE_CATEGORY, dr["CategoryName"].ToString());
                if (UIHelper.ShowQuestion(message) == DialogResult.Yes)
                {
                    categoryBL.DeleteCategory(categoryId);
                    FillControls();
                }
            }
            else
            {
                UIHelper.ShowError(categoryBL.Errors);
            }
        }

        private void DeleteResourceAction()
        {
            DataRow dr = GetSelectedDataRow();
            int resourceId = Int32.Parse(dr["resourceId"].ToString());

            // Same check, confirm, delete and reload sequence as for categories, using ResourceBL.
            ResourceBL resourceBL = new ResourceBL();
            if (resourceBL.CanDeleteResource(resourceId))
            {
                string message = String.Format(CONFIRM_DELETE_RESOURCE, dr["ResourceName"].ToString());
                if (UIHelper.ShowQuestion(message) == DialogResult.Yes)
                {
                    resourceBL.DeleteResource(resourceId);
                    FillControls();
                }
            }
            else
            {
                UIHelper.ShowError(resourceBL.Errors);
            }
        }

        private void DeletePropertyAction()
        {
            DataRow dr = GetSelectedDataRow();
            int propertyId = Int32.Parse(dr["PropertyId"].ToString());

            // Same check, confirm, delete and reload sequence as for categories, using PropertyBL.
            PropertyBL propertyBL = new PropertyBL();
            if (propertyBL.CanDeleteProperty(propertyId))
            {
                string message = String.Format(CONFIRM_DELETE_PROPERTY, dr["PropertyName"].ToString());
                if (UIHelper.ShowQuestion(message) == DialogResult.Yes)
                {
                    propertyBL.DeleteProperty(propertyId);
                    FillControls();
                }
            }
            else
            {
                UIHelper.ShowError(propertyBL.Errors);
            }
        }



        /// <summary>
        /// The root table is bound to the Category table, and each nested table follows a named
        /// relation: Category to Resource through CategoryResourceRelation, then Resource to
        /// Property through ResourcePropertyRelation. These indexes need the two nested child
        /// tables that the design-time layout defines. Each call fetches the data again through a
        /// new CategoryBL.
        /// </summary>
        private void FillControls()
        {
            CategoryBL categoryBL = new CategoryBL();
            grdResource.DataMember = "Category";
            grdResource.Tables[0].ChildTables[0].DataMember = "CategoryResourceRelation";
            grdResource.Tables[0].ChildTables[0].ChildTables[0].DataMember = "ResourcePropertyRelation";
            grdResource.DataSource = categoryBL.GetCategoriesResourcesProperties();
        }

        /// <summary>
        /// Uses only the first selected item, so callers need at least one selection: Popup checks
        /// Count, and the actions run only from commands that Popup shows when something is
        /// selected. The grid row's DataRowView is unwrapped to its DataRow so that Table.TableName
        /// tells which of the three levels the row belongs to.
        /// </summary>
        private DataRow GetSelectedDataRow()
        {
            Janus.Windows.GridEX.GridEXRow row = grdResource.SelectedItems[0].GetRow();
            return (row.DataRow as DataRowView).Row;
        }
    }
}
