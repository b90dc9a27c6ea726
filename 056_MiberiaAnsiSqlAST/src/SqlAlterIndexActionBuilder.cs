using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents an ALTER statement.
    /// <para> 
    /// Section 11.2, "Syntax" of [CBMTSTDSQLDBL92].
    /// </para>
    /// </summary>
    public abstract partial class SqlAlterIndexAction
    {

        #region NodeName

        /// <summary>
        /// The name of the non terminal symbol "SqlAlterIndexActionStatement".
        /// </summary>
        public const string NodeName = "AlterIndexAction";

        #endregion

        #region Constructors

    #region Composite

        #region Simple

        /// <summary>
        /// Initializes a new instance of this kind of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterIndexAction(int __filler) : base(0)
        {
        }

        #endregion

        #region Locatable

        #region Using Factory

        #endregion

        #region Normal

        /// <summary>
        /// Initializes a new instance of this kind of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterIndexAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        #endregion

        #endregion

    #endregion

        #region Leaf

        #region Error

        /// <summary>
        /// Error node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterIndexAction(
            Sequence<PlainAtom> text
        ) : base(text)
        {
        } 

        /// <summary>
        /// Error node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterIndexAction(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        #endregion

        #region Generic

        /// <summary>
        /// Builds a leaf node using a generic Atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterIndexAction(PlainAtom node) : base(node)
        {
        }

        #endregion

    #endregion

        #endregion

        #region Serialization

    #region Serializer

        #endregion

        #endregion
    }
}
