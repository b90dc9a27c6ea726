/*
 * Turns a generated-as-identity column clause into a Snowflake identity column option that carries
 * ORDER and a parenthesized (seed, increment) pair. Replace first takes the common sequence
 * options from either the Oracle-style identity or the standard one. GetSeed and GetIncrement then
 * each search that option list and fall back to the literal 1 when the list is null or has no
 * matching option. For example, START WITH 100 INCREMENT BY 5 gives (100, 5) ORDER, and a bare
 * identity clause gives (1, 1) ORDER.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.AnsiToSnow
{
    /// <summary>
    /// This class provides a mechanism to translate a <see cref="SqlGeneratedClause"/> into a Snowflake's
    /// identity column option with <see cref="SqlOrderIdentityOption"/>
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class SqlGeneratedAsIdentityClauseReplacer : BaseReplaceAstDelegate<SqlGeneratedClause, ISqlColumnDefinitionOption, ToSnowContext>
    {
        protected override bool IsApplicable(SqlGeneratedClause node, ToSnowContext context)
        {
            // Only clauses whose value is a SqlGeneratedAsIdentity instance are matched; other
            // generated clauses are not.
            return node.Value is SqlGeneratedAsIdentity;
        }

        protected override bool Replace(SqlGeneratedClause node, ToSnowContext ctx, out ISqlColumnDefinitionOption result)
        {
            Sequence<ISqlCommonSequenceGeneratorOption>? values;
            // The Oracle-style pattern is tested first, so its IdentitySequence options take
            // precedence. A missing option value leaves values null, which later yields the
            // defaults.
            if (node.Value is OraGeneratedAsIdentity {IdentitySequence: var identitySequenceOptions})
            {
                values = identitySequenceOptions.Value?.CommonSequenceOption;

            }
            else if (node.Value is SqlGeneratedAsIdentity{CommonSequence: var commonSequenceGeneratorOptions})
            {
                values = commonSequenceGeneratorOptions.Value?.CommonSequenceOption;
            }
            else
            {
                values = null;
            }

            var seed = GetSeed(values);

            var increment = GetIncrement(values);

                // Seed comes before increment because the pair is emitted in that order inside the
                // parentheses.
                List<SqlExpr> orderValues =
                    [
                        seed,
                        increment
                    ];
                var orderOptions = Sql.ParenthesizedExpr(orderValues);
                result = Sf.IdentityColumnOption(orderOptions, Sql.Order());
                // Once the clause is applicable, replacement always succeeds, because defaults
                // cover every missing piece.
                return true;
        }

        private SqlLiteralExpr GetSeed(IEnumerable<ISqlCommonSequenceGeneratorOption>? values)
        {
            if (values is null)
                return Sql.SignedNumericLiteral(1, null);
            // The first start-with option of either kind wins. An Oracle start option whose
            // HasValue1 is false falls to the default 1 rather than searching further.
            ISqlCommonSequenceGeneratorOption? seed = values?.FirstOrDefault(item => 
                item is SqlSequenceGeneratorStartWithOption || item is OraIdentityStartWithOption);
            return seed switch
            {
                SqlSequenceGeneratorStartWithOption generatorSeed =>
                    generatorSeed.GeneratorValue.StartValue,
                OraIdentityStartWithOption{StartWithOption.HasValue1: true} oraSeed => oraSeed.StartWithOption.Value1.StartValue,
                _ => Sql.SignedNumericLiteral(1, null)
            };
        }

        private SqlLiteralExpr GetIncrement(IEnumerable<ISqlCommonSequenceGeneratorOption>? values)
        {
            if (values is null)
                return Sql.SignedNumericLiteral(1, null);
            // Only the standard increment-by option is recognized; any other option kind leaves
            // the increment at 1.
            SqlSequenceGeneratorIncrementByOption? increment = values.FirstOrDefault(item =>
                item is SqlSequenceGeneratorIncrementByOption) as SqlSequenceGeneratorIncrementByOption;
            return increment?.GeneratorIncrement.IncrementValue ?? Sql.SignedNumericLiteral(1, null);
        }
    }
}
