using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// DB2 TypedElement compound.
    /// </summary>
    public abstract class Db2TypedElement : Db2Compound
    {
        #region Members
        /// <summary>
        /// Gets the node at the associated AST member.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;

        /// <summary>
        /// Gets the node at the associated AST member.
        /// </summary>
        public readonly Option<SqlPunctuator> Rpar;
        #endregion

        /// <summary>A constant value that identifies the Db2TypedElement node type.</summary>
        public const string NodeName = "TypedElement";

        /// <summary>
        /// Clones the original node plus the provided updated data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract Db2TypedElement CopyTypedElement(Boolean? lpar, Boolean? rpar, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Clones the original node plus the provided updated data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2TypedElement Copy(
            Boolean? lpar = null,
            Boolean? rpar = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Dispatches to the derived type, which decides how the paren flags become punctuator
            // members; a null flag is passed through unchanged.
            return this.CopyTypedElement(lpar, rpar, trackerTokenSource);
        }

        /// <summary>
        /// Constructor used to create immutable nodes from valid data (internal usage).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2TypedElement(
            Option<SqlPunctuator> lpar,
            Option<SqlPunctuator> rpar,
            int __filler)
            : base(0)
        {
            // Both parentheses are optional and are stored independently, so nothing here requires
            // Lpar and Rpar to be present together.
            this.Lpar = lpar;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Constructor used to create new immutable nodes from existing children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2TypedElement(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, false)
        {
            // Same as above, with location information passed to the base and the non-error flag.
            this.Lpar = lpar;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Constructor used to create error nodes (internal usage).
        /// </summary>
        /// <param name="locationInfo">Location information about this node.</param>
        /// <param name="isError">Flag to ensure correct overload resolution.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2TypedElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Constructor used to create error nodes (internal usage).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2TypedElement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Constructor for the default error node (internal usage).
        /// </summary>
        /// <param name="locationInfo">Location information about this node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2TypedElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Constructor for an special error node created from an atom (internal usage).
        /// </summary>
        /// <param name="node">Exising child node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2TypedElement(PlainAtom node)
            : base(node)
        {
        }
    }
}
