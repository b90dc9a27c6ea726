/*
 * Models the fast load statement SET SESSION CHARSET as a node with three keyword children and a
 * literal naming the character set. Validating constructors require all four children to be
 * non-null and report the first missing one by member name, checked in source order. The storing
 * constructors used by the serializer skip that check. The children are exposed as slots 0 to 3,
 * serialized and read back in that same order. Only CharacterSet can be changed through Copy or
 * the Builder; the three keywords are carried over as they are, and edited or replaced nodes come
 * from TdsEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common;
using SnowFlake.Common.Script.Ast;
using Sql = Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Attaches the fast load grouping and the grammar text this node stands for.
    /// </summary>
    [Category("Fast Load")]
    [GrammarElement("SET SESSION CHARSET")]
    public class TdsFLSetSessionCharset : TdsStat, ITdsScriptTopLevelStatement, IFLoadAst
    {
        public readonly TdsKeyword Set;
        public readonly TdsKeyword Session;
        public readonly TdsKeyword Charset;
        /// <summary>
        /// Literal naming the character set; the only child that Copy and the Builder can change.
        /// </summary>
        public readonly TdsLiteralExpr CharacterSet;
        public const string NodeName = "FLSetSessionCharset";
        static NodeFactory factory;
        private const long uniqueKey = 639276723738958469L; 

        /// <summary>
        /// Validation runs in the initializer and throws on the first null child, so the ternary's
        /// null branch is never taken; success chains to the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLSetSessionCharset(TdsKeyword set, TdsKeyword session, TdsKeyword charset, TdsLiteralExpr characterSet) : this
            (
            MemberValidation(set, session, charset, characterSet)
            ? set
            : null,
            session, charset, characterSet,
            0)
        { }

        /// <summary>
        /// Checks in the order Set, Session, Charset, CharacterSet; for example, with both Session
        /// and CharacterSet null, the exception names Session.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword set, TdsKeyword session, TdsKeyword charset, TdsLiteralExpr characterSet)
        {
            var assertName =
                set == null ? nameof(Set) :
                session == null ? nameof(Session) :
                charset == null ? nameof(Charset) :
                characterSet == null ? nameof(CharacterSet) :
                null;
            if (assertName != null) {
                throw new ArgumentNullException(assertName, "TdsFLSetSessionCharset must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// __filler only selects this overload; children are stored unchecked, as the serializer
        /// needs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLSetSessionCharset(TdsKeyword set, TdsKeyword session, TdsKeyword charset, TdsLiteralExpr characterSet, int __filler) : base(0)
        {
            this.Set = set; this.Session = session; this.Charset = charset; this.CharacterSet = characterSet;
        }

        /// <summary>
        /// Same checks as the other internal constructor, then stores the children together with a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLSetSessionCharset(TdsKeyword set, TdsKeyword session, TdsKeyword charset, TdsLiteralExpr characterSet,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, session, charset, characterSet)
            ? set
            : null,
            session, charset, characterSet)
        { }

        [ExcludeFromCodeCoverage]
        protected TdsFLSetSessionCharset(ref LocationInfo locationInfo, TdsKeyword set, TdsKeyword session, TdsKeyword charset, TdsLiteralExpr characterSet)
            : base(ref locationInfo, false)
        {
            this.Set = set; this.Session = session; this.Charset = charset; this.CharacterSet = characterSet;
        }

        /// <summary>
        /// Constructor to create error node with location information
        /// </summary>
        /// <param name="locationInfo">Source information</param>
        /// <param name="isError">Only for overload resolution</param>
        [ExcludeFromCodeCoverage]
        protected TdsFLSetSessionCharset(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Constructor to create error node with test fragment
        /// </summary>
        /// <param name="text">Error text</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLSetSessionCharset(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node with a location only; isError is passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLSetSessionCharset(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Wraps a plain atom; all four children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLSetSessionCharset(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLSetSessionCharset; } }

        /// <summary>
        /// Slot order matches the statement's source order and the serializer's write order;
        /// indexes outside 0 to 3 throw, matching SlotCount of 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    return slot.Fill(this.Session);
                case 2:
                    return slot.Fill(this.Charset);
                case 3:
                    return slot.Fill(this.CharacterSet);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLSetSessionCharset, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Passing null keeps this.CharacterSet, so Copy() duplicates the node; the keyword
        /// children are reused, not rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLSetSessionCharset Copy(TdsLiteralExpr characterSet = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsFLSetSessionCharset result = TdsEmit.Instance.CreateFLSetSessionCharset(Set, Session, Charset, characterSet ?? this.CharacterSet);

            TrackCopy(result, trackerTokenSource);
            return result;

        }

        /// <summary>
        /// Every child, the keywords included, goes through the replacer before the new node is
        /// created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TdsEmit.Instance.CreateFLSetSessionCharset(ctx.Apply(this.Set), ctx.Apply(this.Session), ctx.Apply(this.Charset), ctx.Apply(this.CharacterSet));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFLSetSessionCharset, Builder>
        {
            protected override TdsFLSetSessionCharset CreateErrorNode(ref LocationInfo location) => new TdsFLSetSessionCharset(ref location);

            protected override TdsFLSetSessionCharset CreateErrorNode(Sequence<PlainAtom> text) => new TdsFLSetSessionCharset(text);

            public override Builder CreateBuilder(TdsFLSetSessionCharset node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFLSetSessionCharset>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here must match the read order in CreateObject, which casts each
            /// item back to its type in the same sequence.
            /// </summary>
            protected override void WriteChildren(TdsFLSetSessionCharset node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.Session);
                ctx.Write(node.Charset);
                ctx.Write(node.CharacterSet);
            }
            /// <summary>
            /// Uses the filler constructor, so a stream with a missing child is not rejected here.
            /// </summary>
            protected override TdsFLSetSessionCharset CreateObject(SerializerContext ctx) => new TdsFLSetSessionCharset((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsLiteralExpr)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLSetSessionCharset>
        {
            /// <summary>
            /// Member slot for the character set, seeded from the origin when there is one.
            /// </summary>
            BaseBuilder.Member<TdsLiteralExpr> characterSet;
            public Builder(TdsFLSetSessionCharset origin = null) : base(origin)
            {
                if (origin != null) {
                    // Seeded from the origin so that an unchanged builder copies the same literal.
                    this.characterSet.Value = origin.CharacterSet;
                }
            }
            public override int TypeId => TdsConstants.FLSetSessionCharset;
             
            
            public TdsLiteralExpr CharacterSet {
                get => this.characterSet.Value;
                // A null is refused at once, before SetValue, which also receives this builder.
                set {
                    this.characterSet.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CharacterSet value can't be null."), this);
                } 
            }
            
            /// <summary>
            /// Gets the builder for this member through the shared GetBuilder helper, working on
            /// the characterSet field by reference.
            /// </summary>
            public TBuilder GetCharacterSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.characterSet);

            public void SetCharacterSetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
                => this.characterSet.SetBuilder(builder, this);

            /// <summary>
            /// Proxy bound to the characterSet field by reference, so edits made through it reach
            /// this builder.
            /// </summary>
            public MemberProxy<TdsLiteralExpr> GetCharacterSetSlot()
                => CreateMemberProxy(this, builder => ref builder.characterSet);

            /// <summary>
            /// GetValue reads the member. With an origin, the result replaces CharacterSet via
            /// Copy. Otherwise the emitter builds the node from it and the collected Comments, and
            /// an ArgumentNullException is rethrown as a missing-member error.
            /// </summary>
            protected override TdsFLSetSessionCharset BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(characterSet.GetValue(), CopyTrackerToken);
                }
                try {
                    TdsEmit emit = TdsEmit.Instance;
                    return emit.FLSetSessionCharset(characterSet.GetValue(), Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

}
