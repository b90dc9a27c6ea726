using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSystemObjectsModifyDateReadPreprocess : BaseSearchAstDelegate<TSqlSingleNameExpr, TSqlPreProcessContext>
    {
        /// <summary>
        /// Compared after delimiters are stripped and without regard to case.
        /// </summary>
        private const string ModifyDateColumn = "MODIFY_DATE";

        /// <summary>
        /// Returns without effect when the root is not a compound or there is no resolver.
        /// </summary>
        public static void RecordSourceFacts(IAst root, IDecorable instance, IAnsiSymbolResolver resolver)
        {
            if (root is not ICompound compound ||
                resolver is null)
            {
                return;
            }

            // Every nested select body is handled on its own; OwnModifyDateQualifiers does not
            // enter nested bodies, so each reference is attributed only to the body it belongs to.
            foreach (SqlSelectBody selectBody in compound.DescendentCompounds().OfType<SqlSelectBody>())
            {
                foreach (string qualifier in OwnModifyDateQualifiers(selectBody))
                {
                    foreach (string sourceObject in SystemObjectsCatalogUnion.Sources)
                    {
                        if (SystemCatalogSourceDeclaration.DeclaresSource(selectBody, sourceObject, qualifier, resolver))
                        {
                            TSqlDecorations.SetSystemCatalogStandInSource(selectBody, sourceObject, instance);
                        }
                    }
                }
            }
        }

        protected override void EnterNodeLogic(TSqlSingleNameExpr node, TSqlPreProcessContext ctx)
        {
            // Names other than MODIFY_DATE are ignored before any symbol lookup happens.
            if (!IsModifyDateReference(node))
            {
                return;
            }

            string stand_in = ResolveStandInSource(node, ctx);
            if (string.IsNullOrEmpty(stand_in))
            {
                return;
            }

            // This can be null; the decoration is only written once a select body is found.
            SqlSelectBody? selectBody = ctx.GetParents()
                .FirstOfType<SqlSelectBody>(ctx);

            if (!SystemCatalogSourceDeclaration.DeclaresSource(
                    selectBody, stand_in, ColumnQualifier(ctx), ctx.SymbolResolver))
            {
                return;
            }

            if (selectBody is not null)
            {
                TSqlDecorations.SetSystemCatalogStandInSource(selectBody, stand_in, ctx.ItemInstance);
            }
        }

        /// <summary>
        /// For o.MODIFY_DATE this gives "o"; a bare MODIFY_DATE gives an empty qualifier.
        /// </summary>
        private static string ColumnQualifier(TSqlPreProcessContext ctx)
        {
            return ctx.Parent is TSqlQualifiedNameExpr qualified
                ? QualifierOf(qualified)
                : string.Empty;
        }

        private static string QualifierOf(TSqlQualifiedNameExpr qualified)
            => qualified.Left.GetName(NameFormat.Original) ?? string.Empty;

        private static IEnumerable<string> OwnModifyDateQualifiers(SqlSelectBody selectBody)
        {
            // An iterative depth-first walk over the body's own children.
            Stack<Compound> pending = new(selectBody.Children());
            while (pending.Count > 0)
            {
                Compound node = pending.Pop();
                switch (node)
                {
                    // Nested select bodies are skipped entirely, so their references are left to
                    // their own pass.
                    case SqlSelectBody:
                        continue;

                    // The walk does not continue below a matched qualified name, so its right-hand
                    // single name is not yielded again as an unqualified reference.
                    case TSqlQualifiedNameExpr qualified when IsModifyDateReference(qualified.Right):
                        yield return QualifierOf(qualified);
                        continue;

                    case TSqlSingleNameExpr single when IsModifyDateReference(single):
                        yield return string.Empty;
                        continue;
                }

                foreach (Compound child in node.Children())
                {
                    pending.Push(child);
                }
            }
        }

        private static bool IsModifyDateReference(TSqlSingleNameExpr node)
        {
            string columnName = CommonUtils.StripIdentifierDelimiters(
                node.GetName(NameFormat.Original));
            // Delimiters are stripped and case is ignored, so [modify_date] also matches.
            return ModifyDateColumn.Equals(columnName, StringComparison.OrdinalIgnoreCase);
        }

        private static string ResolveStandInSource(TSqlSingleNameExpr node, TSqlPreProcessContext ctx)
        {
            // When the name sits inside a qualified name, the whole qualified resolved name is
            // looked up instead, so the qualifier is taken into account.
            string resolutionName = node.GetName(NameFormat.Resolved);
            if (ctx.Parent is TSqlQualifiedNameExpr qualified)
            {
                resolutionName = qualified.GetName(NameFormat.Resolved);
            }

            // The lookup goes from column symbol to its parent and then to a DDL symbol; a miss at
            // any step yields null.
            IDdlSymbol? declaringTable = (ctx.SymbolResolver
                .GetSymbol<IColumnSymbol>(resolutionName) as ISymbolWithParent)
                ?.Parent as IDdlSymbol;

            if (declaringTable is null)
            {
                return string.Empty;
            }

            string sourceObjectName = SystemObjectsCatalogUnion.SourceObjectNameOf(declaringTable);
            if (!SystemObjectsCatalogUnion.StandsInFor(sourceObjectName))
            {
                return string.Empty;
            }

            return sourceObjectName;
        }
    }
}
