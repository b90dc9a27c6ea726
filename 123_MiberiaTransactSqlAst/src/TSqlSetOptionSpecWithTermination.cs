/*
 * Represents a set-options clause as an immutable syntax-tree node: a Set keyword, a
 * comma-separated sequence of option specs and an optional termination clause. Public constructors
 * require the keyword and the sequence but allow the termination to be absent, while protected
 * constructors store members unchecked for serialization, error nodes and subclasses. Slot access,
 * replacement, copying and serialization all walk the children in the order Set, OptionSpecs,
 * WithTermination. The nested Builder edits the sequence and the termination only; the Set keyword
 * is never exposed for change, and builders started from a node produce their result through Copy.
 */
namespace Miberia.Transact.Sql.Ast
{
    using sl = System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public class TSqlSetOptionSpecWithTermination
        : TSqlCompound
        , ITSqlAlterDatabaseOptions
        , ITSqlCompound
    {
        /// <summary>
        /// Generated from: <c>SqlKeyword.Set</c>
        /// </summary>
        public readonly SqlKeyword Set;

        /// <summary>
        /// Generated from: <c>ITSqlOptionSpec % SqlComma</c>
        /// </summary>
        public readonly Sequence<ITSqlOptionSpec, SqlComma> OptionSpecs;

        /// <summary>
        /// Generated from: <c>TSqlWithTermination?</c>
        /// </summary>
        public readonly Option<TSqlWithTermination> WithTermination;
        /// <summary>
        /// Constant node name; the runtime type id is TSqlConstants.SetOptionSpecWithTermination.
        /// </summary>
        public const string NodeName = "SetOptionSpecWithTermination";
        /// <summary>
        /// Lazily filled by the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Key the serializer reports for this node type.
        /// </summary>
        private const System.Int64 uniqueKey = 639276723842001640L;


        /// <summary>
        /// MemberValidation runs while the arguments for the chained constructor are computed, so a
        /// null Set or OptionSpecs throws before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetOptionSpecWithTermination(SqlKeyword @set, Sequence<ITSqlOptionSpec, SqlComma> optionSpecs, Option<TSqlWithTermination> withTermination)
            : this(MemberValidation(@set, optionSpecs) ? @set : null, optionSpecs, withTermination, 0) { }

        /// <summary>
        /// Checks only Set and then OptionSpecs, naming the first null one. WithTermination is not
        /// checked because it is an Option and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set, Sequence<ITSqlOptionSpec, SqlComma> optionSpecs)
        {
            string nullMember = @set == null
                ? nameof (Set)
                : optionSpecs == null
                    ? nameof (OptionSpecs)
                    : null;

            if ((object) nullMember != null)
                throw new System.ArgumentNullException(nullMember, $"TSqlSetOptionSpecWithTermination must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int separates this non-validating constructor from the validating one with
        /// the same member types; CreateObject in the serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionSpecWithTermination(SqlKeyword @set, Sequence<ITSqlOptionSpec, SqlComma> optionSpecs, Option<TSqlWithTermination> withTermination, int __filler) : base(0)
        {
            this.Set = @set;
            this.OptionSpecs = optionSpecs;
            this.WithTermination = withTermination;
        }

        /// <summary>
        /// Location-carrying variant with the same checks as the constructor above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetOptionSpecWithTermination(
            SqlKeyword @set,
            Sequence<ITSqlOptionSpec, SqlComma> optionSpecs,
            Option<TSqlWithTermination> withTermination,
            ref LocationInfo locationInfo
            ) : this(ref locationInfo,
                MemberValidation(@set, optionSpecs) ? @set : null,
                optionSpecs,
                withTermination) { }

        /// <summary>
        /// Passing false to the base marks the node as not being an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionSpecWithTermination(
            ref LocationInfo locationInfo,
            SqlKeyword @set,
            Sequence<ITSqlOptionSpec, SqlComma> optionSpecs,
            Option<TSqlWithTermination> withTermination) : base(ref locationInfo, false)
        {
            this.Set = @set;
            this.OptionSpecs = optionSpecs;
            this.WithTermination = withTermination;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionSpecWithTermination(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TSqlSetOptionSpecWithTermination(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node carrying only a location; all three members stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetOptionSpecWithTermination(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionSpecWithTermination(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.SetOptionSpecWithTermination; } }

        /// <summary>
        /// Index 0 is Set, 1 is OptionSpecs and 2 is WithTermination; the sequence and the option
        /// fill the slot themselves. Other indexes throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Set);
                case 1: return this.OptionSpecs.Fill(ref slot);
                case 2: return this.WithTermination.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Has to match the number of indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }


        [ExcludeFromCodeCoverage]
        public static Factory<TSqlSetOptionSpecWithTermination, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }


        /// <summary>
        /// Gives the replacer context a chance to substitute each child, then emits a fresh node
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetOptionSpecWithTermination(
                ctx.Apply(this.Set)
                , ctx.Apply(this.OptionSpecs)
                , ctx.Apply(this.WithTermination));

        }

        /// <summary>
        /// The nullable Option lets the caller tell "keep" from "set": a null withTermination keeps
        /// the current clause, while passing an empty Option replaces it with empty. Set is never
        /// replaced, and a null optionSpecs keeps the current sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSetOptionSpecWithTermination Copy(
          Sequence<ITSqlOptionSpec, SqlComma> optionSpecs = null
          , Option<TSqlWithTermination>? withTermination = null
          , ICopyTrackerTokenSource trackerTokenSource = null
          )
        {
            var newNode = TSqlEmit.Instance.CreateSetOptionSpecWithTermination(
                  this.Set
                , optionSpecs ?? this.OptionSpecs
                , withTermination != null ? withTermination.Value : this.WithTermination
            );

            // Records the copy relation for the optional tracker token source.
            TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }

        /// <summary>
        /// Error nodes come from the error constructors; CreateBuilder starts a builder from the
        /// given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlSetOptionSpecWithTermination, Builder>
        {
            protected override TSqlSetOptionSpecWithTermination CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetOptionSpecWithTermination(ref location);
            }

            protected override TSqlSetOptionSpecWithTermination CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSetOptionSpecWithTermination(text);
            }

            public override Builder CreateBuilder(TSqlSetOptionSpecWithTermination node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF discovery as a serializer delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSetOptionSpecWithTermination>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject: keyword, then sequence, then
            /// option.
            /// </summary>
            protected override void WriteChildren(TSqlSetOptionSpecWithTermination node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                node.OptionSpecs.Serialize(ctx);
                node.WithTermination.Serialize(ctx);
            }

            protected override TSqlSetOptionSpecWithTermination CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the filler constructor, so the null-member checks are skipped
                // on read.
                return new TSqlSetOptionSpecWithTermination((SqlKeyword) ctx.Read(), Sequence<ITSqlOptionSpec,SqlComma>.Read(ctx), Option<TSqlWithTermination>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Mutable counterpart of the node; there is no member for Set, so builds keep the origin's
        /// keyword or leave it to the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSetOptionSpecWithTermination>
        {
            private Sequence<ITSqlOptionSpec, SqlComma> optionSpecs;
            private SequenceBuilder<ITSqlOptionSpec, SqlComma> optionSpecsBuilder;
            private Member<TSqlWithTermination> withTermination;

            /// <summary>
            /// The termination is loaded only when the origin has one, so the member stays unset
            /// for an origin without it.
            /// </summary>
            public Builder(TSqlSetOptionSpecWithTermination origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.optionSpecs = origin.OptionSpecs;
                    if (origin.WithTermination.HasValue)
                        this.withTermination.Value = origin.WithTermination.Value;
                }
            }

            public override int TypeId { get { return TSqlConstants.SetOptionSpecWithTermination; } }

            /// <summary>
            /// Created on first read from the current sequence; once it exists, BuildImpl builds
            /// from it and ignores the field.
            /// </summary>
            public SequenceBuilder<ITSqlOptionSpec, SqlComma> OptionSpecsBuilder
            {
                get
                {
                    return this.optionSpecsBuilder ?? (this.optionSpecsBuilder = this.CreateSequenceBuilder(this.optionSpecs));
                }
            }

            public Sequence<ITSqlOptionSpec, SqlComma> OptionSpecs
            {
                get { return this.optionSpecs; }
                // Unlike Keyword in the other builder, null is not rejected here; a missing
                // sequence surfaces at build time through the emitter.
                set
                {
                    this.optionSpecs = value;
                    this.SetModified();
                    // Clearing the nested builder makes the assigned sequence the one used at
                    // build time.
                    this.optionSpecsBuilder = null;
                }
            }

            public TSqlWithTermination WithTermination
            {
                get { return this.withTermination.Value; }
                // Setting through the member also registers the change with this builder.
                set { this.withTermination.SetValue(value, this); }
            }

            public TBuilder GetWithTerminationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlWithTermination
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TSqlWithTermination, TNode, TBuilder>(factory, ref this.withTermination);
            }

            public void SetWithTerminationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlWithTermination
            {
                this.withTermination.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlWithTermination> GetWithTerminationSlot()
            {
                return CreateMemberProxy<Builder, TSqlWithTermination>(this, (Builder builder) => ref builder.withTermination);
            }

            /// <summary>
            /// Both paths prefer a nested builder's result over the stored value. Unlike SetValue
            /// in the other builder, the built sequence is not written back to the field.
            /// </summary>
            protected override TSqlSetOptionSpecWithTermination BuildImpl()
            {
                if ((object) this.Origin != null)
                {
                    // Builds a modified copy of the origin, keeping its Set keyword.
                    return this.Origin.Copy(this.optionSpecsBuilder?.Build() ?? this.optionSpecs, this.withTermination.Builder?.Build() ?? this.withTermination.Value, this.CopyTrackerToken);
                }

                try
                {
                    var ast = TSqlEmit.Instance;
                    // Emits a new node from the current sequence, termination and collected
                    // comments.
                    return ast.SetOptionSpecWithTermination(this.optionSpecsBuilder?.Build() ?? this.optionSpecs, this.withTermination.Builder?.Build() ?? this.withTermination.Value, this.Comments);
                }
                catch (System.ArgumentNullException ane)
                {
                    // Converts the emitter's ArgumentNullException into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
