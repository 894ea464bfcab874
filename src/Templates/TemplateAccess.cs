using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using NorroRio.Constants;
using NorroRio.Models;

namespace NorroRio.Templates
{
    /// <summary>
    /// The pages each template holds, from the table TemplatePages.txt that ships inside the add-in:
    /// one tab-separated line per page (university, template type, document type, page, order,
    /// sub-template), after a header line.
    /// </summary>
    internal static class TemplateAccess
    {
        static readonly Lazy<List<string[]>> rows = new Lazy<List<string[]>>(readRows);

        /// <summary>
        /// The pages of the template, sorted by their order when ordered is true, else as the
        /// table lists them.
        /// </summary>
        internal static List<TemplateRelationshipModel> getTemplateRelationshipModelList(Universities university, TemplateTypes templateType, DocumentTypes documentType, bool ordered)
        {
            var pages = new List<TemplateRelationshipModel>();
            foreach (string[] row in rows.Value)
            {
                if (row[0] == university.ToString() && row[1] == templateType.ToString() && row[2] == documentType.ToString())
                {
                    pages.Add(new TemplateRelationshipModel
                    {
                        PageID = (PageIDs)Enum.Parse(typeof(PageIDs), row[3]),
                        Order = int.Parse(row[4]),
                        SubTemplateID = (TemplateRelationshipModel.SubTemplateIDs)Enum.Parse(typeof(TemplateRelationshipModel.SubTemplateIDs), row[5])
                    });
                }
            }
            return ordered ? pages.OrderBy(page => page.Order).ToList() : pages;
        }

        static List<string[]> readRows()
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorroRio.Templates.TemplatePages.txt"))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd().Split('\n')
                    .Skip(1)
                    .Select(line => line.TrimEnd('\r'))
                    .Where(line => line != "")
                    .Select(line => line.Split('\t'))
                    .ToList();
            }
        }
    }
}
