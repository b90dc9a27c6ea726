/*
 * Models the T-SQL OPEN cursor statement as a syntax-tree node that adds an optional GLOBAL
 * keyword to the ANSI open statement. The internal constructors validate the OPEN keyword and
 * cursor name, then pass to protected constructors that hand the shared members to the base class
 * and store Global. GetSlot exposes the children in the order Open, Global, CursorName, Using.
 * Serializer writes and reads them in that same order, so the two must stay aligned. The nested
 * Builder keeps Global as a nullable flag and builds either by copying its origin node or by
 * creating a fresh node through TSqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
	[CategoryAttribute("Statement - Cursors", true, false)]
	[GrammarElementAttribute("OPEN", true, false)]
	public class TSqlOpen : SqlOpenStatement, ITSqlAst
	{
		/// <summary>
		/// Holds the GLOBAL keyword when it is present and is empty otherwise; Copy and the Builder
		/// reduce it to a true/false flag.
		/// </summary>
		[After("Open")]
		public readonly Option<SqlKeyword> Global;

		public new const string NodeName = "Open";

		/// <summary>
		/// Every constructor reads this field, and the static constructor fills it from
		/// TSqlLanguageServices.InitToken.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Created lazily on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723842268546L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes open
		/// through unchanged. The trailing 0 selects the unvalidated protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlOpen(SqlKeyword open, Option<SqlKeyword> @global,
				SqlName cursorName, Option<SqlUsing> @using)
			: this(
				MemberValidation(open, cursorName) ? open : null, @global,
				cursorName, @using, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword open, SqlName cursorName)
		{
			// Open is checked first, so when both open and cursorName are null the exception names
			// "Open" (NodeName), not "CursorName".
			string errorToken = open == null
				? NodeName
				: cursorName == null ? "CursorName" : null;
			if (errorToken != null)
				throw new ArgumentNullException(
					errorToken, $"TSqlOpen must not contain null members.");

			return true;
		}

		/// <summary>
		/// The __filler argument only sets this signature apart from the internal one. This
		/// overload skips validation and is the one Serializer.CreateObject calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlOpen(SqlKeyword open, Option<SqlKeyword> @global,
				SqlName cursorName, Option<SqlUsing> @using, int __filler)
			: base(open, cursorName, @using, 0)
		{
			_ = InitToken;
			Global = @global;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlOpen(SqlKeyword open, Option<SqlKeyword> @global,
				SqlName cursorName, Option<SqlUsing> @using, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(open, cursorName) ? open : null, @global,
				cursorName, @using)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlOpen(
				ref LocationInfo locationInfo, SqlKeyword open, Option<SqlKeyword> @global,
				SqlName cursorName, Option<SqlUsing> @using)
			: base(ref locationInfo, open, cursorName, @using)
		{
			_ = InitToken;
			Global = @global;
		}

		/// <summary>
		/// Builds an error node; Global keeps its default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlOpen(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlOpen(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// NodeFactory uses this to build an error node from a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlOpen(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlOpen(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.Open; } }

		/// <summary>
		/// Valid indexes are 0 to 3, matching SlotCount. The optional members fill the slot through
		/// their Option, and any other index, such as 4, throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Open);
				case 1: return Global.Fill(ref slot);
				case 2: return slot.Fill(CursorName);
				case 3:
					Option<SqlUsing> @using = Using;
					return @using.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[ExcludeFromCodeCoverage]
		public static new Factory<TSqlOpen, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public new TSqlOpen Copy(bool? @global = default,
			SqlName cursorName = default, Option<SqlUsing>? @using = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlOpen copy = TSqlEmit.Instance.CreateOpen(
				Open, @global == null
					? Global : @global.Value
						? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Global
						: Option.Empty,
				cursorName ?? CursorName, @using == null
					? Using : @using.Value);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to each child in slot order and creates a new node from the
			// results.
			return TSqlEmit.Instance.CreateOpen(
				ctx.Apply(Open),
				ctx.Apply(Global),
				ctx.Apply(CursorName),
				ctx.Apply(Using));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

		static TSqlOpen()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlOpen, Builder>
		{
			protected override TSqlOpen CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlOpen(ref location);
			}

			protected override TSqlOpen CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlOpen(text);
			}

			public override Builder CreateBuilder(TSqlOpen node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlOpen>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TSqlOpen node, SerializerContext ctx)
			{
				// This order must match CreateObject's reads and GetSlot's indexes.
				ctx.Write(node.Open);
				node.Global.Serialize(ctx);
				ctx.Write(node.CursorName);
				Option<SqlUsing> @using = node.Using;
				@using.Serialize(ctx);
			}

			protected override TSqlOpen CreateObject(SerializerContext ctx)
			{
				// Reads the children back in the order WriteChildren wrote them.
				return new TSqlOpen(
					(SqlKeyword)ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					(SqlName)ctx.Read(),
					Option<SqlUsing>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlOpen>
		{
			private bool? global;
			private Member<SqlName> cursorName;
			private Member<SqlUsing> @using;

			public Builder(TSqlOpen origin = null)
				: base(origin)
			{
				if (origin != null) {
					if (origin.Global.HasValue) {
						// This always stores true, so a builder made from an origin holds either
						// true or null, never false.
						this.global = origin.Global.HasValue;
					}
					cursorName.Value = origin.CursorName;
					Option<SqlUsing> usingOption = origin.Using;
					if (usingOption.HasValue) {
						@using.Value = origin.Using.Value;
					}
				}
			}

			public override int TypeId { get { return TSqlConstants.Open; } }

			public bool? Global
			{
				get { return global; }
				set
				{
					global = value;
					SetModified();
				}
			}

			public SqlName CursorName
			{
				get { return cursorName.Value; }
				set
				{
					// A null cursor name is rejected here at once rather than at build time.
					cursorName.SetValue(
						value ?? throw new ArgumentNullException("value", $"CursorName value can't be null."), this);
				}
			}

			public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : SqlName
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref cursorName);
			}

			public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				cursorName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetCursorNameSlot()
			{
				// The proxy lets callers read or replace the cursorName member in place through a
				// ref to it.
				return CreateMemberProxy(this, _ => ref _.cursorName);
			}

			public SqlUsing Using
			{
				get { return @using.Value; }
				set
				{
					@using.SetValue(value, this);
				}
			}

			public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : SqlUsing
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref @using);
			}

			public SqlUsing.Builder GetUsingBuilder()
			{
				return GetUsingBuilder(SqlUsing.Factory);
			}

			public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
			{
				@using.SetBuilder(builder, this);
			}

			public MemberProxy<SqlUsing> GetUsingSlot()
			{
				return CreateMemberProxy(this, _ => ref _.@using);
			}

			/// <summary>
			/// With an origin, a null global keeps the origin's GLOBAL through Copy. A pending
			/// Using builder takes precedence over a plain Using value.
			/// </summary>
			protected override TSqlOpen BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(
						global, cursorName.GetValue(),
						@using.Builder?.Build() ?? @using.Value,
						CopyTrackerToken);

				try
				{
					// With no origin, a cursor name that was never set surfaces as
					// ArgumentNullException and is rethrown as the missing-member exception.
					return TSqlEmit.Instance.Open(
						cursorName.GetValue(), global,
						@using.Builder?.Build() ?? @using.Value,
						Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
