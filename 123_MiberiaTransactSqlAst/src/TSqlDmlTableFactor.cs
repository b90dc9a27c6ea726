/*
 * Models a table factor whose source is a parenthesized DML statement, pairing one
 * TSqlDmlTableFactorSource with the option sequence inherited from SqlTableFactor. The internal
 * constructors run MemberValidation inside the constructor initializer and then hand off to
 * protected constructors that only store values. Error nodes come from the nested NodeFactory and
 * carry no source. GetSlot, the Serializer and Replace all visit the source first and the options
 * second. Copy and the Builder produce new nodes through TSqlEmit instead of changing this one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDmlTableFactor : SqlTableFactor, ITSqlAst
    {
        /// <summary>
        /// Readonly, so after construction it changes only by building a new node through Copy,
        /// Replace or Builder; error nodes leave it null.
        /// </summary>
        [FirstAttribute]
        public readonly TSqlDmlTableFactorSource DmlTableFactorSource;

        public const string NodeName = "DmlTableFactor";

        /// <summary>
        /// Returned by Serializer.Key to tie serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723842314069L;

        private static readonly Nil InitToken;
        /// <summary>
        /// Reads TSqlLanguageServices.InitToken so that class is initialized before the first node
        /// of this type exists.
        /// </summary>
        static TSqlDmlTableFactor()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDmlTableFactor(TSqlDmlTableFactorSource dmlTableFactorSource, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(dmlTableFactorSource, options) ? dmlTableFactorSource : default(TSqlDmlTableFactorSource), options, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlDmlTableFactorSource dmlTableFactorSource, Sequence<ISqlTableFactorOption> options)
        {
            string argumentName;
            // Checks run in member order, so when both arguments are null the exception names
            // "DmlTableFactorSource", not "Options".
            if ((argumentName = dmlTableFactorSource == null ? "DmlTableFactorSource": options == null ? "Options": null) != null)
            {
                throw new ArgumentNullException(argumentName, $"{nameof(TSqlDmlTableFactor)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only gives this constructor a signature distinct from the validating
        /// internal one. Callers such as the Serializer reach it without any null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDmlTableFactor(TSqlDmlTableFactorSource dmlTableFactorSource, Sequence<ISqlTableFactorOption> options, int __filler)
            : base(options, 0)
        {
            // Discarded read of the static field, which requires the static constructor to have
            // run first.
            _ = InitToken;

            DmlTableFactorSource = dmlTableFactorSource;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDmlTableFactor(TSqlDmlTableFactorSource dmlTableFactorSource, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dmlTableFactorSource, options) ? dmlTableFactorSource : default(TSqlDmlTableFactorSource), options)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDmlTableFactor(ref LocationInfo locationInfo, TSqlDmlTableFactorSource dmlTableFactorSource, Sequence<ISqlTableFactorOption> options)
            : base(ref locationInfo, options)
        {
            _ = InitToken;

            DmlTableFactorSource = dmlTableFactorSource;
        }

        /// <summary>
        /// Error-node constructor. DmlTableFactorSource stays null, so code reading it must allow
        /// for that on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDmlTableFactor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;

        }

        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory; no member is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDmlTableFactor(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, with isError forced to true; NodeFactory uses this for
        /// location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDmlTableFactor(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDmlTableFactor(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.DmlTableFactor;
            }
        }

        /// <summary>
        /// Generic child access for tree walkers: slot 0 holds the source and slot 1 the options.
        /// It must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(DmlTableFactorSource);
            }

            if (index == 1)
            {
                // The options sequence fills the slot itself rather than going through slot.Fill.
                return Options.Fill(ref slot);
            }

            // Any index other than 0 or 1, including a negative one, ends up here.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Supplies error nodes and builders to generic parsing and rewriting code without exposing
        /// the protected constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlDmlTableFactor, TSqlDmlTableFactor.Builder>
        {
            protected override TSqlDmlTableFactor CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDmlTableFactor(ref location);
            }

            protected override TSqlDmlTableFactor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDmlTableFactor(text);
            }

            public override Builder CreateBuilder(TSqlDmlTableFactor node)
            {
                return new TSqlDmlTableFactor.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlDmlTableFactor, TSqlDmlTableFactor.Builder> Factory
        {
            get
            {
                // Created on first access. There is no lock, so concurrent first calls may each
                // create an instance.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Base hook for changing only the options. It keeps the current source by letting Copy
        /// fall back to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(options: options, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TSqlDmlTableFactor Copy(TSqlDmlTableFactorSource dmlTableFactorSource = default(TSqlDmlTableFactorSource), Sequence<ISqlTableFactorOption> options = default(Sequence<ISqlTableFactorOption>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current value". Copy(options: x) keeps
            // DmlTableFactorSource and swaps only the options, so Copy cannot clear a member.
            var result = TSqlEmit.Instance.CreateDmlTableFactor(dmlTableFactorSource ?? DmlTableFactorSource, options ?? Options);
            // Links the new node to this one under the optional tracker token, so the copy stays
            // traceable to its origin.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rewrites each child through the context in slot order, then emits a fresh node.
            return TSqlEmit.Instance.CreateDmlTableFactor(ctx.Apply(DmlTableFactorSource), ctx.Apply(Options));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlDmlTableFactor>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlDmlTableFactor node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: source first, then
                // options.
                ctx.Write(node.DmlTableFactorSource);
                node.Options.Serialize(ctx);
            }

            protected override TSqlDmlTableFactor CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members skip null validation.
                return new TSqlDmlTableFactor((TSqlDmlTableFactorSource)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDmlTableFactor>
        {
            /// <summary>
            /// Shared by all builders and created on first use; it gives
            /// GetDmlTableFactorSourceSlot by-ref access to the member field.
            /// </summary>
            private static MemberAccessor<TSqlDmlTableFactorSource, TSqlDmlTableFactor.Builder> dmlTableFactorSourceAccessor;

            /// <summary>
            /// A Member holds either a finished value or a child builder, set through SetValue or
            /// SetBuilder and resolved by GetValue at build time.
            /// </summary>
            private Member<TSqlDmlTableFactorSource> dmlTableFactorSource;

            private Sequence<ISqlTableFactorOption> options;

            /// <summary>
            /// With an origin, both members start as the origin's values. Without one they stay
            /// default, and BuildImpl must get them set or fail.
            /// </summary>
            public Builder(TSqlDmlTableFactor origin = null) : base(origin)
            {
                if (origin is object)
                {
                    this.dmlTableFactorSource.Value = origin.DmlTableFactorSource;
                    this.options = origin.Options;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.DmlTableFactor;
                }
            }

            public TSqlDmlTableFactorSource DmlTableFactorSource
            {
                get
                {
                    return this.dmlTableFactorSource.Value;
                }

                set
                {
                    // Rejects null here, so a missing source only shows up when the member was
                    // never assigned.
                    this.dmlTableFactorSource.SetValue(value ?? throw new ArgumentNullException("value", $"{nameof(DmlTableFactorSource)} value can't be null."), this);
                }
            }

            public TBuilder GetDmlTableFactorSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlDmlTableFactorSource
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dmlTableFactorSource);
            }

            public void SetDmlTableFactorSourceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlDmlTableFactorSource
            {
                this.dmlTableFactorSource.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlDmlTableFactorSource> GetDmlTableFactorSourceSlot()
            {
                return CreateMemberProxy(this, dmlTableFactorSourceAccessor ?? (dmlTableFactorSourceAccessor = new MemberAccessor<TSqlDmlTableFactorSource, TSqlDmlTableFactor.Builder>(builder => ref builder.dmlTableFactorSource)));
            }

            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
            {
                get
                {
                    // Made lazily from the options current at first access; later edits go to this
                    // builder, not to the options field.
                    return this.optionsBuilder ?? (this.optionsBuilder = CreateSequenceBuilder(this.options));
                }
            }

            public Sequence<ISqlTableFactorOption> Options
            {
                get
                {
                    return this.options;
                }

                set
                {
                    // Assigning a whole sequence drops any existing optionsBuilder, so a stale
                    // builder cannot override the new value at Build.
                    this.options = value;
                    this.SetModified();
                    this.optionsBuilder = default(SequenceBuilder<ISqlTableFactorOption>);
                }
            }

            protected override TSqlDmlTableFactor BuildImpl()
            {
                // With an origin, building is a Copy. If GetValue returns null, Copy's fallback
                // keeps the origin's source.
                if (this.Origin is object)
                {
                    // Options come from the sequence builder if one was created, otherwise from
                    // the plain options field.
                    return this.Origin.Copy(this.dmlTableFactorSource.GetValue(), optionsBuilder?.Build() ?? options, this.CopyTrackerToken);
                }
                try
                {
                    // With no origin, every member must have been supplied. A null passed to
                    // TSqlEmit surfaces as ArgumentNullException.
                    return TSqlEmit.Instance.DmlTableFactor(this.dmlTableFactorSource.GetValue(), optionsBuilder?.Build() ?? options);
                }
                catch (ArgumentNullException e)
                {
                    // Turns the null-argument failure into the base builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
