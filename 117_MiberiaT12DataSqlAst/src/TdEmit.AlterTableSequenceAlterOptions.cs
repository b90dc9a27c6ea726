/*
 * Builds the node for a comma-separated list of alter-table options. A null list is replaced with
 * Sequence.Empty before the internal factory picks a constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterTableSequenceAlterOptions::
    //    AlterTableAlterOptions^,;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterTableSequenceAlterOptions AlterTableSequenceAlterOptions(Sequence<TdAlterTableAlterOptions, SqlComma> alterOptions = default)
        {
            return CreateAlterTableSequenceAlterOptions(alterOptions is null ? Sequence<TdAlterTableAlterOptions, SqlComma>.Empty : alterOptions);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterTableSequenceAlterOptions CreateAlterTableSequenceAlterOptions(Sequence<TdAlterTableAlterOptions, SqlComma> alterOptions)
        {
            // Only an empty list uses the constructor overload that takes a LocationInfo by
            // reference, passed here as a default value. A list with any items uses the overload
            // without it.
            if(alterOptions.IsEmpty && alterOptions.IsEmpty)
            {
                LocationInfo locationInfo = default(LocationInfo);
                return new TdAlterTableSequenceAlterOptions(alterOptions,ref locationInfo);
            }
            
            return new TdAlterTableSequenceAlterOptions(alterOptions);
        }
    }
}
