/*
 * Counts Oracle database-link references for the assessment. Each distinct link name is counted
 * once under "ReferencedLinkedDatabases", and each distinct linked object name once under
 * "ObjectsReferencedViaLinkedDatabases". The context's two sets remember what was already seen
 * across visits.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraAtDbLinkNameVisitor : BaseAssessmentVisitor<OraAtDbLinkName, OraPreConversionAssessmentContext>
    {
        protected override void VisitLogic(OraAtDbLinkName node, OraPreConversionAssessmentContext ctx)
        {
            // The right-hand side is the link alone; the whole node's name is the object together
            // with its link.
            var databaseLink = node.Right.GetName(Miberia.AnsiSql.AST.NameFormat.Normal);
            var objectNameWithLink = node.GetName(Miberia.AnsiSql.AST.NameFormat.Normal);

            //Unique database link names
            if (!ctx.UniqueReferencedDbLinkNames.Contains(databaseLink))
            {
                // Counted only on first sight, so two objects reached over the same link raise
                // this total by 1 but the objects total by 2.
                this.SourceCalculator.Add("ReferencedLinkedDatabases", 1);
                ctx.UniqueReferencedDbLinkNames.Add(databaseLink);
            }

            //Unique objects linked to a database
            if (!ctx.UniqueDatabaseLinkedObjects.Contains(objectNameWithLink))
            {
                this.SourceCalculator.Add("ObjectsReferencedViaLinkedDatabases", 1);
                ctx.UniqueDatabaseLinkedObjects.Add(objectNameWithLink);
            }
        }
    }
}
