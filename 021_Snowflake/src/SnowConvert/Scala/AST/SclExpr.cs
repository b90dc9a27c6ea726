/*
 * Base class for Scala expression nodes that carry a leading sequence of newline punctuators.
 * Callers holding any SclExpr copy it through the public Copy method. Copy forwards to the
 * abstract CopyExpr, which each concrete node implements so that the copy keeps that node's own
 * type. GetId gives an empty string unless a subclass supplies identifier text. The constructors
 * either store NewLines or pass location, error or raw-text data on to SclCompound without setting
 * NewLines.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;
    
    public abstract class SclExpr : SclCompound
    {
        
        [FirstAttribute()]
        public readonly Sequence<SclPunctuator> NewLines;
        
        public new const string NodeName = "Expr";
        
        [ExcludeFromCodeCoverage] // This contains generated code
        protected abstract SclExpr CopyExpr(Sequence<SclPunctuator> newLines, ICopyTrackerTokenSource trackerTokenSource);
        
        /// <summary>
        /// Gets the identifier text of the expression.
        /// </summary>
        public virtual string GetId()
        {
            // This is the default for expressions with no identifier; SclExprExpr1 overrides it by
            // asking its wrapped SclExpr1.
            return string.Empty;
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        public SclExpr Copy(Sequence<SclPunctuator> newLines = default(Sequence<SclPunctuator> ), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The subclass decides how a null newLines is treated; SclExprExpr1 keeps its current
            // NewLines in that case.
            return CopyExpr(newLines, trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclExpr(Sequence<SclPunctuator> newLines, int __filler) : 
                base(0)
        {
            NewLines = newLines;
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclExpr(ref LocationInfo locationInfo, Sequence<SclPunctuator> newLines) : 
                base(ref locationInfo, false)
        {
            NewLines = newLines;
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclExpr(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclExpr(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclExpr(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclExpr(PlainAtom node) : 
                base(node)
        {
        }
    }
}
