/*
 * For each select body, asks DefinitionCatalogRead to recognise a definition-catalog read and
 * DefinitionCatalogRewrite to build a rewrite from its object kind and written name. When both
 * succeed, the matched nodes are decorated with the kind, name and signature. A body with no match
 * or no usable rewrite gets no decoration.
 */
#nullable enable

using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Marks a recognised definition-catalog read that has a Snowflake rewrite:
    /// the select body itself when the rewrite does not read the definition
    /// column, the catalog factor, the object-id comparison and the
    /// definition-text references. Recognition and the rewrite live in
    /// <see cref="DefinitionCatalogRead"/> and <see cref="DefinitionCatalogRewrite"/>.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlDefinitionCatalogReadPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
    {
        /// <summary>
        /// Injected through the importing constructor and passed to recognition on every select
        /// body.
        /// </summary>
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlDefinitionCatalogReadPreprocess(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            var read = DefinitionCatalogRead.TryRecognize(node, ctx, systemCatalogMapper);
            if (read is null)
            {
                return;
            }

            // Rejected when no rewrite exists, or when the rewrite does not read the definition
            // column while the select reads more than the definition text.
            if (!DefinitionCatalogRewrite.TryCreate(read.ObjectKind, read.WrittenName, out var rewrite) || rewrite is null
                || (!rewrite.ReadsDefinitionColumn
                    && !read.ReadsNothingButDefinitionText))
            {
                return;
            }

            // The select body itself is marked only when the rewrite does not read the definition
            // column.
            if (!rewrite.ReadsDefinitionColumn)
            {
                TSqlDecorations.SetDefinitionCatalogRead(
                    node, read.ObjectKind, read.WrittenName, read.Signature, ctx.ItemInstance);
            }

            // The catalog factor, the object-id comparison and each definition-text reference are
            // marked in every accepted case.
            TSqlDecorations.SetDefinitionCatalogRead(
                read.CatalogFactor, read.ObjectKind, read.WrittenName, read.Signature, ctx.ItemInstance);
            TSqlDecorations.SetDefinitionCatalogRead(
                read.ObjectIdEquality, read.ObjectKind, read.WrittenName, read.Signature, ctx.ItemInstance);
            foreach (var reference in read.DefinitionTextReferences)
            {
                TSqlDecorations.SetDefinitionCatalogRead(
                    reference, read.ObjectKind, read.WrittenName, read.Signature, ctx.ItemInstance);
            }
        }
    }
}
