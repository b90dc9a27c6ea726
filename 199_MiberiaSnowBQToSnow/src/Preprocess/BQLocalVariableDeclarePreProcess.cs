/*
 * Collects the names declared by DECLARE statements that sit outside a compound statement into the
 * context's collection of names to treat as session variables. Declarations inside compound
 * statements are skipped by IsApplicable.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQLocalVariableDeclarePreProcess : BaseSearchAstDelegate<SqlLocalVariableDeclare, BQToSnowPreProcessContext>
    {
        protected override bool IsApplicable(SqlLocalVariableDeclare node, BQToSnowPreProcessContext ctx)
        {
            return !ctx.InsideCompoundStatement;
        }

        protected override void EnterNodeLogic(SqlLocalVariableDeclare node, BQToSnowPreProcessContext ctx)
        {
            // Every name of a multi-name declaration is added, each in simple-qualified form.
            foreach (var name in node.VariablesNames.Names)
            {
                ctx.ToSessionVariableNames.Add(name.GetName(NameFormat.SimpleQualified));
            }
        }
    }
}
