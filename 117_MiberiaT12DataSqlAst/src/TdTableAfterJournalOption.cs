/*
 * Defines an immutable table-option node made of an optional journal modifier followed by two
 * keywords, tagged for the create-table grammar element named in its attribute. The internal
 * constructors check that both keywords are present before the protected constructors assign all
 * three fields. The modifier is a value-type Option, so it is never null-checked and may simply be
 * empty. GetSlot exposes three children, Copy and Replace rebuild through TdEmit, and the
 * Serializer writes and reads the option before the keywords. The Builder edits only the modifier,
 * copying an origin node or creating a fresh one.
 */
#nullable enable
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.T12Data.Sql.Ast
{
    [Category("DDL Content", true, false)]
    [GrammarElement("[Create Table] NO AFTER JOURNAL", true, false)]
    public class TdTableAfterJournalOption : TdTableOption
    {
        /// <summary>
        /// Optional child at slot 0; Copy wraps this type in Nullable, which shows it is a struct,
        /// so it cannot be null, only empty or filled.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TdTableJournalModifierOption> NoDualLocalNotLocal;
        public readonly Miberia.AnsiSql.AST.SqlKeyword After;
        /// <summary>
        /// Keyword child at slot 2; together with After it is the part MemberValidation requires.
        /// </summary>
        public readonly TdKeyword Journal;

        /// <summary>
        /// Factory instance cached after the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "TableAfterJournalOption";
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723624200383L;
        /// <summary>
        /// Only the two keywords are checked; when both are null, "After" is the name reported.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword after, TdKeyword journal)
        {
            var nullParameterName =
                (after is null) ? "After" :
                (journal is null) ? "Journal" : null;
            if (!(nullParameterName is null))
                throw new global::System.ArgumentNullException(nullParameterName, "TdTableAfterJournalOption must not contain null members.");
            return true;
        }
        /// <summary>
        /// MemberValidation returns true or throws, so the option passes through unchanged, and the
        /// check runs before the base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTableAfterJournalOption(Zenletia.Common.AST.Option<TdTableJournalModifierOption> noDualLocalNotLocal, Miberia.AnsiSql.AST.SqlKeyword after, TdKeyword journal) : this(MemberValidation(after, journal) ? noDualLocalNotLocal : default, after, journal, 0) { }

        /// <summary>
        /// Same check, followed by the located constructor that records source position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTableAfterJournalOption(Zenletia.Common.AST.Option<TdTableJournalModifierOption> noDualLocalNotLocal, Miberia.AnsiSql.AST.SqlKeyword after, TdKeyword journal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(after, journal) ? noDualLocalNotLocal : default, after, journal) { }

        /// <summary>
        /// Plain assignment; __filler only separates this overload from the validating one.
        /// CreateObject uses it, so deserialized keywords are not checked.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableAfterJournalOption(Zenletia.Common.AST.Option<TdTableJournalModifierOption> noDualLocalNotLocal, Miberia.AnsiSql.AST.SqlKeyword after, TdKeyword journal, int __filler)
        : base(0)
        {
            NoDualLocalNotLocal = noDualLocalNotLocal;
            After = after;
            Journal = journal;
        }

        /// <summary>
        /// Passing false to the base records the location without marking the node as an error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableAfterJournalOption(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<TdTableJournalModifierOption> noDualLocalNotLocal, Miberia.AnsiSql.AST.SqlKeyword after, TdKeyword journal)
        : base(ref locationInfo, false)
        {
            NoDualLocalNotLocal = noDualLocalNotLocal;
            After = after;
            Journal = journal;
        }

        /// <summary>
        /// Leaves all three fields at their defaults, with an empty option and null keywords; the
        /// error flag comes from the caller.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableAfterJournalOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TdTableAfterJournalOption" /> class.
        /// Intended to be used internally by the parser.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                protected internal TdTableAfterJournalOption(Sequence<PlainAtom> text)
        : base(text)
        {
        }
            /// <summary>
        /// Initializes a new instance of the <see cref="TdTableAfterJournalOption" /> class.
        /// Intended to be used internally by the parser.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                protected internal TdTableAfterJournalOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TdTableAfterJournalOption"/> class.
        /// Intended to be used internally by the parser.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableAfterJournalOption(PlainAtom node)
        : base(node)
        {
        }
        /// <summary>
        /// Same TdConstants value as Builder.TypeId.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.TableAfterJournalOption; } }

        /// <summary>
        /// Slot 0 is filled by the option itself, which lets Option decide how an empty modifier
        /// appears; 1 is After, 2 is Journal, and any other index throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return NoDualLocalNotLocal.Fill(ref slot);
                case 1: return slot.Fill(After);
                case 2: return slot.Fill(Journal);
                default: throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Counts the modifier slot even when the option is empty, so this stays 3 and matches
        /// GetSlot.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Built on first access and reused for error nodes and builders.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdTableAfterJournalOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current modifier, while any supplied Option replaces it,
        /// including an empty one, so Copy(emptyOption) removes the modifier. After and Journal are
        /// always reused, and TrackCopy records the copy against this node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdTableAfterJournalOption Copy(
            global::System.Nullable<Zenletia.Common.AST.Option<TdTableJournalModifierOption>> noDualLocalNotLocal = default(global::System.Nullable<Zenletia.Common.AST.Option<TdTableJournalModifierOption>>),
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateTableAfterJournalOption((noDualLocalNotLocal is null ? NoDualLocalNotLocal : noDualLocalNotLocal.Value), After, Journal);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to all three children in slot order and builds a new node from the results.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateTableAfterJournalOption(
                ctx.Apply(NoDualLocalNotLocal),
                ctx.Apply(After),
                ctx.Apply(Journal));
        }

        /// <summary>
        /// Supplies error nodes from a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdTableAfterJournalOption, Builder>
        {
            protected override TdTableAfterJournalOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdTableAfterJournalOption(ref location);
            }

            protected override TdTableAfterJournalOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTableAfterJournalOption(text);
            }

            public override Builder CreateBuilder(TdTableAfterJournalOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for composition as a serializer delegate, with Key linking stored data to this
        /// type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdTableAfterJournalOption>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The option serializes itself first, followed by the two keywords; CreateObject must
            /// read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(TdTableAfterJournalOption node, SerializerContext ctx)
            {
                node.NoDualLocalNotLocal.Serialize(ctx);
                ctx.Write(node.After);
                ctx.Write(node.Journal);
            }
            /// <summary>
            /// Arguments are evaluated left to right, so Option.Read consumes the modifier before
            /// the two keyword reads.
            /// </summary>
            protected override TdTableAfterJournalOption CreateObject(SerializerContext ctx)
            {
                return new TdTableAfterJournalOption(Zenletia.Common.AST.Option<TdTableJournalModifierOption>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Exposes only the modifier; the keywords always come from the origin node or from the
        /// emitter.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTableAfterJournalOption>
        {
            Member<TdTableJournalModifierOption> noDualLocalNotLocal;

            /// <summary>
            /// Copies the modifier only when the origin has one, so an empty origin option leaves
            /// the member unset.
            /// </summary>
            public Builder(TdTableAfterJournalOption? origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    if (origin.NoDualLocalNotLocal.HasValue)
                    {
                        this.noDualLocalNotLocal.Value = origin.NoDualLocalNotLocal.Value;
                    }
                }
            }

            public override int TypeId { get { return TdConstants.TableAfterJournalOption; } }

            public TdTableJournalModifierOption NoDualLocalNotLocal
            {
                get { return noDualLocalNotLocal.Value; }
                // Stores the value as given, with no null check in this setter.
                set { noDualLocalNotLocal.SetValue(value, this); }
            }

            /// <summary>
            /// Gets a nested builder for the modifier from the supplied factory and keeps it in the
            /// noDualLocalNotLocal member.
            /// </summary>
            public TBuilder GetNoDualLocalNotLocalBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdTableJournalModifierOption
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref noDualLocalNotLocal);
            }

            /// <summary>
            /// Makes the given builder the source of the modifier; at build time it takes priority
            /// over a stored Value.
            /// </summary>
            public void SetNoDualLocalNotLocalBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdTableJournalModifierOption
            {
                noDualLocalNotLocal.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy operate on the builder's own field rather
            /// than a copy.
            /// </summary>
            public MemberProxy<TdTableJournalModifierOption> GetNoDualLocalNotLocalSlot()
            {
                return CreateMemberProxy<Builder, TdTableJournalModifierOption>(this, (builder) => ref builder.noDualLocalNotLocal);
            }

            /// <summary>
            /// Uses the attached builder's result when present, else the stored Value. With an
            /// origin, Option.New wraps that result, so the Nullable passed to Copy always has a
            /// value and replaces the origin's modifier instead of keeping it. Without an origin,
            /// TdEmit.Instance.TableAfterJournalOption receives the modifier and Comments.
            /// </summary>
            protected override TdTableAfterJournalOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New(noDualLocalNotLocal.Builder?.Build() ?? noDualLocalNotLocal.Value), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.TableAfterJournalOption(
                            noDualLocalNotLocal.Builder?.Build() ?? noDualLocalNotLocal.Value,
                            Comments
                            );
                    }
                    catch (global::System.ArgumentNullException e)
                    {
                        // Rethrows an ArgumentNullException from node creation as the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
