/*
 * Builds rows for the database-link table of the readme. It takes object references from the
 * injected calculator, keeps only those whose referenced element type is "CREATE DATABASE LINK",
 * and maps each one to a row naming the link and the code unit that refers to it.
 */
using Miberia.Snow.Assessment;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    [Export(typeof(IReadmeTableCalculator))]
    public class OraDbLinkReferencesTableCalculator : BaseReadmeTableCalculator
    {
        private readonly IObjectReferenceCalculator referenceCalculator;

        [ImportingConstructor]
        public OraDbLinkReferencesTableCalculator(IAssessmentConfigurationProvider provider, IObjectReferenceCalculator referenceCalculator)
            : base(provider)
        {
            this.referenceCalculator = referenceCalculator;
        }

        /// <summary>
        /// The index comes from the template only when it is an OraReadmeTemplateInformation; any
        /// other template gives -1.
        /// </summary>
        public override int TableIndex => TemplateInformation is OraReadmeTemplateInformation readmeTemplate ? readmeTemplate.DatabaseLinksTableIndex : -1;

        public override IEnumerable<IMarkdownTableItem> GetTableItems(IAssessmentModeModel model)
        {
            // The type match uses string.Equals, so it is ordinal and case-sensitive, and the
            // query is lazy, so references are fetched only when the caller enumerates the result.
            return referenceCalculator.GetObjectReferences(true)
                .Where(reference => reference.ReferencedElementType.Equals("CREATE DATABASE LINK"))
                .Select(reference => new DatabaseLinkReferencesTableItem
                {
                    DbLinkName = reference.ReferencedElementDatabase,
                    ReferencingCodeUnitType = reference.CallerCodeUnit,
                    ReferencingCodeUnitSchema = reference.CallerCodeUnitSchema,
                    ReferencingCodeUnitName = reference.CallerCodeUnitName,
                    References = reference.ReferencedElementFullName
                });
        }
    }
}
