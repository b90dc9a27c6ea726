/*
 * Builds the node that pairs table options with an optional list of alter options.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterTableTableAlterOptions::
    //    Options! AlterTableSequenceAlterOptions?=>tableAlterOptionsSequence;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterTableTableAlterOptions AlterTableTableAlterOptions(TdOptions tableOptions = default, TdAlterTableSequenceAlterOptions alterOptions = default)
        {
            // A null tableOptions is replaced by an Options node built with default options, so
            // that slot is always filled. The alter-options list, which can come from
            // AlterTableSequenceAlterOptions, is wrapped with Option.New.
            return CreateAlterTableTableAlterOptions(
                 tableOptions is null ? Instance.Options(options:default) : tableOptions,
                 Option.New(alterOptions)
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterTableTableAlterOptions CreateAlterTableTableAlterOptions(TdOptions tableOptions, Option<TdAlterTableSequenceAlterOptions> alterOptions)
        {
            return new TdAlterTableTableAlterOptions(tableOptions,alterOptions);
        }
	}
}
