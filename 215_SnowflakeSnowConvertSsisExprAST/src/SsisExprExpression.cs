/*
 * Supplies the behaviour shared by SSIS expression nodes: predicate decomposition, value visiting
 * and rendering back to source text, with defaults that subclasses override. By default a node is
 * dropped from predicate decomposition as an unsupported expression and is visited as opaque.
 */
namespace Snowflake.SnowConvert.SsisExpr.AST {
    using System.Diagnostics.CodeAnalysis;
    
    using Zenletia.Common.AST;
    
    using T = SsisExprExpression;
    using TChild = SsisExprCompound;
    using Snowflake.SnowConvert.Testbed.Contracts;
    /// <summary>
    /// Base type for ssis boolean and scalar expressions (the precedence-climbed grammar).
    /// </summary>
    public abstract class SsisExprExpression : SsisExprCompound, IPredicateOperand, IDecomposableExpr, IValueExpressionShape {
        public const string NodeName = "Expression";
        /// <summary>
        /// Delegates to PredicateDecompositions.Of, passing this node together with the raw text
        /// and the column-name resolver.
        /// </summary>
        public PredicateDecomposition DecomposePredicate(string raw, System.Func<string, string, string> resolveColumn) =>
            PredicateDecompositions.Of(this, raw, resolveColumn);

        /// <inheritdoc />
        protected internal virtual PredicateNode DecomposePredicateNode(PredicateDecompositionContext context) =>
            context.Drop(this, "unsupported_expression");

        /// <inheritdoc />
        PredicateNode IPredicateOperand.DecomposePredicateNode(PredicateDecompositionContext context) =>
            DecomposePredicateNode(context);

        /// <inheritdoc />
        public virtual IPredicateOperand GetInnerOperand() =>
            this;

        /// <inheritdoc />
        public virtual Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor) =>
            visitor.Opaque(this);

        /// <inheritdoc />
        public string RenderSource() {
            // Pretty-prints this node with a spaced layout into an in-memory string.
            using (var writer = new System.IO.StringWriter()) {
                Services.PrettyPrinter.Print(this, writer, Zenletia.Common.Tools.PrettyPrinter.PrettyPrinterOptions.Spaced(2, 2, null, false, null, -1, null, null));
                writer.Flush();
                // Trims surrounding whitespace so that output consisting only of whitespace counts
                // as empty.
                var text = writer.ToString()
                    .Trim();
                // Falls back to the type name when printing yields nothing, so callers such as
                // DottedAccess.Accept never receive an empty string.
                return text.Length == 0 ? GetType()
                    .Name : text;
            }
        }
        
        /// <summary>
        /// The int argument is ignored; it only distinguishes this constructor from the others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprExpression(int __filler) : 
                base(0) {
        }
        
        [ExcludeFromCodeCoverage]
        protected SsisExprExpression(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected SsisExprExpression(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// This error constructor marks the node as an error at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprExpression(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected SsisExprExpression(PlainAtom node) : 
                base(node) {
        }
    }
}
