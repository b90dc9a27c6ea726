/*
 * Models a Snowflake CREATE STAGE statement as a syntax node with seven children in a fixed order:
 * the CREATE keyword, optional OR REPLACE, an optional temporary keyword, the STAGE keyword,
 * optional IF NOT EXISTS, the stage name and a sequence of stage options. The internal
 * constructors reject null required members, while the error-node constructors are used by the
 * nested factory. GetSlot, the serializer and Replace all walk the children in that same order.
 * Copy, Replace and the nested Builder never modify an existing node; each produces a new node
 * through SfEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfCreateStage:SqlDataDefinitionLanguage
    {
        public const string NodeName = "CreateStage";
        public readonly SqlKeyword Create;
        public readonly Option<SqlOrReplace> OrReplace;
        public readonly Option<SqlKeyword> Temporary;
        public readonly SfKeyword Stage;
        public readonly Option<SqlIfNotExists> IfNotExist;
        public readonly SqlName Name;
        /// <summary>
        /// Required children: Create, Stage, Name and Options are checked for null by
        /// MemberValidation in the internal constructors, whereas the Option fields may simply be
        /// empty.
        /// </summary>
        public readonly Sequence<ISfStageOption> Options;


        /// <summary>
        /// Assigned once by the static constructor from SfLanguageServices.InitToken; each instance
        /// constructor reads it into a discard.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on the first read of the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276724022772325L;
        public ElementKind GetElementKind() => ElementKind.CreateExternalFileFormat;
        public ISqlName GetName()
        {
            return this.Name;
        }
        #region Constructor

        [ExcludeFromCodeCoverage]
        internal SfCreateStage(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlKeyword> temporary, SfKeyword stage, Option<SqlIfNotExists> ifNotExist, SqlName name, Sequence<ISfStageOption> options)
            :
            this((MemberValidation(create, stage, name, options) ? create:null), orReplace, temporary, stage, ifNotExist, name, options, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword create, SfKeyword stage, SqlName name, Sequence<ISfStageOption> options)
        {
            // Required members are tested in the order Create, Stage, Name, Options, and only the
            // first null is reported. For example, if both stage and name are null, the exception
            // names "Stage".
            var memberName = create == null ? "Create" : stage == null ? "Stage" : name == null ? "Name" : options == null ? "Options":null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "SfCreateStage must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SfCreateStage"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateStage(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlKeyword> temporary, SfKeyword stage, Option<SqlIfNotExists> ifNotExist, SqlName name, Sequence<ISfStageOption> options, int __filler)
            : base(0)
        {
            _ = InitToken;
            Create = create;
            OrReplace = orReplace;
            Temporary = temporary;
            Stage = stage;
            IfNotExist = ifNotExist;
            Name = name;
            Options = options;
        }
        #endregion

        #region Constructor for node with location info

        [ExcludeFromCodeCoverage]
        internal SfCreateStage(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlKeyword> temporary, SfKeyword stage, Option<SqlIfNotExists> ifNotExist, SqlName name, Sequence<ISfStageOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(create, stage, name, options) ? create : null), orReplace, temporary, stage, ifNotExist, name, options)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SfCreateStage"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateStage(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlKeyword> temporary, SfKeyword stage, Option<SqlIfNotExists> ifNotExist, 
        SqlName name, Sequence<ISfStageOption> options)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Create = create;
            OrReplace = orReplace;
            Temporary = temporary;
            Stage = stage;
            IfNotExist = ifNotExist;
            Name = name;
            Options = options;
        }

        /// <summary>
        /// Builds a node with no children set, for which the caller decides through isError whether
        /// it is marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateStage(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfCreateStage(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfCreateStage(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfCreateStage(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.CreateStage; } }
        #endregion

        #region Overriden methods
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow declaration order: 0 is Create, 1 is OrReplace, through 6 for
            // Options, matching SlotCount of 7. Optional children delegate to Option.Fill so an
            // empty option fills the slot its own way. Any index outside 0 to 6 throws.
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return OrReplace.Fill(ref slot);
                case 2: return Temporary.Fill(ref slot);
                case 3: return slot.Fill(Stage);
                case 4: return IfNotExist.Fill(ref slot);
                case 5: return slot.Fill(Name);
                case 6: return Options.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }
        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        public static Factory<SfCreateStage, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SfCreateStage Copy(Option<SqlOrReplace>? orReplace = null, bool? temporary = null, Option<SqlIfNotExists>? ifNotExist = null,
            SqlName name= null, Sequence<ISfStageOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateCreateStage(Create, orReplace.HasValue?orReplace.Value: OrReplace, temporary.HasValue?(temporary.Value?(Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.External:Option.Empty):Temporary, Stage, ifNotExist.HasValue? ifNotExist.Value : IfNotExist,
                name ?? Name, options ?? Options);
            // Records the copy against the given tracker source; the source may be null, which is
            // the default.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every child, in slot order, and builds a fresh node
            // from the results.
            return SfEmit.Instance.CreateCreateStage(ctx.Apply(Create), ctx.Apply(OrReplace), ctx.Apply(Temporary), ctx.Apply(Stage), ctx.Apply(IfNotExist),
                ctx.Apply(Name), ctx.Apply(Options));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        static SfCreateStage()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCreateStage, Builder>
        {
            protected override SfCreateStage CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes are created through the constructor that passes true for isError to
                // the base.
                return new SfCreateStage(ref location);
            }

            protected override SfCreateStage CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCreateStage(text);
            }

            public override Builder CreateBuilder(SfCreateStage node)
            {
                return new Builder(node);
            }
        }

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfCreateStage>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject exactly; reordering one side
            /// alone would feed values into the wrong constructor parameters.
            /// </summary>
            protected override void WriteChildren(SfCreateStage node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.OrReplace.Serialize(ctx);
                node.Temporary.Serialize(ctx);
                ctx.Write(node.Stage);
                node.IfNotExist.Serialize(ctx);
                ctx.Write(node.Name);
                node.Options.Serialize(ctx);
            }

            protected override SfCreateStage CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked protected constructor, so children read from the stream are
                // not passed through MemberValidation; the casts throw if a stored child has
                // another type.
                return new SfCreateStage(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlOrReplace>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    (SfKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    (SqlName)ctx.Read(),
                    Sequence<ISfStageOption>.Read(ctx),
                    0);
            }
        }

        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfCreateStage>
        {
            /// <summary>
            /// Each Member field holds either a plain value or a child builder, and BuildImpl
            /// prefers the builder's result when one is set.
            /// </summary>
            private Member<SqlOrReplace> orReplace;
            /// <summary>
            /// Null means the temporary keyword is absent or, when editing an origin, that the
            /// origin's Temporary is left as it is.
            /// </summary>
            private Nullable<bool> temporary;
            private Member<SqlIfNotExists> ifNotExist;
            private Member<SqlName> name;
            private Sequence<ISfStageOption> options;
            private SequenceBuilder<ISfStageOption> optionsBuilder;
            public Builder(SfCreateStage origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.OrReplace.HasValue)
                        orReplace.Value = origin.OrReplace.Value;
                    if (origin.Temporary.HasValue)
                        temporary = origin.Temporary.HasValue;
                    if (origin.IfNotExist.HasValue)
                        ifNotExist.Value = origin.IfNotExist.Value;
                    // Name and Options are copied unconditionally because every valid origin has
                    // them.
                    name.Value = origin.Name;
                    options = origin.Options;
                }
            }

            public override int TypeId { get { return SfConstants.CreateStage; } }
            
                public SqlOrReplace OrReplace
                {
                    get
                    {
                        return orReplace.Value;
                    }
                    set
                    {
                        orReplace.SetValue(value, this);
                    }
                }
                public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrReplace where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref orReplace);
                public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace => orReplace.SetBuilder(builder, this);
                /// <summary>
                /// Hands out a ref-returning accessor to the orReplace field so the slot can be
                /// read or replaced from outside the builder.
                /// </summary>
                public MemberProxy<SqlOrReplace> GetOrReplaceSlot() => CreateMemberProxy(this, static (Builder member) => ref member.orReplace);
            
                public Nullable<bool> Temporary
                {
                    get
                    {
                        return temporary;
                    }
                    set
                    {
                        temporary = value;
                        // Temporary is a plain nullable field rather than a Member, so the builder
                        // must be marked modified explicitly here.
                        SetModified();
                    }
                }
                public SqlIfNotExists IfNotExist
                {
                    get
                    {
                        return ifNotExist.Value;
                    }
                    set
                    {
                        ifNotExist.SetValue(value, this);
                    }
                }
                public TBuilder GetIfNotExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref ifNotExist);
                public void SetIfNotExistBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists => ifNotExist.SetBuilder(builder, this);
                public MemberProxy<SqlIfNotExists> GetIfNotExistSlot() => CreateMemberProxy(this, static (Builder member) => ref member.ifNotExist);
            
                public SqlName Name
                {
                    get
                    {
                        return name.Value;
                    }
                    set
                    {
                        // A null name throws at once instead of failing later in BuildImpl.
                        name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                    }
                }
                public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref name);
                public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => name.SetBuilder(builder, this);
                public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy(this, static (Builder member) => ref member.name);
            /// <summary>
            /// Lazily wraps the current options in a sequence builder; once it exists, BuildImpl
            /// takes its result instead of the options field.
            /// </summary>
            public SequenceBuilder<ISfStageOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));
            public Sequence<ISfStageOption> Options
            {
                get
                {
                    return options;
                }
                set
                {
                    options = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned sequence the one
                    // BuildImpl uses, discarding any edits made through the old OptionsBuilder.
                    optionsBuilder = null;
                }
            }

            protected override SfCreateStage BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(orReplace: Option.New(orReplace.Builder?.Build() ?? orReplace.Value), temporary: temporary,
                        ifNotExist:Option.New(ifNotExist.Builder?.Build() ?? ifNotExist.Value), name: name.GetValue(), options: optionsBuilder?.Build() ?? options, trackerTokenSource: CopyTrackerToken);
                try
                {
                    // Without an origin, a new node is emitted from the builder's values together
                    // with the builder's Comments.
                    return SfEmit.Instance.CreateStage(name.GetValue(), orReplace.Builder?.Build() ?? orReplace.Value, temporary, ifNotExist.Builder?.Build() ?? ifNotExist.Value,
                        optionsBuilder?.Build() ?? options, Comments);
                }
                catch (ArgumentNullException asne)
                {
                    // A null argument during emission is turned into the builder's missing-member
                    // exception built from the original error.
                    throw GetMissingMemberException(asne);
                }
            }
        }
        #endregion
        #endregion

    }
}
