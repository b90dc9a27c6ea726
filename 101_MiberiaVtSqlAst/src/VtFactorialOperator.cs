/*
 * Represents a postfix factorial expression in the syntax tree: an operand expression followed by
 * an exclamation-mark operator token. Nodes come from validating internal constructors, an
 * error-node factory, a Builder or the Serializer, and GetSlot exposes the two children in source
 * order, Expr as slot 0 and the operator as slot 1. Copy and Replace never change this node in
 * place; they emit a new one through VtEmit. The Serializer writes and reads the same two children
 * in that same order, keyed by this type's uniqueKey.
 */
#pragma warning disable 1591
#pragma warning disable 0114
#pragma warning disable 0108

namespace Miberia.Vt.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class VtFactorialOperator :
        SqlExpr
    { 
        /// <summary>
        /// Reports the tightest binding level, Primary, for this postfix form.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes expr
        /// through. The trailing 0 then selects the protected overload that stores both fields.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        internal VtFactorialOperator(SqlExpr expr, VtOperator eXCLAMATIONMARK)
            : this(MemberValidation(expr, eXCLAMATIONMARK) ? 
            expr : null, eXCLAMATIONMARK, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr expr, VtOperator eXCLAMATIONMARK)
        {
            // Only the first null member is reported: if both arguments are null, the exception
            // names Expr.
            string invalidMemberName = null;

            if (expr == null) 
                invalidMemberName = "Expr";
            else if (eXCLAMATIONMARK == null) 
                invalidMemberName = "EXCLAMATIONMARK";

            if (invalidMemberName != null)
                throw new ArgumentNullException(invalidMemberName, "VtFactorialOperator must not contain null members.");
            // Returning true lets the check sit inside a constructor initializer, which can hold
            // an expression but not statements.
            return true;
        }
        public const string NodeName = "FactorialOperator";
        /// <summary>
        /// Returned as the Serializer's Key, which ties written data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723730725463L;
        private static readonly Nil InitToken;

        static VtFactorialOperator()
        {
            // Captured once, when the type is first used; every constructor reads it through a
            // discard.
            InitToken = VtLanguageServices.InitToken;
        }
        
        /// <summary>
        /// The __filler argument only separates this overload from the validating internal one with
        /// the same leading parameters. This overload does no null check, so the Serializer calls
        /// it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtFactorialOperator(SqlExpr expr, VtOperator eXCLAMATIONMARK, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Expr = expr;
            this.EXCLAMATIONMARK = eXCLAMATIONMARK;
        }

        public readonly SqlExpr Expr;
        public VtOperator EXCLAMATIONMARK;

        /// <summary>
        /// Performs the same validation as the first constructor, and also hands the source
        /// location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtFactorialOperator(SqlExpr expr, VtOperator eXCLAMATIONMARK, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr, eXCLAMATIONMARK) ? 
            expr : null, eXCLAMATIONMARK)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtFactorialOperator(ref LocationInfo locationInfo, SqlExpr expr, VtOperator eXCLAMATIONMARK) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Expr = expr;
            this.EXCLAMATIONMARK = eXCLAMATIONMARK;
        }

        /// <summary>
        /// Error-node constructors pass isError, raw text or a node to the base and leave both Expr
        /// and EXCLAMATIONMARK null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtFactorialOperator(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtFactorialOperator(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this for an error node at a location, and it always flags the base as
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtFactorialOperator(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtFactorialOperator(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.FactorialOperator;

        /// <summary>
        /// Index 0 is the operand and index 1 the operator, matching SlotCount of 2. Any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Expr);
                case 1: return slot.Fill(this.EXCLAMATIONMARK);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;

        private static Factory<VtFactorialOperator, Builder> factory;
        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<VtFactorialOperator, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtFactorialOperator, Builder>
        {
            protected override VtFactorialOperator CreateErrorNode(ref LocationInfo location)
            {
                return new VtFactorialOperator(ref location);
            }

            protected override VtFactorialOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtFactorialOperator(text);
            }

            public override Builder CreateBuilder(VtFactorialOperator node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// A null expr keeps the current operand, and the operator token is always reused. For
        /// example, Copy() yields a node with the same Expr and EXCLAMATIONMARK. TrackCopy then
        /// links it to this node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtFactorialOperator Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = VtEmit.Instance.CreateFactorialOperator(expr ?? this.Expr, this.EXCLAMATIONMARK);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer before a fresh node is emitted.
            return VtEmit.Instance.CreateFactorialOperator(ctx.Apply<SqlExpr>(this.Expr), ctx.Apply<VtOperator>(this.EXCLAMATIONMARK));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
            CompoundSerializer<VtFactorialOperator>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(VtFactorialOperator node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: operand first, then
                // operator.
                ctx.Write<SqlExpr>(node.Expr);
                ctx.Write<VtOperator>(node.EXCLAMATIONMARK);
            }

            protected override VtFactorialOperator CreateObject(SerializerContext ctx)
            {
                // Uses the __filler overload, so deserialized children are stored without a null
                // check.
                return new VtFactorialOperator((SqlExpr)ctx.Read(), (VtOperator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtFactorialOperator>
        {
            /// <summary>
            /// Only the operand is editable here. BuildImpl takes the operator from the origin when
            /// copying; otherwise it passes only the operand and comments to VtEmit.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> expr;

            public Builder(VtFactorialOperator origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId => VtConstants.FactorialOperator;

            public SqlExpr Expr
            {
                get => this.expr.Value;
                // A null value is rejected at assignment rather than at build time.
                set => this.expr.SetValue(value ?? 
                    throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) 
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr,TNode,TBuilder>(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The accessor returns the expr field by reference, so the proxy reads and writes
                // the builder's own member.
                return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(builder => ref builder.expr));
            }

            protected override VtFactorialOperator BuildImpl()
            {
                // With an origin, building becomes a copy that keeps the origin's operator token
                // and swaps in the builder's operand.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return VtEmit.Instance.FactorialOperator(this.expr.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // An ArgumentNullException raised during emission is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
#pragma warning restore 0108
#pragma warning restore 0114
#pragma warning restore 1591
