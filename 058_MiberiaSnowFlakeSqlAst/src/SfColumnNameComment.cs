/*
 * An AST node that pairs a column name with an optional comment clause and is itself a SqlName, so
 * it can stand wherever a name is expected. Nodes come from the validating internal constructors,
 * the Builder, Copy, Replace or the Serializer. Generic tree walks reach the two children through
 * GetSlot and SlotCount. Every constructor reads InitToken so that the static constructor, which
 * takes the language services' token, runs before any instance exists. The nested NodeFactory
 * makes error nodes from a location or raw text, and these leave Name and CommentClause unset.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

using SqlName = Miberia.AnsiSql.AST.SqlName;
namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfColumnNameComment : SqlName
    {
        public readonly SqlName Name;
        public readonly Option<SfCommentClause> CommentClause;

        public new const string NodeName = "ColumnNameComment";

        /// <summary>
        /// Assigned only in the static constructor; the constructors read it just to force that
        /// static initialization to happen first.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        // compile-time unique key used during serialization
        private const long uniqueKey = 639276724022841497L;

          #region IName implementation
        
        /// <summary>
        /// Returns an empty string unless the format includes the Simple flag; otherwise it
        /// delegates the whole format to the wrapped Name, so the comment clause never takes part
        /// in the name.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            if (!format.HasFlag(NameFormat.Simple))
            {
                return string.Empty;
            }
            return this.Name.GetName(format);
        }
        
        /// <summary>
        /// Yields exactly one entry, the Simple form of the wrapped name, whatever the comment
        /// clause holds.
        /// </summary>
        public override IEnumerable<string> Names
        {
            get
            {
                { yield return Name.GetName(NameFormat.Simple); }
            }
        }
        
        #endregion
        

        /// <summary>
        /// Validates that name is not null before chaining; the trailing 0 only selects the
        /// non-validating protected overload. For example, passing a null name throws
        /// ArgumentNullException for "Name".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfColumnNameComment(SqlName name, Option<SfCommentClause> commentClause) : this(SfColumnNameComment.MemberValidation(name) ? name : default, commentClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName name)
        {
            // des holds the parameter name to report, and it stays null when the member is
            // present, so no exception is thrown.
            string des = name == null ? "Name" : default;
            if (des != null)
            {
                throw new ArgumentNullException(des, $"SfColumnNameComment must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without any null check; the Serializer's CreateObject reaches this
        /// overload by passing the filler argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfColumnNameComment(SqlName name, Option<SfCommentClause> commentClause, int __filler) : base(0)
        {
            // touch property to make sure class is initialized
            var _init = InitToken;

            this.Name = name;
            this.CommentClause = commentClause;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but it records the source location
        /// through the location-aware base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfColumnNameComment(SqlName name, Option<SfCommentClause> commentClause, ref LocationInfo locationInfo) : this(ref locationInfo, 
			SfColumnNameComment.MemberValidation(name) ? name : default, commentClause)
        {
        }

        
        
        [ExcludeFromCodeCoverage]
        protected SfColumnNameComment(ref LocationInfo locationInfo, SqlName name, Option<SfCommentClause> commentClause) : base(ref 
            locationInfo, false)
        {
            // touch property to make sure class is initialized
            var _init = InitToken;

            this.Name = name;
            this.CommentClause = commentClause;
        }

        /// <summary>
        /// Error-node constructor: the fields are left at their defaults, so Name is null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfColumnNameComment(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // touch property to make sure class is initialized
            var _init = InitToken;
            
            
        }

        [ExcludeFromCodeCoverage]
        protected internal SfColumnNameComment(Sequence<PlainAtom> text) : base(text)
        {
            // touch property to make sure class is initialized
            var _init = InitToken;
            
        }

        [ExcludeFromCodeCoverage]
        protected internal SfColumnNameComment(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            // touch property to make sure class is initialized
            var _init = InitToken;
            
           
        }

        [ExcludeFromCodeCoverage]
        protected SfColumnNameComment(PlainAtom node) : base(node)
        {
            // touch property to make sure class is initialized
            var _init = InitToken;

            
        }

        

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.ColumnNameComment; } }

        /// <summary>
        /// Slot 0 is Name and slot 1 is CommentClause, which fills itself through its Option. Any
        /// other index throws, and this must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Name);
            if (index == 1) return CommentClause.Fill(ref slot);
            throw new ArgumentException($"Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SfColumnNameComment, SfColumnNameComment.Builder> Factory
        {
            // The factory is created on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfColumnNameComment, Builder>
        {
            protected override SfColumnNameComment CreateErrorNode(ref LocationInfo location)
            {
                return new SfColumnNameComment(ref location);
            }

            protected override SfColumnNameComment CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfColumnNameComment(text);
            }

            public override SfColumnNameComment.Builder CreateBuilder(SfColumnNameComment node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfColumnNameComment>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Name before CommentClause; CreateObject must read them back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(SfColumnNameComment node, SerializerContext ctx)
            {
                ctx.Write(node.Name); 
								node.CommentClause.Serialize(ctx);
            }

            protected override SfColumnNameComment CreateObject(SerializerContext ctx)
            {
                // The three-argument call picks the protected constructor, so the value read for
                // Name is not passed through MemberValidation.
                return new SfColumnNameComment(((SqlName)ctx.Read()), 
            (global::Zenletia.Common.AST.Option<SfCommentClause>.Read(ctx)), 
            0);
            }
        }

        /// <summary>
        /// Default arguments keep the current values. Because name falls back with ??, a copy can
        /// never clear Name, whereas an explicit Option for commentClause, even an empty one,
        /// replaces the clause. TrackCopy links the new node to this one through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfColumnNameComment Copy(SqlName name = default, Option<SfCommentClause>? commentClause = default, ICopyTrackerTokenSource trackerTokenSource=default)
        {
            var n =SfEmit.Instance.CreateColumnNameComment((name ?? Name), commentClause ?? CommentClause);
            base.TrackCopy(n, trackerTokenSource);
            return n;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each child and rebuilds the node through SfEmit
            // rather than mutating this instance.
            return SfEmit.Instance.CreateColumnNameComment(ctx.Apply(Name), ctx.Apply(CommentClause));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

        static SfColumnNameComment()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfColumnNameComment>
        {
           
            Member<SqlName> name;
            Member<SfCommentClause> commentClause;

            /// <summary>
            /// Seeds the members from origin; commentClause is set only when the origin actually
            /// has a comment clause, otherwise it stays unset.
            /// </summary>
            public Builder(SfColumnNameComment origin = default):base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    if (origin.CommentClause.HasValue)
                    {
                        this.commentClause.Value = origin.CommentClause.Value;
                    }
                }
            }

            public override int TypeId { get { return SfConstants.ColumnNameComment; } }

            public SqlName Name
            {
                get { return this.name.Value; }
                set
                {
                    // Name is required, so null is rejected here, while the CommentClause setter
                    // accepts null because the clause is optional.
                    this.name.SetValue((value ?? throw new ArgumentNullException("value", "Name value can't be null.")), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, m => ref m.name);
            }

            public SfCommentClause CommentClause
            {
                get { return this.commentClause.Value; }
                set
                {
                    this.commentClause.SetValue(value, this);
                }
            }

            public TBuilder GetCommentClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfCommentClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.commentClause);
            }

            public void SetCommentClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfCommentClause
            {
                this.commentClause.SetBuilder(builder, this);
            }

            public MemberProxy<SfCommentClause> GetCommentClauseSlot()
            {
                return CreateMemberProxy(this, m => ref m.commentClause);
            }



            protected override SfColumnNameComment BuildImpl()
            {
                // With an origin, the build goes through Copy so that the copy is tracked. The
                // comment clause comes from a nested builder when one was set, otherwise from the
                // stored value, and is then wrapped with Option.New.
                if (Origin != null)
                {
                    return Origin.Copy(this.name.GetValue(), new Option<SfCommentClause>?(Option.New<SfCommentClause>((commentClause.Builder?.Build()) ?? this.commentClause.Value)), CopyTrackerToken);
                }
                try
                {
			        // Without an origin, a missing Name surfaces as ArgumentNullException from the
			        // emitter and is turned into the builder's missing-member exception.
			        return SfEmit.Instance.ColumnNameComment(
				    this.name.GetValue(),
				    (commentClause.Builder?.Build()) ?? this.commentClause.Value);
                }
                catch(ArgumentNullException x)
                {
                  throw GetMissingMemberException(x);
                }
            }
        }
    }
}
