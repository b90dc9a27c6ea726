using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSystemTablesReplacer : OraSingleReplaceAstDelegate<OraNameObjectReference, SqlTableFactor, OraToSnowContext>
    {
        private readonly ISystemCatalogMapper mapper;
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(OraNameObjectReference node, OraToSnowContext ctx)
        {
            // Semantic match: the resolver has already analyzed the schema and
            // confirmed this name denotes an Oracle built-in.
            IDdlSymbol? resolved = ctx.SymbolResolver
                .GetSymbol<IDdlSymbol>(node.Name.GetName(NameFormat.Regular));
            if (resolved is not null
                && mapper.IsBuiltinViewOrTable(resolved)
                && mapper.EquivalenceMapping.ContainsKey(resolved.ObjectName))
            {
                return true;
            }

            // Lexical fallback when the symbol could not be resolved.
            string objectName = CommonUtils.StripIdentifierDelimiters(node.Name.GetName(NameFormat.Unqualified));
            // The lexical fallback needs the enclosing SELECT's recorded built-in name; with no
            // SELECT ancestor there is nothing to compare against and the match fails.
            SqlSelectBody? selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
            string? usedObject = selectBody is null
                ? null
                : OraDecorations.GetDecorationUsedBuiltInViewOrTable(selectBody, ctx.ItemInstance);
            if (mapper.EquivalenceMapping.ContainsKey(objectName))
            {
                // A name in the mapping only counts when it equals the object recorded on the
                // SELECT, so a user table that shares a catalog name is left untouched; an empty
                // recorded name never matches.
                return objectName.Equals(
                    CommonUtils.StripIdentifierDelimiters(usedObject ?? string.Empty),
                    StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        protected override SqlTableFactor NewNode(OraNameObjectReference node, OraToSnowContext ctx)
        {
            // Use the resolved symbol's `ObjectName` for the mapping lookup when
            // available. The mapper's keys are canonical Oracle names, and a
            // resolved symbol carries the canonical name even when the source AST
            // spells the reference with different casing or quoting.
            string lookupKey = ctx.SymbolResolver
                .GetSymbol<IDdlSymbol>(node.Name.GetName(NameFormat.Regular))?.ObjectName
                ?? CommonUtils.StripIdentifierDelimiters(node.Name.GetName(NameFormat.Unqualified));
            // With no mapping the node is rebuilt unchanged, keeping the original name and
            // options, so an unmapped name passes through as is.
            if (!mapper.TryGetMapping(lookupKey, out ISystemCatalogMapper.ObjectMapping? mapping) || mapping is null)
            {
                return Sql.TableOrQueryFactor(node.Name, node.Options);
            }

            // Some catalog names map to a warehouse view spanning more than the current schema, so
            // those are wrapped in a filtered subquery instead of renamed in place.
            SqlTableFactor replacement = OraSystemCatalogMapper.IsScopedThroughDerivedTable(lookupKey)
                ? BuildCurrentSchemaIndexesFactor(node, mapping, ctx)
                : Sql.TableOrQueryFactor(Sql.SimpleName(mapping.TargetObject), node.Options);

            if (mapping.HasIssue)
            {
                // The issue decoration goes on the replacement node, so it reaches the output
                // whichever form was built.
                this.EwiProcessor.AddEwiDecoration(replacement, ctx, mapping.Issue!);
            }

            return replacement;
        }

        // Builds `(SELECT * FROM <target> WHERE <current schema predicate>)` so the
        // replacement view is restricted to the current schema. When the original
        // reference has no alias, the original object name is kept as the
        // correlation name of the derived table.
        private static SqlDerivedTableFactor BuildCurrentSchemaIndexesFactor(
            OraNameObjectReference node,
            ISystemCatalogMapper.ObjectMapping mapping,
            OraToSnowContext ctx)
        {
            // Assumes an OraSelectBody ancestor exists; the null-forgiving operator means a
            // missing one fails inside the predicate builder.
            SqlExpr currentSchemaPredicate = OraSelectBodyReplacer.BuildCurrentSchemaPredicate(
                ctx.GetParents().FirstOfType<OraSelectBody>(ctx)!,
                ctx);

            SqlFromClause fromClause = Sql.FromClause(
                true,
                Sequence.Create<SqlFromElement, SqlComma>(
                    Sql.TableOrQueryFactor(Sql.SimpleName(mapping.TargetObject), null)));

            SqlSelect select = Sql.Select(
                Sql.SelectBody(
                    null,
                    Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr("*")),
                    Sequence.Create<SqlSelectBodyClause>(
                        fromClause,
                        Sql.WhereClause(currentSchemaPredicate))));

            Sequence<ISqlTableFactorOption>? options = node.Options;
            // Without an alias, outer column references qualified by the Oracle name would lose
            // their target, so that name becomes the derived table's correlation name ahead of the
            // existing options.
            if (node.GetTableAlias() is null)
            {
                ISqlTableFactorOption correlationOption = Sql.AsCorrelationName(
                    false,
                    Sql.SimpleName(node.Name.GetName(NameFormat.Unqualified)));
                options = TableFactorOptionEmitter.CreateSequence(
                    [correlationOption, .. node.Options]);
            }
            return Sql.DerivedTableFactor(Sql.SubQuery(select, true, true), options);
        }

        /// <summary>
        /// Every instance shares the same mapper singleton.
        /// </summary>
        public OraSystemTablesReplacer()
            => this.mapper = OraSystemCatalogMapper.Instance;
    }
}
