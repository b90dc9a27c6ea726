/*
 * Defines the shared base for nodes that name a single identifier held in Id. It supplies the
 * name, the visitor value, and a Copy that each subclass implements. Naming strips brackets from
 * the identifier text, while visiting passes the raw text unchanged for both the column name and
 * the source.
 */
namespace Snowflake.SnowConvert.SsisExpr.AST {
    using System.Diagnostics.CodeAnalysis;
    
    using Zenletia.Common.AST;
    
    using T = SsisExprIdentifierAccess;
    using TChild = SsisExprExpression;
    using Snowflake.SnowConvert.Testbed.Contracts;
    /// <summary>
    /// A bare identifier expression (may be @-prefixed).
    /// </summary>
    public abstract class SsisExprIdentifierAccess : SsisExprExpression, INamedOperand {
        public readonly SsisExprIdent Id;
        public const string NodeName = "IdentifierAccess";
        /// <summary>
        /// Each subclass returns a copy of its own type, and the public Copy below relies on this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SsisExprIdentifierAccess CopyIdentifierAccess(SsisExprIdent id, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);
        /// <summary>
        /// Returns the unbracketed form of Id's text through OperandNames; Id may be null on error
        /// nodes, which the null-conditional access tolerates.
        /// </summary>
        public string GetSimpleName() =>
            OperandNames.Unbracketed(Id?.Text);

        /// <summary>
        /// Equals the simple name, so a lone identifier reports no qualifier.
        /// </summary>
        public string GetQualifiedName() =>
            GetSimpleName();

        /// <inheritdoc />
        public override Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor) =>
            visitor.Column(Id?.Text, Id?.Text);
        
        /// <summary>
        /// Delegates to the subclass, so the returned node keeps the concrete type of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SsisExprIdentifierAccess Copy(SsisExprIdent id = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) =>
            CopyIdentifierAccess(id, trackerTokenSource);
        
        // base constructors
        
        [ExcludeFromCodeCoverage]
        protected SsisExprIdentifierAccess(SsisExprIdent id, int __filler) :
             base(0) {
            // Set only by these constructors, so Id stays null on error nodes built from a
            // location or from text.
            this.Id = id; 
        }
        
        [ExcludeFromCodeCoverage]
        protected SsisExprIdentifierAccess(ref LocationInfo locationInfo, SsisExprIdent id) :
             base(ref locationInfo, false) {
            this.Id = id; 
        }
        
        [ExcludeFromCodeCoverage]
        protected SsisExprIdentifierAccess(ref LocationInfo locationInfo, bool isError) :
             base(ref locationInfo, isError) { 
        }
        [ExcludeFromCodeCoverage]
        protected SsisExprIdentifierAccess(Sequence<PlainAtom> text) :
             base(text) { 
        }
        // Error constructors
        [ExcludeFromCodeCoverage]
        protected SsisExprIdentifierAccess(ref LocationInfo locationInfo) :
             base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected SsisExprIdentifierAccess(PlainAtom node) :
             base(node) { }
    }
}
