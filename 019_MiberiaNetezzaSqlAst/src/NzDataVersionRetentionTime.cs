/*
 * Represents the Netezza create-table option made of a retention-time keyword and a signed numeric
 * day count as an immutable AST node. Internal constructors check both members through
 * MemberValidation before delegating to protected constructors that only assign them, while
 * error-node constructors leave the members unset. GetSlot exposes the keyword at index 0 and the
 * days at index 1. Serializer writes them in that order and reads them back in the same order.
 * Copy, Replace and the Builder all create new nodes through NzEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Netezza.Sql.Ast
{
    using AnsiSql.AST;

    /// <summary>
    /// NzDataVersionRetentionTime
    /// </summary>
    public class NzDataVersionRetentionTime : NzCompound, ISqlCreateTableOption
    {
        /// <summary>
        /// Node name constant.
        /// </summary>
        public const string NodeName = "DataVersionRetentionTime";

        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer.
        /// </summary>
        const long uniqueKey = 639276723820740250L;

        /// <summary>
        /// DataVersionRetentionTime
        /// </summary>
        public readonly NzKeyword DataVersionRetentionTime;
        /// <summary>
        /// Days
        /// </summary>
        public readonly SqlSignedNumericLiteral Days;
        /// <summary>
        /// Initializes and returns a new instance of this AST node.
        /// </summary>
        /// <param name="dataVersionRetentionTime">The DataVersionRetentionTime member instance.</param>
        /// <remarks>
        /// Cannot contain null members.
        /// </remarks>
        internal NzDataVersionRetentionTime(NzKeyword dataVersionRetentionTime, SqlSignedNumericLiteral days)
            : this(MemberValidation(dataVersionRetentionTime, days) ? dataVersionRetentionTime : null, days, 0) { }
        /// <summary>
        /// Throws ArgumentNullException for the first null member, checking the keyword before the
        /// days. It returns true so the check can sit inside a constructor-chain conditional, and
        /// that conditional then always passes the keyword on.
        /// </summary>
        static bool MemberValidation(NzKeyword dataVersionRetentionTime, SqlSignedNumericLiteral days)
        {
            var nullName = dataVersionRetentionTime is null ? NodeName : days is null ? nameof(Days) : null;
            if (nullName != null)
                throw new System.ArgumentNullException(nullName, "NzDataVersionRetentionTime must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused __filler parameter gives this non-validating constructor its own signature;
        /// the serializer's CreateObject calls it with 0.
        /// </summary>
        protected NzDataVersionRetentionTime(NzKeyword dataVersionRetentionTime, SqlSignedNumericLiteral days, int __filler)
            : base(0)
        {
            this.DataVersionRetentionTime = dataVersionRetentionTime;
            this.Days = days;
        }

        /// <summary>
        /// Initializes a new instance of this AST node.
        /// </summary>
        /// <param name="dataVersionRetentionTime">The DataVersionRetentionTime member instance.</param>
        internal NzDataVersionRetentionTime(NzKeyword dataVersionRetentionTime, SqlSignedNumericLiteral days, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dataVersionRetentionTime, days) ? dataVersionRetentionTime : null, days) { }

        /// <summary>
        /// Passing false as the base flag marks the node as not an error node; compare the isError
        /// constructor below.
        /// </summary>
        protected NzDataVersionRetentionTime(ref Zenletia.Common.AST.LocationInfo locationInfo, NzKeyword dataVersionRetentionTime, SqlSignedNumericLiteral days)
            : base(ref locationInfo, false)
        {
            this.DataVersionRetentionTime = dataVersionRetentionTime;
            this.Days = days;
        }

        /// <summary>
        /// Builds a node with the given error flag and no members assigned.
        /// </summary>
        protected NzDataVersionRetentionTime(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text; both members stay null.
        /// </summary>
        protected internal NzDataVersionRetentionTime(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node at a location; both members stay null.
        /// </summary>
        protected internal NzDataVersionRetentionTime(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        protected NzDataVersionRetentionTime(PlainAtom node) : base(node) { }

        protected override int AstType { get { return NzConstants.DataVersionRetentionTime; } }

        /// <summary>
        /// Index order is fixed: 0 is the keyword and 1 is the days. Any other index throws, which
        /// matches SlotCount of 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(DataVersionRetentionTime);
                case 1:
                    return slot.Fill(Days);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Lets the generic AST factory create error nodes from a location or from text, and wrap
        /// an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<NzDataVersionRetentionTime, Builder>
        {
            protected override NzDataVersionRetentionTime CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new NzDataVersionRetentionTime(ref location);
            }

            protected override NzDataVersionRetentionTime CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new NzDataVersionRetentionTime(text);
            }

            public override Builder CreateBuilder(NzDataVersionRetentionTime node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on first access to Factory and then reused.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Gets the related AST node factory.
        /// </summary>
        public static Zenletia.Common.AST.Factory<NzDataVersionRetentionTime, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Returns a new instance of Miberia.Netezza.Sql.Ast.NzDataVersionRetentionTime AST node, that is a copy of the current one.
        /// </summary>
        /// <param name="days">The value to use for the Days member of the new instance. If null, the current member value is used instead.</param>
        /// <returns><c>this</c>, if the specified values and member values are equal. A new instance with of this AST node class, with the specified values, otherwise.</returns>
        public NzDataVersionRetentionTime Copy(SqlSignedNumericLiteral days = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only Days can change, and the keyword is always carried over. Passing null, or the
            // same Days object (for example node.Copy(node.Days)), returns this node unchanged.
            if (days is null || ReferenceEquals(days, this.Days))
                return this;
            var copy = NzEmit.Instance.CreateDataVersionRetentionTime(this.DataVersionRetentionTime, days ?? this.Days);
            // Links the original to its copy through the optional tracker token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Both members go through the replacer context, and a new node is emitted from the
        /// results.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return NzEmit.Instance.CreateDataVersionRetentionTime(ctx.Apply(this.DataVersionRetentionTime), ctx.Apply(this.Days));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<NzDataVersionRetentionTime>
        {
            /// <summary>
            /// The builder holds only Days; the keyword comes from Origin when copying, and a fresh
            /// build passes only days and comments to NzEmit.
            /// </summary>
            Member<Miberia.AnsiSql.AST.SqlSignedNumericLiteral> days;
            public Builder(NzDataVersionRetentionTime origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.days.Value = origin.Days;
                }
            }

            public override int TypeId { get { return NzConstants.DataVersionRetentionTime; } }

            #region Builder Properties.
            public Miberia.AnsiSql.AST.SqlSignedNumericLiteral Days
            {
                get { return this.days.Value; }
                // Null is rejected at assignment, so a missing Days can only come from the member
                // never being set.
                set { this.days.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Days value can't be null."), this); }
            }
            #endregion

            #region Builder Methods
            /// <summary>
            /// Returns a nested builder for the Days slot, created through the given factory.
            /// </summary>
            public TBuilder GetDaysBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlSignedNumericLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref days); }
            public void SetDaysBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlSignedNumericLiteral => this.days.SetBuilder(builder, this);

            /// <summary>
            /// Gets a slot that represents the compound indexer for the Days member of NzDataVersionRetentionTime nodes.
            /// Can be used to also get the Builder for the compound member.
            /// </summary>
            /// <example>
            /// var builder = NzDataVersionRetentionTimeBuilder();
            /// builder.GetDaysSlot().GetBuilder&lt;<see cref="Miberia.AnsiSql.AST.SqlSignedNumericLiteral"/>, <see cref="Miberia.AnsiSql.AST.SqlSignedNumericLiteralBuilder"/>, <see cref="Miberia.AnsiSql.AST.SqlSignedNumericLiteral.Factory"/>>(<see cref="Miberia.AnsiSql.AST.SqlSignedNumericLiteral.Factory"/>);
            /// </example>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlSignedNumericLiteral> GetDaysSlot() => CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlSignedNumericLiteral>(this, b => ref b.days);
            #endregion

            /// <summary>
            /// With an Origin, Copy returns that origin itself when days is unchanged. Without one,
            /// an ArgumentNullException from emitting, for example when Days was never set, is
            /// turned into the builder's missing-member exception.
            /// </summary>
            protected override NzDataVersionRetentionTime BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.days.GetValue(), CopyTrackerToken);
                try
                {
                    return NzEmit.Instance.DataVersionRetentionTime(days: this.days.GetValue(), comments: this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<NzDataVersionRetentionTime>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword first, then days.
            /// </summary>
            protected override void WriteChildren(NzDataVersionRetentionTime node, SerializerContext ctx)
            {
                ctx.Write(node.DataVersionRetentionTime);
                ctx.Write(node.Days);
            }
            /// <summary>
            /// Uses the filler constructor, so deserialized members are assigned without
            /// MemberValidation.
            /// </summary>
            protected override NzDataVersionRetentionTime CreateObject(SerializerContext ctx) => new NzDataVersionRetentionTime((NzKeyword)ctx.Read(), (SqlSignedNumericLiteral)ctx.Read(), 0);
        }
    }
}
