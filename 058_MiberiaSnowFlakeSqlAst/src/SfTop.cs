/*
 * Represents a Snowflake TOP n node made of a keyword and a literal count, usable both as a select
 * body clause and as a select start option. Public constructors reject a null keyword or literal,
 * then chain to protected overloads that assign the two readonly fields; the error and raw-text
 * constructors leave both fields null. Children are exposed through two slots and serialized in
 * keyword-then-literal order. The Builder edits only the literal: on copy the keyword comes from
 * the origin node, and a fresh build passes no keyword to SfEmit.Top.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfTop : SqlSelectBodyClause, ISfAst, ISqlSelectBodyStartOption
	{
		/// <summary>
		/// Null only in error and raw-text nodes, whose constructors never assign it.
		/// </summary>
		public readonly SfKeyword Top;
		public readonly SqlLiteralExpr N;
		public const string NodeName = "Top";
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276724022957585L;

		[ExcludeFromCodeCoverage]
		internal SfTop(SfKeyword top, SqlLiteralExpr n)
			: this(MemberValidation(top, n) ? top : null, n, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfKeyword top, SqlLiteralExpr n)
		{
			// Top is checked before N, so if both are null the exception names Top.
			string name = top == null ? "Top" : n == null ? "N" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, "SfTop must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Calls base(0) and assigns the fields without validation; the serializer's CreateObject
		/// uses this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfTop(SfKeyword top, SqlLiteralExpr n, int __filler)
			: base(0)
		{
			_ = InitToken;
			Top = top;
			N = n;
		}

		[ExcludeFromCodeCoverage]
		internal SfTop(SfKeyword top, SqlLiteralExpr n, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(top, n) ? top : null, n)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfTop(ref LocationInfo locationInfo, SfKeyword top, SqlLiteralExpr n)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Top = top;
			N = n;
		}

		/// <summary>
		/// Leaves Top and N unassigned, so both are null on nodes built this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfTop(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfTop(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfTop(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfTop(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		static SfTop()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.Top;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the keyword passed as an Atom and slot 1 is the literal passed as an
			// ICompound, matching SlotCount 2.
			if (index == 0)
			{
				return slot.Fill((Atom)Top);
			}
			if (index == 1)
			{
				return slot.Fill((ICompound)N);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<SfTop, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public SfTop Copy(SqlLiteralExpr n = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Top is always reused from this node; only N can be replaced, and passing null keeps
			// the current N.
			SfTop copy = SfEmit.Instance.CreateTop(Top, n ?? N);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the replacer may substitute the keyword as well as the literal.
			return SfEmit.Instance.CreateTop(ctx.Apply<SfKeyword>(Top), ctx.Apply<SqlLiteralExpr>(N));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfTop, Builder>
		{
			protected override SfTop CreateErrorNode(ref LocationInfo location)
			{
				return new SfTop(ref location);
			}

			protected override SfTop CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfTop(text);
			}

			public override Builder CreateBuilder(SfTop node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfTop>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SfTop node, SerializerContext ctx)
			{
				// Keyword then literal must mirror the two Read calls in CreateObject, whose
				// arguments C# evaluates left to right.
				ctx.Write<SfKeyword>(node.Top);
				ctx.Write<SqlLiteralExpr>(node.N);
			}

			protected override SfTop CreateObject(SerializerContext ctx)
			{
				return new SfTop((SfKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfTop>
		{
			/// <summary>
			/// Member wrapper that can hold a plain value or, through SetNBuilder, a child builder
			/// for N.
			/// </summary>
			private BaseBuilder.Member<SqlLiteralExpr> n;

			public Builder(SfTop origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					n.Value = origin.N;
				}
			}

			public override int TypeId => SfConstants.Top;

			public SqlLiteralExpr N
			{
				get => n.Value;
				// A null assignment throws right away rather than at build time.
				set => n.SetValue(value ?? throw new ArgumentNullException(nameof(value), "N value can't be null."), this);
			}

			public TBuilder GetNBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref n);
			}

			public void SetNBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLiteralExpr
			{
				n.SetBuilder((IAstBuilder<SqlLiteralExpr>)builder, this);
			}

			public MemberProxy<SqlLiteralExpr> GetNSlot()
			{
				// The lambda returns a ref to the n field, so the proxy acts on this builder's
				// member directly.
				return BaseBuilder.CreateMemberProxy<Builder, SqlLiteralExpr>(this, new BaseBuilder.MemberAccessor<SqlLiteralExpr, Builder>(builder => ref builder.n));
			}

			protected override SfTop BuildImpl()
			{
				// With an origin, the built node keeps the origin's keyword. Without one, the
				// builder's Comments are passed along, and a missing N surfaces as an
				// ArgumentNullException converted by GetMissingMemberException.
				if (Origin != null)
				{
					return Origin.Copy(n.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.Top(n.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
