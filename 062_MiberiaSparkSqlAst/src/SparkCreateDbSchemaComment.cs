/*
 * Models the comment option of a Spark create database/schema statement as an immutable compound
 * node. The node has one child, CommentClause, which generic tree code reaches through slot 0.
 * Nodes come from validating internal constructors that reject a null clause, from error
 * constructors (some used by NodeFactory) that leave the clause null, or from the Builder, whose
 * BuildImpl hands the clause to SparkEmit.Instance. Copy and Replace never change the node; they
 * build a new one through the emitter from a copied or replaced clause. The nested Serializer
 * writes and reads that single child in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using Zenletia.Common;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Provides a read-only create database/schema comment option <see cref="SqlCompound"/> node.
    /// </summary>
    public class SparkCreateDbSchemaComment : SqlCompound, ISparkCreateDbSchemaOption
    {
        /// <summary>
        /// RESERVED 
        /// </summary>
        public readonly SqlCommentClause CommentClause;
        /// <summary>
        /// RESERVED 
        /// </summary>
        public const string NodeName = "CreateDbSchemaComment";
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkCreateDbSchemaComment(SqlCommentClause commentClause)
            : this(MemberValidation(commentClause) ? commentClause : null, 0)
        { }
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlCommentClause commentClause)
        {
            // Validation runs inside the argument list of the chained this(...) call, so a null
            // clause throws ArgumentNullException naming CommentClause before any base constructor
            // executes; for a non-null clause it returns true and the ternary passes the clause
            // through unchanged.
            var nullMember = commentClause == null ? "CommentClause" : null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, "SparkCreateDbSchemaComment must not contain null members.");
            return true;
        }
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkCreateDbSchemaComment(SqlCommentClause commentClause, int __filler) : base(0)
        {
            // The discarded read only touches InitToken; the static constructor that sets that
            // field reads SparkLanguageServices.InitToken, so that type has been initialized
            // before any instance is built.
            _ = InitToken;

            // No null check happens here; the trailing int only gives this constructor a signature
            // distinct from the validating internal one, and the deserializer relies on it to
            // rebuild a node from whatever it reads.
            this.CommentClause = commentClause;
        }
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkCreateDbSchemaComment(SqlCommentClause commentClause, ref Zenletia.Common.AST.LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(commentClause) ? commentClause : null)
        { }
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkCreateDbSchemaComment(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlCommentClause commentClause)
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            // The base call passes false for the flag that the constructor below names isError, so
            // a located node built here is a normal node carrying the validated clause.
            this.CommentClause = commentClause;
        }
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkCreateDbSchemaComment(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // CommentClause is never assigned here or in the three constructors that follow, so on
            // these paths it stays null and slot 0 holds null.
            _ = InitToken;
        }
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkCreateDbSchemaComment(Sequence<PlainAtom> text) : base(text)
        {
            // NodeFactory uses this one to make an error node from a run of unparsed atoms.
            _ = InitToken;
        }
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkCreateDbSchemaComment(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            // Passes true as the base error flag; NodeFactory uses it for an error node known only
            // by its location.
            _ = InitToken;
        }
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkCreateDbSchemaComment(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.CreateDbSchemaComment;

        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // With SlotCount at 1, index 0 is the only valid slot and maps to CommentClause.
            switch (index)
            {
                case 0: return slot.Fill(CommentClause);
                // Any other index, negative ones included, throws ArgumentException.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SparkCreateDbSchemaComment, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Factory creates this on its first read and then returns the instance cached in the
        /// static factory field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkCreateDbSchemaComment, Builder>
        {
            protected override SparkCreateDbSchemaComment CreateErrorNode(ref LocationInfo location) { return new SparkCreateDbSchemaComment(ref location); }
            protected override SparkCreateDbSchemaComment CreateErrorNode(Sequence<PlainAtom> text) { return new SparkCreateDbSchemaComment(text); }
            /// <summary>
            /// The builder is seeded from the given node, so its clause carries over unless
            /// replaced before building.
            /// </summary>
            public override Builder CreateBuilder(SparkCreateDbSchemaComment node) => new Builder(node);
        }
        private static SparkCreateDbSchemaComment.NodeFactory factory;
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SparkCreateDbSchemaComment Copy(SqlLiteralExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The clause is copied first with the same literal and tracker source, then wrapped in
            // a fresh node from the emitter; TrackCopy is then called on the original with the
            // copy and the tracker source.
            var retNode = SparkEmit.Instance.CreateCreateDbSchemaComment(this.CommentClause.Copy(literal, trackerTokenSource));
            (this).TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // CommentClause is readonly, so replacement builds a new node through the emitter from
            // whatever ctx.Apply returns for the child.
            return SparkEmit.Instance.CreateCreateDbSchemaComment(
                ctx.Apply(CommentClause));
        }
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => SparkLanguageServices.Instance;
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkCreateDbSchemaComment>
        {
            /// <inheritdoc/>
            public override long Key => uniqueKey;
            /// <inheritdoc/>
            protected override void WriteChildren(SparkCreateDbSchemaComment node, SerializerContext ctx)
            {
                // Exactly one child is written; CreateObject must read it back in the same
                // position.
                ctx.Write(node.CommentClause);
            }
            /// <inheritdoc/>
            protected override SparkCreateDbSchemaComment CreateObject(SerializerContext ctx)
            {
                // The single child is cast to SqlCommentClause, which throws InvalidCastException
                // for any other type while null passes; the filler constructor is used, so no null
                // check runs here.
                var node = new SparkCreateDbSchemaComment((SqlCommentClause)ctx.Read(), 0);
                return node;
            }
        }
        /// <summary/>
        private const long uniqueKey = 639276723765223621L;
        /// <summary>
        /// RESERVED 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkCreateDbSchemaComment>
        {
            /// <summary>
            /// Holds the clause value, or a nested builder set through SetCommentClauseBuilder,
            /// until BuildImpl reads it with GetValue.
            /// </summary>
            private BaseBuilder.Member<SqlCommentClause> commentClause;
            /// <inheritdoc/>
            public Builder(SparkCreateDbSchemaComment origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // A null origin leaves the member unset; otherwise the origin's clause seeds
                    // it.
                    commentClause.Value = origin.CommentClause;
                }
            }
            /// <inheritdoc/>
            public override int TypeId => SparkConstants.CreateDbSchemaComment;

            /// <summary>
            /// RESERVED
            /// </summary>
            public SqlCommentClause CommentClause
            {
                get { return commentClause.Value; }
                set
                {
                    // Null is rejected at assignment with ArgumentNullException for value, so this
                    // setter can only store a real clause.
                    commentClause.SetValue(value ?? throw new ArgumentNullException("value", "CommentClause value can't be null."), this);
                }
            }

            /// <summary>
            /// RESERVED
            /// </summary>
            public TBuilder GetCommentClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCommentClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<SqlCommentClause, TNode, TBuilder>(factory, ref commentClause);

            /// <summary>
            /// RESERVED
            /// </summary>
            public void SetCommentClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCommentClause
            {
                // Stores a nested builder in place of a finished clause, limited by the constraint
                // to SqlCommentClause subtypes.
                this.commentClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// RESERVED
            /// </summary>
            public MemberProxy<SqlCommentClause> GetCommentClauseSlot() { return CreateMemberProxy<Builder, SqlCommentClause>(this, _ => ref _.commentClause); }

            /// <inheritdoc/>
            protected override SparkCreateDbSchemaComment BuildImpl()
            {
                try
                {
                    // Any ArgumentNullException raised while reading the member or creating the
                    // node is swapped for the exception returned by GetMissingMemberException.
                    return SparkEmit.Instance.CreateDbSchemaComment(this.commentClause.GetValue());
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
        /// <summary/>
        static SparkCreateDbSchemaComment()
        {
            // Runs once before first use of the type; reading SparkLanguageServices.InitToken
            // triggers that type's initialization, which the constructors' reads of InitToken
            // depend on.
            InitToken = SparkLanguageServices.InitToken;
        }
        /// <summary/>
        private static readonly Nil InitToken;
    }
}
