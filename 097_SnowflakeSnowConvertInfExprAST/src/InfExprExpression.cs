/*
 * Forms the abstract base of every expression node. It gives default behaviour that subclasses
 * override: predicate decomposition drops the expression as unsupported, value visitors see it as
 * opaque, and mining reports an opaque kind with no name, arguments or wrapped value. Shared
 * helpers walk this node and its descendant expressions to collect read ports from identifier
 * nodes and to collect lookup-call nodes. Two renderers print the node back to text with different
 * printers and options.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.InfExpr.AST
{
    public abstract class InfExprExpression : InfExprCompound, IPredicateOperand, IDecomposableExpr, IValueExpressionShape, IEtlMiningValueShape
    {
        public const string NodeName = "Expression";

        /// <summary>
        /// Hands this node, the raw predicate text and the column resolver to
        /// PredicateDecompositions.Of.
        /// </summary>
        public PredicateDecomposition DecomposePredicate(string raw, System.Func<string, string, string> resolveColumn)
        {
            return PredicateDecompositions.Of(this, raw, resolveColumn);
        }

        protected internal virtual PredicateNode DecomposePredicateNode(PredicateDecompositionContext context)
        {
            // By default the whole expression is dropped with the reason "unsupported_expression";
            // subclasses that can be decomposed override this.
            return context.Drop(this, "unsupported_expression");
        }

        /// <summary>
        /// The explicit interface member forwards to the virtual method, so subclass overrides also
        /// apply when the node is reached through IPredicateOperand.
        /// </summary>
        PredicateNode IPredicateOperand.DecomposePredicateNode(PredicateDecompositionContext context)
        {
            return DecomposePredicateNode(context);
        }

        public virtual IPredicateOperand GetInnerOperand()
        {
            return this;
        }

        public virtual ValueNode Accept(IValueExpressionVisitor visitor)
        {
            return visitor.Opaque(this);
        }

        /// <summary>
        /// Uses the general Services.PrettyPrinter with trimmed output. If nothing is printed, it
        /// falls back to the runtime type name, for example "InfExprCall".
        /// </summary>
        public string RenderSource()
        {
            using (var writer = new System.IO.StringWriter())
            {
                Services.PrettyPrinter.Print(this, writer, Zenletia.Common.Tools.PrettyPrinter.PrettyPrinterOptions.Spaced(2, 2, null, false, null, -1, null, null), null, default(Zenletia.Common.AST.AstLocatorToken));
                writer.Flush();
                var raw = writer.ToString().Trim();
                return raw.Length == 0 ? this.GetType().Name : raw;
            }
        }

        public virtual EtlMiningValueKind GetMiningValueKind()
        {
            return EtlMiningValueKind.Opaque;
        }

        public virtual string GetMiningValueName()
        {
            return null;
        }

        public virtual IReadOnlyList<IEtlMiningValueShape> GetMiningValueArguments()
        {
            return new List<IEtlMiningValueShape>();
        }

        public virtual IEtlMiningValueShape GetMiningValueWrapped()
        {
            return null;
        }

        /// <summary>
        /// Ports are trimmed identifier texts with empty ones skipped, kept in first-seen order and
        /// de-duplicated ignoring case. For example, "a + A + b" yields ["a", "b"] and keeps the
        /// first spelling.
        /// </summary>
        public IReadOnlyList<string> GetMiningReadPorts()
        {
            var ports = new List<string>();
            foreach (var node in MiningNodes())
            {
                if (node is InfExprIdAccess idAccess)
                {
                    var port = idAccess.MiningIdText();
                    if (!string.IsNullOrEmpty(port) && !ports.Contains(port, System.StringComparer.OrdinalIgnoreCase))
                    {
                        ports.Add(port);
                    }
                }
            }
            return ports;
        }

        /// <summary>
        /// Collects only InfExprLookupCall nodes, and this node is included when it is one.
        /// </summary>
        public IEnumerable<IEtlMiningValueShape> GetMiningCallSites()
        {
            var calls = new List<IEtlMiningValueShape>();
            foreach (var node in MiningNodes())
            {
                if (node is InfExprLookupCall call)
                {
                    calls.Add(call);
                }
            }
            return calls;
        }

        /// <summary>
        /// Unlike RenderSource, this uses the InfExpr printer with different options and returns
        /// the trimmed text even when it is empty.
        /// </summary>
        public string RenderMiningValue()
        {
            using (var writer = new System.IO.StringWriter())
            {
                Snowflake.SnowConvert.InfExpr.Tools.PrettyPrinter.InfExprPrettyPrinter.Instance.Print(this, writer, Zenletia.Common.Tools.PrettyPrinter.PrettyPrinterOptions.Spaced(2, 2, null, false, null, 1000, null, null), null, default(Zenletia.Common.AST.AstLocatorToken));
                writer.Flush();
                return writer.ToString().Trim();
            }
        }

        /// <summary>
        /// Puts this node first and then its descendant expressions. The reference check stops this
        /// node from being added twice if the descendant walk also yields it.
        /// </summary>
        private List<InfExprExpression> MiningNodes()
        {
            var nodes = new List<InfExprExpression>();
            nodes.Add(this);
            foreach (var node in DescendentCompounds(false).OfType<InfExprExpression>())
            {
                if (!ReferenceEquals(node, this))
                {
                    nodes.Add(node);
                }
            }
            return nodes;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprExpression(int __filler) : base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprExpression(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// The location-only constructor always marks the node as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprExpression(PlainAtom node) : base(node)
        {
        }
    }
}
