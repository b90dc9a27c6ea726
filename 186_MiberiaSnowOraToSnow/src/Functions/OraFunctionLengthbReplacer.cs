/*
 * Replaces LENGTHB(x), matched case-insensitively by name, with OCTET_LENGTH and passes the
 * argument list through Copy. The new call gets a FunctionDefMayVary issue placed below it.
 */
namespace Miberia.Snow.OraToSnow.Functions
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Assessment.Decorations;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using Miberia.Ora.Sql.Ast;

    /// <summary>
    /// Replaces LENGTHB function name invocations.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraFunctionLengthbReplacer :
        OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        private const string Lengthb = "LENGTHB";
        private const string OctetLength = "OCTET_LENGTH";

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context) =>
            node.GetFunctionName().Equals(Lengthb, StringComparison.OrdinalIgnoreCase);

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var octetLengthName = Sql.SingleNameExpr(Sql.Ident(OctetLength));
            var transformed = Sql.FunctionExpr(octetLengthName, node.ArgumentList.Copy(null, ctx));
            EwiProcessor.AddEwiDecoration(transformed, ctx, IssueName.FunctionDefMayVary, CommentPos.Below);
            // Records the status on ctx.OriginalNode rather than the incoming node. The cast
            // throws if that original node is not a SqlFunctionExpr.
            AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode, ctx.ItemInstance, Miberia.Snow.Assessment.FunctionMigrationStatus.Transformation);
            return transformed;
        }
    }
}
