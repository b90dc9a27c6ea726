/*
 * An immutable syntax-tree node with three children, a name, an operator and an expression, always
 * kept in that order. The internal constructors reject null children and then chain to protected
 * constructors that only assign fields; the error-node constructors leave all three unset. Slot
 * access, serialization and Replace all walk the children in the same 0, 1, 2 order. Copy and
 * Replace never modify a node; they create a new one through TSqlEmit. The nested Builder holds
 * only the name and the expression, and takes the operator from the node it was seeded with when
 * it copies.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Serialization = Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlErrorDescription : TSqlCompound
    {
        #region Nodes

        public readonly SqlName Description;
        public readonly SqlOperator Equal;
        public readonly SqlExpr Value;

        public const string NodeName = "ErrorDescription";

        #endregion Nodes

        #region Init

#pragma warning disable CC1020 // ExcludeFromCodeCoverage attribute is not supported with CHEAP-file validation.
        [ExcludeFromCodeCoverage]
        internal TSqlErrorDescription(SqlName description, SqlOperator equal, SqlExpr value) :
            this(MemberValidation(description, equal, value) ? description : null, equal, value, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName description, SqlOperator equal, SqlExpr value)
        {
            // The checks run in field order and stop at the first null, so a node missing both its
            // operator and its expression reports only the operator; the parameter name given is
            // the public field name, not the constructor argument.
            if (description == null) throw new ArgumentNullException(nameof(Description), $"{nameof(TSqlErrorDescription)} must not contain null members."); else if (equal == null) throw new ArgumentNullException(nameof(Equal), $"{nameof(TSqlErrorDescription)} must not contain null members."); else if (value == null) throw new ArgumentNullException(nameof(Value), $"{nameof(TSqlErrorDescription)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlErrorDescription(SqlName description, SqlOperator equal, SqlExpr value, int __filler) : base(0)
        {
            this.Description = description;
            this.Equal = equal;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlErrorDescription(SqlName description, SqlOperator equal, SqlExpr value, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(description, equal, value) ? description : null, equal, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlErrorDescription(ref LocationInfo locationInfo, SqlName description, SqlOperator equal, SqlExpr value) : base(ref locationInfo, false)
        {
            this.Description = description;
            this.Equal = equal;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlErrorDescription(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TSqlErrorDescription(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TSqlErrorDescription(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TSqlErrorDescription(PlainAtom node) : base(node) { }
#pragma warning restore CC1020 // ExcludeFromCodeCoverage attribute is not supported with CHEAP-file validation.
        #endregion Init

        #region NodeArea

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ErrorDescription; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes must match SlotCount: 0 is the name, 1 the operator, 2 the expression, so
            // GetSlot(1, ...) fills the slot with Equal; any other index, such as 3 or -1, throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Description);
                case 1: return slot.Fill(Equal);
                case 2: return slot.Fill(Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #endregion NodeArea

        #region Factory

        /// <summary>
        /// Created on the first read of Factory and reused for every later read.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlErrorDescription, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TSqlErrorDescription Copy(
            SqlName description = null,
            SqlExpr value = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current child, so Copy cannot clear a child; for
            // example, Copy(value: e) keeps Description and Equal and replaces only Value. The
            // operator cannot be changed through Copy at all.
            var node = TSqlEmit.Instance.CreateErrorDescription(
                description ?? this.Description,
                this.Equal,
                value ?? this.Value
            );
            // Links the new node to this one through the given tracker source so the copy can be
            // traced back to its source node.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this passes the operator through the replacer context as well, so all
            // three children can be substituted.
            return TSqlEmit.Instance.CreateErrorDescription(
                ctx.Apply(this.Description),
                ctx.Apply(this.Equal),
                ctx.Apply(this.Value)
            );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlErrorDescription, Builder>
        {
            protected override TSqlErrorDescription CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlErrorDescription(ref location);
            }

            protected override TSqlErrorDescription CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlErrorDescription(text);
            }

            public override Builder CreateBuilder(TSqlErrorDescription node)
            {
                return new TSqlErrorDescription.Builder(node);
            }
        }

        #endregion Factory

        #region Serializer

        /// <summary>
        /// Exporting the class as an ISerializerDelegate lets composition find it; Key tells it
        /// apart from the serializers of other node types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlErrorDescription>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlErrorDescription node, Serialization.SerializerContext ctx)
            {
                // CreateObject reads the children back in exactly this order, so changing one
                // order without the other would cast the wrong child and fail.
                ctx.Write(node.Description);
                ctx.Write(node.Equal);
                ctx.Write(node.Value);
            }

            protected override TSqlErrorDescription CreateObject(Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized children are assigned without the
                // null check.
                return new TSqlErrorDescription((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723842408483L;

        #endregion Serializer

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlErrorDescription>
        {
            /// <summary>
            /// With an origin, the builder starts from its name and expression; without one, both
            /// members start empty and must be set before Build succeeds.
            /// </summary>
            public Builder(TSqlErrorDescription origin = null) : base(origin)
            {
                if (origin != null)
                {
                    description.Value = origin.Description;
                    value.Value = origin.Value;
                }
            }

            public override int TypeId => TSqlConstants.ErrorDescription;

            Member<SqlName> description;
            public SqlName Description
            {
                get => description.Value;
                // The throw expression rejects null before SetValue runs, so a member can never be
                // cleared through the property.
                set => description.SetValue(value == null ? throw new ArgumentNullException(nameof(value), $"Description value can't be null.") : value, this);
            }
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref description);
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => description.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a reference to the builder's own field, so the proxy reads
            /// and writes that field directly rather than a copy of it.
            /// </summary>
            public MemberProxy<SqlName> GetDescriptionSlot() => CreateMemberProxy(this, static (TSqlErrorDescription.Builder builder) => ref builder.description);

            Member<SqlExpr> value;
            public SqlExpr Value
            {
                // In a getter there is no implicit parameter, so value here is the field; the
                // setter below must write this.value, because there value is the incoming
                // argument.
                get => value.Value;
                set => this.value.SetValue(value == null ? throw new ArgumentNullException(nameof(value), $"Value value can't be null.") : value, this);
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref value);
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => value.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetValueSlot() => CreateMemberProxy(this, static (TSqlErrorDescription.Builder builder) => ref builder.value);

            protected override TSqlErrorDescription BuildImpl()
            {
                // With an origin, the build goes through Copy, so members that give back null keep
                // the origin's children and the origin's operator is reused.
                if (Origin != null) return Origin.Copy(description.GetValue(), value.GetValue(), CopyTrackerToken);

                // Without an origin, a missing child surfaces as ArgumentNullException; it is
                // rethrown as the builder's missing-member error so the caller learns which member
                // was not set.
                try { return TSqlEmit.Instance.ErrorDescription(description.GetValue(), value.GetValue(), Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }

        #endregion Builder
    }
}
