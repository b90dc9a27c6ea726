/*
 * Abstract base for the required definition part of a CREATE INDEX node, held in
 * SqlCreateIndex.IndexDefinition and read by its GetWriteTarget when a subclass implements
 * ISqlNamedElement. It declares no members, and its constructors only forward to SqlCompound.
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
    /// Provides an semantic AST representation for the IndexDefinition node kind.
    /// </summary>
    public abstract class SqlIndexDefinition : SqlCompound
    {
        public const string NodeName = "IndexDefinition";





        /// <summary>
        /// The int is unused and only gives this overload its own signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIndexDefinition(int __filler) : base(0)
 {

    }

        #region Constructors
        
        [ExcludeFromCodeCoverage]
        protected SqlIndexDefinition(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlIndexDefinition(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Passes isError as true, so a node made this way is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIndexDefinition(ref LocationInfo locationInfo) :
            base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlIndexDefinition(PlainAtom node) : base(node) {
        }
        
        #endregion
    }
}
