/*
 * Abstract base for T-SQL SET statements that stores the leading SET keyword shared by each
 * subtype. Copying is routed through the abstract CopySetStatement so that each subtype copies its
 * own children. Language services come from TSqlLanguageServices.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    [Category("Statement")]
    [GrammarElement("SET")]
    public abstract class TSqlSetStatement : SqlStat, ITSqlAst, ISqlStatement
    {
        /// <summary>
        /// Filled in the static constructor from TSqlLanguageServices.InitToken, so that class is
        /// initialized before any set statement is built. Each instance constructor also reads this
        /// field and discards the value.
        /// </summary>
        static readonly Nil InitToken;

        static TSqlSetStatement()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [Compound.First]
        public readonly SqlKeyword Set;

        public new const string NodeName = "SetStatement";

        [ExcludeFromCodeCoverage]
        protected abstract TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// A constant category string shared by every SET statement, whatever its subtype.
        /// </summary>
        public string CodeUnitCategory { get { return "SESSION / BATCH CONTROL"; } }

        public Miberia.AnsiSql.AST.ElementKind GetElementKind() { return Miberia.AnsiSql.AST.ElementKind.Set; }

        /// <summary>
        /// Public entry point for copying; the call is dispatched to the concrete subtype's
        /// CopySetStatement, which returns the copy typed as this base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSetStatement Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopySetStatement(trackerTokenSource);
        }

        /// <summary>
        /// The int parameter only distinguishes this overload from the others. Set is stored
        /// without a null check here, leaving that to subtypes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetStatement(SqlKeyword set, int __filler)
            :base(0)
        {
            _ = InitToken;
            Set = set;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSetStatement(ref LocationInfo locationInfo, SqlKeyword set)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Set = set;
        }

        /// <summary>
        /// Error-node constructors leave Set unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSetStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSetStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSetStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
    }
}
