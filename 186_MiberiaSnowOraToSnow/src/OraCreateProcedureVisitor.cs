/*
 * After the children of a CREATE PROCEDURE node are visited, records the procedure's
 * schema-qualified, unquoted name under BuiltInPackagesInsideProcedures if a built-in package call
 * raised the context flag during that walk.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCreateProcedureVisitor : BaseAssessmentVisitor<SqlCreateProcedure, OraPreConversionAssessmentContext>
    {
        protected override void AfterChildren(SqlCreateProcedure node, OraPreConversionAssessmentContext ctx)
        {
            if (ctx.HasBuiltInPackages)
            {
                var fullName = node.SchemaQualifiedRoutineName.GetName(NameFormat.WithSchemaAndNoQuotes);
                SourceCalculator.Add("BuiltInPackagesInsideProcedures", fullName);
            }

            // The flag is reset whether or not it was set, so a flag raised in one procedure does
            // not carry into the next.
            ctx.HasBuiltInPackages = false;
        }
    }
}
