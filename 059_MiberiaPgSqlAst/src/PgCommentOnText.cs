/*
 * Immutable syntax-tree node with four children: two SqlKeyword members, Text and Search, then a
 * keyword and an object name. GetCommentType joins the three keywords' text into the comment type
 * string. Internal constructors null-check every child before protected ones assign the readonly
 * fields, and other protected constructors make error nodes for NodeFactory. GetSlot,
 * WriteChildren and CreateObject share one child order, and Copy and Replace rebuild through
 * PgEmit rather than mutate.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using TBuilder = Miberia.Pg.Sql.Ast.PgCommentOnText.Builder;

namespace Miberia.Pg.Sql.Ast
{
	public partial class PgCommentOnText : PgCompound, ISqlCommentType
	{
		public readonly SqlKeyword Text;
		public readonly SqlKeyword Search;
		public readonly PgCommentOnTextKeyword Keyword;
		public readonly SqlName ObjectName;
		public const string NodeName = "CommentOnText";

		/// <summary>
		/// Joins the Text of the three keywords with single spaces, so texts "A", "B" and "C" give
		/// "A B C"; ObjectName is not part of the result.
		/// </summary>
		public string GetCommentType()
		{
			return $"{Text.Text} {Search.Text} {Keyword.Text}";
		}
		/// <summary>
		/// Called by code generation. Checks members for Validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCommentOnText(SqlKeyword text, SqlKeyword search, PgCommentOnTextKeyword keyword, SqlName objectName)
			: this(MemberValidation(text, search, keyword, objectName) ? text : null, search, keyword, objectName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword text, SqlKeyword search, PgCommentOnTextKeyword keyword, SqlName objectName)
		{
			// Reports the first null in the order Text, Search, Keyword, ObjectName. With search
			// and objectName both null, the exception names "Search".
			var nullParam = text == null ? "Text" :
												search == null ? "Search" :
												keyword == null ? "Keyword" :
												objectName == null ? "ObjectName" :
												default(string);

			if (nullParam != default(string))
			{
				throw new ArgumentNullException(nullParam, "PgCommentOnText must not contain null members.");
			}

			// Returning true lets the constructor run this check in its this(...) call before any
			// field is assigned, while passing text through.
			return true;
		}

		/// <summary>
		/// No validation runs here. __filler only separates this overload from the validating one,
		/// and Serializer.CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCommentOnText(SqlKeyword text, SqlKeyword search, PgCommentOnTextKeyword keyword, SqlName objectName, int __filler)
			: base(0)
		{
			this.Text = text;
			this.Search = search;
			this.Keyword = keyword;
			this.ObjectName = objectName;
		}

		/// <summary>
		/// Overload that includes location info
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCommentOnText(SqlKeyword text, SqlKeyword search, PgCommentOnTextKeyword keyword, SqlName objectName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(text, search, keyword, objectName) ? text : null, search, keyword, objectName)
		{
		}

		/// <summary>
		/// Passes false as the error flag, unlike the error-node constructors below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCommentOnText(ref LocationInfo locationInfo, SqlKeyword text, SqlKeyword search, PgCommentOnTextKeyword keyword, SqlName objectName)
			: base(ref locationInfo, false)
		{
			this.Text = text;
			this.Search = search;
			this.Keyword = keyword;
			this.ObjectName = objectName;
		}

		[ExcludeFromCodeCoverage]
		protected PgCommentOnText(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Construct with list of text atoms. They must correspond to a run of single characters
		/// from the source text. Make this constructor internal so other grammars can't construct it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgCommentOnText(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode; passes true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgCommentOnText(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgCommentOnText(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PgConstants.CommentOnText;
			}
		}

		/// <summary>
		/// Indexes 0 to 3 follow the constructor and serialization order. SlotCount must stay 4 to
		/// match, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Text);
				case 1:
					return slot.Fill(Search);
				case 2:
					return slot.Fill(Keyword);
				case 3:
					return slot.Fill(ObjectName);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PgCommentOnText, Builder> Factory
		{
			get
			{
				// Built on first access and cached in factory.
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public PgCommentOnText Copy(PgCommentOnTextKeyword keyword = null, SqlName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null arguments keep this node's child, and Text and Search are always carried over,
			// so neither Copy nor the builder can change them.
			var copy = PgEmit.Instance.CreateCommentOnText(this.Text, this.Search, keyword == null ? this.Keyword : keyword, objectName ?? this.ObjectName);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including Text and Search, passes through ctx.Apply.
			return PgEmit.Instance.CreateCommentOnText(ctx.Apply(this.Text), ctx.Apply(this.Search), ctx.Apply(this.Keyword), ctx.Apply(this.ObjectName));
		}

#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgCommentOnText, Builder>
		{
			protected override PgCommentOnText CreateErrorNode(ref LocationInfo location)
			{
				return new PgCommentOnText(ref location);
			}

			protected override PgCommentOnText CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCommentOnText(text);
			}

			public override Builder CreateBuilder(PgCommentOnText node)
			{
				return new Builder(node);
			}
		}
#endregion

#region Serialization
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgCommentOnText>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(PgCommentOnText node, SerializerContext ctx)
			{
				ctx.Write(node.Text);
				ctx.Write(node.Search);
				ctx.Write(node.Keyword);
				ctx.Write(node.ObjectName);
			}

			protected override PgCommentOnText CreateObject(SerializerContext ctx)
			{
				// Reads in WriteChildren's order through the filler constructor, so
				// MemberValidation is skipped for deserialized nodes.
				return new PgCommentOnText((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (PgCommentOnTextKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
#endregion

		/// <summary>
		/// Returned as Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723731590735L;
		private static NodeFactory factory;
	}
}
