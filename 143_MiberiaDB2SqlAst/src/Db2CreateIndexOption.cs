using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Miberia.DB2.Sql.Ast
{
    ///<summary>
    /// Represents a Compound Text.    
    ///</summary>
    public abstract class Db2CreateIndexOption : Db2Compound
    {
        /// <summary>
        /// NodeName provides a Node's name to be shown when debugging the AST.
        /// </summary>
        public const string NodeName = "CreateIndexOption";

    /// <summary>
    /// Abstract base for CREATE INDEX option nodes. It has no members of its own, and each
    /// constructor only forwards to Db2Compound.
    /// </summary>
    [ExcludeFromCodeCoverage]
        #region Constructors

        /// <summary>
        /// Trace constructor validates and initializes the node's members. (It doesn't set the node's location).
        /// </summary>
        protected Db2CreateIndexOption(int __filler)
            : base (0)
        {
        }

        /// <summary>
        /// isError is passed through unchanged. The Define subclass uses this for its own error
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2CreateIndexOption (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2CreateIndexOption (Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// The constructor with only a location always builds an error node, because it passes true
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2CreateIndexOption (ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2CreateIndexOption (PlainAtom node) : base(node) {} 

        #endregion
                
    }
}
