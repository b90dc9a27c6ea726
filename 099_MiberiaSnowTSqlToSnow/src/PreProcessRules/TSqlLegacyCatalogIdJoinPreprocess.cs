/*
 * Recognizes, in each SELECT body, a legacy catalog query that joins an object catalog to a column
 * catalog by id, and decorates its parts for rerouting. LegacyCatalogIdJoinShape.TryRecognize
 * builds the shape from the symbol resolver and the injected catalog mapper, and bodies it rejects
 * are left untouched. All decorations are written against the context's item instance.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Decorates the id joins, kind predicates, name comparisons and projected name reads
    /// of legacy catalog queries so they can be rerouted to the SnowFlake catalog
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlLegacyCatalogIdJoinPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
    {
        /// <summary>
        /// Set once by the importing constructor and used only when recognizing the shape.
        /// </summary>
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlLegacyCatalogIdJoinPreprocess(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            var shape = LegacyCatalogIdJoinShape.TryRecognize(node, ctx.SymbolResolver, systemCatalogMapper);
            if (shape == null)
            {
                return;
            }

            // The object factor gets the key the shape resolved, while the column factor is always
            // pointed at SYS.COLUMNS.
            Decorations.SetLegacyCatalogRerouteKey(shape.ObjectFactor, shape.ObjectCatalogKey, ctx.ItemInstance);
            Decorations.SetLegacyCatalogRerouteKey(shape.ColumnFactor, "SYS.COLUMNS", ctx.ItemInstance);

            // The equality and each of its two operands are tagged IdJoin.
            Decorations.SetLegacyCatalogJoinPredicateKind(shape.IdJoin, LegacyCatalogJoinPredicateKind.IdJoin, ctx.ItemInstance);
            Decorations.SetLegacyCatalogJoinPredicateKind(shape.IdJoin.Left, LegacyCatalogJoinPredicateKind.IdJoin, ctx.ItemInstance);
            Decorations.SetLegacyCatalogJoinPredicateKind(shape.IdJoin.Right, LegacyCatalogJoinPredicateKind.IdJoin, ctx.ItemInstance);

            // A kind predicate that narrows by table type is kept and tagged ObjectKind; otherwise
            // it is marked for removal.
            if (shape.NarrowsByTableType)
            {
                Decorations.SetLegacyCatalogJoinPredicateKind(shape.KindPredicate, LegacyCatalogJoinPredicateKind.ObjectKind, ctx.ItemInstance);
            }
            else
            {
                Decorations.SetShouldBeRemoved(shape.KindPredicate, ctx.ItemInstance);
            }

            foreach (var equality in shape.NameEqualities)
            {
                Decorations.SetLegacyCatalogJoinPredicateKind(equality, LegacyCatalogJoinPredicateKind.NameFold, ctx.ItemInstance);
            }

            foreach (var reference in shape.ProjectedNameReferences)
            {
                Decorations.SetLegacyCatalogJoinPredicateKind(reference, LegacyCatalogJoinPredicateKind.ProjectedName, ctx.ItemInstance);
            }

            // Done last, after the id join tags are in place, for every other qualified name in
            // the body.
            DecorateColumnReferences(node, shape, ctx);
        }

        /// <summary>
        /// Reroutes the qualified name references outside the id join to the catalog their qualifier names
        /// </summary>
        private void DecorateColumnReferences(SqlSelectBody node, LegacyCatalogIdJoinShape shape, TSqlPreProcessContext ctx)
        {
            foreach (var reference in node.Descendants(false).OfType<TSqlQualifiedNameExpr>())
            {
                // The id join operands are skipped so they carry only their IdJoin tag and no
                // reroute key.
                if (reference == shape.IdJoin.Left || reference == shape.IdJoin.Right)
                {
                    continue;
                }

                var qualifier = reference.Left.GetName(NameFormat.Default);
                var key = shape.CatalogKeyForQualifier(qualifier);
                // A qualifier the shape cannot map gives a null or empty key, and the reference is
                // left undecorated.
                if (!string.IsNullOrEmpty(key))
                {
                    Decorations.SetLegacyCatalogRerouteKey(reference, key, ctx.ItemInstance);
                }
            }
        }
    }
}
