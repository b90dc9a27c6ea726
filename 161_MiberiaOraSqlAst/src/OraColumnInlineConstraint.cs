/*
 * Represents an inline column constraint node in the Oracle SQL syntax tree, pairing a required
 * SqlColumnConstraint child with an optional OraConstraintState. Nodes come from the validating
 * constructors, the error constructors used by the lazily created factory, the serializer, or the
 * nested Builder, which either copies an origin node or asks OraEmit for a new one. Children are
 * exposed to generic tree code as two ordered slots. Both children are readonly, so Copy and
 * Replace produce new nodes through OraEmit instead of mutating this one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraColumnInlineConstraint
        : OraConstraint
    {

                #region Child Nodes definition

        /// <summary>
        /// Required child, but only the validating constructors reject null; the filler, serializer
        /// and error paths can leave it null.
        /// </summary>
        public readonly SqlColumnConstraint ColumnConstraint;
        /// <summary>
        /// Optional child held in an Option, so an absent state needs no null and is serialized
        /// through the Option's own helpers.
        /// </summary>
        public readonly Option<OraConstraintState> State;

        #endregion
        
        public const string NodeName = "ColumnInlineConstraint";


        #region Factory

        /// <summary>
        /// Created on the first access of Factory and reused afterwards.
        /// </summary>
        static NodeFactory? factory;

        #endregion


        #region Legacy constructor

        /// <summary>
        /// Validates that ColumnConstraint is present, then delegates to the filler constructor;
        /// the conditional lets validation run inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraColumnInlineConstraint(SqlColumnConstraint? columnConstraint, Option<OraConstraintState> state)
            : this(MemberValidation(columnConstraint) ? columnConstraint : null, state, 0)
        {
        }

        /// <summary>
        /// Returns true or throws an ArgumentNullException whose parameter name is the missing
        /// member, e.g. "ColumnConstraint" when the argument is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlColumnConstraint? columnConstraint)
        {
            var missing = columnConstraint == null ? "ColumnConstraint" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraColumnInlineConstraint must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only selects this overload; it skips validation, which lets the
        /// serializer rebuild nodes directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraColumnInlineConstraint(SqlColumnConstraint? columnConstraint, Option<OraConstraintState> state, int __filler)
            : base(0)
        {
            this.ColumnConstraint = columnConstraint;
            this.State = state;
        }

        /// <summary>
        /// Same validation as the legacy constructor, but keeps the source location and marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraColumnInlineConstraint(SqlColumnConstraint? columnConstraint, Option<OraConstraintState> state, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(columnConstraint) ? columnConstraint : null, state)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraColumnInlineConstraint(ref LocationInfo locationInfo, SqlColumnConstraint? columnConstraint, Option<OraConstraintState> state)
            : base(ref locationInfo, false)
        {
            this.ColumnConstraint = columnConstraint;
            this.State = state;
        }
        /// <summary>
        /// Error-node constructors leave both children unset; the location-only one passes isError
        /// true, and the factory uses it and the text variant to build placeholders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraColumnInlineConstraint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraColumnInlineConstraint(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraColumnInlineConstraint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraColumnInlineConstraint(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Compound

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ColumnInlineConstraint;
        /// <summary>
        /// Slot 0 is ColumnConstraint and slot 1 is State, the same order the serializer writes;
        /// State fills its slot through the Option, so an absent state is handled there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.ColumnConstraint);
                case 1:
                    return this.State.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot accepts; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<OraColumnInlineConstraint, OraColumnInlineConstraint.Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Null arguments mean keep the current value, so a call with no arguments yields an
        /// equivalent node; to drop the state, pass an Option without a value rather than null. The
        /// new node is linked to this one by TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraColumnInlineConstraint Copy(SqlColumnConstraint? columnConstraint = null, Option<OraConstraintState>? state = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateColumnInlineConstraint(columnConstraint ?? ColumnConstraint, state ?? State);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateColumnInlineConstraint(ctx.Apply(this.ColumnConstraint), ctx.Apply(this.State));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Factory<OraColumnInlineConstraint, OraColumnInlineConstraint.Builder>
        {
            protected override OraColumnInlineConstraint CreateErrorNode(ref LocationInfo location)
                => new OraColumnInlineConstraint(ref location);

            protected override OraColumnInlineConstraint CreateErrorNode(Sequence<PlainAtom> text)
                => new OraColumnInlineConstraint(text);

            public override OraColumnInlineConstraint.Builder CreateBuilder(OraColumnInlineConstraint node)
                => new OraColumnInlineConstraint.Builder(node);
        }

        #endregion

        #region Serialization
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723778333138;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraColumnInlineConstraint>
        {
            public override long Key => OraColumnInlineConstraint.uniqueKey;
            /// <summary>
            /// Writes ColumnConstraint then State; CreateObject must read in this same order.
            /// </summary>
            protected override void WriteChildren(OraColumnInlineConstraint node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnConstraint);
                node.State.Serialize(ctx);
            }

            protected override OraColumnInlineConstraint CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null ColumnConstraint read from the stream is
                // not rejected here.
                return new OraColumnInlineConstraint((SqlColumnConstraint)ctx.Read(), Option<OraConstraintState>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraColumnInlineConstraint>
        {
            /// <summary>
            /// Each member holds either a finished value or a child builder; BuildImpl prefers the
            /// builder's output when one is set.
            /// </summary>
            BaseBuilder.Member<SqlColumnConstraint> columnConstraint;
            BaseBuilder.Member<OraConstraintState> state;

            public Builder(OraColumnInlineConstraint? origin = null)
                : base(origin)
            {
                // Seeds the members from the origin; State is copied only when present, leaving
                // the member unset otherwise.
                if (origin != null)
                {

                    this.columnConstraint.Value = origin.ColumnConstraint;
                    if (origin.State.HasValue) this.state.Value = origin.State.Value;
                }
            }

            public override int TypeId => OraConstants.ColumnInlineConstraint;
            
            public SqlColumnConstraint ColumnConstraint
            {
                get => this.columnConstraint.Value;
                // Rejects null at assignment time instead of leaving it to BuildImpl.
                set => this.columnConstraint.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnConstraint value can't be null."), this);
            }

            public TBuilder GetColumnConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlColumnConstraint
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.columnConstraint);
            }
            public void SetColumnConstraintBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlColumnConstraint
            {
                this.columnConstraint.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reaches the columnConstraint field by reference, so edits through it
            /// change this builder.
            /// </summary>
            public MemberProxy<SqlColumnConstraint> GetColumnConstraintSlot()
                => CreateMemberProxy(this,static builder => ref builder.columnConstraint);
            public OraConstraintState State
            {
                get => this.state.Value;
                set => this.state.SetValue(value, this);
            }

            public TBuilder GetStateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraConstraintState
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.state);
            }
            /// <summary>
            /// Convenience overload that uses the state node's default factory.
            /// </summary>
            public OraConstraintState.Builder GetStateBuilder()
            {
                return this.GetStateBuilder(OraConstraintState.Factory);
            }
            public void SetStateBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraConstraintState
            {
                this.state.SetBuilder(builder, this);
            }
            public MemberProxy<OraConstraintState> GetStateSlot()
                => CreateMemberProxy(this,static builder => ref builder.state);
            /// <summary>
            /// With an origin, the result is a copy carrying this builder's copy-tracker token. The
            /// state argument is always a new Option, so its value comes from this builder's
            /// member, which was seeded from the origin, not from the origin's field. Without an
            /// origin, OraEmit builds a fresh node, and a null member raises an
            /// ArgumentNullException that is translated into the builder's missing-member
            /// exception.
            /// </summary>
            protected override OraColumnInlineConstraint BuildImpl()
            {
                var origin = Origin;
                if (origin != null) return origin.Copy(
                    (this.columnConstraint.Builder as IBuilder<SqlColumnConstraint>)?.Build() ?? this.columnConstraint.Value, 
                    Option.New<OraConstraintState>((this.state.Builder as IBuilder<OraConstraintState>)?.Build() ?? this.state.Value), this.CopyTrackerToken);
                try
                {

                    return OraEmit.Instance.ColumnInlineConstraint(
                    (this.columnConstraint.Builder as IBuilder<SqlColumnConstraint>)?.Build() ?? this.columnConstraint.Value, 
                    (this.state.Builder as IBuilder<OraConstraintState>)?.Build() ?? this.state.Value);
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
