/*
 * Abstract base for index definitions that carry an optional index name and a column list, both
 * held in read-only fields that only the constructors set. The constructors fall into two groups:
 * two fill both fields for a normal node, and the rest hand location, text or an atom to the base
 * type to make an error or raw node, leaving both fields at their defaults. Copy forwards its
 * arguments unchanged to the subclass's CopyBaseOrPrimaryIndex, so what a null argument means is
 * decided there.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdBaseOrPrimaryIndex : TdIndexDefinition
    {
        public readonly Option<SqlName> IndexName;
        public readonly  TdMultipleColumns IndexColumns;

        public const string NodeName = "BaseOrPrimaryIndex";

        [ExcludeFromCodeCoverage]
        protected abstract TdBaseOrPrimaryIndex CopyBaseOrPrimaryIndex(Option<SqlName>? indexName, TdMultipleColumns indexColumns, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);


        [ExcludeFromCodeCoverage]
        protected TdBaseOrPrimaryIndex(Option<SqlName> indexName, TdMultipleColumns indexColumns, int __filler) : base(0)
        {
            this.IndexName = indexName;
            this.IndexColumns = indexColumns;      
        }
    
        [ExcludeFromCodeCoverage]
        protected TdBaseOrPrimaryIndex(ref Zenletia.Common.AST.LocationInfo locationInfo, Option<SqlName> indexName, TdMultipleColumns indexColumns) : base(ref locationInfo, isError: false)
        {
            this.IndexName = indexName;
            this.IndexColumns = indexColumns;      
        }
    
        [ExcludeFromCodeCoverage]
        protected TdBaseOrPrimaryIndex(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdBaseOrPrimaryIndex(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdBaseOrPrimaryIndex(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdBaseOrPrimaryIndex(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
    
        [ExcludeFromCodeCoverage]
        public TdBaseOrPrimaryIndex Copy(
            Option<SqlName>? indexName = null, 
            TdMultipleColumns indexColumns = null, 
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyBaseOrPrimaryIndex(indexName, indexColumns, trackerTokenSource);
        }
    }
}
