/*
 * Abstract base shared by index definition and partition nodes that ties them to the T12Data
 * language services. Every constructor reads the static InitToken, and Services returns
 * TdLanguageServices.Instance for all such nodes.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdIndexDefinitionOrPartition : SqlStat, IT12DataAst
    {
        public const string NodeName = "IndexDefinitionOrPartition";

        /// <summary>
        /// Reading this field in each constructor forces this class's static initialization, and
        /// with it the read of TdLanguageServices.InitToken, before any instance is finished.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        protected TdIndexDefinitionOrPartition(int __filler) : base(0)
        {
            // A discarded read whose only effect is that initialization; removing it from a
            // constructor drops the guarantee for that path.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdIndexDefinitionOrPartition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdIndexDefinitionOrPartition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdIndexDefinitionOrPartition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdIndexDefinitionOrPartition(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Gets the language services instance.
        /// </summary>
        /// <value>Language services instance.</value>
        [ExcludeFromCodeCoverage(Justification="Low priority")]
        public override LanguageServices Services 
        { 
            get 
            {
                return TdLanguageServices.Instance;
            }
        }
    }
}
