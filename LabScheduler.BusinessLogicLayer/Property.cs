using System.Collections.Generic;

namespace LabScheduler.BusinessLogicLayer {
    /// <summary>
    /// represents a Resource Property
    /// </summary>
    public class Property {
        /// <summary>
        /// Only the value can change after construction; id and name are fixed.
        /// </summary>
        private int _id;
        private string _name;
        private string _value;

        /// <summary>
        /// Creates a new Resource Property
        /// </summary>
        /// <param name="id">Property Id</param>
        /// <param name="name">Property Name</param>
        /// <param name="value">Property Value</param>
        public Property(int id, string name, string value) {
            _id = id;
            _name = name;
            _value = value;
        }

        /// <summary>
        /// Returns the property Id
        /// </summary>
        public int Id {
            get {
                return _id;
            }
        }

        /// <summary>
        /// Returns the property Name
        /// </summary>
        public string Name {
            get {
                return _name;
            }
        }

        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public string Value {
            get {
                return _value;
            }
            set {
                _value = value;
            }
        }
    }

    /// <summary>
    /// Collection of properties
    /// </summary>
    public class PropertyCollection : System.Collections.CollectionBase {
        /// <summary>
        /// Adds a property to the collection
        /// </summary>
        /// <param name="property">Property to be added</param>
        /// <returns>Returns the index the property was added</returns>
        public int Add(Property property) {
            // The returned index counts from zero in insertion order.
            return base.List.Add(property);
        }
    }
}
