/*
 * Defines a syntax-tree node for a query hint made of a single name-expression value. A validating
 * internal constructor rejects a null value before delegating, and error constructors build
 * placeholder nodes from a location or from raw text. Copy forwards its name, equal and value
 * overrides to the child's own Copy and wraps the result in a new hint. Replace and the Serializer
 * each handle the single child. The nested Builder keeps the value in a Member slot that accepts
 * either a node through SetValue or a builder through SetBuilder, and it always builds through
 * TSqlEmit.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using Serialization = Zenletia.Common.Serialization;
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.AnsiSql.AST;

    [Category("Query", true, false)]
    [GrammarElement("QUERY HINT", true, false)]
    public class TSqlNameExprQueryHint : TSqlQueryHint
    {
        public readonly SqlNameExprValue Value;

        public new const string NodeName = "NameExprQueryHint";
        private static NodeFactory factory;

        private const Int64 uniqueKey = 639276723842332680;

        /// <summary>
        /// Validation runs in the argument list because a constructor cannot run statements before
        /// chaining. MemberValidation throws ArgumentNullException naming Value when the argument
        /// is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlNameExprQueryHint(SqlNameExprValue value)
            : this(MemberValidation(value) ? value : default, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlNameExprValue value)
        {
            string nullMemberName = value == null ? nameof(Value)
                                  : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName,
                     $"{nameof(TSqlNameExprQueryHint)} must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// The filler argument only separates this unchecked overload from the validating one; the
        /// Serializer calls it directly with the value it has read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlNameExprQueryHint(SqlNameExprValue value, int __filler) : base(0)
        {
            Value = value;
        }

        /// <summary>
        /// Validated like the plain constructor, but it also records the source location and passes
        /// false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlNameExprQueryHint(SqlNameExprValue value, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(value) ? value : default) {}

        [ExcludeFromCodeCoverage]
        protected TSqlNameExprQueryHint(ref LocationInfo locationInfo, SqlNameExprValue value)
        :
            base(ref locationInfo, false)
        {
            Value = value;
        }
        
        /// <summary>
        /// Error-node constructors leave Value null; NodeFactory uses the location-only and text
        /// overloads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlNameExprQueryHint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlNameExprQueryHint(Sequence<PlainAtom> text) : base(text) {}
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlNameExprQueryHint(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        
        [ExcludeFromCodeCoverage]
        protected TSqlNameExprQueryHint(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.NameExprQueryHint;

        /// <summary>
        /// Slot 0 is the only slot and holds Value, which matches a SlotCount of 1; any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Value);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlNameExprQueryHint, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each override defaults to null and is forwarded unchanged to Value.Copy together with
        /// trackerTokenSource. The returned value becomes the child of a new hint, so both the
        /// inner copy and this hint receive the same tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNameExprQueryHint Copy
        (
            SqlName name = null
            ,Nullable<bool> equal = default
            ,Nullable<Option<SqlExpr>> value = default
            ,ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var node = TSqlEmit.Instance.CreateNameExprQueryHint(Value.Copy
            (
                name
                ,equal
                ,value
                ,trackerTokenSource
            ));
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer to the single child and wraps the result in a new hint.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TSqlEmit.Instance.CreateNameExprQueryHint(ctx.Apply(Value));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlNameExprQueryHint,Builder>
        {
            protected override TSqlNameExprQueryHint CreateErrorNode(ref LocationInfo location) => new TSqlNameExprQueryHint(ref location);
            
            protected override TSqlNameExprQueryHint CreateErrorNode(Sequence<PlainAtom> text) => new TSqlNameExprQueryHint(text);

            public override Builder CreateBuilder(TSqlNameExprQueryHint node) => new Builder(node);

        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlNameExprQueryHint>
        {
            public override Int64 Key => uniqueKey;

            /// <summary>
            /// Value is the only item written, and CreateObject reads one item back and casts it to
            /// SqlNameExprValue, so both sides must stay in step.
            /// </summary>
            protected override void WriteChildren(TSqlNameExprQueryHint node,Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Value);
            }

            protected override TSqlNameExprQueryHint CreateObject(Serialization.SerializerContext ctx)
                => new TSqlNameExprQueryHint((SqlNameExprValue)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlNameExprQueryHint>
        {
            /// <summary>
            /// A single slot that is set either with a node through SetValue or with a child
            /// builder through SetBuilder. The Value property reads the slot's Value field.
            /// </summary>
            private Member<SqlNameExprValue> value;

            public Builder(TSqlNameExprQueryHint origin = null) : base(origin)
            {    
                if (origin != null)
                {
                    // Seeds the slot from the origin, so a builder left unchanged produces a hint
                    // with the same value.
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId => TSqlConstants.NameExprQueryHint;

            public SqlNameExprValue Value {
                get => this.value.Value;
                set
                {
                    // Null is always rejected, whether or not there is an origin; SetValue is also
                    // given this builder.
                    this.value.SetValue(value ?? throw new System.ArgumentNullException(nameof(value),
                                                        $"{nameof(Value)} value can't be null."), this);
                }
            }

            /// <summary>
            /// The field is passed by reference so that GetBuilder works on this builder's own
            /// slot.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNameExprValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.value);
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNameExprValue
                => this.value.SetBuilder((IAstBuilder<SqlNameExprValue>)builder, this);
            /// <summary>
            /// The lambda returns a reference to the field, so the proxy reads and writes the
            /// builder's slot directly.
            /// </summary>
            public MemberProxy<SqlNameExprValue> GetValueSlot()
                => CreateMemberProxy<Builder, SqlNameExprValue>(this, builder => ref builder.value);

            /// <summary>
            /// There is no origin branch, so even a builder seeded from an existing node creates
            /// the hint anew through TSqlEmit.NameExprQueryHint from the slot's current value, and
            /// Comments is not passed. A null raised there becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override TSqlNameExprQueryHint BuildImpl()
            {
                try
                {
                    return TSqlEmit.Instance.NameExprQueryHint
                    (
                        value.GetValue()
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
