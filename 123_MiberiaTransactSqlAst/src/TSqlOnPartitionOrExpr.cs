/*
 * Abstract base for T-SQL "ON" option nodes, usable both as a create-table option and as a
 * create-index option. It stores the On keyword, mirrors the usual constructor set (validated-less
 * direct, located, error and raw-text forms), and fixes Services to the T-SQL language services.
 * Copying is a template method: the public Copy forwards to the abstract CopyOnPartitionOrExpr,
 * which each subclass implements.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Declares no slots, serializer or factory. Those are left to subclasses.
    /// </summary>
    public abstract class TSqlOnPartitionOrExpr:
        SqlCompound,
        ISqlCreateTableOption,
        ITSqlAst,
        ISqlCreateIndexOption
    {
        #region Pre-defined node builders.

        /// <summary>
        /// Set only by the two constructors that take it. Error and raw-text constructors leave it
        /// null.
        /// </summary>
        public readonly SqlKeyword On;


        #region Class build infraestructure definition.

        /// <summary>
        /// Read in each constructor so the class's static initialization has run.
        /// </summary>
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        public const string NodeName = "OnPartitionOrExpr";

        #endregion

        #endregion

        #region ISql members

        /// <summary>
        /// Subclasses produce their own copy and are responsible for the tracker token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract TSqlOnPartitionOrExpr CopyOnPartitionOrExpr(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public TSqlOnPartitionOrExpr Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Every public copy goes through the subclass override, so the returned node has the
            // subclass's runtime type.
            return CopyOnPartitionOrExpr(trackerTokenSource);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Performs no null check on the keyword. The int only tells this overload apart from the
        /// others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOnPartitionOrExpr(SqlKeyword on, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.On = on;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlOnPartitionOrExpr(ref LocationInfo locationInfo,
            SqlKeyword on)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.On = on;
        }

        /// <summary>
        /// Lets subclasses decide whether the node carries the error flag. On stays unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOnPartitionOrExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlOnPartitionOrExpr(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOnPartitionOrExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlOnPartitionOrExpr(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Methods of Compound

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        #endregion
    }
}
