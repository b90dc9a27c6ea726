namespace Miberia.Snow.T12ToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.T12Data.Sql.Ast;

    /// <summary>
    /// Define BatchReferencesSpecification Replacer.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdBatchReferencesSpecificationReplacer : TdSingleReplaceAstDelegate<TdBatchReferencesSpecification, SqlReferencesSpecification, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Perform the creation of new nodes to be used to replace the original node
        /// </summary>
        /// <param name="node">The original <see cref="TdBatchReferencesSpecification"/> node</param>
        /// <param name="ctx">The transformation context.</param>
        /// <returns><see cref="SqlReferencesSpecification"/> node created.</returns>
        protected override SqlReferencesSpecification NewNode(
            TdBatchReferencesSpecification node,
            T12ToSnowReplacerContext ctx)
        {
            // Only the referenced table, its columns and the options are carried over into the
            // plain references specification.
            return new SqlReferencesSpecification.Builder()
            {
                ReferencedTableAndColumns = node.ReferencedTableAndColumns,
                Options = node.Options
            }.Build();
        }
    }
}
