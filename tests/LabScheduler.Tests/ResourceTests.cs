/*
 * Tests the category, property and resource business classes against the database that
 * StandInFixture serves. Each test creates rows by name and finds their ids again with
 * UserTests.IdOf. The database keeps its rows across tests, so every name a test inserts must be
 * unique. The tests then check the stored rows, the messages in Errors, the nested DataSet tree,
 * and the order in which deletes are refused or allowed.
 */
using System.Data;
using System.Linq;
using LabScheduler.BusinessLogicLayer;
using PropertyCollection = LabScheduler.BusinessLogicLayer.PropertyCollection;
using Xunit;

namespace LabScheduler.Tests
{
    /// <summary>
    /// All classes in this collection share the single StandInFixture instance, and the assembly
    /// attribute turns off parallel runs, so tests run one at a time over the same database.
    /// </summary>
    [Collection("StandIn")]
    public class ResourceTests
    {
        public ResourceTests(StandInFixture standIn)
        {
            // xUnit builds a new instance for each test, so the settings are saved again before
            // every test and before any business object is created.
            standIn.Use();
        }

        private static int NewCategory(string name)
        {
            // The new id is found afterwards by name; a second category with the same name would
            // make the Single inside IdOf throw.
            new CategoryBL().InsertCategory(name);
            return UserTests.IdOf(new CategoryBL().GetCategories(), "categoryName", name);
        }

        private static PropertyCollection Values(PropertyCollection properties, string name, string value)
        {
            // Sets the value in place and returns the same collection so it can be passed straight
            // into InsertResource or UpdateResource; Single throws when the name is missing or
            // repeated.
            properties.Cast<Property>().Single(p => p.Name == name).Value = value;
            return properties;
        }

        private static string ValueOf(PropertyCollection properties, string name)
        {
            return properties.Cast<Property>().Single(p => p.Name == name).Value;
        }

        [Fact]
        public void CategoriesAreAddedRenamedAndValidated()
        {
            CategoryBL categoryBL = new CategoryBL();
            int categoryId = NewCategory("Labs");
            int otherId = NewCategory("Projectors");

            // Id 0 is used for a category not yet stored. The test expects Errors to hold only the
            // message from this latest call.
            Assert.False(categoryBL.IsValid(0, string.Empty));
            Assert.Equal("CategoryName can't be empty!", DatabaseSettingsTests.Messages(categoryBL.Errors));
            // 'Labs' fails under otherId because categoryId already has that name, but passes
            // under categoryId because the only match is the category itself.
            Assert.False(categoryBL.IsValid(otherId, "Labs"));
            Assert.Equal("There is already a category with this name. Please use another category name", DatabaseSettingsTests.Messages(categoryBL.Errors));
            Assert.True(categoryBL.IsValid(categoryId, "Labs"));

            categoryBL.UpdateCategory(categoryId, "Chemistry labs");
            Assert.Equal("Chemistry labs", categoryBL.GetCategory(categoryId)["categoryName"]);
        }

        [Fact]
        public void PropertiesAreAddedRenamedAndValidated()
        {
            PropertyBL propertyBL = new PropertyBL();
            int categoryId = NewCategory("Cameras");
            int otherId = NewCategory("Lenses");
            propertyBL.InsertProperty(categoryId, "Zoom");
            int propertyId = UserTests.IdOf(propertyBL.GetProperties(), "propertyName", "Zoom");

            // One update both renames the property and moves it from Cameras to Lenses, and the
            // next two asserts read both changes back.
            propertyBL.UpdateProperty(propertyId, otherId, "Focal length");
            DataRow row = propertyBL.GetProperty(propertyId);
            Assert.Equal("Focal length", row["propertyName"]);
            Assert.Equal(otherId, row["categoryId"]);

            Assert.False(propertyBL.IsValid(string.Empty));
            Assert.Equal("Property name can't be empty", DatabaseSettingsTests.Messages(propertyBL.Errors));
        }

        [Fact]
        public void ResourcesKeepTheirPropertyValues()
        {
            ResourceBL resourceBL = new ResourceBL();
            int categoryId = NewCategory("Computers");
            new PropertyBL().InsertProperty(categoryId, "CPU");
            new PropertyBL().InsertProperty(categoryId, "RAM");
            // The template for a category lists its properties in insert order, CPU then RAM, each
            // with an empty value.
            PropertyCollection blank = resourceBL.GetProperties(categoryId);
            Assert.Equal(new[] { "CPU", "RAM" }, blank.Cast<Property>().Select(p => p.Name).ToArray());
            Assert.All(blank.Cast<Property>(), p => Assert.Equal(string.Empty, p.Value));

            resourceBL.InsertResource(categoryId, "PC 1", Values(blank, "CPU", "i7"));
            int resourceId = UserTests.IdOf(resourceBL.GetResources(), "resourceName", "PC 1");
            PropertyCollection stored = resourceBL.GetResourceProperties(resourceId);
            Assert.Equal("i7", ValueOf(stored, "CPU"));
            Assert.Equal(string.Empty, ValueOf(stored, "RAM"));

            // A fresh template with only RAM set is passed, and the asserts expect CPU to come
            // back empty, so an update replaces every stored value instead of merging with the old
            // ones.
            resourceBL.UpdateResource(resourceId, categoryId, "PC One", Values(resourceBL.GetProperties(categoryId), "RAM", "16 GB"));
            Assert.Equal("PC One", resourceBL.GetResource(resourceId)["resourceName"]);
            stored = resourceBL.GetResourceProperties(resourceId);
            Assert.Equal(string.Empty, ValueOf(stored, "CPU"));
            Assert.Equal("16 GB", ValueOf(stored, "RAM"));

            // With id 0, 'PC One' collides with the row of resourceId; with resourceId itself the
            // name check passes, and only the empty name fails.
            Assert.False(resourceBL.IsValid(0, "PC One"));
            Assert.Equal("There is another resource with this name. Please use another name for this resource", DatabaseSettingsTests.Messages(resourceBL.Errors));
            Assert.False(resourceBL.IsValid(resourceId, string.Empty));
            Assert.Equal("Resource Name can't be empty", DatabaseSettingsTests.Messages(resourceBL.Errors));
        }

        [Fact]
        public void TreeRelatesCategoriesResourcesAndPropertyValues()
        {
            ResourceBL resourceBL = new ResourceBL();
            int categoryId = NewCategory("Microscopes");
            new PropertyBL().InsertProperty(categoryId, "Magnification");
            resourceBL.InsertResource(categoryId, "Scope A", Values(resourceBL.GetProperties(categoryId), "Magnification", "400x"));

            DataSet tree = new CategoryBL().GetCategoriesResourcesProperties();
            // The tables are expected in this order. CategoryResourceRelation links categories to
            // resources, and ResourcePropertyRelation links resources to their value rows.
            Assert.Equal(new[] { "Category", "Resource", "Property" }, tree.Tables.Cast<DataTable>().Select(t => t.TableName).ToArray());
            DataRow category = tree.Tables["Category"].Rows.Cast<DataRow>().Single(r => (int)r["categoryId"] == categoryId);
            DataRow resource = category.GetChildRows("CategoryResourceRelation").Single();
            Assert.Equal("Scope A", resource["resourceName"]);
            // Each value row carries the property name together with the value stored for this
            // resource, here 400x.
            DataRow value = resource.GetChildRows("ResourcePropertyRelation").Single();
            Assert.Equal("Magnification", value["propertyName"]);
            Assert.Equal("400x", value["PropertyValue"]);
        }

        [Fact]
        public void DeleteIsRefusedWhileInUse()
        {
            ResourceBL resourceBL = new ResourceBL();
            CategoryBL categoryBL = new CategoryBL();
            PropertyBL propertyBL = new PropertyBL();
            // Booking creates a category, resource, reason, user and schedule; the resource's
            // category id is read back from its row.
            ScheduleTests.Booking booking = new ScheduleTests.Booking("hal");
            int categoryId = (int)resourceBL.GetResource(booking.ResourceId)["categoryId"];
            propertyBL.InsertProperty(categoryId, "Seats");
            int propertyId = UserTests.IdOf(propertyBL.GetProperties(), "propertyName", "Seats");
            // Giving the booked resource a value for Seats puts the new property in use too.
            resourceBL.UpdateResource(booking.ResourceId, categoryId, "Room of hal", Values(resourceBL.GetProperties(categoryId), "Seats", "30"));

            Assert.False(resourceBL.CanDeleteResource(booking.ResourceId));
            Assert.Equal("You have attempted to delete a resource that has been scheduled for use", DatabaseSettingsTests.Messages(resourceBL.Errors));
            Assert.False(categoryBL.CanDeleteCategory(categoryId));
            Assert.Equal("You have attempted to delete a category that is in use", DatabaseSettingsTests.Messages(categoryBL.Errors));
            Assert.False(propertyBL.CanDeleteProperty(propertyId));
            Assert.Equal("You have attempted to delete a property that is in use", DatabaseSettingsTests.Messages(propertyBL.Errors));

            // The deletes run in the order schedule, resource, property, category, so each
            // dependent is removed before its owner, and each CanDelete turns true only after the
            // step before it.
            new ScheduleBL().DeleteSchedule(booking.ScheduleId);
            Assert.True(resourceBL.CanDeleteResource(booking.ResourceId));
            resourceBL.DeleteResource(booking.ResourceId);
            Assert.True(propertyBL.CanDeleteProperty(propertyId));
            propertyBL.DeleteProperty(propertyId);
            Assert.True(categoryBL.CanDeleteCategory(categoryId));
            categoryBL.DeleteCategory(categoryId);
            Assert.DoesNotContain(categoryBL.GetCategories().Rows.Cast<DataRow>(), r => (int)r["categoryId"] == categoryId);
        }
    }
}
