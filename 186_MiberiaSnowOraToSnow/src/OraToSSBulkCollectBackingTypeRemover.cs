/*
 * Drops Oracle collection and record type declarations that back BULK COLLECT INTO targets when
 * the output is a Snow script. Each matched declaration is replaced with no nodes. A declaration
 * matches only when three things hold: the target is a script, the context holds a set of
 * bulk-collect targets, and that set reports the type name as a backing or aggregate backing type.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSBulkCollectBackingTypeRemover
        : OraMultiReplaceAstDelegate<SqlDeclarationItemWithSemiColon, SqlDeclarationItemWithSemiColon, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
        {
            if (!context.IsSnowScriptTarget())
            {
                return false;
            }

            var targets = context.BulkCollectIntoTargets;

            if (targets == null)
            {
                return false;
            }

            // Only collection and record type definitions produce a name. Any other declaration
            // item gives null, which fails the final check.
            string typeName = node.Item switch
            {
                OraPlCollectionTypeDefinition col => col.TypeName?.GetName(NameFormat.Formated),
                OraPlRecordTypeDefinition rec => rec.TypeName?.GetName(NameFormat.Formated),
                _ => null
            };

            return !string.IsNullOrEmpty(typeName)
                && (targets.IsBackingType(typeName) || targets.IsAggregateBackingType(typeName));
        }

        protected override SqlDeclarationItemWithSemiColon[] NewNodes(
            SqlDeclarationItemWithSemiColon node,
            OraToSnowContext ctx)
        {
            // Returning an empty array removes the declaration from the output instead of
            // replacing it.
            return Array.Empty<SqlDeclarationItemWithSemiColon>();
        }
    }
}
