/*
 * Defines an immutable syntax-tree node that pairs a SqlKeyword with a SqlExpr, along with a
 * lazily created factory for error nodes and builders, a serializer exported through MEF, and a
 * mutable Builder. Constructors either null-check both children or skip the check. The two
 * children are exposed to tree walkers as slots 0 and 1. Copy and Replace never mutate a node;
 * they produce a new one through TSqlEmit.Instance. The Builder edits only the expression child
 * and builds either by copying its origin node or by calling the emitter.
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

namespace Miberia.Transact.Sql.Ast {
    public class TSqlLanguageArgument : SqlArgumentBase {
        /// <summary>
        /// Both children are readonly, so a node never changes after construction; edits go through
        /// Copy, Replace or Builder.
        /// </summary>
        public readonly SqlKeyword Language;
        public readonly SqlExpr LanguageName;

        public const string NodeName = "LanguageArgument";

        private static readonly Nil InitToken;

        private const Int64 uniqueKey = 639276723842509974;

        protected override Precedence Precedence
        {
            get {
                return Precedence.Primary;
            }
        }

        /// <summary>
        /// Reading TSqlLanguageServices.InitToken here makes the first use of this type run that
        /// class's static initialization first.
        /// </summary>
        static TSqlLanguageArgument()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// language through unchanged. It exists only to run the null check inside the constructor
        /// initializer before chaining to the unvalidated constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlLanguageArgument(SqlKeyword language, SqlExpr languageName)
            : this(MemberValidation(language, languageName) ? language : null, languageName, 0) { }

        [ExcludeFromCodeCoverage]
        static private Boolean MemberValidation(SqlKeyword language, SqlExpr languageName)
        {
            // Language is tested first, so when both arguments are null the exception names
            // "Language".
            String paramName = language == null ? "Language" : languageName == null ? "LanguageName" : null;
            if (paramName != null) {
                throw new ArgumentNullException(
                    paramName,
                    "TSqlLanguageArgument must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The Int32 parameter only separates this overload from the validating one. It performs no
        /// null check, and the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlLanguageArgument(SqlKeyword language, SqlExpr languageName, Int32 __filler)
            : base(0)
        {
            // The discarded read touches the static field set in the static constructor, and every
            // constructor repeats it.
            _ = InitToken;
            this.Language = language;
            this.LanguageName = languageName;
        }

        /// <summary>
        /// Uses the same validate-then-chain pattern, but records the given source location and
        /// passes false for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlLanguageArgument(SqlKeyword language, SqlExpr languageName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(language, languageName) ? language : null, languageName) { }

        [ExcludeFromCodeCoverage]
        protected TSqlLanguageArgument(ref LocationInfo locationInfo, SqlKeyword language, SqlExpr languageName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Language = language;
            this.LanguageName = languageName;
        }

        /// <summary>
        /// This constructor and the ones below assign no children, so Language and LanguageName
        /// stay null on the nodes they create.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlLanguageArgument(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlLanguageArgument(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
    
        /// <summary>
        /// Passes true as the error flag; the factory uses this constructor to make an error node
        /// at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlLanguageArgument(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlLanguageArgument(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        { 
            get {
                return TSqlConstants.LanguageArgument;
            }
        }

        /// <summary>
        /// Slot order must agree with SlotCount and the serializer: index 0 is Language, 1 is
        /// LanguageName, and any other index, such as 2, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(this.Language);
                case 1: return slot.Fill(this.LanguageName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        { 
            get {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TSqlLanguageArgument, TSqlLanguageArgument.Builder> {
            protected override TSqlLanguageArgument CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlLanguageArgument(ref location);
            }

            protected override TSqlLanguageArgument CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlLanguageArgument(text);
            }

            public override TSqlLanguageArgument.Builder CreateBuilder(TSqlLanguageArgument node)
            {
                return new TSqlLanguageArgument.Builder(node);
            }
        }
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlLanguageArgument, TSqlLanguageArgument.Builder> Factory { 
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null languageName keeps the current expression, so Copy() repeats both children while
        /// Copy(x) swaps only the expression. The keyword is always carried over. TrackCopy then
        /// links the original to the replacement using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlLanguageArgument Copy(SqlExpr languageName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacement = TSqlEmit.Instance.CreateLanguageArgument(this.Language, languageName ?? this.LanguageName);
            this.TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Runs each child through the replacer context and builds a fresh node from the results;
        /// unlike Copy, this does not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateLanguageArgument(
                ctx.Apply<SqlKeyword>(Language), 
                ctx.Apply<SqlExpr>(LanguageName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get {
                return TSqlLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TSqlLanguageArgument> {
            public override Int64 Key
            {
                get {
                    return TSqlLanguageArgument.uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlLanguageArgument node, SerializerContext ctx)
            {
                // Children are written in slot order. CreateObject reads them back in the same
                // order, and because C# evaluates arguments left to right, the first Read yields
                // Language; changing either side breaks round-tripping.
                ctx.Write(node.Language);
                ctx.Write(node.LanguageName);
            }

            protected override TSqlLanguageArgument CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated constructor, so children read back are not
                // null-checked.
                return new TSqlLanguageArgument((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TSqlLanguageArgument> {
            /// <summary>
            /// Holds only the expression child; the builder has no member for Language.
            /// </summary>
            private Member<SqlExpr> languageName;
            public Builder(TSqlLanguageArgument origin = null): base(origin)
            {
                // Seeding from the origin means an untouched builder reproduces the origin's
                // LanguageName.
                if (origin != null) {
                    this.languageName.Value = origin.LanguageName;
                }
            }

            public override Int32 TypeId
            {
                get {
                    return TSqlConstants.LanguageArgument;
                }
            }

            public SqlExpr LanguageName
            {
                get
                {
                    return this.languageName.Value;
                }
                set
                {
                    // The throw expression rejects null before SetValue runs, so a value cleared
                    // this way cannot reach BuildImpl.
                    this.languageName.SetValue((value ?? throw new ArgumentNullException("value", "LanguageName value can't be null.")), this);
                }
            }

            public TBuilder GetLanguageNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                return base.GetBuilder(factory, ref this.languageName);
            }

            public void SetLanguageNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlExpr
            {
                this.languageName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLanguageNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own
                // languageName field.
                return BaseBuilder.CreateMemberProxy(this, b => ref b.languageName);
            }

            /// <summary>
            /// With an origin, building delegates to Copy, which keeps the origin's Language and
            /// records the copy under CopyTrackerToken. Without an origin, the emitter builds the
            /// node from the expression and the builder's comments. Any ArgumentNullException
            /// raised in that path is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TSqlLanguageArgument BuildImpl()
            {
                if (base.Origin != null) {
                    return base.Origin.Copy(this.languageName.GetValue(), this.CopyTrackerToken);
                }
                try {
                    return TSqlEmit.Instance.LanguageArgument(this.languageName.GetValue(), base.Comments);
                } catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
