/*
 * Models an EXTERNAL function-definition start as an immutable syntax node with five children in
 * slot order: create keyword, start options, external keyword, function keyword and an optional
 * if-not-exists clause. Public internal constructors null-check the four required members and then
 * hand off to protected constructors that only assign. GetSlot, Replace and the nested Serializer
 * all walk the children in that same order, so the order must stay aligned across them. The nested
 * Builder collects options and the if-not-exists member. It then either copies an origin node or
 * asks RSEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    public partial class RSCreateExternalFunctionStart : SqlCreateFunctionStart
    {        
        /// <summary>
        /// Sits between Options and Function in the slot order, matching slot 2 in GetSlot.
        /// Error-node constructors leave it null.
        /// </summary>
        [AfterAttribute("Options")]
        public readonly SqlKeyword External;

        public const string NodeName = "CreateExternalFunctionStart";
        /// <summary>
        /// Read at the start of every constructor, so the static constructor, which copies
        /// RSLanguageServices.InitToken, has run before any instance is built.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key; it ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723832789544L;

        /// <summary>
        /// MemberValidation is called inside the this(...) argument list, so a null member throws
        /// before any base constructor runs. When it returns it always yields true, so create
        /// passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCreateExternalFunctionStart(SqlKeyword create, Sequence<SqlStartOption> options, SqlKeyword external, SqlKeyword function, Option<SqlIfNotExists> ifNotExists) : this(MemberValidation(create, options, external, function) ? create : null, options, external, function, ifNotExists, 0) { }

        /// <summary>
        /// Checks run in member order, so if both create and function are null the exception names
        /// Create. The reported parameter name is the property name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, Sequence<SqlStartOption> options, SqlKeyword external, SqlKeyword function)
        {
            if (create == null) throw new ArgumentNullException(nameof(Create), $"{nameof(RSCreateExternalFunctionStart)} must not contain null members.");
            if (options == null) throw new ArgumentNullException(nameof(Options), $"{nameof(RSCreateExternalFunctionStart)} must not contain null members.");
            if (external == null) throw new ArgumentNullException(nameof(External), $"{nameof(RSCreateExternalFunctionStart)} must not contain null members.");
            if (function == null) throw new ArgumentNullException(nameof(Function), $"{nameof(RSCreateExternalFunctionStart)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused filler parameter only separates this unchecked overload from the checked one
        /// of the same shape. The base receives every member except external, which is assigned
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateExternalFunctionStart(SqlKeyword create, Sequence<SqlStartOption> options, SqlKeyword external, SqlKeyword function, Option<SqlIfNotExists> ifNotExists, int __filler) : base(create, options, function, ifNotExists, 0)
        {
            _ = InitToken;
            this.External = external;
        }

        /// <summary>
        /// Same validation as the plain overload, then the location info is passed on by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCreateExternalFunctionStart(SqlKeyword create, Sequence<SqlStartOption> options, SqlKeyword external, SqlKeyword function, Option<SqlIfNotExists> ifNotExists, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, options, external, function) ? create : null, options, external, function, ifNotExists) { }

        [ExcludeFromCodeCoverage]
        protected RSCreateExternalFunctionStart(ref LocationInfo locationInfo, SqlKeyword create, Sequence<SqlStartOption> options, SqlKeyword external, SqlKeyword function, Option<SqlIfNotExists> ifNotExists) : base(ref locationInfo, create, options, function, ifNotExists)
        {
            _ = InitToken;
            this.External = external;
        }

        /// <summary>
        /// This and the following constructors build error or text-only nodes; External and the
        /// other members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateExternalFunctionStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSCreateExternalFunctionStart(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSCreateExternalFunctionStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected RSCreateExternalFunctionStart(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.CreateExternalFunctionStart;

        /// <summary>
        /// Index 0 to 4 follows member order and must agree with SlotCount. Options and IfNotExists
        /// are wrappers that fill the slot themselves. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return this.Options.Fill(ref slot);
                case 2: return slot.Fill(this.External);
                case 3: return slot.Fill(this.Function);
                case 4: { var __o = this.IfNotExists; return __o.Fill(ref slot); }
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        public static Factory<RSCreateExternalFunctionStart, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Used by the base type to rewrite only the options; every other member is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlFunctionDefinitionStart CopyFunctionDefinitionStart(Sequence<SqlStartOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(options: options, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null options argument keeps the current sequence. A null nullable ifNotExists keeps
        /// the current one, while Option values (including empty) replace it. Create, External and
        /// Function are always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSCreateExternalFunctionStart Copy(Sequence<SqlStartOption> options = null, Option<SqlIfNotExists>? ifNotExists = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSCreateExternalFunctionStart result = RSEmit.Instance.CreateCreateExternalFunctionStart(this.Create, options ?? this.Options, this.External, this.Function, ifNotExists.HasValue ? ifNotExists.Value : this.IfNotExists);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through the replacer context in slot order, and the results are
        /// assembled into a fresh node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateCreateExternalFunctionStart(ctx.Apply(this.Create), ctx.Apply(this.Options), ctx.Apply(this.External), ctx.Apply(this.Function), ctx.Apply(this.IfNotExists));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => RSLanguageServices.Instance;

        static RSCreateExternalFunctionStart()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCreateExternalFunctionStart, Builder>
        {
            protected override RSCreateExternalFunctionStart CreateErrorNode(ref LocationInfo location)
            {
                return new RSCreateExternalFunctionStart(ref location);
            }

            protected override RSCreateExternalFunctionStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSCreateExternalFunctionStart(text);
            }

            public override Builder CreateBuilder(RSCreateExternalFunctionStart node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSCreateExternalFunctionStart>
        {
            public override long Key => uniqueKey;

            // Added: the serializer of the first commit lacks WriteChildren; it writes the members in the
            // order CreateObject reads them.
            protected override void WriteChildren(RSCreateExternalFunctionStart node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.Options.Serialize(ctx);
                ctx.Write(node.External);
                ctx.Write(node.Function);
                node.IfNotExists.Serialize(ctx);
            }

            protected override RSCreateExternalFunctionStart CreateObject(SerializerContext ctx)
            {
                // Reads in the same order WriteChildren writes. It uses the filler constructor, so
                // no null checks run on deserialized members; a non-keyword at positions 0, 2 or 3
                // fails the cast.
                return new RSCreateExternalFunctionStart((SqlKeyword)ctx.Read(), Sequence<SqlStartOption>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<RSCreateExternalFunctionStart>
        {
            public override int TypeId => RSConstants.CreateExternalFunctionStart;

            /// <summary>
            /// Options are held either as a plain sequence or as a lazily made sequence builder. At
            /// build time the builder wins when it exists.
            /// </summary>
            private Sequence<SqlStartOption> options;
            private SequenceBuilder<SqlStartOption> optionsBuilder;

            public SequenceBuilder<SqlStartOption> OptionsBuilder
            {
                get
                {
                    return this.optionsBuilder ?? (this.optionsBuilder = CreateSequenceBuilder(options));
                }
            }

            public Sequence<SqlStartOption> Options
            {
                get { return this.options; }
                // Setting a sequence discards any builder, so later edits must start from a new
                // OptionsBuilder seeded with this value.
                set
                {
                    this.options = value;
                    this.SetModified();
                    this.optionsBuilder = null;
                }
            }

            /// <summary>
            /// Holds either a value or a nested builder; BuildImpl prefers the nested builder's
            /// result.
            /// </summary>
            private BaseBuilder.Member<SqlIfNotExists> ifNotExists;

            // Added: the builder of the first commit lacks its constructor; it starts from the origin's members.
            public Builder(RSCreateExternalFunctionStart origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.options = origin.Options;
                    // An empty origin Option leaves the member unset.
                    if (origin.IfNotExists.HasValue) this.ifNotExists.Value = origin.IfNotExists.Value;
                }
            }

            public SqlIfNotExists IfNotExists
            {
                get { return this.ifNotExists.Value; }
                set { this.ifNotExists.SetValue(value, this); }
            }

            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                this.ifNotExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.ifNotExists);
            }

            /// <summary>
            /// With an origin, the origin is copied with the built options and if-not-exists
            /// wrapped by Option.New. Without one, RSEmit receives only options, if-not-exists and
            /// comments. A null-member ArgumentNullException from it is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override RSCreateExternalFunctionStart BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(options: this.optionsBuilder?.Build() ?? options, ifNotExists: Option.New(this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value), trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.CreateExternalFunctionStart(this.optionsBuilder?.Build() ?? options, this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
