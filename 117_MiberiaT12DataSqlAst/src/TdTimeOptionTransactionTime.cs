/*
 * An immutable syntax-tree node for a transaction-time option, holding an optional
 * current/sequenced keyword, a required transaction-time/valid-time keyword and an optional as-of
 * clause, plus the pieces to create, walk, copy, rewrite, serialize and build it. The internal
 * constructors run MemberValidation, so a null Transactiontime fails before any field is set,
 * while the error-node constructors leave every member unset. GetSlot exposes the three members by
 * index 0 to 2 in declaration order, and the Serializer writes and reads them in that same order.
 * Copy, Replace and Builder.BuildImpl each produce a new node through TdEmit.Instance instead of
 * changing this one.
 */
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    // mnode2: class 'TimeOptionTransactionTime' inherits 'TimeOptionQualifier'
    /// <summary>
    /// AST node for TimeOptionTransactionTime.
    /// </summary>
    public class TdTimeOptionTransactionTime
        : TdTimeOptionQualifier
    {
        /// <summary>
        /// The node name.
        /// </summary>
        public new const string NodeName = "TimeOptionTransactionTime";
        // slotCount = 3

        // mdesc: property 'Keyword' of kind 'OPTION', with type 'TdCurrentSequencedKeyword', slot 0
        public readonly Zenletia.Common.AST.Option<TdCurrentSequencedKeyword> Keyword;
        // mdesc: property 'Transactiontime' of kind 'MANDATORY', with type 'TdTransactionTimeValidTimeKeyword', slot 1
        public readonly TdTransactionTimeValidTimeKeyword Transactiontime;
        // mdesc: property 'AsOf' of kind 'OPTION', with type 'TdTimeOptionAsOf', slot 2
        public readonly Zenletia.Common.AST.Option<TdTimeOptionAsOf> AsOf;


        /// <summary>
        /// Returns true only so the check can sit inside a constructor-initializer expression; it
        /// runs before the chained constructor, so a null Transactiontime throws
        /// ArgumentNullException before any field is assigned. Keyword and AsOf are optional and
        /// are not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TdTransactionTimeValidTimeKeyword transactiontime)
        {
            if (transactiontime is null)
            {
                throw new System.ArgumentNullException(nameof(Transactiontime), $"{nameof(TdTimeOptionTransactionTime)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Main constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTimeOptionTransactionTime(Zenletia.Common.AST.Option<TdCurrentSequencedKeyword> keyword, TdTransactionTimeValidTimeKeyword transactiontime, Zenletia.Common.AST.Option<TdTimeOptionAsOf> asOf) : this(MemberValidation(transactiontime) ? keyword : default, transactiontime, asOf, 0) { }

        /// <summary>
        /// Same validation as the main constructor, then delegates to the clone constructor so the
        /// new node carries the given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTimeOptionTransactionTime(Zenletia.Common.AST.Option<TdCurrentSequencedKeyword> keyword, TdTransactionTimeValidTimeKeyword transactiontime, Zenletia.Common.AST.Option<TdTimeOptionAsOf> asOf, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(transactiontime) ? keyword : default, transactiontime, asOf) { }

        /// <summary>
        /// The extra int parameter only gives this overload a signature distinct from the others;
        /// Serializer.CreateObject calls it with 0, so deserialized nodes do not pass through
        /// MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTimeOptionTransactionTime(
            Zenletia.Common.AST.Option<TdCurrentSequencedKeyword> keyword,
            TdTransactionTimeValidTimeKeyword transactiontime,
            Zenletia.Common.AST.Option<TdTimeOptionAsOf> asOf,
            int __filler
        )
            : base(0)
        {
            Keyword = keyword;
            Transactiontime = transactiontime;
            AsOf = asOf;
        }

        /// <summary>
        /// Clone constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTimeOptionTransactionTime(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            Zenletia.Common.AST.Option<TdCurrentSequencedKeyword> keyword,
            TdTransactionTimeValidTimeKeyword transactiontime,
            Zenletia.Common.AST.Option<TdTimeOptionAsOf> asOf
        )
            : base(ref locationInfo, false)
        {
            Keyword = keyword;
            Transactiontime = transactiontime;
            AsOf = asOf;
        }


        /// <summary>
        /// Members are left at their default values here, so on an error node Transactiontime is
        /// null and both options hold their default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTimeOptionTransactionTime(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            bool isError
        )
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from the raw text atoms that could not be parsed into this shape.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected TdTimeOptionTransactionTime(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Passes isError true to the base, unlike the clone constructor, which passes false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected TdTimeOptionTransactionTime(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTimeOptionTransactionTime(PlainAtom node)
            : base(node)
        { }

        /// <summary>
        /// Node-kind id; Builder.TypeId returns the same constant, so the two must stay in step.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => TdConstants.TimeOptionTransactionTime; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index order is 0 Keyword, 1 Transactiontime, 2 AsOf; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return Keyword.Fill(ref slot); // OPTION - simple
                // The mandatory member is filled directly, while the options at 114 and 116 fill
                // the slot themselves through Option.Fill.
                case 1: return slot.Fill(Transactiontime); // MANDATORY - simple  
                case 2: return AsOf.Fill(ref slot); // OPTION - simple
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 3; }

        private static NodeFactory factory;

        /// <summary>
        /// Lets shared factory code make error nodes from a location or from text, and builders
        /// seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdTimeOptionTransactionTime, TdTimeOptionTransactionTime.Builder>
        {
            protected override TdTimeOptionTransactionTime CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdTimeOptionTransactionTime(ref location);
            }

            protected override TdTimeOptionTransactionTime CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new TdTimeOptionTransactionTime(text);
            }

            public override TdTimeOptionTransactionTime.Builder CreateBuilder(TdTimeOptionTransactionTime node)
            {
                return new TdTimeOptionTransactionTime.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdTimeOptionTransactionTime, TdTimeOptionTransactionTime.Builder> Factory
        {
            get
            {
                // Created on first access and then reused.
                return factory ?? (factory = new NodeFactory());
            }
        }


        /// <summary>
        /// Each argument left at its default keeps this node's current member; for example,
        /// Copy(transactiontime: t) keeps Keyword and AsOf and swaps only Transactiontime. Keyword
        /// is taken as the enum value and cast to a keyword token before being wrapped in an
        /// Option, so a null keyword argument keeps the current keyword rather than clearing it.
        /// AsOf is a nullable Option, so passing a non-null Option replaces it outright.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdTimeOptionTransactionTime Copy(
            System.Nullable<CurrentSequencedKeyword> keyword = default,
            TdTransactionTimeValidTimeKeyword transactiontime = null,
            System.Nullable<Zenletia.Common.AST.Option<TdTimeOptionAsOf>> asOf = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var newNode = TdEmit.Instance.CreateTimeOptionTransactionTime(
                 keyword != null ? (Zenletia.Common.AST.Option<TdCurrentSequencedKeyword>)(TdCurrentSequencedKeyword)keyword.Value : Keyword,
                transactiontime ?? Transactiontime,
                asOf ?? AsOf
            );
            // Records the link between this node and its copy, using the token source when one is
            // given.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx
        )
        {
            // Each member goes through ctx.Apply and the results form a new node, leaving this one
            // unchanged.
            return TdEmit.Instance.CreateTimeOptionTransactionTime(
                 ctx.Apply(Keyword),
                ctx.Apply(Transactiontime),
                ctx.Apply(AsOf)
            );
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so it can be discovered by composition; Key ties
        /// stored data to this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdTimeOptionTransactionTime>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// Write order here (keyword option, Transactiontime, as-of option) must match the read
            /// order in CreateObject; changing one side alone would read members into the wrong
            /// places.
            /// </summary>
            protected override void WriteChildren(TdTimeOptionTransactionTime node, SerializerContext ctx)
            {
                node.Keyword.Serialize(ctx);
                ctx.Write(node.Transactiontime);
                node.AsOf.Serialize(ctx);
            }

            protected override TdTimeOptionTransactionTime CreateObject(SerializerContext ctx)
            {
                return new TdTimeOptionTransactionTime(
                    Zenletia.Common.AST.Option<TdCurrentSequencedKeyword>.Read(ctx),
                    (TdTransactionTimeValidTimeKeyword)ctx.Read(),
                    Zenletia.Common.AST.Option<TdTimeOptionAsOf>.Read(ctx),
                    0
                );
            }
        }
        /// <summary>
        /// Returned as this serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723624313269L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder
            : Zenletia.Common.AST.CompoundBuilder<TdTimeOptionTransactionTime>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's members, written straight into
            /// the backing fields rather than through the property setters.
            /// </summary>
            public Builder(TdTimeOptionTransactionTime origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only the token's Kind is kept, cast to the enum; BuildImpl passes it back
                    // through Copy or TdEmit, which turn it into a keyword again.
                    if (origin.Keyword.HasValue)
                        this.keyword = (Miberia.T12Data.Sql.Ast.CurrentSequencedKeyword)origin.Keyword.Value.Kind;
                    this.transactiontime = origin.Transactiontime;
                    if (origin.AsOf.HasValue)
                        this.asOf.Value = origin.AsOf.Value;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.TimeOptionTransactionTime; }
            }


            private System.Nullable<CurrentSequencedKeyword> keyword;
            /// <summary>
            /// Auto property Keyword
            /// </summary>
            public System.Nullable<CurrentSequencedKeyword> Keyword
            {
                get
                {
                    return keyword;
                }

                set
                {
                    this.keyword = value;
                    SetModified();
                }
            }

            private TdTransactionTimeValidTimeKeyword transactiontime;
            /// <summary>
            /// Auto property Transactiontime
            /// </summary>
            public TdTransactionTimeValidTimeKeyword Transactiontime
            {
                get
                {
                    return this.transactiontime;
                }

                set
                {
                    // A null is allowed only when the builder has an Origin: BuildImpl then calls
                    // Copy, which treats null as keeping the origin's Transactiontime. Without an
                    // origin the null is rejected at once.
                    if (Origin is null && value is null)
                        throw new System.ArgumentNullException(nameof(value), "Transactiontime value can't be null.");
                    this.transactiontime = value;
                    SetModified();
                }
            }

            private Zenletia.Common.AST.BaseBuilder.Member<TdTimeOptionAsOf> asOf;

            /// <summary>
            /// The value is held in a Member so it can be set either directly or through a nested
            /// builder.
            /// </summary>
            public TdTimeOptionAsOf AsOf { get => asOf.Value; set => asOf.SetValue(value, this); }

            /// <summary>
            /// Gets or creates a nested builder for AsOf; when one is present, BuildImpl builds it
            /// and uses that result instead of the stored value.
            /// </summary>
            public TBuilder GetAsOfBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTimeOptionAsOf where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdTimeOptionAsOf, TNode, TBuilder>(factory, ref this.asOf);

            /// <summary>
            /// Replaces the AsOf member with an existing builder, cast to the base as-of node type.
            /// </summary>
            public void SetAsOfBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdTimeOptionAsOf => this.asOf.SetBuilder((Zenletia.Common.AST.IAstBuilder<TdTimeOptionAsOf>)builder, this);

            /// <summary>
            /// Gets a MemberProxy for the AsOf member. Can be used to easily build that member with the same builder on all objects that share it.
            /// </summary>
            /// <returns>The working copy proxy for the member.</returns>
            public Zenletia.Common.AST.MemberProxy<TdTimeOptionAsOf> GetAsOfSlot() => CreateMemberProxy<TdTimeOptionTransactionTime.Builder, TdTimeOptionAsOf>(this, static builder => ref builder.asOf);


            /// <summary>
            /// Two paths. With an Origin, Copy is called: a null keyword or Transactiontime keeps
            /// the origin's value, but AsOf is always passed as an Option, taken from the nested
            /// builder's Build() when a builder is set or else from the stored value. Without an
            /// origin, TdEmit creates a fresh node with Transactiontime first in the argument list
            /// and the builder's Comments attached.
            /// </summary>
            protected override TdTimeOptionTransactionTime BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(keyword, transactiontime, Zenletia.Common.AST.Option.New<Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf>(((Zenletia.Common.AST.IBuilder<Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf>)this.asOf.Builder)?.Build() ?? this.asOf.Value), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.TimeOptionTransactionTime(transactiontime, keyword, ((Zenletia.Common.AST.IBuilder<Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf>)this.asOf.Builder)?.Build() ?? this.asOf.Value, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null passed on to TdEmit becomes the builder's missing-member exception
                    // instead of the raw ArgumentNullException.
                    throw GetMissingMemberException(e);
                }

            }
        }
    }
}
