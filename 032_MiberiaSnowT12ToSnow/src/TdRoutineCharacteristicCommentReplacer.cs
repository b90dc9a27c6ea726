/*
 * Matches four kinds of routine characteristic and gives each a readable clause name in the local
 * context. NewNode then returns null for every matched node, so no replacement node is built.
 * IsApplicable fills the local context, and NewNode receives it by ref.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdRoutineCharacteristicCommentReplacer : TdSingleReplaceAstDelegate<ISqlRoutineCharacteristic, ISqlRoutineCharacteristic, T12ToSnowReplacerContext, CommentRoutineCharacteristicsLocalContext>
    {
        protected override bool IsApplicable(ISqlRoutineCharacteristic node, T12ToSnowReplacerContext context, out CommentRoutineCharacteristicsLocalContext localCtx)
        {
            // The default local context starts with an empty name. A node that matches no case
            // keeps that empty name.
            localCtx = default;

            switch (node)
            {
                case TdCollationInvoker:
                    localCtx.NodeName = "COLLATION INVOKER";
                    break;
                case SqlRightClause:
                    localCtx.NodeName = "SQL SECURITY";
                    break;
                case SqlContainsOrNoSQL:
                    localCtx.NodeName = "CONTAINS SQL";
                    break;
                case SqlSpecificName:
                    localCtx.NodeName = "SPECIFIC FUNCTION NAME";
                    break;
            }

            // Any characteristic type outside the four cases has no name, so it is not applicable
            // and stays as it is.
            return !string.IsNullOrEmpty(localCtx.NodeName);
        }

        protected override ISqlRoutineCharacteristic NewNode(ISqlRoutineCharacteristic node, T12ToSnowReplacerContext ctx, ref CommentRoutineCharacteristicsLocalContext localCtx)
            => null;
    }
}
