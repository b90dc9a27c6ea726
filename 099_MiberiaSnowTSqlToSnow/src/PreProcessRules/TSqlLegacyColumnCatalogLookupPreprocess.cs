using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Folds the legacy <c>sys.all_columns</c> ordinal and name lookup into the column catalog view the query already consults:
    /// the ordinal reads now name that view's <c>ORDINAL_POSITION</c> and the name lookup becomes its filter.
    /// Depending on the recognized shape, the object catalog join is either kept or dropped together with its relation
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlLegacyColumnCatalogLookupPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
    {
        /// <summary>
        /// Nothing is decorated unless the select body matches the recognised legacy column lookup
        /// shape.
        /// </summary>
        protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            var shape = LegacyColumnCatalogLookupShape.TryRecognize(node, ctx.SymbolResolver);
            if (shape == null)
            {
                return;
            }

            foreach (var reference in shape.OrdinalReferences)
            {
                TSqlDecorations.SetColumnCatalogLookupRole(reference, ctx.ItemInstance, ColumnCatalogLookupRole.OrdinalPosition);
            }

            // The object catalog is kept here: its join is marked as an id pairing and the method
            // returns before the drop path runs.
            if (!shape.DropsObjectCatalog)
            {
                // The object catalog join is kept as an id pairing
                Decorations.SetLegacyCatalogJoinPredicateKind(shape.IdJoin, LegacyCatalogJoinPredicateKind.IdJoin, ctx.ItemInstance);
                Decorations.SetLegacyCatalogJoinPredicateKind(shape.IdJoin.Left, LegacyCatalogJoinPredicateKind.IdJoin, ctx.ItemInstance);
                Decorations.SetLegacyCatalogJoinPredicateKind(shape.IdJoin.Right, LegacyCatalogJoinPredicateKind.IdJoin, ctx.ItemInstance);

                // The name lookup records the column name it compares, and its column read is replaced
                if (shape.NameLookup is { } nameLookupOnSurvivingCatalog
                    && shape.NameLookupColumnOperand() is TSqlQualifiedNameExpr surviving)
                {
                    // Delimiters are stripped so a bracketed qualifier and a plain one record the
                    // same alias.
                    var normalizedName = CommonUtils.StripIdentifierDelimiters(surviving.Left.GetName(NameFormat.Default));
                    TSqlDecorations.SetColumnCatalogLookupNameAlias(nameLookupOnSurvivingCatalog, ctx.ItemInstance, normalizedName);
                    TSqlDecorations.SetColumnCatalogLookupRole(surviving, ctx.ItemInstance, ColumnCatalogLookupRole.Replaced);
                }

                // Returning here keeps the drop path below from also replacing the id join sides.
                return;
            }

            // The object catalog is dropped: its id join sides are replaced and only
            // the column catalog side of the join or FROM is kept
            TSqlDecorations.SetColumnCatalogLookupRole(shape.IdJoin.Left, ctx.ItemInstance, ColumnCatalogLookupRole.Replaced);
            TSqlDecorations.SetColumnCatalogLookupRole(shape.IdJoin.Right, ctx.ItemInstance, ColumnCatalogLookupRole.Replaced);

            // With an explicit join, the join records which side holds the column catalog;
            // otherwise the FROM element records its position.
            if (shape.Join is { } join)
            {
                TSqlDecorations.SetColumnCatalogLookupKeptJoinSide(join, ctx.ItemInstance, shape.ColumnCatalogIsJoinedSource);
            }
            else if (node.FromClause is { } from)
            {
                TSqlDecorations.SetColumnCatalogLookupKeptFromElement(from, ctx.ItemInstance, shape.ColumnFactorPosition(from));

                // A cross joined FROM carries no join to drop, so the predicate over the
                // removed relation is decorated to leave with the rest of it instead
                Decorations.SetShouldBeRemoved(shape.IdJoin, ctx.ItemInstance);
            }

            if (shape.NameLookup is { } nameLookupOnSurvivingCatalogFilter
                && shape.NameLookupColumnOperand() is { } nameLookupColumnOperand)
            {
                // On the drop path the alias is the shape's column alias, unlike the kept path,
                // which takes it from the operand's qualifier.
                TSqlDecorations.SetColumnCatalogLookupNameAlias(nameLookupOnSurvivingCatalogFilter, ctx.ItemInstance, shape.ColumnAlias);
                TSqlDecorations.SetColumnCatalogLookupRole(nameLookupColumnOperand, ctx.ItemInstance, ColumnCatalogLookupRole.Replaced);
            }
        }
    }
}
