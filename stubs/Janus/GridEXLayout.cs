// Stand-in for the commercial Janus GridEX layout: parses the designer's layout XML into tables and
// columns; only the members LabScheduler's UI calls.
using System.Collections.Generic;
using System.Xml;

namespace Janus.Windows.GridEX
{
    /// <summary>
    /// The designer's grid layout, held as the GridEX layout XML.
    /// </summary>
    public class GridEXLayout
    {
        /// <summary>
        /// Gets or sets the layout XML (GridEXLayoutData/RootTable/Columns, ChildTables).
        /// </summary>
        public string LayoutString { get; set; }

        internal GridEXTable ParseRootTable()
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(LayoutString);
            XmlElement root = document.DocumentElement["RootTable"];
            return root == null ? new GridEXTable() : ParseTable(root);
        }

        private static GridEXTable ParseTable(XmlElement element)
        {
            GridEXTable table = new GridEXTable();
            table.DataMember = Text(element, "DataMember");
            foreach (XmlElement column in Children(element["Columns"]))
            {
                table.Columns.Add(new LayoutColumn
                {
                    Key = Text(column, "Key"),
                    Caption = Text(column, "Caption"),
                    DataMember = Text(column, "DataMember"),
                    Position = int.Parse(Text(column, "Position") ?? "0"),
                    Visible = Text(column, "Visible") != "False",
                    NoEdit = Text(column, "EditType") == "NoEdit",
                    Bound = Text(column, "Bound") != "False",
                    CardCaption = Text(column, "CardCaption") == "True",
                    CheckBox = Text(column, "ColumnType") == "CheckBox",
                    Width = int.Parse(Text(column, "Width") ?? "0")
                });
            }
            table.Columns.Sort((a, b) => a.Position.CompareTo(b.Position));
            foreach (XmlElement child in Children(element["ChildTables"]))
            {
                table.ChildTables.Add(ParseTable(child));
            }
            return table;
        }

        private static IEnumerable<XmlElement> Children(XmlElement parent)
        {
            if (parent == null)
            {
                yield break;
            }
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node is XmlElement)
                {
                    yield return (XmlElement)node;
                }
            }
        }

        private static string Text(XmlElement parent, string name)
        {
            XmlElement child = parent[name];
            return child == null ? null : child.InnerText;
        }
    }

    /// <summary>
    /// One level of the grid: its layout columns, the relation or table it binds to, its child levels.
    /// </summary>
    public class GridEXTable
    {
        internal readonly List<LayoutColumn> Columns = new List<LayoutColumn>();

        /// <summary>
        /// Gets or sets the data set relation (for a child level) this level's rows come from.
        /// </summary>
        public string DataMember { get; set; }

        /// <summary>
        /// Gets the child levels, from the layout's ChildTables.
        /// </summary>
        public List<GridEXTable> ChildTables { get; } = new List<GridEXTable>();

        internal List<LayoutColumn> ShownColumns
        {
            get { return Columns.FindAll(c => c.Visible || c.CardCaption); }
        }
    }

    /// <summary>
    /// One column of a layout table, as the layout XML describes it.
    /// </summary>
    internal class LayoutColumn
    {
        public string Key;
        public string Caption;
        public string DataMember;
        public int Position;
        public bool Visible;
        public bool NoEdit;
        public bool Bound;
        public bool CardCaption;
        public bool CheckBox;
        public int Width;
    }
}
