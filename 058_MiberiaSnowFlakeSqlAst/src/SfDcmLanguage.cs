/*
 * Immutable syntax-tree node that wraps a single SqlLanguageClause child. Its internal
 * constructors reject a null clause through MemberValidation before chaining, and its protected
 * and error-node constructors assign without checks or leave the child null. Slot 0, Replace and
 * the serializer all expose that one child. Copy rebuilds the clause itself with a new language
 * name. The Builder always builds through SfEmit.Instance.DcmLanguage, whether or not it has an
 * origin.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{

    /// <summary>
    /// DcmLanguage : Compound
    ///    LanguageClause (SqlLanguageClause)
    /// </summary>
    public class SfDcmLanguage : SfDcmClause
    {
        /// <summary>
        /// LanguageClause
        /// </summary>
        public readonly SqlLanguageClause LanguageClause;

        /// <summary>
        /// Name of the tree
        /// </summary>
        public const string NodeName = "DcmLanguage";

        /// <summary>
        /// The conditional only forces MemberValidation to run, which throws on null, before
        /// chaining. The 0 selects the overload that calls base(0) and has no location.
        /// </summary>
        internal SfDcmLanguage(SqlLanguageClause languageClause)
            :
            this(MemberValidation(
                languageClause) ? languageClause : null,
            0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlLanguageClause languageClause)
        {
            // With a single member, paramName is either "LanguageClause" or null.
            var paramName =
                languageClause == null ? nameof(LanguageClause)
                : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "SfDcmLanguage must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns without a null check; Serializer.CreateObject calls this overload directly, so
        /// deserialization bypasses MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmLanguage(SqlLanguageClause languageClause, int __filler)
            : base(0)
        {
            this.LanguageClause = languageClause;
        }
        /// <summary>
        /// Validates like the location-free constructor, then keeps the source location through the
        /// by-ref chain.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmLanguage(SqlLanguageClause languageClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(languageClause) ? languageClause : null)
        { }

        /// <summary>
        /// Passes false to the base, marking a valid, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmLanguage(ref LocationInfo locationInfo, SqlLanguageClause languageClause)
            : base(ref locationInfo, false)
        {
            this.LanguageClause = languageClause;
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmLanguage(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SfDcmLanguage(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: isError is true and LanguageClause stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmLanguage(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SfDcmLanguage(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DcmLanguage;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Index 0 is the only slot, matching SlotCount 1; any other index throws
                // ArgumentException.
                case 0: return slot.Fill(LanguageClause);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Built on first access to Factory and cached here for later calls.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SfDcmLanguage, SfDcmLanguage.Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmLanguage, SfDcmLanguage.Builder>
        {
            protected override SfDcmLanguage CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmLanguage(ref location);
            }

            protected override SfDcmLanguage CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmLanguage(text);
            }

            public override SfDcmLanguage.Builder CreateBuilder(SfDcmLanguage node)
            {
                return new SfDcmLanguage.Builder(node);
            }
        }
        /// <summary>
        /// Unlike the other node's Copy, this does not accept a replacement clause. It copies the
        /// existing clause with languageName, where null is passed through to that clause's Copy,
        /// and hands the same tracker source to both that copy and TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmLanguage Copy(SqlLanguageName languageName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateDcmLanguage(
                LanguageClause.Copy(languageName, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The clause is passed through ctx.Apply and a new node is emitted around the result.
            return SfEmit.Instance.CreateDcmLanguage(
                ctx.Apply(LanguageClause));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDcmLanguage>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfDcmLanguage node, SerializerContext ctx)
            {
                // Writes the single child, which CreateObject reads back as a SqlLanguageClause.
                ctx.Write(node.LanguageClause);
            }

            protected override SfDcmLanguage CreateObject(SerializerContext ctx)
            {
                return new SfDcmLanguage(
                    (SqlLanguageClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned as this serializer's Key, which identifies the node type to the serialization
        /// layer.
        /// </summary>
        private const long uniqueKey = 639300328274204017L;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmLanguage>
        {

            /// <summary>
            /// Seeds the builder's clause from origin when one is given. A builder without an
            /// origin needs LanguageClause or a clause builder set before Build.
            /// </summary>
            public Builder(SfDcmLanguage origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.languageClause.Value = origin.LanguageClause;
                }
            }

            public override int TypeId => SfConstants.DcmLanguage;


            private Member<SqlLanguageClause> languageClause;
            public SqlLanguageClause LanguageClause
            {
                get => this.languageClause.Value;
                // Null is rejected here rather than stored.
                set => this.languageClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LanguageClause value can't be null."), this);
            }

            public TBuilder GetLanguageClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLanguageClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.languageClause);

            public void SetLanguageClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLanguageClause
            {
                this.languageClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLanguageClause> GetLanguageClauseSlot() => CreateMemberProxy(this, static (Builder x) => ref x.languageClause);

            /// <summary>
            /// There is no origin branch: a builder made from an existing node still emits a fresh
            /// node through SfEmit, not a tracked Copy.
            /// </summary>
            protected override SfDcmLanguage BuildImpl()
            {
                try
                {
                    return SfEmit.Instance.DcmLanguage(
                    this.languageClause.GetValue());
                }
                catch (ArgumentNullException x)
                {
                    // A missing clause surfaces as ArgumentNullException and is rethrown as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
