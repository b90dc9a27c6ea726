/*
 * Rebuilds a script unit without the statements that the remove-or-comment manager flags for
 * removal. The statements that remain go to the identity-column converter, and its returned list
 * becomes the unit's statements. Always reports success.
 */
using System.Linq;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public static class TdsToPythonUnitTransformationProvider
    {
        public static bool TransformStatementSequence(
            TdsUnit node,
            T12ToSnowReplacerContext ctx,
            TdIdentityColumnConverter identityColumnConverter,
            out TdsUnit result)
        {
            // The copied builder starts with no statements until the converter's list is set.
            var builder = new TdsUnit.Builder(node)
            {
                Stats = null
            };

            var statements = node.Stats
                .Where(s => !RemoveOrCommentStatManager.Instance.HasToBeRemoved(s))
                .ToList();

            builder.Stats = identityColumnConverter.AddSequenceStatAndModifyCreateTable(node, statements, ctx);
            result = builder.Build();
            return true;
        }
    }
}
