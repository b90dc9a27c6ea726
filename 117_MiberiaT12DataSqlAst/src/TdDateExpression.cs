/*
 * An immutable syntax-tree node with two children: a keyword followed by an expression. The
 * internal constructors reject null children before chaining to protected constructors that only
 * assign fields. Copy, Replace and the nested Builder create new nodes through TdEmit.Instance,
 * and Copy and Builder can only swap the expression while the keyword is always carried over. The
 * Builder's expression slot can hold either a finished expression or a nested builder. The
 * Serializer writes both children in slot order and restores them through the constructor that
 * skips null checks.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

using Bag = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;

namespace Miberia.T12Data.Sql.Ast
{
    [SuppressMessage("Microsoft.Style", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Required for node declaration.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleType", Justification = "Concepts fit together, and AST depends on it.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "It fits the concept.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1651:DoNotUseParameterNamesInDocumentation", Justification = "Variant of param and code in the same comment.")]
    public class TdDateExpression : SqlCompound, IT12DataAst ,IVisitable<Zenletia.Common.AST.IAst>
    {
        /// <summary>
        /// Both children are set once in a constructor and read in this order by GetSlot, Replace
        /// and the Serializer. They stay null on error nodes.
        /// </summary>
        public readonly SqlKeyword Date;
        public readonly SqlExpr Expr;

        /// <summary>
        /// The name of this node.
        /// </summary>
        public new const string NodeName = "DateExpression";

        /// <summary>
        /// This field is used to force initialization order.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// This field stores the node factory of this type.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The serialization key of this node type.
        /// </summary>
        private const long uniqueKey = 639276723624006378L;
#pragma warning disable SA1600 // Elements should be documented
        /// <summary>
        /// Validation runs in the chained-constructor argument, before base(0) and before the
        /// fields are set. Because MemberValidation returns true or throws, date is passed through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDateExpression(SqlKeyword date, SqlExpr expr)
            : this(MemberValidation(date, expr) ? date : null, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword date, SqlExpr expr)
        {
            // Only the first null member, in declaration order, is named. If both date and expr
            // are null, the exception names "Date".
            string key = date == null ? "Date" : expr == null ? "Expr" : null;
            if(key != null)
            {
                throw new ArgumentNullException(key, "TdDateExpression must not contain null members.");
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Assigns both children without checking them. The int parameter only separates this
        /// signature from the validating one. Serializer.CreateObject uses this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDateExpression(SqlKeyword date, SqlExpr expr, int __filler)
            : base(0)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
            this.Date = date;
            this.Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        internal TdDateExpression(SqlKeyword date, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(date, expr) ? date : null, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDateExpression(ref LocationInfo locationInfo, SqlKeyword date, SqlExpr expr)
            : base(ref locationInfo, false)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
            this.Date = date;
            this.Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected TdDateExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDateExpression(Bag text)
            : base(text)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
        }

        /// <summary>
        /// Error-node constructor: isError is true and both children stay null.
        /// NodeFactory.CreateErrorNode uses it and the Bag overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDateExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
        }

        [ExcludeFromCodeCoverage]
        protected TdDateExpression(PlainAtom node)
            : base(node)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DateExpression; } }

        /// <summary>
        /// Index 0 is the keyword and index 1 is the expression, which must agree with SlotCount of
        /// 2. Any other index, such as 2, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0:
                return slot.Fill(this.Date);
            case 1:
                return slot.Fill(this.Expr);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// This property returns the node factory of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdDateExpression, Builder> Factory
        {
            // Created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TdDateExpression Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expr keeps the current expression, so Copy() duplicates the node. The keyword
            // is always reused because no parameter can replace it.
            var result = TdEmit.Instance.CreateDateExpression(Date, expr ?? Expr);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context and the results build a new node. This
            // node is not changed.
            return TdEmit.Instance.CreateDateExpression(ctx.Apply(this.Date), ctx.Apply(this.Expr));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        static TdDateExpression()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Factory class for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDateExpression, Builder>
        {
            protected override TdDateExpression CreateErrorNode(ref LocationInfo location)
            {
                return new TdDateExpression(ref location);
            }

            protected override TdDateExpression CreateErrorNode(Bag text)
            {
                return new TdDateExpression(text);
            }

            public override Builder CreateBuilder(TdDateExpression node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDateExpression>
        {
            /// <inheritdoc />
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdDateExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Date); ctx.Write(node.Expr);
            }

            protected override TdDateExpression CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them, so the two lists must
                // change together.
                return new TdDateExpression((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleType", Justification = "Part of generated node.")]
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Does not make sense for a node.")]
        [SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose", Justification = "Does not make sense for a node.")]
        public class Builder : CompoundBuilder<TdDateExpression>
        {
            /// <summary>
            /// Passed by ref to GetBuilder and to the slot proxy, so those calls update this field
            /// itself. It can hold a value set directly or a nested builder set through
            /// SetExprBuilder.
            /// </summary>
            private Member<SqlExpr> expr;

            /// <summary>
            /// Creates a builder with given origin.
            /// </summary>
            ///
            /// <param name="origin">Builder origin.</param>
            public Builder(TdDateExpression origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    // Seeds the slot from the origin, so reading Expr before any change returns
                    // the origin's expression.
                    this.expr.Value = origin.Expr;
                }
            }

            /// <summary>
            /// The node's type.
            /// </summary>
            public override int TypeId
            {
                get { return TdConstants.DateExpression; }
            }

            public SqlExpr Expr
            {
                get 
                {
                    return this.expr.Value; 
                }
                set
                {
                    // Unlike DateLiteral in the brace-cast builder, null is always refused here,
                    // even when an origin exists.
                    this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets or creates a nested builder of the requested type for the expression slot
            /// through the given factory. The slot is passed by ref, so the nested builder is
            /// stored in this builder's own field.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
            }

            /// <summary>
            /// Stores a nested builder in the slot in place of a finished expression. The builder
            /// passes itself along with it.
            /// </summary>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The lambda returns a ref to the field, so the proxy reads and writes this
                // builder's slot directly rather than a copy.
                return CreateMemberProxy(this, m => ref m.expr);
            }
            /// <summary>
            /// Build method.
            /// </summary>
            ///
            /// <returns>Built node.</returns>
            protected override TdDateExpression BuildImpl()
            {
                var origin = this.Origin;
                if(origin != null)
                {
                    // With an origin, building goes through Copy, so the origin's keyword is kept
                    // and only the expression can differ. The result is linked through
                    // CopyTrackerToken.
                    return origin.Copy(expr.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Only the expression and the collected comments are passed in. An
                    // ArgumentNullException from the emitter, as when a builder without an origin
                    // never received an expression, is rethrown through GetMissingMemberException.
                    return TdEmit.Instance.DateExpression(expr.GetValue(), this.Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}


// AUTOGENERATED FILE; DO NOT WRITE MANUALLY!
