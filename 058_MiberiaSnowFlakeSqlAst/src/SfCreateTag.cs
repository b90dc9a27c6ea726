/*
 * An immutable syntax-tree node for a statement made of a create keyword, an optional or-replace
 * part, a tag keyword, an optional if-not-exists part, a name and an optional comment clause.
 * These six children are exposed in one fixed order through the slot index, the serializer and the
 * rewrite path, so any change to that order must be made in all three places. New nodes come from
 * the internal constructors, from SfEmit, from Copy or from the nested Builder. The Builder
 * collects values or child builders and, on build, either copies an origin node or asks SfEmit for
 * a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
public class SfCreateTag : SqlDataDefinitionLanguage
{
	public readonly SqlKeyword Create;
	
	public readonly Option<SqlOrReplace> OrReplace;
	
	public readonly SfKeyword Tag;
	
	public readonly Option<SqlIfNotExists> IfNotExists;
	
	public readonly SqlName Name;
	
	public readonly Option<SfCommentClause> CommentClause;
	
	public const string NodeName = "CreateTag";
	
	/// <summary>
	/// Each constructor reads this field, so the static constructor, and with it the read of
	/// SfLanguageServices.InitToken, has run before any field of the node is set.
	/// </summary>
	private static readonly Nil InitToken;
	
	/// <summary>
	/// Returned as the Serializer's Key, so it must stay unchanged for data that is already
	/// serialized to be read back as this node type.
	/// </summary>
	private const long uniqueKey = 639276724022768864L;
	
	static SfCreateTag()
	{
		InitToken = SfLanguageServices.InitToken;
	}
	
	/// <summary>
	/// MemberValidation either throws or returns true, so the conditional always passes create
	/// through unchanged. The trailing 0 selects the protected overload that does no checking.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfCreateTag(SqlKeyword create, Option<SqlOrReplace> orReplace, SfKeyword tag, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SfCommentClause> commentClause)
		:this(MemberValidation(create, tag, name)? create : null, orReplace, tag, ifNotExists, name, commentClause, 0)
	{
	}
	
	/// <summary>
	/// Checks the required members in the order Create, Tag, Name and reports only the first null
	/// one. For example, if both tag and name are null, the exception names "Tag". The optional
	/// members are not checked, since an empty Option is a valid value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword create, SfKeyword tag, SqlName name)
	{
		var member = default(string);
		
		if ((create == null))
		{
			member = "Create";
		}
		else 
		{
			if ((tag == null))
			{
				member = "Tag";
			}
			else 
			{
				if ((name == null))
				{
					member = "Name";
				}
			}
		}
		
		if ((member != null))
		{
			throw new ArgumentNullException(member, "SfCreateTag must not contain null members.");
		}
		
		return true;
	}
	
	/// <summary>
	/// The __filler argument only gives this overload its own signature. It does no null checks, so
	/// callers such as Serializer.CreateObject build nodes without validation.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfCreateTag(SqlKeyword create, Option<SqlOrReplace> orReplace, SfKeyword tag, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SfCommentClause> commentClause, int __filler)
		:base(0)
	{
		_ = InitToken;
		
		this.Create = create;
		
		this.OrReplace = orReplace;
		
		this.Tag = tag;
		
		this.IfNotExists = ifNotExists;
		
		this.Name = name;
		
		this.CommentClause = commentClause;
	}
	
	/// <summary>
	/// Same validation as the first internal constructor, but it keeps the source location passed
	/// by reference.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfCreateTag(SqlKeyword create, Option<SqlOrReplace> orReplace, SfKeyword tag, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SfCommentClause> commentClause, ref LocationInfo locationInfo)
		:this(ref locationInfo, MemberValidation(create, tag, name)? create : null, orReplace, tag, ifNotExists, name, commentClause)
	{
	}
	
	[ExcludeFromCodeCoverage]
	protected SfCreateTag(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, SfKeyword tag, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SfCommentClause> commentClause)
		:base(ref locationInfo, false)
	{
		_ = InitToken;
		
		this.Create = create;
		
		this.OrReplace = orReplace;
		
		this.Tag = tag;
		
		this.IfNotExists = ifNotExists;
		
		this.Name = name;
		
		this.CommentClause = commentClause;
	}
	
	/// <summary>
	/// Leaves every child at its default and lets the caller choose whether the base marks the node
	/// as an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfCreateTag(ref LocationInfo locationInfo, bool isError)
		:base(ref locationInfo, isError)
	{
		_ = InitToken;
	}
	
	[ExcludeFromCodeCoverage]
	protected internal SfCreateTag(Sequence<PlainAtom> text)
		:base(text)
	{
		_ = InitToken;
	}
	
	/// <summary>
	/// Always passes true as the error flag. NodeFactory uses it to make error nodes with a
	/// location but no children.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SfCreateTag(ref LocationInfo locationInfo)
		:base(ref locationInfo, true)
	{
		_ = InitToken;
	}
	
	[ExcludeFromCodeCoverage]
	protected SfCreateTag(PlainAtom node)
		:base(node)
	{
		_ = InitToken;
	}
	
	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get
		{
			return SfConstants.CreateTag;
		}
	}
	
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch(index)
		{
			case 0:
				return slot.Fill(Create);
			
			case 1:
				return OrReplace.Fill(ref slot);
			
			case 2:
				return slot.Fill(Tag);
			
			case 3:
				return IfNotExists.Fill(ref slot);
			
			case 4:
				return slot.Fill(Name);
			
			case 5:
				return CommentClause.Fill(ref slot);
			
			default:
				throw new ArgumentException("Index out of bounds");
			
		}
	}
	
	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get
		{
			// Must equal the number of cases handled in GetSlot.
			return 6;
		}
	}
	
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SfCreateTag, Builder>
	{
		protected override SfCreateTag CreateErrorNode(ref LocationInfo location)
		{
			return (new SfCreateTag(ref location));
		}
		
		protected override SfCreateTag CreateErrorNode(Sequence<PlainAtom> text)
		{
			return (new SfCreateTag(text));
		}
		
		public override Builder CreateBuilder(SfCreateTag node)
		{
			return (new Builder(node));
		}
		
		public NodeFactory()
		{
		}
	}
	
	/// <summary>
	/// Created on the first read of Factory and reused after that.
	/// </summary>
	private static NodeFactory factory = null;
	
	[ExcludeFromCodeCoverage]
	public static Factory<SfCreateTag, Builder> Factory
	{
		get
		{
			return (factory ?? (factory = new NodeFactory()));
		}
	}
	
	/// <summary>
	/// Create and Tag are always taken from this node. A Nullable argument left at its default
	/// keeps the current Option. To clear an optional member, pass a Nullable that holds an empty
	/// Option. A null name keeps Name.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfCreateTag Copy(Nullable<Option<SqlOrReplace>> orReplace = default(Nullable<Option<SqlOrReplace>>), Nullable<Option<SqlIfNotExists>> ifNotExists = default(Nullable<Option<SqlIfNotExists>>), SqlName name = null, Nullable<Option<SfCommentClause>> commentClause = default(Nullable<Option<SfCommentClause>>), ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var newNode = SfEmit.Instance.CreateCreateTag(Create, orReplace.HasValue? orReplace.Value : OrReplace, Tag, ifNotExists.HasValue? ifNotExists.Value : IfNotExists, name ?? Name, commentClause.HasValue? commentClause.Value : CommentClause);
		
		TrackCopy(newNode, trackerTokenSource);
		
		return newNode;
	}
	
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Applies the context to every child in slot order, then builds the result through SfEmit
		// rather than changing this node.
		return SfEmit.Instance.CreateCreateTag(ctx.Apply(Create), ctx.Apply(OrReplace), ctx.Apply(Tag), ctx.Apply(IfNotExists), ctx.Apply(Name), ctx.Apply(CommentClause));
	}
	
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services
	{
		get
		{
			return SfLanguageServices.Instance;
		}
	}
	
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<SfCreateTag>
	{
		public override long Key
		{
			get
			{
				return uniqueKey;
			}
		}
		
		/// <summary>
		/// The write order must match the read order in CreateObject: keyword, option, keyword,
		/// option, name, option.
		/// </summary>
		protected override void WriteChildren(SfCreateTag node, SerializerContext ctx)
		{
			ctx.Write(node.Create);
			
			node.OrReplace.Serialize(ctx);
			
			ctx.Write(node.Tag);
			
			node.IfNotExists.Serialize(ctx);
			
			ctx.Write(node.Name);
			
			node.CommentClause.Serialize(ctx);
		}
		
		protected override SfCreateTag CreateObject(SerializerContext ctx)
		{
			// Uses the unvalidated overload, so a stream holding nulls for the required members
			// yields a node without an exception here.
			return (new SfCreateTag((SqlKeyword )ctx.Read(), Option<SqlOrReplace>.Read(ctx), (SfKeyword )ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName )ctx.Read(), Option<SfCommentClause>.Read(ctx), 0));
		}
		
		public Serializer()
		{
		}
	}
	
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SfCreateTag>
	{
		/// <summary>
		/// The builder has no fields for Create or Tag. With an origin, they come from it through
		/// Copy. Without one, they are left to SfEmit.CreateTag.
		/// </summary>
		private Member<SqlOrReplace> orReplace;
		
		private Member<SqlIfNotExists> ifNotExists;
		
		private Member<SqlName> name;
		
		private Member<SfCommentClause> commentClause;
		
		/// <summary>
		/// With an origin, copies only the optional members that are present, plus Name, so absent
		/// options stay unset in the builder.
		/// </summary>
		public Builder(SfCreateTag origin = default(SfCreateTag))
			:base(origin)
		{
			if ((origin != default(SfCreateTag)))
			{
				
				if ((origin.OrReplace.HasValue))
				{
					this.orReplace.Value = (origin.OrReplace.Value);
				}
				
				if ((origin.IfNotExists.HasValue))
				{
					this.ifNotExists.Value = (origin.IfNotExists.Value);
				}
				
				this.name.Value = (origin.Name);
				
				if ((origin.CommentClause.HasValue))
				{
					this.commentClause.Value = (origin.CommentClause.Value);
				}
			}
		}
		
		public override int TypeId
		{
			get
			{
				return SfConstants.CreateTag;
			}
		}
		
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
		
		public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlOrReplace
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder<SqlOrReplace, TNode, TBuilder>(factory, ref orReplace);
		}
		
		public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlOrReplace
		{
			orReplace.SetBuilder(builder, this);
		}
		
		public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
		{
			// The ref-returning lambda lets the proxy read and write this builder's own member
			// field rather than a copy of it.
			return CreateMemberProxy(this, (Builder builder) => ref builder.orReplace);
		}
		
		public SqlIfNotExists IfNotExists
		{
			get
			{
				return ifNotExists.Value;
			}
			set
			{
				ifNotExists.SetValue(value, this);
			}
		}
		
		public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlIfNotExists
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifNotExists);
		}
		
		public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlIfNotExists
		{
			ifNotExists.SetBuilder(builder, this);
		}
		
		public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
		{
			return CreateMemberProxy(this, (Builder builder) => ref builder.ifNotExists);
		}
		
		public SqlName Name
		{
			get
			{
				return name.Value;
			}
			set
			{
				// Unlike the optional members, Name rejects null at assignment time.
				name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
			}
		}
		
		public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
		}
		
		public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlName
		{
			name.SetBuilder(builder, this);
		}
		
		public MemberProxy<SqlName> GetNameSlot()
		{
			return CreateMemberProxy(this, (Builder builder) => ref builder.name);
		}
		
		public SfCommentClause CommentClause
		{
			get
			{
				return commentClause.Value;
			}
			set
			{
				commentClause.SetValue(value, this);
			}
		}
		
		public TBuilder GetCommentClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SfCommentClause
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder<SfCommentClause, TNode, TBuilder>(factory, ref commentClause);
		}
		
		public void SetCommentClauseBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SfCommentClause
		{
			commentClause.SetBuilder(builder, this);
		}
		
		public MemberProxy<SfCommentClause> GetCommentClauseSlot()
		{
			return CreateMemberProxy(this, (Builder builder) => ref builder.commentClause);
		}
		
		/// <summary>
		/// For each optional member, a nested builder, if one is set, wins over the stored value,
		/// and the result is wrapped in an Option. With an origin, the build goes through Copy, so
		/// Create and Tag are kept and the copy is tracked with CopyTrackerToken. Without one,
		/// SfEmit.CreateTag receives the name first and the optional values unwrapped.
		/// </summary>
		protected override SfCreateTag BuildImpl()
		{
			if ((this.Origin != default(SfCreateTag)))
			{
				return this.Origin.Copy((Option<SqlOrReplace> ) Option.New(orReplace.Builder?.Build()?? orReplace.Value), (Option<SqlIfNotExists> ) Option.New(ifNotExists.Builder?.Build()?? ifNotExists.Value), name.GetValue(), (Option<SfCommentClause> ) Option.New(commentClause.Builder?.Build()?? commentClause.Value), CopyTrackerToken);
			}
			else 
			{
				try
				{
					return SfEmit.Instance.CreateTag(name.GetValue(), orReplace.Builder?.Build()?? orReplace.Value, ifNotExists.Builder?.Build()?? ifNotExists.Value, commentClause.Builder?.Build()?? commentClause.Value, Comments);
				}
				catch (ArgumentNullException x)
				{
					// Turns a null-argument failure from node creation into the builder's
					// missing-member exception.
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
}
