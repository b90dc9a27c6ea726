/*
 * Models a cursor-properties syntax node that adds an optional binary keyword and an optional
 * parallel-retrieve clause to the base cursor properties. The node has six ordered children:
 * binary, sensitivity, scrollability, parallel retrieve, cursor and cursor options. GetSlot, the
 * Serializer and Replace all walk those children in that same order, so adding or moving a member
 * means changing each of them together. The members are readonly fields, so changes go through the
 * nested Builder, whose BuildImpl either copies an origin node through Copy or emits a new one
 * through GPEmit. Error nodes come from the nested NodeFactory, and the static constructor loads
 * the shared init token that every constructor reads.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
    public class GPCursorProperties : SqlCursorProperties
    {
        public const string NodeName = "CursorProperties";
        
        /// <summary>
        /// Marked to come first in member order, which matches slot 0 in GetSlot and the first
        /// value the Serializer writes.
        /// </summary>
        [First]
        public readonly Option<SqlKeyword> Binary;
        
        /// <summary>
        /// Placed after the inherited Scrollability member, which is why it sits at slot 3, between
        /// Scrollability and Cursor.
        /// </summary>
        [After("Scrollability")]
        public readonly Option<GPParallelRetrieve> ParallelRetrieve;

        /// <summary>
        /// Returns true or throws, so it can sit inside a constructor initializer and check
        /// arguments before the base constructor runs. Cursor is tested first, so when both
        /// arguments are null the exception names Cursor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions)
        {
            var paramName = cursor is null ? nameof(Cursor) : cursorOptions is null ? nameof(CursorOptions) : null;
            if (paramName is not null)
                throw new ArgumentNullException(paramName, $"{nameof(GPCursorProperties)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The ternary always yields binary, because MemberValidation either returns true or
        /// throws; the call exists only to run the null checks. The constructor then forwards to
        /// the protected overload with a filler of 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPCursorProperties(Option<SqlKeyword> binary, Option<SqlCursorSensitivity> sensitivity, Option<SqlCursorScrollability> scrollability, Option<GPParallelRetrieve> parallelRetrieve, SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions) : this(MemberValidation(cursor, cursorOptions) ? binary : default, sensitivity, scrollability, parallelRetrieve, cursor, cursorOptions, 0) { }

        /// <summary>
        /// Runs the same validation, then forwards to the location-carrying protected constructor,
        /// which passes locationInfo on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPCursorProperties(Option<SqlKeyword> binary, Option<SqlCursorSensitivity> sensitivity, Option<SqlCursorScrollability> scrollability, Option<GPParallelRetrieve> parallelRetrieve, SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cursor, cursorOptions) ? binary : default, sensitivity, scrollability, parallelRetrieve, cursor, cursorOptions) { }

        /// <summary>
        /// The unused __filler argument gives this overload a signature distinct from the internal
        /// one with the same members. This lets callers such as the Serializer build a node without
        /// running MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPCursorProperties(Option<SqlKeyword> binary, Option<SqlCursorSensitivity> sensitivity, Option<SqlCursorScrollability> scrollability, Option<GPParallelRetrieve> parallelRetrieve, SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions, int __filler) : base(sensitivity, scrollability, cursor, cursorOptions, 0)
        {
            // Reading InitToken ties each construction to the static constructor, which fills the
            // token from GPLanguageServices.InitToken before any member here is set.
            _ = InitToken;
            Binary = binary;
            ParallelRetrieve = parallelRetrieve;
        }

        [ExcludeFromCodeCoverage]
        protected GPCursorProperties(ref LocationInfo locationInfo, Option<SqlKeyword> binary, Option<SqlCursorSensitivity> sensitivity, Option<SqlCursorScrollability> scrollability, Option<GPParallelRetrieve> parallelRetrieve, SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions) : base(ref locationInfo, sensitivity, scrollability, cursor, cursorOptions)
        {
            _ = InitToken;
            Binary = binary;
            ParallelRetrieve = parallelRetrieve;
        }

        /// <summary>
        /// The error-node constructors leave Binary and ParallelRetrieve at their default values.
        /// Only the base records the location, error flag, text or atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPCursorProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal GPCursorProperties(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory for location-based error nodes; it always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPCursorProperties(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected GPCursorProperties(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.CursorProperties;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order must match SlotCount and the Serializer's write order. Any index
            // outside 0 to 5, including a negative one, throws. Cursor is filled directly because
            // it is a plain keyword, not an Option or a Sequence.
            return index switch
            {
                0 => Binary.Fill(ref slot),
                1 => Sensitivity.Fill(ref slot),
                2 => Scrollability.Fill(ref slot),
                3 => ParallelRetrieve.Fill(ref slot),
                4 => slot.Fill(Cursor),
                5 => CursorOptions.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds")
            };
        }

        /// <summary>
        /// Must equal the number of cases that GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Supplies the error nodes and builders that the base Factory type hands out for this node
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPCursorProperties, Builder>
        {
            protected override GPCursorProperties CreateErrorNode(ref LocationInfo location)
            {
                return new GPCursorProperties(ref location);
            }

            protected override GPCursorProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPCursorProperties(text);
            }

            public override Builder CreateBuilder(GPCursorProperties node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory? factory;

        [ExcludeFromCodeCoverage]
        public static Factory<GPCursorProperties, Builder> Factory => factory ??= new NodeFactory();

        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPCursorProperties>
        {
            /// <summary>
            /// Returned as Key to identify this serializer. It is a fixed constant and is not
            /// derived from the type.
            /// </summary>
            private const long uniqueKey = 639276723828056305;
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject: binary, sensitivity,
            /// scrollability, parallel retrieve, cursor, cursor options.
            /// </summary>
            protected override void WriteChildren(GPCursorProperties node, SerializerContext ctx)
            {
                node.Binary.Serialize(ctx);
                node.Sensitivity.Serialize(ctx);
                node.Scrollability.Serialize(ctx);
                node.ParallelRetrieve.Serialize(ctx);
                ctx.Write(node.Cursor);
                node.CursorOptions.Serialize(ctx);
            }

            protected override GPCursorProperties CreateObject(SerializerContext ctx)
            {
                // Reads the six members back in the order they were written and uses the filler
                // constructor, so no null validation runs. The cast throws if the object read is
                // not a SqlKeyword.
                return new GPCursorProperties(Option<SqlKeyword>.Read(ctx), Option<SqlCursorSensitivity>.Read(ctx), Option<SqlCursorScrollability>.Read(ctx), Option<GPParallelRetrieve>.Read(ctx), (SqlKeyword)ctx.Read(), Sequence<SqlCursorOption>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPCursorProperties>
        {
            /// <summary>
            /// Null means unset, so an origin-based build keeps the origin's Binary. True adds the
            /// BINARY keyword and false removes it, which is how Copy reads the value.
            /// </summary>
            private bool? binary;
            private Member<SqlCursorSensitivity> sensitivity;
            private Member<SqlCursorScrollability> scrollability;
            private Member<GPParallelRetrieve> parallelRetrieve;
            private Sequence<SqlCursorOption> cursorOptions;
            private SequenceBuilder<SqlCursorOption>? cursorOptionsBuilder;

            public Builder(GPCursorProperties? origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Binary.HasValue)
                    {
                        // HasValue is always true inside this branch, so binary becomes true; an
                        // origin without BINARY leaves binary null.
                        binary = origin.Binary.HasValue;
                    }
                    if (origin.Sensitivity.HasValue)
                    {
                        sensitivity.Value = origin.Sensitivity.Value;
                    }
                    if (origin.Scrollability.HasValue)
                    {
                        scrollability.Value = origin.Scrollability.Value;
                    }
                    if (origin.ParallelRetrieve.HasValue)
                    {
                        parallelRetrieve.Value = origin.ParallelRetrieve.Value;
                    }
                    // Copied as it stands; a CursorOptionsBuilder is only created from it on
                    // demand.
                    cursorOptions = origin.CursorOptions;
                }
            }

            public override int TypeId => GPConstants.CursorProperties;

            public bool? Binary
            {
                get => binary;
                set
                {
                    binary = value;
                    SetModified();
                }
            }

            public SqlCursorSensitivity Sensitivity
            {
                get => sensitivity.Value;
                set => sensitivity.SetValue(value, this);
            }

            public TBuilder GetSensitivityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCursorSensitivity where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The cast reaches the IBaseBuilder GetBuilder method, and the field goes by ref
                // so that method can update this member in place.
                return ((IBaseBuilder)this).GetBuilder(factory, ref sensitivity);
            }

            public void SetSensitivityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorSensitivity
            {
                sensitivity.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCursorSensitivity> GetSensitivitySlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own member without capturing a closure.
                return CreateMemberProxy(this, static (builder) => ref builder.sensitivity);
            }

            public SqlCursorScrollability Scrollability
            {
                get => scrollability.Value;
                set => scrollability.SetValue(value, this);
            }

            public TBuilder GetScrollabilityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCursorScrollability where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref scrollability);
            }

            public void SetScrollabilityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorScrollability
            {
                scrollability.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCursorScrollability> GetScrollabilitySlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.scrollability);
            }

            public GPParallelRetrieve ParallelRetrieve
            {
                get => parallelRetrieve.Value;
                set => parallelRetrieve.SetValue(value, this);
            }

            public TBuilder GetParallelRetrieveBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPParallelRetrieve where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref parallelRetrieve);
            }

            public void SetParallelRetrieveBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPParallelRetrieve
            {
                parallelRetrieve.SetBuilder(builder, this);
            }

            public MemberProxy<GPParallelRetrieve> GetParallelRetrieveSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.parallelRetrieve);
            }

            /// <summary>
            /// Lazily wraps the current cursorOptions. Once it exists, its Build result takes
            /// precedence over cursorOptions in BuildImpl.
            /// </summary>
            public SequenceBuilder<SqlCursorOption> CursorOptionsBuilder => cursorOptionsBuilder ??= CreateSequenceBuilder(cursorOptions);

            public Sequence<SqlCursorOption> CursorOptions
            {
                get => cursorOptions;
                set
                {
                    cursorOptions = value;
                    SetModified();
                    // Drops any existing sequence builder so that stale builder contents do not
                    // override the newly assigned sequence at build time.
                    cursorOptionsBuilder = null;
                }
            }

            /// <summary>
            /// For each child, a sub-builder that has been set wins over the stored value. With an
            /// origin, Copy keeps the origin's Cursor and keeps Binary when binary is left null.
            /// For example, setting only Sensitivity on a builder made from a BINARY node yields a
            /// copy that still has BINARY. Without an origin, the node is emitted fresh with the
            /// builder's comments.
            /// </summary>
            protected override GPCursorProperties BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(binary: binary, sensitivity: Option.New(((IBuilder<SqlCursorSensitivity>?)sensitivity.Builder)?.Build() ?? sensitivity.Value), scrollability: Option.New(((IBuilder<SqlCursorScrollability>?)scrollability.Builder)?.Build() ?? scrollability.Value), parallelRetrieve: Option.New(((IBuilder<GPParallelRetrieve>?)parallelRetrieve.Builder)?.Build() ?? parallelRetrieve.Value), cursorOptions: cursorOptionsBuilder?.Build() ?? cursorOptions, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return GPEmit.Instance.CursorProperties(binary: binary, sensitivity: ((IBuilder<SqlCursorSensitivity>?)sensitivity.Builder)?.Build() ?? sensitivity.Value, scrollability: ((IBuilder<SqlCursorScrollability>?)scrollability.Builder)?.Build() ?? scrollability.Value, parallelRetrieve: ((IBuilder<GPParallelRetrieve>?)parallelRetrieve.Builder)?.Build() ?? parallelRetrieve.Value, cursorOptions: cursorOptionsBuilder?.Build() ?? cursorOptions, comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing required member reaches this point as an ArgumentNullException,
                    // and GetMissingMemberException converts it before it is thrown.
                    throw GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with the context applied to all six children, including Cursor,
            // which the builder never exposes.
            return GPEmit.Instance.CreateCursorProperties(binary: ctx.Apply(Binary), sensitivity: ctx.Apply(Sensitivity), scrollability: ctx.Apply(Scrollability), parallelRetrieve: ctx.Apply(ParallelRetrieve), cursor: ctx.Apply(Cursor), cursorOptions: ctx.Apply(CursorOptions));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => GPLanguageServices.Instance;
        /// <summary>
        /// Copies the shared token once, before the type is first used; every constructor reads it.
        /// </summary>
        static GPCursorProperties()
        {
            InitToken = GPLanguageServices.InitToken;
        }

        /// <summary>
        /// Each argument left null keeps the current member, while a supplied Option replaces it,
        /// even when that Option is empty. For binary, true emits the BINARY keyword and false an
        /// empty Option. So Copy(binary: false) on a node with BINARY returns a node with the same
        /// other members but without BINARY. Cursor is always carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPCursorProperties Copy(bool? binary = default, Option<SqlCursorSensitivity>? sensitivity = default, Option<SqlCursorScrollability>? scrollability = default, Option<GPParallelRetrieve>? parallelRetrieve = default, Sequence<SqlCursorOption> cursorOptions = default, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result = GPEmit.Instance.CreateCursorProperties(binary.HasValue ? binary.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Binary : Option.Empty : Binary, sensitivity.HasValue ? sensitivity.Value : Sensitivity, scrollability.HasValue ? scrollability.Value : Scrollability, parallelRetrieve.HasValue ? parallelRetrieve.Value : ParallelRetrieve, Cursor, cursorOptions ?? CursorOptions);
            // Links this node to its copy, passing trackerTokenSource along when one is given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
    }
}
