/*
 * Models a Transact-SQL PRINT statement as an immutable statement node with two children: the
 * PRINT keyword and the expression to print. The internal constructors check that both children
 * are non-null, then protected constructors store them; error constructors make placeholder nodes
 * from a location or raw text. Every constructor reads InitToken, which the static constructor
 * copies from TSqlLanguageServices. Slots, copying, replacement and the nested serializer all
 * handle the children in the order keyword, then expression. The builder tracks only the
 * expression.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Represents a print statement<br/>
	/// Type: Statement
	/// </summary>
	[CategoryAttribute("Statement", true, false), GrammarElementAttribute("PRINT", true, false)]
	public class TSqlPrint : Miberia.AnsiSql.AST.SqlStat, ITSqlAst
	{
		/// <summary>
		/// Print<br/>
		/// Type: TSqlKeyword
		/// </summary>
		public readonly TSqlKeyword Print;
		/// <summary>
		/// StringExpression<br/>
		/// Type: SqlExpr
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlExpr StringExpression;
		public const string NodeName = "Print";

		/// <summary>
		/// Fixed category string reported for every print statement.
		/// </summary>
		public string CodeUnitCategory => "OTHER";

		public ElementKind GetElementKind()
		{
			return ElementKind.Print;
		}

		/// <summary>
		/// Validation runs inside the initializer and throws before anything is stored; when it
		/// passes, print goes through unchanged and the 0 selects the storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlPrint(TSqlKeyword print, Miberia.AnsiSql.AST.SqlExpr stringExpression) : this(MemberValidation(print, stringExpression) ? print : null, stringExpression, 0)
		{
		}

		/// <summary>
		/// Checks print first, so when both arguments are null the exception names Print. Only a
		/// non-null print with a null expression names StringExpression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword print, Miberia.AnsiSql.AST.SqlExpr stringExpression)
		{
			var paramName = print == null ? nameof(Print) : stringExpression == null ? nameof(StringExpression) : default;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName,
					$"{nameof(TSqlPrint)} must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores both children without checks, and the serializer uses this overload. The
		/// InitToken read ties construction to the class's static initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlPrint(TSqlKeyword print, Miberia.AnsiSql.AST.SqlExpr stringExpression, int __filler) : base(0)
		{
			var _ = InitToken;
			this.Print = print;
			this.StringExpression = stringExpression;
		}


		[ExcludeFromCodeCoverage]
		internal TSqlPrint(TSqlKeyword print, Miberia.AnsiSql.AST.SqlExpr stringExpression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(print, stringExpression) ? print : null, stringExpression)
		{
		}

		/// <summary>
		/// Passing isError false marks a well-formed node spanning locationInfo.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlPrint(ref LocationInfo locationInfo, TSqlKeyword print, Miberia.AnsiSql.AST.SqlExpr stringExpression) : base(ref locationInfo, false)
		{
			var _ = InitToken;
			this.Print = print;
			this.StringExpression = stringExpression;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlPrint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal TSqlPrint(Sequence<PlainAtom> text) : base(text)
		{
			var _ = InitToken;
		}
		/// <summary>
		/// Error node for a location: the base gets isError true and both children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlPrint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var _ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlPrint(PlainAtom node) : base(node)
		{
			var _ = InitToken;
		}





		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.Print; }
		}

		/// <summary>
		/// Position 0 is the keyword and position 1 is the expression, matching SlotCount 2. Any
		/// other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Print);
				case 1: return slot.Fill(this.StringExpression);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		/// <summary>
		/// The factory is created on the first read and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlPrint, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory factory;

		private class NodeFactory : Factory<TSqlPrint, Builder>
		{

			[ExcludeFromCodeCoverage]
			protected override TSqlPrint CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlPrint(ref location);
			}
			[ExcludeFromCodeCoverage]
			protected override TSqlPrint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlPrint(text);
			}
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(TSqlPrint node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// A null stringExpression keeps the current one. Copy() emits a node with the same keyword
		/// and expression, while Copy(e) swaps in e and keeps the keyword. The copy is then
		/// registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlPrint Copy(Miberia.AnsiSql.AST.SqlExpr stringExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TSqlEmit.Instance.CreatePrint(this.Print, stringExpression ?? this.StringExpression);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}




		/// <summary>
		/// Both children pass through the replacer before a new node is emitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreatePrint(ctx.Apply(this.Print), ctx.Apply(this.StringExpression));
		}

		private static readonly Nil InitToken;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TSqlLanguageServices.Instance; }
		}


		/// <summary>
		/// Copies the token from TSqlLanguageServices, so that class is initialized before the
		/// first TSqlPrint is constructed.
		/// </summary>
		static TSqlPrint()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}
		/// <summary>
		/// Returned by Serializer.Key to identify this node type when serializing.
		/// </summary>
		private const long uniqueKey = 639276723842543202L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlPrint>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TSqlPrint node, SerializerContext ctx)
			{
				ctx.Write(node.Print);
				ctx.Write(node.StringExpression);
			}

			/// <summary>
			/// Reads the keyword and then the expression, the same order WriteChildren wrote them,
			/// and bypasses MemberValidation.
			/// </summary>
			protected override TSqlPrint CreateObject(SerializerContext ctx)
			{
				return new TSqlPrint((TSqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlPrint>
		{
			/// <summary>
			/// The expression is the only editable member; the builder holds no keyword.
			/// </summary>
			private Member<Miberia.AnsiSql.AST.SqlExpr> stringExpression;

			/// <summary>
			/// Seeds the expression from the origin, so edits start from its current value.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public Builder(TSqlPrint origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.stringExpression.Value = origin.StringExpression;
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.Print; }
			}

			public Miberia.AnsiSql.AST.SqlExpr StringExpression
			{
				get { return this.stringExpression.Value; }
				// Assigning null throws ArgumentNullException before SetValue is reached.
				set { this.stringExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(StringExpression)} value can't be null."), this); }
			}
			[ExcludeFromCodeCoverage]
			public TBuilder GetStringExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AnsiSql.AST.SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.stringExpression);
			[ExcludeFromCodeCoverage]
			public void SetStringExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : AnsiSql.AST.SqlExpr => this.stringExpression.SetBuilder(builder, this);
			/// <summary>
			/// The static lambda returns the field by reference, which gives the proxy this
			/// builder's own stringExpression storage.
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetStringExpressionSlot() => CreateMemberProxy(this, static builder => ref builder.stringExpression);


			/// <summary>
			/// With an origin, its keyword is kept and the builder's expression goes to Copy; if
			/// GetValue yields null, Copy falls back to the origin's expression. Without an origin,
			/// TSqlEmit builds the statement from the expression and the comments, and an
			/// ArgumentNullException is rethrown through GetMissingMemberException.
			/// </summary>
			protected override TSqlPrint BuildImpl()
			{
				var origin = this.Origin;
				if (origin != null)
				{
					return origin.Copy(this.stringExpression.GetValue(), CopyTrackerToken);
				}

				try
				{
					return TSqlEmit.Instance.Print(this.stringExpression.GetValue(), this.Comments);
				}

				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
