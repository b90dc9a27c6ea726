/*
 * Defines the AST node for a Teradata case-specific phrase: an optional NOT keyword followed by a
 * required case-specific keyword node. Internal constructors check that the keyword is non-null
 * and then chain to a field-setting constructor, while error constructors produce placeholder
 * nodes from a location or raw text. Generic tree code reaches the two members as slots 0 and 1.
 * Copy and Replace rebuild the node through TdEmit, and the Serializer writes and reads both
 * members in a fixed order. The nested Builder gathers values or child builders for both members
 * before building either a new node or a tracked copy of an origin.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Factory = Zenletia.Common.AST.Factory<Miberia.T12Data.Sql.Ast.TdCaseSpecificPhrase, Miberia.T12Data.Sql.Ast.TdCaseSpecificPhrase.Builder>;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node that represents Case Specific Phrase in Teradata.
    /// </summary>
    public class TdCaseSpecificPhrase : TdCompound
    {
        /// <summary>
        /// Optional, and stored as an Option, so slot filling and serialization handle its absence
        /// through the Option's own Fill and Serialize.
        /// </summary>
        public readonly Option<SqlNotKeywordBase> Not;
        /// <summary>
        /// Required: the validating constructors and the builder's setter both reject null.
        /// </summary>
        public readonly TdCaseSpecificKeywordAbstract Keyword;
        public const string NodeName = "CaseSpecificPhrase";
        /// <summary>
        /// Returned by Serializer.Key to tie serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723623839687L;

        /// <summary>
        /// Throws ArgumentNullException naming "Keyword" when the keyword is null, and otherwise
        /// returns true. Not is never checked because it is optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdCaseSpecificKeywordAbstract keyword)
        {
            string name = keyword == null ? "Keyword" : null;
            if (name != null)
                throw new System.ArgumentNullException(name, $"{nameof(TdCaseSpecificPhrase)} must not contain null members.");
            return true;
        }

        #region Constructors

        /// <summary>
        /// The validation sits in a ternary so that it runs before chaining. Because
        /// MemberValidation returns true or throws, not is always passed on unchanged and the
        /// default branch never applies. The trailing 0 selects the field-setting constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCaseSpecificPhrase(Option<SqlNotKeywordBase> not, TdCaseSpecificKeywordAbstract keyword) : this(MemberValidation(keyword) ? not : default, keyword, 0) { }

        /// <summary>
        /// Runs the same check, then chains to the location constructor, which passes false so the
        /// node is not marked as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCaseSpecificPhrase(Option<SqlNotKeywordBase> not, TdCaseSpecificKeywordAbstract keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? not : default, keyword) { }

        /// <summary>
        /// Stores both members without checks; Serializer.CreateObject calls this constructor
        /// directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCaseSpecificPhrase(Option<SqlNotKeywordBase> not, TdCaseSpecificKeywordAbstract keyword, int __filler): base(0)
        {
            this.Not = not;
            this.Keyword = keyword;
        }

        #endregion

        #region Error constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCaseSpecificPhrase(ref LocationInfo locationInfo, Option<SqlNotKeywordBase> not, TdCaseSpecificKeywordAbstract keyword)
            : base(ref locationInfo, false)
        {
            this.Not = not;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Leaves both members unset and hands the caller's isError flag to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCaseSpecificPhrase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCaseSpecificPhrase(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always produces an error node; NodeFactory uses it for error nodes built from a
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCaseSpecificPhrase(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCaseSpecificPhrase(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.CaseSpecificPhrase; }
        }

        /// <summary>
        /// Slot order matches serialization order. Index 0 is Not, delegated to the Option so it
        /// fills the slot itself. Index 1 is Keyword. Any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return Not.Fill(ref slot);
            }
            if (index == 1)
            {
                return slot.Fill(this.Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // One slot per member; the Not slot is counted even when Not is empty.
            get { return 1 + 1; }
        }

        #region Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory
        {
            protected override TdCaseSpecificPhrase CreateErrorNode(ref LocationInfo location)
            {
                return new TdCaseSpecificPhrase(ref location);
            }

            protected override TdCaseSpecificPhrase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCaseSpecificPhrase(text);
            }

            public override TdCaseSpecificPhrase.Builder CreateBuilder(TdCaseSpecificPhrase node)
            {
                return new TdCaseSpecificPhrase.Builder(node);
            }
        }

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory Factory
        {
            // The factory is created on first access and reused on every later access.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Copy

        #region Deep copy

        /// <summary>
        /// Each argument replaces the current member only when it is supplied. Not uses a nullable
        /// Option: omitting it (null) keeps the current Not, while passing an explicit empty Option
        /// clears it. For example, Copy(keyword: k) keeps Not and swaps in k. The result comes from
        /// TdEmit and is linked to this node through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new TdCaseSpecificPhrase Copy(
            Option<SqlNotKeywordBase>? not = null,
            TdCaseSpecificKeywordAbstract keyword = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateCaseSpecificPhrase(not != null ? not.Value : Not, keyword ?? Keyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Shallow copy
        /// <summary>
        /// Runs both members through the replacer context and rebuilds the phrase from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCaseSpecificPhrase(
                not: ctx.Apply<SqlNotKeywordBase>(Not),
                keyword: ctx.Apply<TdCaseSpecificKeywordAbstract>(Keyword));
        }
        #endregion

        #endregion

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCaseSpecificPhrase>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdCaseSpecificPhrase node, SerializerContext ctx)
            {
                // Not is written first, because CreateObject reads the Option before the keyword.
                node.Not.Serialize(ctx);
                ctx.Write(node.Keyword);
            }

            protected override TdCaseSpecificPhrase CreateObject(SerializerContext ctx)
            {
                // Uses the field-setting constructor with __filler set to 0, so MemberValidation
                // is skipped when reading.
                return new TdCaseSpecificPhrase(
                    not: Zenletia.Common.AST.Option<SqlNotKeywordBase>.Read(ctx),
                    keyword: (TdCaseSpecificKeywordAbstract)ctx.Read(),
                    __filler: 0);
            }
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCaseSpecificPhrase>
        {
            /// <summary>
            /// Each member can hold either a plain value or a child builder; BuildImpl prefers a
            /// builder for Not when one is set.
            /// </summary>
            private BaseBuilder.Member<SqlNotKeywordBase> not;
            private BaseBuilder.Member<TdCaseSpecificKeywordAbstract> keyword;

            public Builder(TdCaseSpecificPhrase origin = null)
                : base(origin)
            {
                // Seeds the builder from the origin. When the origin's Not is empty, the not
                // member is left untouched.
                if (origin != null)
                {
                    if (origin.Not.HasValue)
                        this.not.Value = origin.Not.Value;
                    this.keyword.Value = origin.Keyword;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.CaseSpecificPhrase; }
            }

            public SqlNotKeywordBase Not
            {
                get { return not.Value; }
                set { not.SetValue(value, this); }
            }

            public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode: SqlNotKeywordBase
            {
                return GetBuilder(factory, ref not);
            }

            /// <summary>
            /// Stores a child builder in place of a value; BuildImpl builds it when the phrase
            /// itself is built.
            /// </summary>
            public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlNotKeywordBase
            {
                not.SetBuilder(builder, this);
            }

            public MemberProxy<SqlNotKeywordBase> GetNotSlot()
            {
                // The lambda returns a reference to the field, so the proxy reads and writes this
                // builder's own not member.
                return CreateMemberProxy(this, (builder) => ref builder.not);
            }

            public TdCaseSpecificKeywordAbstract Keyword
            {
                get { return keyword.Value; }
                // Null is rejected at assignment, before any build is attempted.
                set { keyword.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Keyword)} value can't be null."), this); }
            }

            public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode: TdCaseSpecificKeywordAbstract
            {
                return GetBuilder(factory, ref keyword);
            }

            public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: TdCaseSpecificKeywordAbstract
            {
                keyword.SetBuilder(builder, this);
            }

            public MemberProxy<TdCaseSpecificKeywordAbstract> GetKeywordSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.keyword);
            }

            protected override TdCaseSpecificPhrase BuildImpl()
            {
                // With an origin, the result is a tracked copy. A child builder for Not takes
                // precedence over a stored value, and the outcome is wrapped with Option.New so
                // that Copy treats Not as supplied.
                if (Origin != null)
                {
                    return Origin.Copy(
                    not: Option.New(not.Builder?.Build() ?? not.Value),
                    keyword: keyword.GetValue(),
                    trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the phrase is emitted fresh. Any ArgumentNullException
                    // raised while emitting is rethrown as the builder's missing-member exception.
                    return TdEmit.Instance.CaseSpecificPhrase(
                        keyword: keyword.GetValue(),
                        not: not.Builder?.Build() ?? not.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }

    }
}
