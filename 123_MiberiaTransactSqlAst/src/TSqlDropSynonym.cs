/*
 * Represents a T-SQL DROP SYNONYM statement. It extends the ANSI SqlDropSynonym node with an
 * optional IfExists clause placed between the SYNONYM keyword and the synonym name. The validating
 * constructors reject null keywords and names but accept any IfExists option. The base class holds
 * Drop, Synonym and SynonymName. Copy, Replace and the Builder make new nodes through TSqlEmit.
 * The nested Serializer writes the four children in slot order and reads them back through the
 * unvalidated constructor. The Builder edits only IfExists and SynonymName, and seeds both from an
 * existing node when it is given one.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;


namespace Miberia.Transact.Sql.Ast
{
    [CategoryAttribute("DDL", true, false)]
    [GrammarElementAttribute("DROP SYNONYM", true, false)]
    public class TSqlDropSynonym : SqlDropSynonym, ITSqlAst
    {
        public const string NodeName = "DropSynonym";
        readonly static Nil InitToken = TSqlLanguageServices.InitToken;
        static NodeFactory factory;
        const long uniqueKey = 639276723842276893L;

        #region Node Members
        /// <summary>
        /// The attribute names Synonym as the member this one follows, which matches slot 2 in
        /// GetSlot and the third position in serialization.
        /// </summary>
        [Compound.After(nameof(Synonym))]
        public readonly Option<SqlIfNotExists> IfExists;

        /// <summary>
        /// MemberValidation runs in the chained call and throws before anything is assigned.
        /// IfExists is not checked, because it is an Option that may hold no value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropSynonym(SqlKeyword drop, SqlKeyword synonym, Option<SqlIfNotExists> ifExists, SqlName synonymName)
            : this(MemberValidation(drop, synonym, synonymName) ? drop : null, synonym, ifExists, synonymName, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword drop, SqlKeyword synonym, SqlName synonymName)
        {
            // Only the first null in the order Drop, Synonym, SynonymName is reported. With drop
            // and synonymName both null, the exception names "Drop".
            var paramName = drop == null ? "Drop" : synonym == null ? "Synonym" : synonymName == null ? "SynonymName" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TSqlDropSynonym must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The serializer uses this unvalidated path. The base receives the three inherited
        /// members, and only IfExists is assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropSynonym(SqlKeyword drop, SqlKeyword synonym, Option<SqlIfNotExists> ifExists, SqlName synonymName, int __filler)
            : base(drop, synonym, synonymName, 0)
        {
            // Reading InitToken makes sure this type's static fields, including the value read
            // from TSqlLanguageServices.InitToken, are initialized before the node is used.
            _ = InitToken;
            this.IfExists = ifExists;
        }
        /// <summary>
        /// Validates the same way as the first constructor, then passes the LocationInfo through to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropSynonym(SqlKeyword drop, SqlKeyword synonym, Option<SqlIfNotExists> ifExists, SqlName synonymName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, synonym, synonymName) ? drop : null, synonym, ifExists, synonymName) { }

        [ExcludeFromCodeCoverage]
        protected TSqlDropSynonym(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword synonym, Option<SqlIfNotExists> ifExists, SqlName synonymName)
            : base(ref locationInfo, drop, synonym, synonymName)
        {
            _ = InitToken;
            this.IfExists = ifExists;
        }
        [ExcludeFromCodeCoverage]
        protected TSqlDropSynonym(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlDropSynonym(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node for NodeFactory. isError is passed as true and IfExists is not assigned, so
        /// it keeps its default Option value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDropSynonym(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDropSynonym(PlainAtom node) : base(node) { _ = InitToken; }
        #endregion

        #region Tree Impl
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.DropSynonym; } }

        #region SlotAccess

        /// <summary>
        /// Slot 2 lets the Option fill the slot itself, so an absent clause can be represented. The
        /// positions are 0 Drop, 1 Synonym, 2 IfExists, 3 SynonymName, which matches SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Synonym);
                case 2: return IfExists.Fill(ref slot);
                case 3: return slot.Fill(SynonymName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        #endregion

        /// <summary>
        /// The factory is created on first access and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDropSynonym, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// ifExists is a nullable Option. Null means "keep the current clause", while any supplied
        /// Option, even one without a value, replaces it. A null synonymName likewise keeps
        /// SynonymName. For example, Copy(synonymName: n) keeps IfExists and changes only the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropSynonym Copy(Option<SqlIfNotExists>? ifExists = null, SqlName synonymName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var x = TSqlEmit.Instance.CreateDropSynonym(Drop, Synonym, (ifExists.HasValue ? ifExists.Value : IfExists), (synonymName??SynonymName));
             TrackCopy(x, trackerTokenSource);
            return x;
        }

        #region Replace
        /// <summary>
        /// Rebuilds the node with ctx applied to every child, including the optional IfExists, in
        /// slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateDropSynonym(ctx.Apply(Drop), ctx.Apply(Synonym), ctx.Apply(IfExists), ctx.Apply(SynonymName));
        }
        #endregion
        #endregion

        #region Tree Service

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        #endregion

        #region Builder
        /// <summary>
        /// Error nodes come from either the location constructor or the raw-text constructor, and
        /// CreateBuilder starts a Builder from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlDropSynonym, Builder>
        {
            protected override TSqlDropSynonym CreateErrorNode(ref LocationInfo location)
            { return new TSqlDropSynonym(ref location); }
            protected override TSqlDropSynonym CreateErrorNode(Sequence<PlainAtom> text)
            { return new TSqlDropSynonym(text); }
            public override Builder CreateBuilder(TSqlDropSynonym node)
            { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlDropSynonym>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// IfExists is written by the Option itself, third, between Synonym and SynonymName.
            /// CreateObject must read in exactly this order.
            /// </summary>
            protected override void WriteChildren(TSqlDropSynonym node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Synonym);
                node.IfExists.Serialize(ctx);
                ctx.Write(node.SynonymName);
            }
            protected override TSqlDropSynonym CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads follow the write order. The
                // unvalidated constructor means nothing is checked again here.
                return new TSqlDropSynonym((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDropSynonym>
        {
            /// <summary>
            /// IfExists is copied only when the origin has one, so an absent clause leaves that
            /// builder member unset. SynonymName is seeded every time.
            /// </summary>
            public Builder(TSqlDropSynonym origin = null) : base(origin) { if (origin != null) { if (origin.IfExists.HasValue) { this.ifExists.Value = origin.IfExists.Value; } this.synonymName.Value = origin.SynonymName; } }
            public override int TypeId
            { get { return TSqlConstants.DropSynonym; } }
            #region Builder IfExists
            private Member<SqlIfNotExists> ifExists;
            public SqlIfNotExists IfExists
            {
                get { return this.ifExists.Value; }
                // Unlike the SynonymName setter, this one accepts null.
                set { this.ifExists.SetValue(value, this); }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.ifExists);
            }
            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                // The static lambda returns the field by reference, so the proxy reaches this
                // builder's ifExists member in place.
                return CreateMemberProxy(this, static builder => ref builder.ifExists);
            }
            #endregion
            #region Builder SynonymName

            private Member<SqlName> synonymName;
            public SqlName SynonymName
            {
                get { return this.synonymName.Value; }
                // Null is rejected here. A name that was never set is dealt with in BuildImpl
                // instead.
                set { this.synonymName.SetValue(value ?? throw new ArgumentNullException("value", "SynonymName value can't be null."), this); }
            }

            public TBuilder GetSynonymNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.synonymName);
            }
            public void SetSynonymNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.synonymName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSynonymNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.synonymName);
            }

            #endregion
            /// <summary>
            /// IfExists is taken from its nested builder when one was set, and otherwise from the
            /// stored value. With an origin, that value is wrapped in Option.New and passed to Copy
            /// as a non-null Nullable. It therefore replaces the origin's clause, while a null name
            /// still keeps the origin's SynonymName. Without an origin, TSqlEmit creates the
            /// statement with the builder's comments, and an ArgumentNullException from it is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override TSqlDropSynonym BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(ifExists: Option.New(this.ifExists.Builder?.Build() ?? this.ifExists.Value), synonymName: synonymName.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.DropSynonym(synonymName.GetValue(), ifExists: this.ifExists.Builder?.Build() ?? this.ifExists.Value, comments:this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }
        #endregion
    }
}
