#pragma warning disable CS0165
#pragma warning disable CS0162
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a SqlLbOrLbT in the AST tree.
    /// </summary>
    /// <remarks>
    /// This class is immutable. Once created, you cannot modify 
    /// any of its properties.
    /// </remarks>    
    public abstract class SqlLbOrLbT : SqlCompound
    {
        /// <summary>
        /// The <see cref="SqlPunctuator"/> Punctuator.
        /// </summary>
        public readonly SqlPunctuator Punctuator;
        ///<summary>
        /// The name of the rule that generated this node.
        ///</summary>
        public new const string NodeName = "LbOrLbT";
        /// <summary>
        /// The int parameter only separates this overload from the others. The punctuator is stored
        /// without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLbOrLbT(SqlPunctuator punctuator,int __filler):base(0)
        {
            this.Punctuator = punctuator;
        }        
        [ExcludeFromCodeCoverage]
        protected SqlLbOrLbT(ref LocationInfo locationInfo, SqlPunctuator punctuator):base(ref locationInfo, false)
        {
            this.Punctuator = punctuator;
        }
        /// <summary>
        /// Error nodes and text-only nodes never assign Punctuator, so it stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLbOrLbT(ref LocationInfo locationInfo, bool isError): 
            base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected SqlLbOrLbT(Sequence<PlainAtom> text): 
            base(text)
        {}
        [ExcludeFromCodeCoverage]
        protected SqlLbOrLbT(ref LocationInfo locationInfo): 
            base(
                ref locationInfo, true)
        {}
        [ExcludeFromCodeCoverage]
        protected SqlLbOrLbT(PlainAtom node): base(node)
        {
        }
        /// <summary>
        /// This is a non-virtual entry point. Each subclass supplies the copy through CopyLbOrLbT,
        /// so callers holding the base type still get a copy of the concrete node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLbOrLbT Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyLbOrLbT(trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        protected abstract SqlLbOrLbT CopyLbOrLbT(ICopyTrackerTokenSource trackerTokenSource);
    }
}
