using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Abstract base for partition ending clauses. It adds no children. Each constructor only
    /// forwards to Db2Compound, and an error node is marked either by the isError flag or by the
    /// overloads for raw text and location only.
    /// </summary>
    public abstract class Db2EndingClause : Db2Compound
    {
        /// <summary>
        /// This is the abstract clause's name. Each concrete subclass declares its own NodeName,
        /// which hides this one.
        /// </summary>
        public const string NodeName = "EndingClause";

        #region Constructors
        #endregion

        #region Protected Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="Db2EndingClause"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a new node or a new
        /// error node. To create a new error node use <see
        /// cref="Nil" /> as the value for the non-token parameters.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2EndingClause(
            int __filler)
            : base(
                0)
        {
            

        }

        /// <summary>
        /// Initializes a new instance of <see cref="Db2EndingClause"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a new node or a new
        /// error node. To create a new error node use <see
        /// cref="Nil" /> as the value for the non-token parameters.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2EndingClause(
            ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(
                ref locationInfo,
                isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="Db2EndingClause"/> class.
        /// </summary>
        /// <param name="text">The text that this node should
        /// contain.</param>
        /// <remarks>
        /// This constructor is used by the Parser for the creation of
        /// error nodes. It produces an error node containing the
        /// original text that produced it.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2EndingClause(
            Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(
                text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="Db2EndingClause"/> class.
        /// </summary>
        /// <param name="locationInfo">This node's location
        /// information.</param>
        /// <remarks>
        /// This constructor is used by the Parser for the creation of
        /// error nodes.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2EndingClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(
                ref locationInfo,
                true)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Db2EndingClause"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a node from an existing
        /// tokenizer node.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2EndingClause(Zenletia.Common.AST.PlainAtom node)
            : base(
                node)
        {
        }

        #endregion

    }
}
