/*
 * Abstract base for the optional properties part of a CREATE INDEX node, which SqlCreateIndex
 * holds as an Option and whose runtime type IsUniqueIndex tests. It declares no members, and its
 * constructors only forward to SqlCompound for well-formed nodes and for error nodes built from a
 * location or from raw text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Provides an semantic AST representation for the CreateIndexProperties node kind.
    /// </summary>
    public abstract class SqlCreateIndexProperties : SqlCompound
    {
        public const string NodeName = "CreateIndexProperties";





        /// <summary>
        /// The int is unused and only gives this overload its own signature; the base gets 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateIndexProperties(int __filler) : base(0)
 {

    }

        #region Constructors
        
        [ExcludeFromCodeCoverage]
        protected SqlCreateIndexProperties(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlCreateIndexProperties(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Passes isError as true, so a node made this way is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateIndexProperties(ref LocationInfo locationInfo) :
            base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlCreateIndexProperties(PlainAtom node) : base(node) {
        }
        
        #endregion
    }
}
