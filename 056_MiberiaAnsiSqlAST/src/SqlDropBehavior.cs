/*
 * Serves as the abstract base for drop-behavior nodes and implements both the
 * drop-materialized-view and drop-table option interfaces, so each subclass fits either statement.
 * It only forwards the construction paths to SqlCompound, and subclasses supply their own
 * children, AstType and members.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
namespace Miberia.AnsiSql.AST
{
    public abstract class SqlDropBehavior : SqlCompound, ISqlDropMaterializedViewOption, ISqlDropTableOption
    {

        #region Properties

        public const string NodeName = "DropBehavior";

        #endregion

        #region Constructor

        [ExcludeFromCodeCoverage]
        protected SqlDropBehavior(int __filler)
            : base(0)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDropBehavior(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDropBehavior(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Forwards isError true, so a subclass gets an error node from a location without choosing
        /// the flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropBehavior(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDropBehavior(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }
        #endregion

    }
}
