/*
 * After the children of a procedure definition are visited, records the heading's
 * schema-qualified, unquoted name under BuiltInPackagesInsideProcedures when a built-in package
 * call raised the context flag.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraProcedureDefinitionVisitor : SqlBaseCreateProcedureVisitor<OraPlProcedureDefinition, OraPreConversionAssessmentContext>
    {
        protected override void AfterChildren(OraPlProcedureDefinition node, OraPreConversionAssessmentContext ctx)
        {
            if (ctx.HasBuiltInPackages)
            {
                var fullName = node.Heading.Name.GetName(NameFormat.WithSchemaAndNoQuotes);
                SourceCalculator.Add("BuiltInPackagesInsideProcedures", fullName);
            }

            // The flag is reset whether or not it was set, so the next procedure starts clean.
            ctx.HasBuiltInPackages = false;
        }
    }
}
