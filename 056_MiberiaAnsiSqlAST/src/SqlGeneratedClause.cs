/*
 * Represents a column generation clause as an immutable syntax-tree node that holds a keyword, an
 * optional always-or-default part and a required value, along with an abstract base for that
 * value. Nodes come from the validating internal constructors, from SqlEmit in Copy and Replace,
 * or from the nested Builder, whose BuildImpl either copies its origin or asks SqlEmit for a new
 * node. The serializer writes the three children in slot order and reads them back through the
 * unvalidated filler constructor, so the write order, the read order and GetSlot must stay in
 * step.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlGeneratedClause
         : SqlCompound
         , ISqlColumnDefinitionOption
         , ISqlOrderSensitiveOption
    {
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a missing member throws
        /// before any field is set. The conditional always yields generated, because validation
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGeneratedClause(SqlKeyword generated, Option<SqlAlwaysOrDefault> alwaysOrDefault, SqlGeneratedClauseValue value)
            : this(MemberValidation(generated, value) ? generated : null
                 , alwaysOrDefault
                 , value
                 , 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword generated, SqlGeneratedClauseValue value)
        {
            // Members are checked in declaration order and only the first missing one is reported:
            // with both null, the parameter name is "Generated". AlwaysOrDefault is optional and
            // is not checked.
            var missingArgument =
                generated == null ? "Generated"
              : value == null ? "Value"
              : null;
            if (missingArgument != null)
                throw new ArgumentNullException(missingArgument, "SqlGeneratedClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this signature from the validating one. The
        /// serializer's CreateObject reaches this constructor with no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGeneratedClause(SqlKeyword generated, Option<SqlAlwaysOrDefault> alwaysOrDefault, SqlGeneratedClauseValue value, int __filler)
            : base(0)
        {
            Generated = generated;
            AlwaysOrDefault = alwaysOrDefault;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal SqlGeneratedClause(SqlKeyword generated, Option<SqlAlwaysOrDefault> alwaysOrDefault, SqlGeneratedClauseValue value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(generated, value) ? generated : null, alwaysOrDefault, value)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlGeneratedClause(ref LocationInfo locationInfo, SqlKeyword generated, Option<SqlAlwaysOrDefault> alwaysOrDefault, SqlGeneratedClauseValue value)
            : base(ref locationInfo, false)
        {
            Generated = generated;
            AlwaysOrDefault = alwaysOrDefault;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected SqlGeneratedClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlGeneratedClause(Sequence<PlainAtom> text)
            : base(text)
        {}

        /// <summary>
        /// Builds an error node from a location alone, used by the factory's CreateErrorNode;
        /// Generated and Value stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlGeneratedClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlGeneratedClause(PlainAtom node)
            : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.GeneratedClause; } }

        /// <summary>
        /// Maps child indexes in source order: 0 is Generated, 1 is AlwaysOrDefault and 2 is Value.
        /// Any other index, such as 3, throws, so SlotCount must change together with this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Generated);
                case 1: return AlwaysOrDefault.Fill(ref slot);
                case 2: return slot.Fill(Value);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlGeneratedClause, Builder>
        {
            protected override SqlGeneratedClause CreateErrorNode(ref LocationInfo location) { return new SqlGeneratedClause(ref location); }
            protected override SqlGeneratedClause CreateErrorNode(Sequence<PlainAtom> text) { return new SqlGeneratedClause(text); }
            public override Builder CreateBuilder(SqlGeneratedClause node) { return new Builder(node); }
        }

        /// <summary>
        /// The factory is created on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlGeneratedClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// The export lets a composition container discover this type as an ISerializerDelegate,
        /// and Key ties serialized data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlGeneratedClause>
        {
            const long uniqueKey = 639276723485256167;

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in the same order that CreateObject reads them; changing one
            /// order without the other breaks reading of stored trees.
            /// </summary>
            protected override void WriteChildren(SqlGeneratedClause node, SerializerContext ctx)
            {
                ctx.Write(node.Generated);
                node.AlwaysOrDefault.Serialize(ctx);
                ctx.Write(node.Value);
            }

            /// <summary>
            /// The casts throw InvalidCastException if the stream holds other node types at these
            /// positions.
            /// </summary>
            protected override SqlGeneratedClause CreateObject(SerializerContext ctx)
            {
                return new SqlGeneratedClause(
                    (SqlKeyword)ctx.Read(), Option<SqlAlwaysOrDefault>.Read(ctx), (SqlGeneratedClauseValue)ctx.Read(), 0);
            }
        }

        public const string NodeName = "GeneratedClause";

        /// <summary>
        /// Passing null for an argument keeps the current member, so null cannot clear
        /// AlwaysOrDefault. The Generated keyword is always taken from this node. TrackCopy links
        /// the result to this node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGeneratedClause Copy(Option<SqlAlwaysOrDefault>? alwaysOrDefault = null, SqlGeneratedClauseValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateGeneratedClause(Generated, alwaysOrDefault ?? AlwaysOrDefault, value ?? Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, every member passes through the context, the keyword included, before
        /// SqlEmit rebuilds the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateGeneratedClause(
                ctx.Apply<SqlKeyword>(Generated)
              , ctx.Apply<SqlAlwaysOrDefault>(AlwaysOrDefault)
              , ctx.Apply<SqlGeneratedClauseValue>(Value));
        }

        public readonly SqlKeyword Generated;
        public readonly Option<SqlAlwaysOrDefault> AlwaysOrDefault;
        public readonly SqlGeneratedClauseValue Value;

        /// <summary>
        /// This mutable editor holds only AlwaysOrDefault and Value; when an origin is copied, the
        /// keyword comes from that origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlGeneratedClause>
        {
            public Builder(SqlGeneratedClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only a present option is carried over; an empty one leaves the member unset.
                    if (origin.AlwaysOrDefault.HasValue)
                        alwaysOrDefault.Value = origin.AlwaysOrDefault.Value;
                    value.Value = origin.Value;
                }
            }
            public override int TypeId { get { return SqlConstants.GeneratedClause; } }

            private Member<SqlAlwaysOrDefault> alwaysOrDefault;
            public SqlAlwaysOrDefault AlwaysOrDefault
            {
                get { return alwaysOrDefault.Value; }
                set { alwaysOrDefault.SetValue(value, this); }
            }
            public TBuilder GetAlwaysOrDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlAlwaysOrDefault where TBuilder:BaseBuilder,IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref alwaysOrDefault);
            }
            /// <summary>
            /// This overload uses the default SqlAlwaysOrDefault factory. Value has no such
            /// overload, because its type is abstract and declares no Factory.
            /// </summary>
            public SqlAlwaysOrDefault.Builder GetAlwaysOrDefaultBuilder()
            {
                return GetAlwaysOrDefaultBuilder(SqlAlwaysOrDefault.Factory);
            }
            public void SetAlwaysOrDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAlwaysOrDefault
            {
                alwaysOrDefault.SetBuilder(builder, this);
            }
            public MemberProxy<SqlAlwaysOrDefault> GetAlwaysOrDefaultSlot()
            {
                return CreateMemberProxy(this, d => ref d.alwaysOrDefault);
            }

            private Member<SqlGeneratedClauseValue> value;
            public SqlGeneratedClauseValue Value
            {
                get { return value.Value; }
                // Null is rejected here, while the AlwaysOrDefault setter accepts null because
                // that member is optional.
                set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlGeneratedClauseValue where TBuilder:BaseBuilder,IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.value);
            }
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlGeneratedClauseValue
            {
                value.SetBuilder(builder, this);
            }
            public MemberProxy<SqlGeneratedClauseValue> GetValueSlot()
            {
                return CreateMemberProxy(this, d => ref d.value);
            }

            /// <summary>
            /// For AlwaysOrDefault, a nested builder takes precedence over a stored value: its
            /// Build result is used, and the stored value only when no builder is set.
            /// </summary>
            protected override SqlGeneratedClause BuildImpl()
            {
                // With an origin, Copy keeps the origin's keyword and passes the builder's copy
                // token. Without one, a new node is requested together with the builder's
                // comments.
                if (Origin != null)
                    return Origin.Copy(Option.New(((IBuilder<SqlAlwaysOrDefault>)this.alwaysOrDefault.Builder)?.Build() ?? alwaysOrDefault.Value)
                                     , this.value.GetValue()
                                     , CopyTrackerToken);
                try
                {
                    // A missing member surfaces here as ArgumentNullException and is rethrown as
                    // the builder's missing-member exception.
                    return SqlEmit.Instance.GeneratedClause(
                        this.value.GetValue()
                      , ((IBuilder<SqlAlwaysOrDefault>)this.alwaysOrDefault.Builder)?.Build() ?? alwaysOrDefault.Value
                      , Comments
                    );
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }

    /// <summary>
    /// Abstract base for the clause's Value member. Its constructors mirror the clause's own and
    /// are protected, so only subclasses create instances.
    /// </summary>
    public abstract class SqlGeneratedClauseValue
         : SqlCompound
    {
        [ExcludeFromCodeCoverage]
        protected SqlGeneratedClauseValue(int __filler)
            : base(0)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlGeneratedClauseValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlGeneratedClauseValue(Sequence<PlainAtom> text)
            : base(text)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlGeneratedClauseValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlGeneratedClauseValue(PlainAtom node)
            : base(node)
        {}

        public const string NodeName = "GeneratedClauseValue";
    }
}
