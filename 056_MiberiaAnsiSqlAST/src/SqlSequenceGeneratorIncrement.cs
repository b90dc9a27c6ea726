/*
 * Represents a sequence generator INCREMENT option that holds one required signed numeric literal,
 * exposed as a single slot. The internal constructors reject a null value before storing it, while
 * the Serializer rebuilds nodes through the unvalidated int-tagged constructor. The Builder keeps
 * the value in a member that can hold either a finished literal or a nested builder. BuildImpl
 * resolves that member through SqlEmit and turns a missing value into the builder's missing-member
 * exception. Copy and Replace create new nodes instead of changing the readonly field.
 */
namespace Miberia.AnsiSql.AST {
    using System;
    using Snow = Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;

    public class SqlSequenceGeneratorIncrement : SqlCompound {
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSignedNumericLiteral incrementValue) {
            if (incrementValue == null) {
                throw new ArgumentNullException("IncrementValue", "SqlSequenceGeneratorIncrement must not contain null members.");
            }
            return true;
        }

        public const string NodeName = "SequenceGeneratorIncrement";

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorIncrement(SqlSignedNumericLiteral incrementValue)
            : this(MemberValidation(incrementValue) ? incrementValue : null, 0) { }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorIncrement(SqlSignedNumericLiteral incrementValue, int __filler) : base(0) {
            this.IncrementValue = incrementValue;
        }

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorIncrement(SqlSignedNumericLiteral incrementValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(incrementValue) ? incrementValue : null) { }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorIncrement(ref LocationInfo locationInfo, SqlSignedNumericLiteral incrementValue) : base(ref locationInfo, false) {
            this.IncrementValue = incrementValue;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorIncrement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorIncrement(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorIncrement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorIncrement(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return SqlConstants.SequenceGeneratorIncrement; }
        }

        [ExcludeFromCodeCoverage]
        protected override  int GetSlot(int index, ref Slot slot) {
            // Only index 0 is valid, which matches SlotCount of 1.
            if (index == 0) return slot.Fill(this.IncrementValue);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 1; }
        }

        private static NodeFactory factory;
        private const long uniqueKey = 639276723485241146L;

        public readonly SqlSignedNumericLiteral IncrementValue;


        [ExcludeFromCodeCoverage]
        public static Factory<SqlSequenceGeneratorIncrement, Builder> Factory {
            // The factory is created once on first access and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSequenceGeneratorIncrement, Builder> {
            [ExcludeFromCodeCoverage]
            protected override SqlSequenceGeneratorIncrement CreateErrorNode(ref LocationInfo location) {
                return new SqlSequenceGeneratorIncrement(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SqlSequenceGeneratorIncrement CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlSequenceGeneratorIncrement(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SqlSequenceGeneratorIncrement node) {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlSequenceGeneratorIncrement> {
            public override long Key {
                get { return uniqueKey; }
            }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(SqlSequenceGeneratorIncrement node, SerializerContext ctx) {
                // The literal is the only child, so CreateObject reads exactly one value back.
                ctx.Write(node.IncrementValue);
            }

            [ExcludeFromCodeCoverage]
            protected override SqlSequenceGeneratorIncrement CreateObject(SerializerContext ctx) {
                return new SqlSequenceGeneratorIncrement(
                    (SqlSignedNumericLiteral)ctx.Read(),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorIncrement Copy(
            Zenletia.Common.AST.Option<SqlSign>? sign = null,
            SqlLiteral literal = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Sign and literal are forwarded to the current literal's own Copy, so null arguments
            // leave those parts as they are. The result is wrapped in a new increment node and
            // recorded with the tracker source.
            var copy = SqlEmit.Instance.CreateSequenceGeneratorIncrement(IncrementValue.Copy(sign, literal, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The literal passes through the replacer context, and a new node is built around the
            // result.
            return SqlEmit.Instance
                .CreateSequenceGeneratorIncrement(ctx.Apply(IncrementValue));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSequenceGeneratorIncrement> {
            public Builder(SqlSequenceGeneratorIncrement origin = null) : base(origin) {
                if(origin != null) {
                    // Starting from a node preloads the member with its literal. BuildImpl has no
                    // copy shortcut here, so building always goes through SqlEmit.
                    incrementValue.Value = origin.IncrementValue;
                }
            }

            public override int TypeId {
                get { return SqlConstants.SequenceGeneratorIncrement; }
            }

            private BaseBuilder.Member<SqlSignedNumericLiteral> incrementValue;
            public SqlSignedNumericLiteral IncrementValue {
                get { return incrementValue.Value; }
                // Null is rejected immediately rather than at build time.
                set { incrementValue.SetValue(value ?? throw new ArgumentNullException("value", "IncrementValue value can't be null."), this); }
            }

            public TBuilder GetIncrementValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlSignedNumericLiteral
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the member, created through the given factory, so the
                // literal can be edited in place; TNode narrows the literal type.
                return ((IBaseBuilder)this).GetBuilder<SqlSignedNumericLiteral, TNode, TBuilder>(factory, ref incrementValue);
            }

            public void SetIncrementValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSignedNumericLiteral {
                // Stores a nested builder in the member in place of a finished literal.
                incrementValue.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSignedNumericLiteral> GetIncrementValueSlot() {
                // The static local accessor returns the field by reference, so the proxy reads and
                // writes this builder's own member rather than a copy.
                return CreateMemberProxy<Builder, SqlSignedNumericLiteral>(this, incrementValueAccessor);
                [ExcludeFromCodeCoverage] static ref BaseBuilder.Member<SqlSignedNumericLiteral> incrementValueAccessor(Builder builder) => ref builder.incrementValue;
            }

            [ExcludeFromCodeCoverage]
            protected override SqlSequenceGeneratorIncrement BuildImpl() {
                try {
                    // GetValue resolves the member. A missing value comes out as
                    // ArgumentNullException and is rethrown as the missing-member exception.
                    return SqlEmit.Instance.SequenceGeneratorIncrement(incrementValue.GetValue());
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
