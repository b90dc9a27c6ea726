using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using SnowFlake.Common.Script.Ast;

// ReSharper disable CheckNamespace
namespace Miberia.AnsiSql.AST
{
    using Snowflake.SnowConvert.Testbed.Contracts;
    using System;

    public abstract partial class SqlExpr : SqlCompound, IPredicateOperand, IDecomposableExpr, IValueExpressionShape, ISqlVariableValue, IParameterExpression, ISqlRaiseOption, ISqlReturnValue, ISqlTopLevelStatement, ISqlStatement, IStatement, IScriptTopLevelElement, ISqlArgument, ISqlPartitionByElement, ISqlDynamicSqlExpr
    {
        public const string NodeName = "Expr";

        /// <summary>
        /// The precedence of this expression (annotated in code generation rules)
        /// </summary>
        protected internal abstract Precedence Precedence { get; }

        /// <summary>
        /// Decomposes this predicate expression with the default LIKE pattern syntax,
        /// optionally resolving column names through <paramref name="resolveColumn"/>.
        /// </summary>
        public PredicateDecomposition DecomposePredicate(string raw, Func<string, string> resolveColumn = null)
            => DecomposePredicate(raw, resolveColumn, LikePatternSyntax.Standard);

        /// <summary>
        /// Same as <see cref="DecomposePredicate(string, Func{string,string})"/> but also
        /// carries a <see cref="LikePatternSyntax"/> for LIKE shapes.
        /// </summary>
        public PredicateDecomposition DecomposePredicate(string raw, Func<string, string> resolveColumn, LikePatternSyntax likePatternSyntax)
        {
            // Both overloads that take a single-argument resolver end here, and the decomposition
            // context is fresh for each call, so no diagnostics carry over from one call to the
            // next.
            var context = new PredicateDecompositionContext(resolveColumn, likePatternSyntax);
            return Package(raw, DecomposePredicateNode(context), context);
        }

        /// <summary>
        /// Convenience overload for resolvers that pair a qualifier with a column name.
        /// </summary>
        public PredicateDecomposition DecomposePredicate(string raw, Func<string, string, string> resolveColumn)
            => DecomposePredicate(raw, resolveColumn, LikePatternSyntax.Standard);

        /// <summary>
        /// Combined overload: column resolver + LIKE syntax. Diagnostics gathered during
        /// decomposition are attached to the returned <see cref="PredicateDecomposition"/>.
        /// </summary>
        public PredicateDecomposition DecomposePredicate(string raw, Func<string, string, string> resolveColumn, LikePatternSyntax likePatternSyntax)
        {
            // Same flow as the single-argument resolver overload, but the context gets the
            // resolver that takes a qualifier and a column name.
            var context = new PredicateDecompositionContext(resolveColumn, likePatternSyntax);
            return Package(raw, DecomposePredicateNode(context), context);
        }

        /// <summary>
        /// Overload that also takes a resolver for spliced <c>$var</c> literals.
        /// </summary>
        public PredicateDecomposition DecomposePredicate(string raw, Func<string, string, string> resolveColumn, LikePatternSyntax likePatternSyntax, Func<string, ValueNode> readSplicedLiteral)
        {
            // Spliced literals are read only through this resolver, and only this overload
            // supplies one.
            var context = new PredicateDecompositionContext(resolveColumn, likePatternSyntax, readSplicedLiteral);
            return Package(raw, DecomposePredicateNode(context), context);
        }

        /// <summary>
        /// Builds the result from the diagnostics the context gathered while decomposing, so it
        /// must run after DecomposePredicateNode has finished with the same context.
        /// </summary>
        private static PredicateDecomposition Package(string raw, PredicateNode root, PredicateDecompositionContext context)
        {
            var diagnostics = context.Diagnostics;
            // The list is passed in only when it has entries; with none, the shorter constructor
            // is used.
            return diagnostics.Count > 0
                ? new PredicateDecomposition(raw, root, diagnostics)
                : new PredicateDecomposition(raw, root);
        }

        /// <summary>
        /// Per-variant override point for predicate-tree decomposition. The default
        /// drops this node with one <c>unsupported_expression</c> diagnostic.
        /// </summary>
        protected internal virtual PredicateNode DecomposePredicateNode(PredicateDecompositionContext context)
            => context.Drop(this, "unsupported_expression");

        /// <summary>
        /// Explicit interface bridge: callers holding an IPredicateOperand reach the same virtual
        /// override as callers holding the SqlExpr.
        /// </summary>
        PredicateNode IPredicateOperand.DecomposePredicateNode(PredicateDecompositionContext context)
            => DecomposePredicateNode(context);

        // Bridge for the interface-declared `IPredicateOperand GetInnerOperand()`.
        IPredicateOperand IPredicateOperand.GetInnerOperand()
            => GetExpr();

        // ---------- Value-expression dispatch ----------
        /// <summary>
        /// True for expressions that are value calls; false by default.
        /// </summary>
        public virtual bool IsValueCall => false;

        /// <summary>
        /// Entry on a single AST node. Default hands this node to the visitor as an
        /// opaque value. Subclasses override to participate in the visitor.
        /// </summary>
        public virtual ValueNode Accept(IValueExpressionVisitor visitor)
            => visitor.Opaque(this);

        /// <summary>
        /// Pretty-print this AST node back to the engine's source text. Routes through
        /// <see cref="Services.PrettyPrinter"/>; when the printed text is empty the
        /// node's type name is returned instead.
        /// </summary>
        public string RenderSource()
        {
            // The writer is disposed at the end of the method, after ToString has copied the text
            // out.
            using var writer = new StringWriter();
            Services.PrettyPrinter.Print(
                this,
                writer,
                PrettyPrinterOptions.Spaced(3, 3));

            writer.Flush();
            // Surrounding whitespace added by the spaced layout is trimmed, so output made only of
            // whitespace counts as empty.
            var source = writer.ToString().Trim();
            // Never returns an empty string. A node that prints nothing still yields something
            // readable, for example "SqlExprAlias".
            return source.Length == 0 ? GetType().Name : source;
        }

        public virtual string GetParameterName() => string.Empty;

        public virtual SqlExpr GetExpr() => this;

        public virtual SqlExpr ToBodyExpr() => this;

        /// <summary>
        /// Looks for the name on GetExpr() rather than on this node, so a wrapper that overrides
        /// GetExpr reports the name of the expression it wraps. On false, name is set to an empty
        /// string and never null.
        /// </summary>
        public virtual bool TryGetName(NameFormat nameFormat, out string name)
        {
            if (GetExpr() is ISqlName sqlName)
            {
                name = sqlName.GetName(nameFormat);
                return true;
            }
            name = string.Empty;
            return false;
        }

        /// <summary>
        /// The int parameter only sets this constructor apart from the others; its value is
        /// ignored, and the base always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExpr(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This location-only form always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlExpr(PlainAtom node) : base(node)
        {
        }
    }
}
