/*
 * Represents one ALTER TABLE modify action as an immutable syntax node with a required Modify
 * keyword, a required comma-separated name list, and ten optional parts (keywords, an index name,
 * parentheses and a partitioning clause). Internal constructors reject a null Modify or name list
 * and then hand off to protected constructors that only assign fields; the other protected
 * constructors build error nodes from a location or raw text. The twelve members are exposed in
 * one fixed order by GetSlot, Replace and the nested Serializer, so adding or reordering a member
 * means changing all of them together. The nested Builder tracks each optional keyword as a
 * nullable flag and produces a node either through Copy on its origin or through TdEmit when it
 * has no origin.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// The node is a kind of SqlAlterTableAction, and the IT12DataAst marker ties it to the T12Data
    /// dialect alongside TdLanguageServices.
    /// </summary>
    public class TdAlterTableModify : SqlAlterTableAction, IT12DataAst
    {

        /// <summary>
        /// The only keyword that is not optional; Copy and the Builder's origin path always carry
        /// it over unchanged.
        /// </summary>
        public readonly SqlKeyword Modify;
        public readonly Option<SqlKeyword> No;
        public readonly Option<SqlKeyword> Not;
        public readonly Option<SqlKeyword> Unique;
        public readonly Option<SqlKeyword> Primary;
        public readonly Option<TdKeyword> AMP;
        public readonly Option<SqlKeyword> Index;
        public readonly Option<TdIdentOrNotNamed> IndexOrNotNamed;
        public readonly Option<SqlPunctuator> Lpar;
        /// <summary>
        /// Required like Modify: the validating constructors throw if it is null, while Lpar and
        /// Rpar around it are optional.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> SequenceIdents;
        public readonly Option<SqlPunctuator> Rpar;
        public readonly Option<TdAlterPartitioning> AlterPartitioning;

        public const string NodeName = "AlterTableModify";


        /// <summary>
        /// Reading TdLanguageServices.InitToken here makes the dialect's static setup run no later
        /// than this class's own static initialization.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Lazily created by the Factory property and then shared by every caller.
        /// </summary>
        private static NodeFactory factory;

        
        #region Constructors

        /// <summary>
        /// Runs MemberValidation inside the chained call, so a null required member throws before
        /// any field is assigned; when validation passes the conditional always forwards modify
        /// itself.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterTableModify(SqlKeyword modify, Option<SqlKeyword> no, Option<SqlKeyword> @not, Option<SqlKeyword> unique, Option<SqlKeyword> primary, Option<TdKeyword> aMP, Option<SqlKeyword> index, Option<TdIdentOrNotNamed> indexOrNotNamed, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> sequenceIdents, Option<SqlPunctuator> rpar, Option<TdAlterPartitioning> alterPartitioning)
            :this(MemberValidation(modify, sequenceIdents)? modify: default,  no, @not, unique, primary, aMP, index, indexOrNotNamed, lpar, sequenceIdents, rpar, alterPartitioning, 0)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword modify, Sequence<SqlName, SqlComma> sequenceIdents)
        {
           // The conditional chain yields the name of the first null member, so if Modify and
           // SequenceIdents are both null the exception names "Modify"; a non-null name matches
           // "is { }" and the throw expression fires, otherwise the expression evaluates to true
           // and is discarded.
           _ = (modify == null ? "Modify" :
                 sequenceIdents == null ? "SequenceIdents" :
                 null) is { } memberName ?
               throw new System.ArgumentNullException(memberName, "TdAlterTableModify must not contain null members."): true;
           return true;
        }

        /// <summary>
        /// The trailing int is never read; it only gives this assigning constructor a signature
        /// distinct from the validating internal one. The Serializer calls this overload, so
        /// members read back from a stream are assigned without MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAlterTableModify(SqlKeyword modify, Option<SqlKeyword> no, Option<SqlKeyword> @not, Option<SqlKeyword> unique, Option<SqlKeyword> primary, Option<TdKeyword> aMP, Option<SqlKeyword> index, Option<TdIdentOrNotNamed> indexOrNotNamed, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> sequenceIdents, Option<SqlPunctuator> rpar, Option<TdAlterPartitioning> alterPartitioning, int __filler)
            :base(0)
        {
            // Discarding a read of the static field makes sure the class's static initialization,
            // and with it the read of TdLanguageServices.InitToken, has happened before the node
            // is used.
            _ = InitToken;
            this.Modify = modify;
            this.No = no;
            this.Not = @not;
            this.Unique = unique;
            this.Primary = primary;
            this.AMP = aMP;
            this.Index = index;
            this.IndexOrNotNamed = indexOrNotNamed;
            this.Lpar = lpar;
            this.SequenceIdents = sequenceIdents;
            this.Rpar = rpar;
            this.AlterPartitioning = alterPartitioning;
        }

        /// <summary>
        /// Same as the first internal constructor but also records source location; it validates
        /// first and then chains to the location-aware assigning constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterTableModify(SqlKeyword modify, Option<SqlKeyword> no, Option<SqlKeyword> @not, Option<SqlKeyword> unique, Option<SqlKeyword> primary, Option<TdKeyword> aMP, Option<SqlKeyword> index, Option<TdIdentOrNotNamed> indexOrNotNamed, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> sequenceIdents, Option<SqlPunctuator> rpar, Option<TdAlterPartitioning> alterPartitioning, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(modify, sequenceIdents) ? modify : default,  no, @not, unique, primary, aMP, index, indexOrNotNamed, lpar, sequenceIdents, rpar, alterPartitioning)
        { }

        /// <summary>
        /// Passes false to the base, marking a well-formed node; the error-node constructor below
        /// passes true for the same flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAlterTableModify(ref LocationInfo locationInfo, SqlKeyword modify, Option<SqlKeyword> no, Option<SqlKeyword> @not, Option<SqlKeyword> unique, Option<SqlKeyword> primary, Option<TdKeyword> aMP, Option<SqlKeyword> index, Option<TdIdentOrNotNamed> indexOrNotNamed, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> sequenceIdents, Option<SqlPunctuator> rpar, Option<TdAlterPartitioning> alterPartitioning)
            :base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Modify = modify;
            this.No = no;
            this.Not = @not;
            this.Unique = unique;
            this.Primary = primary;
            this.AMP = aMP;
            this.Index = index;
            this.IndexOrNotNamed = indexOrNotNamed;
            this.Lpar = lpar;
            this.SequenceIdents = sequenceIdents;
            this.Rpar = rpar;
            this.AlterPartitioning = alterPartitioning;
        }

        /// <summary>
        /// Lets subclasses choose the error flag themselves; members stay at their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAlterTableModify(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node that keeps the raw text atoms; NodeFactory uses it when parsing
        /// could not produce the structured members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAlterTableModify(Sequence<PlainAtom> text)
            :base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node variant that only knows where in the source the failure happened; NodeFactory
        /// uses it for location-based error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAlterTableModify(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAlterTableModify(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must match Builder.TypeId so a built node and its builder report the same kind.
            get { return TdConstants.AlterTableModify; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Modify and index 11 is AlterPartitioning, the same order as the
            // constructor parameters and the serializer; Modify is filled through the slot
            // directly because it is not wrapped in an Option. Any index outside 0 to 11 throws.
            switch (index)
            {
                case 0: return slot.Fill(Modify);
                case 1: return No.Fill(ref slot);
                case 2: return Not.Fill(ref slot);
                case 3: return Unique.Fill(ref slot);
                case 4: return Primary.Fill(ref slot);
                case 5: return AMP.Fill(ref slot);
                case 6: return Index.Fill(ref slot);
                case 7: return IndexOrNotNamed.Fill(ref slot);
                case 8: return Lpar.Fill(ref slot);
                case 9: return SequenceIdents.Fill(ref slot);
                case 10: return Rpar.Fill(ref slot);
                case 11: return AlterPartitioning.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Has to equal the number of cases GetSlot handles.
            get { return 12; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdAlterTableModify, Builder> Factory
        {
	        get 
	        {
                // Created on the first read and cached in the static field, so later reads return
                // the same factory.
                return factory ?? (factory = new NodeFactory());
	        }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterTableModify Copy(bool? no = null, bool? not = null, bool? unique = null, bool? primary = null, bool? aMP = null, bool? index = null, Option<TdIdentOrNotNamed>? indexOrNotNamed = null, bool? lpar = null, Sequence<SqlName, SqlComma> sequenceIdents = null, bool? rpar = null, Option<TdAlterPartitioning>? alterPartitioning = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each bool? argument means: null keeps this node's current token, true puts in a new
            // keyword or punctuator token, false clears it to Empty. For example, Copy(not: true,
            // unique: false) gives a node with a new Not keyword, no Unique, and every other
            // member taken from this node. The Option? arguments work the same way: null keeps the
            // current member and any value, Empty included, replaces it; a null sequenceIdents
            // keeps the current list. Modify is always copied as is.
            var copy = TdEmit.Instance.CreateAlterTableModify(this.Modify, no.HasValue? no.Value? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.No: Option<SqlKeyword>.Empty : this.No, not.HasValue? not.Value? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Not: Option<SqlKeyword>.Empty : this.Not, unique.HasValue? unique.Value? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Unique: Option<SqlKeyword>.Empty : this.Unique, primary.HasValue? primary.Value? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Primary: Option<SqlKeyword>.Empty : this.Primary, aMP.HasValue? aMP.Value? (Option<TdKeyword>)(TdKeyword) Keyword.AMP: Option<TdKeyword>.Empty : this.AMP, index.HasValue? index.Value? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Index: Option<SqlKeyword>.Empty : this.Index, indexOrNotNamed.HasValue? indexOrNotNamed.Value : this.IndexOrNotNamed, lpar.HasValue? lpar.Value? (Option<SqlPunctuator>)(SqlPunctuator) Miberia.AnsiSql.AST.Punctuator.Lpar: Option<SqlPunctuator>.Empty : this.Lpar, sequenceIdents ?? this.SequenceIdents, rpar.HasValue? rpar.Value? (Option<SqlPunctuator>)(SqlPunctuator) Miberia.AnsiSql.AST.Punctuator.Rpar: Option<SqlPunctuator>.Empty : this.Rpar, alterPartitioning.HasValue? alterPartitioning.Value : this.AlterPartitioning);
            // Hands the new node and the optional tracker source to TrackCopy before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to every member in slot order and rebuilds the node
            // through TdEmit, so members the context leaves alone come through unchanged.
            return TdEmit.Instance.CreateAlterTableModify(ctx.Apply(this.Modify), ctx.Apply(this.No), ctx.Apply(this.Not), ctx.Apply(this.Unique), ctx.Apply(this.Primary), ctx.Apply(this.AMP), ctx.Apply(this.Index), ctx.Apply(this.IndexOrNotNamed), ctx.Apply(this.Lpar), ctx.Apply(this.SequenceIdents), ctx.Apply(this.Rpar), ctx.Apply(this.AlterPartitioning));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                // Points callers to the T12Data language services rather than those of the base
                // SQL dialect.
                return TdLanguageServices.Instance;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory: Factory<TdAlterTableModify, Builder>
        {
            protected override TdAlterTableModify CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterTableModify(ref location);
            }

            protected override TdAlterTableModify CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterTableModify(text);
            }

            public override Builder CreateBuilder(TdAlterTableModify node)
            {
                 return new Builder(node);
            }

        }

        /// <summary>
        /// Exported for composition as a serializer delegate so a serialization host can find it
        /// without registering it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAlterTableModify>
        {
            /// <summary>
            /// Returns the constant uniqueKey, which identifies this node type in serialized data.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes Modify directly and each other member through its own Serialize, in slot
            /// order; CreateObject reads them back in exactly this order, so both methods must
            /// change together.
            /// </summary>
            protected override void WriteChildren(TdAlterTableModify node, SerializerContext ctx)
            {
                ctx.Write(node.Modify);
                node.No.Serialize(ctx);
                node.Not.Serialize(ctx);
                node.Unique.Serialize(ctx);
                node.Primary.Serialize(ctx);
                node.AMP.Serialize(ctx);
                node.Index.Serialize(ctx);
                node.IndexOrNotNamed.Serialize(ctx);
                node.Lpar.Serialize(ctx);
                node.SequenceIdents.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                node.AlterPartitioning.Serialize(ctx);
            }

            protected override TdAlterTableModify CreateObject(SerializerContext ctx)
            {
                // Reads the twelve members in the order WriteChildren wrote them and passes them
                // to the constructor with the trailing int.
                return new TdAlterTableModify((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<TdKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<TdIdentOrNotNamed>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<TdAlterPartitioning>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Keyword and parenthesis members are stored as flags,
        /// while the index name and partitioning clause can hold either a finished node or a nested
        /// builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdAlterTableModify>
        {
            
            /// <summary>
            /// null means "not set": in the origin path Copy then keeps the origin's token, and
            /// otherwise the value passed to TdEmit is null.
            /// </summary>
            bool? no;
            bool? not;
            bool? unique;
            bool? primary;
            bool? aMP;
            bool? index;
            /// <summary>
            /// Holds either a finished TdIdentOrNotNamed or a nested builder; BuildImpl prefers the
            /// builder when there is one.
            /// </summary>
            BaseBuilder.Member<TdIdentOrNotNamed> indexOrNotNamed;
            bool? lpar;
            Sequence<SqlName, SqlComma> sequenceIdents;
            /// <summary>
            /// Created on demand from sequenceIdents and cleared whenever SequenceIdents is
            /// assigned, because BuildImpl uses this builder's output in place of the stored
            /// sequence when it exists.
            /// </summary>
            SequenceBuilder<SqlName, SqlComma> sequenceIdentsBuilder;
            bool? rpar;
            BaseBuilder.Member<TdAlterPartitioning> alterPartitioning;
            
            public Builder(TdAlterTableModify origin = null)
                : base(origin)
            {
                // Copies only what the origin has: a flag becomes true only when the matching
                // token is present, so absent tokens leave the flag null and Copy keeps the
                // origin's empty member.
                if (origin != null)
                {
                    if (origin.No.HasValue) {
                        no = origin.No.HasValue;
                    }
                    if (origin.Not.HasValue) {
                        not = origin.Not.HasValue;
                    }
                    if (origin.Unique.HasValue) {
                        unique = origin.Unique.HasValue;
                    }
                    if (origin.Primary.HasValue) {
                        primary = origin.Primary.HasValue;
                    }
                    if (origin.AMP.HasValue) {
                        aMP = origin.AMP.HasValue;
                    }
                    if (origin.Index.HasValue) {
                        index = origin.Index.HasValue;
                    }
                    if (origin.IndexOrNotNamed.HasValue) {
                        indexOrNotNamed.Value = origin.IndexOrNotNamed.Value;
                    }
                    if (origin.Lpar.HasValue) {
                        lpar = origin.Lpar.HasValue;
                    }
                    // The name list is required, so it is copied without a presence check.
                    sequenceIdents = origin.SequenceIdents;
                    if (origin.Rpar.HasValue) {
                        rpar = origin.Rpar.HasValue;
                    }
                    if (origin.AlterPartitioning.HasValue) {
                        alterPartitioning.Value = origin.AlterPartitioning.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get { return TdConstants.AlterTableModify; }
            }

            public bool? No 
            { 
                get {
                    return no;
                }
                // Every setter calls SetModified, which the base builder uses to note that the
                // builder has changed since it was created.
                set {
                    this.no = value;
                    SetModified();
                }
            }

            public bool? Not 
            { 
                get {
                    return not;
                }
                set {
                    this.not = value;
                    SetModified();
                }
            }

            public bool? Unique 
            { 
                get {
                    return unique;
                }
                set {
                    this.unique = value;
                    SetModified();
                }
            }

            public bool? Primary 
            { 
                get {
                    return primary;
                }
                set {
                    this.primary = value;
                    SetModified();
                }
            }

            public bool? AMP 
            { 
                get {
                    return aMP;
                }
                set {
                    this.aMP = value;
                    SetModified();
                }
            }

            public bool? Index 
            { 
                get {
                    return index;
                }
                set {
                    this.index = value;
                    SetModified();
                }
            }

            public TdIdentOrNotNamed IndexOrNotNamed
            {
                get { return indexOrNotNamed.Value; }
                // Goes through the member's SetValue together with this builder, not a direct
                // field assignment.
                set { indexOrNotNamed.SetValue(value, this); }
            }

            public TBuilder GetIndexOrNotNamedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdIdentOrNotNamed
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the index name from the given factory, working on
                // the field by reference so the member keeps that builder for BuildImpl.
                return GetBuilder(factory, ref indexOrNotNamed);
            }

            public TdIdentOrNotNamed.Builder GetIndexOrNotNamedBuilder()
            {
                // Shortcut that uses TdIdentOrNotNamed's own factory and builder type.
                return GetIndexOrNotNamedBuilder<TdIdentOrNotNamed, TdIdentOrNotNamed.Builder>(TdIdentOrNotNamed.Factory);
            }

            public void SetIndexOrNotNamedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdIdentOrNotNamed
            {
                indexOrNotNamed.SetBuilder(builder, this);
            }

            public MemberProxy<TdIdentOrNotNamed> GetIndexOrNotNamedSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes the
                // builder's stored member in place instead of working on a copy.
                return CreateMemberProxy<Builder, TdIdentOrNotNamed>(this, builder => ref builder.indexOrNotNamed);
            }

            public bool? Lpar 
            { 
                get {
                    return lpar;
                }
                set {
                    this.lpar = value;
                    SetModified();
                }
            }

            public SequenceBuilder<SqlName, SqlComma> SequenceIdentsBuilder
            {
	            get 
	            { 
		            // Starts from the current sequenceIdents the first time it is read and is
		            // reused until SequenceIdents is assigned again.
		            return sequenceIdentsBuilder ?? (sequenceIdentsBuilder = CreateSequenceBuilder(sequenceIdents));
	            }
            }
            
            public Sequence<SqlName,SqlComma> SequenceIdents 
            { 
                get {
                    return sequenceIdents;
                }
                set {
                    this.sequenceIdents = value;
                    SetModified();
                    // Discarding the old list builder keeps BuildImpl from preferring its output
                    // over the value just assigned.
                    sequenceIdentsBuilder = null;
                }
            }

            public bool? Rpar 
            { 
                get {
                    return rpar;
                }
                set {
                    this.rpar = value;
                    SetModified();
                }
            }

            public TdAlterPartitioning AlterPartitioning
            {
                get { return alterPartitioning.Value; }
                set { alterPartitioning.SetValue(value, this); }
            }

            public TBuilder GetAlterPartitioningBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdAlterPartitioning
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same pattern as the index-name builder: the nested builder is kept in the field
                // and built later by BuildImpl.
                return GetBuilder(factory, ref alterPartitioning);
            }

            public void SetAlterPartitioningBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAlterPartitioning
            {
                alterPartitioning.SetBuilder(builder, this);
            }

            public MemberProxy<TdAlterPartitioning> GetAlterPartitioningSlot()
            {
                return CreateMemberProxy<Builder, TdAlterPartitioning>(this, builder => ref builder.alterPartitioning);
            }
            
            /// <summary>
            /// With an origin, the result comes from Origin.Copy so that unset flags and members
            /// keep the origin's tokens. Without one, TdEmit.Instance.AlterTableModify builds the
            /// node from the flags, members and Comments, and a missing required member shows up as
            /// an ArgumentNullException that is turned into the base builder's missing-member
            /// exception.
            /// </summary>
            protected override TdAlterTableModify BuildImpl()
            {
                if (Origin != null)
                {
                    // For each nested member, a pending builder's output comes first, then a
                    // stored value; if neither exists the null Option? tells Copy to keep the
                    // origin's member. For example, leaving alterPartitioning untouched keeps the
                    // origin's partitioning clause.
                    return Origin.Copy(no, not, unique, primary, aMP, index, indexOrNotNamed.Builder?.Build() ?? indexOrNotNamed.Value ?? (Option<TdIdentOrNotNamed>?)null, lpar, sequenceIdentsBuilder?.Build() ?? sequenceIdents, rpar, alterPartitioning.Builder?.Build() ?? alterPartitioning.Value ?? (Option<TdAlterPartitioning>?)null, CopyTrackerToken);
                }
                try 
                {
                    return TdEmit.Instance.AlterTableModify(no, not, unique, primary, aMP, index, indexOrNotNamed.Builder?.Build() ?? indexOrNotNamed.Value, lpar, sequenceIdentsBuilder?.Build() ?? sequenceIdents, rpar, alterPartitioning.Builder?.Build() ?? alterPartitioning.Value, Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Fixed key returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723623410019L;
    }
}
