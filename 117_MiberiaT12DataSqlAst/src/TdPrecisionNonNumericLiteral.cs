/*
 * Models a data type size argument whose precision is given by an arbitrary SQL expression in
 * Value, yet which reports no precision text. The internal constructors reject a null expression
 * before delegating to protected constructors that only store it. The error constructors leave
 * Value null. The expression is the single child exposed by GetSlot, written and read by the
 * Serializer, and rebuilt through TdEmit by Copy and Replace. The Builder keeps the expression as
 * a member set either directly or from a nested builder, and BuildImpl turns it into a new node or
 * a tracked copy of the origin.
 */
using System;
using System.Collections.Immutable;

using System.ComponentModel.Composition;


using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
    public class TdPrecisionNonNumericLiteral : SqlDataTypeSizeArgument
    {

        /// <summary>
        /// The expression child at slot 0. It is non-null when built through the validating
        /// constructors and null on error nodes.
        /// </summary>
        public readonly SqlExpr Value;


        public const string NodeName = "PrecisionNonNumericLiteral";
        /// <summary>
        /// Every constructor reads this into a local and discards it; the value is not used further
        /// here.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// The value returned by Serializer.Key for this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723624388892L;

        /// <summary>
        /// Always returns an empty string, whatever Value holds, so precision text is never derived
        /// from the expression.
        /// </summary>
        public override string GetPrecisionValue()
        {
            return string.Empty;
        }


        /// <summary>
        /// Validating entry point. A null expression makes MemberValidation throw
        /// ArgumentNullException; otherwise it reaches the storing overload picked by the extra 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdPrecisionNonNumericLiteral(
            SqlExpr value)
            : this(
                MemberValidation(value) ? value : null
                , 0)
        {
        }

        /// <summary>
        /// Returns true whenever it returns at all, which is what allows it inside the conditional
        /// of a constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlExpr value)
        {
            if (value == null) { throw new ArgumentNullException("Value", @"TdPrecisionNonNumericLiteral must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Stores the expression unchecked. The serializer's CreateObject builds nodes through
        /// here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPrecisionNonNumericLiteral(
            SqlExpr value
            , int __filler)
            : base(0)
        {
            var init = InitToken;

            this.Value = value;
        }

        /// <summary>
        /// Same null check, plus a source location. Placing the location first in the delegated
        /// call selects the protected overload below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdPrecisionNonNumericLiteral(
            SqlExpr value
            , ref LocationInfo locationInfo)
            : this(ref locationInfo
                , MemberValidation(value) ? value : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPrecisionNonNumericLiteral(
            ref LocationInfo locationInfo
            , SqlExpr value)
            : base(ref locationInfo, false)
        {
            var init = InitToken;

            this.Value = value;
        }

        /// <summary>
        /// No expression is set here; isError decides how the base flags the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPrecisionNonNumericLiteral(
            ref LocationInfo locationInfo
            , bool isError)
            : base(ref locationInfo, isError)
        {
            var init = InitToken;
        }

        /// <summary>
        /// Error node from raw text, with Value left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdPrecisionNonNumericLiteral(
            Sequence<PlainAtom> text)
            : base(text)
        {
            var init = InitToken;
        }

        /// <summary>
        /// Error node at a location, always flagged through the true given to the base;
        /// NodeFactory.CreateErrorNode calls it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdPrecisionNonNumericLiteral(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var init = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPrecisionNonNumericLiteral(PlainAtom node)
            : base(node)
        {
            var init = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.PrecisionNonNumericLiteral;
            }
        }

        /// <summary>
        /// Only index 0 exists and it returns Value; anything else throws, matching SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Hides the inherited Factory with one typed to this node and its Builder, created on
        /// first read and kept.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdPrecisionNonNumericLiteral, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        #region NodeFactory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdPrecisionNonNumericLiteral, Builder>
        {
            protected override TdPrecisionNonNumericLiteral CreateErrorNode(
                ref LocationInfo location)
            {
                return new TdPrecisionNonNumericLiteral(
                    ref location);
            }

            protected override TdPrecisionNonNumericLiteral CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new TdPrecisionNonNumericLiteral(
                    text);
            }

            public override Builder CreateBuilder(
                TdPrecisionNonNumericLiteral node)
            {
                return new Builder(node);
            }

        }

        #endregion

        #region Node Serializer


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdPrecisionNonNumericLiteral>
        {
            public override long Key
            {
                get { return TdPrecisionNonNumericLiteral.uniqueKey; }
            }

            /// <summary>
            /// Writes the single child. CreateObject reads it back in the same order, so the two
            /// must stay in step.
            /// </summary>
            protected override void WriteChildren(
                TdPrecisionNonNumericLiteral node
                , SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Value);
            }

            /// <summary>
            /// Casts the value read to SqlExpr and skips validation, so the stored child is exactly
            /// what the context returned.
            /// </summary>
            protected override TdPrecisionNonNumericLiteral CreateObject(
                SerializerContext ctx)
            {
                return new TdPrecisionNonNumericLiteral(
                    (SqlExpr)ctx.Read()
                    , 0);
            }
        }


        #endregion
        /// <summary>
        /// A null value keeps the current expression, so a copy can replace the child but never
        /// clear it. For example, Copy() duplicates the node, and Copy(e) gives a node whose child
        /// is e. Either way TrackCopy records the result against this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdPrecisionNonNumericLiteral Copy(
            SqlExpr value = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdPrecisionNonNumericLiteral result;
            result = TdEmit.Instance.CreatePrecisionNonNumericLiteral(
                value ?? this.Value
            );


            this.TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Rebuilds the node from the expression after ctx has applied any replacement to it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreatePrecisionNonNumericLiteral(
                ctx.Apply<SqlExpr>(this.Value)
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdPrecisionNonNumericLiteral>
        {
            /// <summary>
            /// Holds either a directly set expression or a nested builder for it; BuildImpl reads
            /// it through GetValue.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> value;
            public Builder(TdPrecisionNonNumericLiteral origin = null)
                : base(origin)
            {
                
                // Seeds the member from the origin, so the Value getter reports the origin's
                // expression before anything is set.
                if (origin != null)
                {
                    this.value.Value = origin.Value;
                };
            }

            public override int TypeId
            {
                get { return TdConstants.PrecisionNonNumericLiteral; }
            }

            public SqlExpr Value
            {
                get { return this.value.Value; }
                // Rejects null up front with ArgumentNullException, then passes both the value and
                // this builder to SetValue.
                set
                {
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder of the requested type for the expression, working on this
            /// member's storage by reference.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.value);
            }
            /// <summary>
            /// Makes a nested builder the source of the expression instead of a fixed value.
            /// </summary>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.value.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by ref, so the proxy works on this builder's own member
            /// rather than a copy of the struct.
            /// </summary>
            public MemberProxy<SqlExpr> GetValueSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, obj => ref obj.value);
            }

            /// <summary>
            /// With an origin, copies it using the member's current value; if GetValue yields null,
            /// Copy keeps the origin's expression. Otherwise it builds a new node, and an
            /// ArgumentNullException from a missing expression becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdPrecisionNonNumericLiteral BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.value.GetValue()
                        , this.CopyTrackerToken
                    );
                }
                try
                {
                    return TdEmit.Instance.PrecisionNonNumericLiteral(
                        this.value.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
