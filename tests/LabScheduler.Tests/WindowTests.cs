/*
 * Drives the login form, the user edit form and the main window as real Windows Forms over the
 * shared database. Each test first sets up data through the business classes. It then shows a
 * form, fills or clicks controls found by name, and reads the rows bound to Janus GridEX grids.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using LabScheduler.BusinessLogicLayer;
using Xunit;

namespace LabScheduler.Tests
{
    /// <summary>
    /// The login and the main window as the program shows them; they need a display (xvfb-run).
    /// </summary>
    [Collection("StandIn")]
    public class WindowTests
    {
        public WindowTests(StandInFixture standIn)
        {
            standIn.Use();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls; Single throws if the name is absent or repeated.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static List<object> DataRows(GridEX grid)
        {
            // Returns the object bound to each grid row, which the tests cast to DataRowView.
            return grid.GetRows().Select(r => r.DataRow).ToList();
        }

        [Fact]
        public void LoginSetsTheCurrentUser()
        {
            // Clearing the current user first means the final assert can pass only if the OK click
            // sets it.
            ApplicationContext.CurrentUser = null;
            using (LoginForm loginForm = new LoginForm())
            {
                loginForm.Show();
                Find<TextBox>(loginForm, "txtUserName").Text = "admin";
                Find<TextBox>(loginForm, "txtPassword").Text = "admin";
                Find<Button>(loginForm, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, loginForm.DialogResult);
            }
            Assert.Equal("admin", ApplicationContext.CurrentUser.UserName);
        }

        [Fact]
        public void EditUserFormHidesTheStoredPassword()
        {
            int adminId = UserTests.IdOf(new UserBL().GetUsers(), "userName", "admin");
            using (UserEditForm userEditForm = new UserEditForm(EditFormType.Update, adminId))
            {
                userEditForm.Show();
                TextBox txtPass = Find<TextBox>(userEditForm, "txtPass");
                Assert.Equal("admin", txtPass.Text);
                // The stored password is loaded into the box but masked, because PasswordChar is
                // not the null character.
                Assert.NotEqual('\0', txtPass.PasswordChar);
            }
        }

        [Fact]
        public void MainWindowShowsTheUsersAndTheResourceTree()
        {
            new ScheduleTests.Booking("ivy");
            int categoryId = UserTests.IdOf(new CategoryBL().GetCategories(), "categoryName", "Rooms of ivy");
            new PropertyBL().InsertProperty(categoryId, "Doors");
            ResourceBL resourceBL = new ResourceBL();
            LabScheduler.BusinessLogicLayer.PropertyCollection properties = resourceBL.GetProperties(categoryId);
            // The category has only the Doors property, so Single finds it, and its value is set
            // before the second resource is inserted.
            properties.Cast<Property>().Single().Value = "2";
            resourceBL.InsertResource(categoryId, "Hall of ivy", properties);

            Settings.LoadSettings();
            StartForm startForm = StartForm.Instance;
            // Instance returns the same form each time; at the end the form is hidden, not
            // disposed.
            Assert.Same(startForm, StartForm.Instance);
            startForm.Show();
            TabControl tabViews = Find<TabControl>(startForm, "tabViews");
            foreach (TabPage page in tabViews.TabPages)
            {
                // Each tab is selected and DoEvents is run, so pending messages for that page are
                // handled before its grids are read.
                tabViews.SelectedTab = page;
                Application.DoEvents();
            }

            List<object> users = DataRows(Find<UserViewControl>(startForm, "userViewControl1").Controls.OfType<GridEX>().Single());
            Assert.Contains(users, r => ((DataRowView)r)["userName"].ToString() == "ivy");

            List<object> tree = DataRows(Find<ResourceViewControl>(startForm, "resourceViewControl1").Controls.OfType<GridEX>().Single());
            // The grid lists the tree flattened: the category row, then its resources, each
            // followed by its value rows. Room of ivy has no values, so Hall of ivy follows at +2
            // and its Doors value at +3.
            int category = tree.FindIndex(r => ((DataRowView)r).Row.Table.TableName == "Category" && ((DataRowView)r)["categoryName"].ToString() == "Rooms of ivy");
            Assert.Equal("Room of ivy", ((DataRowView)tree[category + 1])["resourceName"]);
            Assert.Equal("Hall of ivy", ((DataRowView)tree[category + 2])["resourceName"]);
            Assert.Equal("Property", ((DataRowView)tree[category + 3]).Row.Table.TableName);
            Assert.Equal("2", ((DataRowView)tree[category + 3])["PropertyValue"]);
            startForm.Hide();
        }
    }
}
