/*
 * Holds the members shared by view-definition nodes: the MODE and DB2SQL keywords and optional
 * opening and closing parentheses. Subclasses supply the rest of the node and implement
 * CopyViewDefinition, which the public Copy forwards to.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public abstract class Db2ViewDefinition : Db2Compound
    {
        public readonly Db2Keyword MODE;
        public readonly Db2Keyword DB2SQL;

        public readonly Option<SqlPunctuator> Lpar;

        public readonly Option<SqlPunctuator> Rpar;

        public new const string NodeName = "ViewDefinition";

        [ExcludeFromCodeCoverage]
        protected abstract Db2ViewDefinition CopyViewDefinition(bool? lpar, bool? rpar, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public Db2ViewDefinition Copy(bool? lpar = default(bool?), bool? rpar = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyViewDefinition(lpar, rpar, trackerTokenSource);
        }

        #region Constructors

        /// <summary>
        /// Assigns all four members without any null check, so callers must validate first when
        /// they need to.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ViewDefinition(Db2Keyword mODE, Db2Keyword dB2SQL, Option<SqlPunctuator> lpar, Option<SqlPunctuator> rpar, int __filler)
            : base(default(int))
        {
            this.MODE = mODE;
            this.DB2SQL = dB2SQL;
            this.Lpar = lpar;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Records the source location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ViewDefinition(ref LocationInfo locationInfo, Db2Keyword mODE, Db2Keyword dB2SQL, Option<SqlPunctuator> lpar, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, isError: false)
        {
            this.MODE = mODE;
            this.DB2SQL = dB2SQL;
            this.Lpar = lpar;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected Db2ViewDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2ViewDefinition(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always builds an error node; MODE and DB2SQL stay null and the parentheses keep their
        /// default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ViewDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2ViewDefinition(PlainAtom node) : base(node)
        {
        }

        #endregion

    }
}
