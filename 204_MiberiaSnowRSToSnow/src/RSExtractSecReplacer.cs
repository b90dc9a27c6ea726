/*
 * Rewrites an EXTRACT call whose date part is SEC and that has a FROM source into a copy of the
 * same call. In the copy, the first argument is rebuilt so its date part is a bare identifier. It
 * inherits the SEC pattern check and the date-part text lookup from the shared base.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSExtractSecReplacer : RSExtractSecReplacerBase
    {
        [ImportingConstructor]
        public RSExtractSecReplacer(IPgExtractBuilder extractBuilder)
            : base(extractBuilder)
        {
        }

        /// <summary>
        /// One step above the Medium priority given to the timestamp-difference SEC replacer.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium + 1;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            return TryGetSecInnerExpr(node, out _, out _);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // NewNode repeats the base pattern check itself and returns the node unchanged when
            // the pattern fails or yields no composite argument.
            if (!TryGetSecInnerExpr(node, out var innerExpr, out var compositeArgument) || compositeArgument == null)
            {
                return node;
            }

            return CreatePassThroughExtract(node, compositeArgument, ctx);
        }

        private SqlFunctionExpr CreatePassThroughExtract(SqlFunctionExpr node, SqlCompositeArgument compositeArgument, RSToSnowContext ctx)
        {
            // The text comes from the extract builder and already matched SEC case-insensitively,
            // so it may be "sec" or "Sec" as written.
            var dateParts = GetDatePartText(compositeArgument);
            // The composite argument is copied with the date-part text supplied as a plain
            // single-name identifier argument.
            var args = new List<SqlArgumentBase>
            {
                compositeArgument.Copy(null, Sql.Argument(
                    Sql.SingleNameExpr(Sql.Ident(dateParts))), null, ctx)
            };

            var arguments = Sql.ArgumentList(args, default);

            // The function node is copied with an argument list holding only the rebuilt composite
            // argument.
            return node.Copy(null, arguments, ctx);
        }
    }
}
