using NorroRio.Constants;

namespace NorroRio.Models
{
    /// <summary>
    /// One page of a template: the page, its place in the template and the caption list it holds.
    /// </summary>
    public class TemplateRelationshipModel
    {
        /// <summary>
        /// Nothing comes first, so a page that holds no caption list has the default value.
        /// </summary>
        public enum SubTemplateIDs { Nothing, TableOfFigures, TableOfTables, TableOfMaps }

        public PageIDs PageID { get; set; }
        public int Order { get; set; }
        public SubTemplateIDs SubTemplateID { get; set; }
    }
}
