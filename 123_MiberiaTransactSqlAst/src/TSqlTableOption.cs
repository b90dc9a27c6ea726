/*
 * Serves as the abstract base for T-SQL table option nodes, so they can be used wherever
 * ISqlCreateTableOption is expected. It has no members of its own. Each constructor forwards to
 * TSqlCompound for one way of making a node: normal, error from a location, raw text atoms, or a
 * single atom.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
#pragma warning disable CS1591

namespace Miberia.Transact.Sql.Ast
{
    public abstract class TSqlTableOption : TSqlCompound, ISqlCreateTableOption
    {
        public const string NodeName = "TableOption";
        
        [ExcludeFromCodeCoverage]
        protected TSqlTableOption(int __filler) : base(0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlTableOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlTableOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true, so this is the error-node form built from a location alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlTableOption(PlainAtom node) : base(node)
        {
        }
    }
}
#pragma warning restore CS1591
