/*
 * Represents a COMMENT ON … IS statement as an immutable syntax node with five children: the
 * COMMENT, ON and IS keywords, the clause naming the commented item, and the literal text. The
 * internal constructors reject a null child before chaining to protected constructors that only
 * store fields. The remaining protected constructors build error or raw-text nodes, which the
 * nested factory uses. GetSlot exposes the children by index, the nested serializer writes and
 * reads them in that same order, and Copy and Replace rebuild the node through OraEmit. The nested
 * Builder edits only the item clause and the literal, and produces a new node from them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using AnsiAst = Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("COMMENT", true)]
	[Miberia.Assessment.AssessmentMode.Attributes.Category("DML", true)]
	public class OraCommentOn : AnsiAst.SqlDataManipulationLanguage, IOraAst
	{
		/// <summary>
		/// Children in slot order 0 to 4; each readonly field is set once by a storing constructor
		/// and stays null on error or raw-text nodes.
		/// </summary>
		public readonly OraKeyword Comment;
		public readonly AnsiAst.SqlKeyword On;
		public readonly OraCommentOnBaseClause CommentOnItem;
		public readonly AnsiAst.SqlKeyword Is;
		public readonly AnsiAst.SqlLiteralExpr CommentExpr;
		
		/// <summary>
		/// Returned as Key by the nested Serializer.
		/// </summary>
		const long uniqueKey = 637472734048641015;
		
		/// <summary>
		/// MemberValidation runs inside the argument list of the chained call, so a null child
		/// throws before the base constructor runs. Because MemberValidation only ever returns
		/// true, the null branch of the conditional is never taken and comment passes through. The
		/// trailing 0 selects the storing constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		internal OraCommentOn(OraKeyword comment, AnsiAst.SqlKeyword on, OraCommentOnBaseClause commentOnItem, AnsiAst.SqlKeyword @is, AnsiAst.SqlLiteralExpr commentExpr) : this
		(
			MemberValidation(comment, on, commentOnItem, @is, commentExpr) ? comment : null,
			on,
			commentOnItem,
			@is,
			commentExpr,
			0
		)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		private static bool MemberValidation(OraKeyword comment, AnsiAst.SqlKeyword on, OraCommentOnBaseClause commentOnItem, AnsiAst.SqlKeyword @is, AnsiAst.SqlLiteralExpr commentExpr)
		{
			// Children are checked in declaration order and only the first null one is named; with
			// both On and Is null, for example, the exception names On.
			string memberName = comment == null ? nameof(Comment) : on == null ? nameof(On) : commentOnItem == null ? nameof(CommentOnItem) : @is == null ? nameof(Is) : commentExpr == null ? nameof(CommentExpr) : null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, $"{nameof(OraCommentOn)} must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused __filler parameter only gives this constructor a signature distinct from the
		/// internal five-argument one. It stores its arguments without checking them, and the
		/// nested Serializer calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOn(OraKeyword comment, AnsiAst.SqlKeyword on, OraCommentOnBaseClause commentOnItem, AnsiAst.SqlKeyword @is, AnsiAst.SqlLiteralExpr commentExpr, int __filler)
		: base(default(int))
		{
			// Reading the static InitToken ensures this class's static fields, and with them
			// OraLanguageServices.InitToken, are initialised before the node is filled.
			_ = InitToken;
			this.Comment = comment;
			this.On = on;
			this.CommentOnItem = commentOnItem;
			this.Is = @is;
			this.CommentExpr = commentExpr;
			
		}
		
		/// <summary>
		/// Validates like the other internal constructor, but the node also carries the given
		/// location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		internal OraCommentOn(OraKeyword comment, AnsiAst.SqlKeyword on, OraCommentOnBaseClause commentOnItem, AnsiAst.SqlKeyword @is, AnsiAst.SqlLiteralExpr commentExpr, ref LocationInfo locationInfo) : this
		(
			ref locationInfo,
			MemberValidation(comment, on, commentOnItem, @is, commentExpr) ? comment : null,
			on,
			commentOnItem,
			@is,
			commentExpr
		)
		{}

		/// <summary>
		/// Passes false as the error flag, marking a well-formed node at that location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOn(ref LocationInfo locationInfo, OraKeyword comment, AnsiAst.SqlKeyword on, OraCommentOnBaseClause commentOnItem, AnsiAst.SqlKeyword @is, AnsiAst.SqlLiteralExpr commentExpr)
		: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Comment = comment;
			this.On = on;
			this.CommentOnItem = commentOnItem;
			this.Is = @is;
			this.CommentExpr = commentExpr;
			
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOn(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds a node from raw text; the factory's text-based CreateErrorNode uses it, and the
		/// children stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected internal OraCommentOn(Sequence<PlainAtom> text)
		: base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Passes true as the error flag; the factory uses this overload for error nodes that have
		/// a location but no children.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected internal OraCommentOn(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOn(PlainAtom node)
		: base(node)
		{
			_ = InitToken;
		}

		public const string NodeName = "CommentOn";
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]		
		protected override int AstType { get { return OraConstants.CommentOn; } }
		
		/// <summary>
		/// Indexes 0 to 4 map to the children in the same order the Serializer writes them, and any
		/// other index throws ArgumentException. The returned int is whatever slot.Fill gives back.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Comment);
				case 1: return slot.Fill(On);
				case 2: return slot.Fill(CommentOnItem);
				case 3: return slot.Fill(Is);
				case 4: return slot.Fill(CommentExpr);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled by GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int SlotCount { get { return 5; } }

		static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
		
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		static Factory1392 factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public static Factory<OraCommentOn, Builder> Factory
		{
			get
			{ return factory ?? (factory = new Factory1392()); }
		}
				

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		private class Factory1392 : Factory<OraCommentOn , Builder>
		{
			protected override OraCommentOn CreateErrorNode(ref LocationInfo location)
			{ return new OraCommentOn(ref location); }

			protected override OraCommentOn CreateErrorNode(Sequence<PlainAtom> text)
			{ return new OraCommentOn(text); }

			public override Builder CreateBuilder(OraCommentOn node)
			{ return new Builder(node); }
		}

		/// <summary>
		/// A null argument keeps the current child, so Copy cannot clear a member, and the three
		/// keywords are always taken from this node. TrackCopy records the new node against the
		/// optional tracker source before it is returned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public OraCommentOn Copy(OraCommentOnBaseClause commentOnItem = null, AnsiAst.SqlLiteralExpr commentExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var r = OraEmit.Instance.CreateCommentOn(Comment, On, commentOnItem ?? CommentOnItem, Is, commentExpr ?? CommentExpr);
			TrackCopy(r, trackerTokenSource);
			return r;
		}

		/// <summary>
		/// Applies the context to all five children in slot order and emits a fresh node from the
		/// results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCommentOn(ctx.Apply(Comment), ctx.Apply(On), ctx.Apply(CommentOnItem), ctx.Apply(Is), ctx.Apply(CommentExpr));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]		
		internal class Serializer : CompoundSerializer<OraCommentOn>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the children in slot order; CreateObject reads them back in that same order,
			/// so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(OraCommentOn node, SerializerContext ctx)
			{
				ctx.Write(node.Comment);
				ctx.Write(node.On);
				ctx.Write(node.CommentOnItem);
				ctx.Write(node.Is);
				ctx.Write(node.CommentExpr);
			}

			/// <summary>
			/// Calls the protected storing constructor, so deserialised children are not
			/// null-checked.
			/// </summary>
			protected override OraCommentOn CreateObject(SerializerContext ctx)
			{
				return new OraCommentOn(
					(OraKeyword)ctx.Read(),//comment
					(AnsiAst.SqlKeyword)ctx.Read(),//on
					(OraCommentOnBaseClause)ctx.Read(),//commentOnItem
					(AnsiAst.SqlKeyword)ctx.Read(),//is
					(AnsiAst.SqlLiteralExpr)ctx.Read(),//commentExpr
					default(int)
				);
			}

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public class Builder : CompoundBuilder<OraCommentOn>
		{
			/// <summary>
			/// Only the item clause and the literal can be edited; the builder holds no keywords.
			/// </summary>
			Member<OraCommentOnBaseClause> commentOnItem;
			Member<AnsiAst.SqlLiteralExpr> commentExpr;

			public Builder(OraCommentOn origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					commentOnItem.Value = origin.CommentOnItem;
					commentExpr.Value = origin.CommentExpr;
				}
			}

			public override int TypeId { get { return OraConstants.CommentOn; } }

			public OraCommentOnBaseClause CommentOnItem
			{
				get { return commentOnItem.Value; }
				// Rejects null at assignment with ArgumentNullException.
				set { commentOnItem.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CommentOnItem value can't be null."), this); }
			}

			/// <summary>
			/// Returns a builder for this member made by the given factory, working on the
			/// commentOnItem field by reference.
			/// </summary>
			public TBuilder GetCommentOnItemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraCommentOnBaseClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			//commentOnItem
				 { return ((IBaseBuilder)this).GetBuilder(factory, ref commentOnItem); }

			public void SetCommentOnItemBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraCommentOnBaseClause
				{ commentOnItem.SetBuilder(builder, this); }

			/// <summary>
			/// The proxy reaches commentOnItem through a ref-returning lambda, so writes through it
			/// land in this builder's field.
			/// </summary>
			public MemberProxy<OraCommentOnBaseClause> GetCommentOnItemSlot()
				{ return CreateMemberProxy(this, builder => ref builder.commentOnItem); }//commentOnItem field name

			public AnsiAst.SqlLiteralExpr CommentExpr
			{
				get { return commentExpr.Value; }
				set { commentExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CommentExpr value can't be null."), this); }
			}

			public TBuilder GetCommentExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiAst.SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			//commentExpr
				 { return ((IBaseBuilder)this).GetBuilder(factory, ref commentExpr); }

			public void SetCommentExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiAst.SqlLiteralExpr
				{ commentExpr.SetBuilder(builder, this); }

			public MemberProxy<AnsiAst.SqlLiteralExpr> GetCommentExprSlot()
				{ return CreateMemberProxy(this, builder => ref builder.commentExpr); }//commentExpr field name

			/// <summary>
			/// With an origin, the node is built by copying it, and a null from GetValue falls back
			/// to the origin's child. Without an origin, a new node is emitted from the two members
			/// and the collected Comments. An ArgumentNullException raised there becomes the
			/// builder's missing-member exception.
			/// </summary>
			protected override OraCommentOn BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(commentOnItem.GetValue(), commentExpr.GetValue(), CopyTrackerToken);
				
				try
				{
					return OraEmit.Instance.CommentOn(
						commentOnItem.GetValue(),
						commentExpr.GetValue(),
						Comments
					);
				}
				catch(ArgumentNullException error)
				{
					throw GetMissingMemberException(error);
				}
			}
		}
		
	}
}
