/*
 * Holds a parsed debug clause as a read-only syntax-tree node with three children: a keyword, an
 * operator and a parenthesized expression. The internal constructors reject any null child, while
 * the protected and serializer paths store children without checking. GetSlot exposes the children
 * by position 0 to 2, and the Serializer writes and reads them in that same order so a round trip
 * rebuilds the node. Copy, Replace and Builder create new nodes through OraEmit, and only
 * ParenthesizedExpr can be replaced. The Builder can also hold a nested expression builder and
 * build it when the clause is built.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class OraDebugClause : OraCompound, IOraOpaqueFormat, IOraCompound, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, Miberia.AnsiSql.AST.ISql
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword Debug;
		public readonly Miberia.AnsiSql.AST.SqlOperator Equal;
		public readonly Miberia.AnsiSql.AST.SqlParenthesizedExpr ParenthesizedExpr;
		
		public const string NodeName = "DebugClause";
		
		/// <summary>
		/// Validation runs inside the initializer argument list so it happens before the filler
		/// overload stores anything. The trailing 0 picks that non-validating overload.
		/// </summary>
		internal OraDebugClause(Miberia.AnsiSql.AST.SqlKeyword debug, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr) : this((MemberValidation(debug, equal, parenthesizedExpr) ? debug : null), equal, parenthesizedExpr, 0)
		{
		}
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword debug, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr)
		{
			// Only the first null in declaration order is named. If debug is set and equal is
			// null, the exception names "Equal" even when parenthesizedExpr is null too.
			var name = ((debug == null) ? "Debug" : ((equal == null) ? "Equal" : ((parenthesizedExpr == null) ? "ParenthesizedExpr" : null)));
			if (name != null) throw new ArgumentNullException(name, "OraDebugClause must not contain null members.");
			return true;
		}
		/// <summary>
		/// __filler only keeps this signature apart from the validating one. Nothing is checked, so
		/// deserialized children are stored as read.
		/// </summary>
		protected OraDebugClause(Miberia.AnsiSql.AST.SqlKeyword debug, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr, int __filler) : base(0)
		{
			this.Debug = debug;
			this.Equal = equal;
			this.ParenthesizedExpr = parenthesizedExpr;
		}
		
		internal OraDebugClause(Miberia.AnsiSql.AST.SqlKeyword debug, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(debug, equal, parenthesizedExpr) ? debug : null), equal, parenthesizedExpr)
		{
		}
		/// <summary>
		/// Location-carrying variant of the same assignment; the base class is told the node is not
		/// an error.
		/// </summary>
		protected OraDebugClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword debug, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr) : base(ref locationInfo, false)
		{
			this.Debug = debug;
			this.Equal = equal;
			this.ParenthesizedExpr = parenthesizedExpr;
		}
		
		protected OraDebugClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		protected internal OraDebugClause(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Error node at a location: the base gets isError true and all three children stay null.
		/// </summary>
		protected internal OraDebugClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		protected OraDebugClause(PlainAtom node) : base(node)
		{
		}
		
		protected override int AstType => OraConstants.DebugClause;
		
		/// <summary>
		/// Index order must match SlotCount and the Serializer order. Any index outside 0 to 2
		/// throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Debug);
				case 1: return slot.Fill(Equal);
				case 2: return slot.Fill(ParenthesizedExpr);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		protected override int SlotCount => 3;
		
		public static Factory<OraDebugClause, Builder> Factory
		{
			get
			{
				// The factory is created on first access and then reused.
				return factory ?? (factory = new NodeFactory());
			}
		}
		private static NodeFactory factory;
		
		private class NodeFactory : Factory<OraDebugClause, Builder>
		{
			protected override OraDebugClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraDebugClause(ref location);
			}
			
			protected override OraDebugClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDebugClause(text);
			}
			
			public override Builder CreateBuilder(OraDebugClause node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Returned as Serializer.Key for this node type. It differs from the datapump clause key.
		/// </summary>
		private const long uniqueKey = 639276723778560332L;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraDebugClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraDebugClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Debug);
				ctx.Write(node.Equal);
				ctx.Write(node.ParenthesizedExpr);
			}
			
			protected override OraDebugClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three Read calls take values in the
				// order WriteChildren wrote them.
				return new OraDebugClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (Miberia.AnsiSql.AST.SqlParenthesizedExpr)ctx.Read(), 0);
			}
			
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraDebugClause Copy(Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The Debug keyword and Equal operator are shared with this node. A null
			// parenthesizedExpr keeps the current one, so Copy() with no arguments gives a
			// duplicate.
			var copy = OraEmit.Instance.CreateDebugClause(this.Debug, this.Equal, (parenthesizedExpr ?? this.ParenthesizedExpr));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Every child goes through ctx.Apply before OraEmit builds the replacement node.
			return OraEmit.Instance.CreateDebugClause(ctx.Apply(this.Debug), ctx.Apply(this.Equal), ctx.Apply(this.ParenthesizedExpr));
		}
		public class Builder : CompoundBuilder<OraDebugClause>
		{
			/// <summary>
			/// Holds either a finished expression in Value or a nested builder in Builder.
			/// BuildImpl prefers the builder.
			/// </summary>
			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlParenthesizedExpr> parenthesizedExpr;

			public Builder(OraDebugClause origin = null) : base(origin)
			{
				// Seeds the builder from the origin so that a build with no edits copies the
				// origin's expression.
				if (origin != null) this.parenthesizedExpr.Value = origin.ParenthesizedExpr;
			}
			
			public override int TypeId => OraConstants.DebugClause;
			
			public Miberia.AnsiSql.AST.SqlParenthesizedExpr ParenthesizedExpr
			{
				get
				{
					return this.parenthesizedExpr.Value;
				}
				set
				{
					// Null is rejected here, before SetValue, and the builder passes itself to
					// SetValue.
					this.parenthesizedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ParenthesizedExpr value can't be null."), this);
				}
			}
			public TBuilder GetParenthesizedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder) this).GetBuilder<Miberia.AnsiSql.AST.SqlParenthesizedExpr, TNode, TBuilder>(factory, ref parenthesizedExpr);
			}
			/// <summary>
			/// Shorthand that uses SqlParenthesizedExpr's own factory, so callers get that type's
			/// Builder without naming a factory.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder GetParenthesizedExprBuilder()
			{
				return this.GetParenthesizedExprBuilder(Miberia.AnsiSql.AST.SqlParenthesizedExpr.Factory);
			}

			public void SetParenthesizedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr
			{
				parenthesizedExpr.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlParenthesizedExpr> GetParenthesizedExprSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlParenthesizedExpr>(this, builder => ref builder.parenthesizedExpr);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override OraDebugClause BuildImpl()
			{
				// When a nested builder is set, its Build result is used. When Builder is null, ?.
				// gives null and ?? falls back to Value. With an origin, Copy keeps the origin's
				// keyword and operator and passes CopyTrackerToken along.
				if (Origin != null) return Origin.Copy(((IBuilder<Miberia.AnsiSql.AST.SqlParenthesizedExpr>) this.parenthesizedExpr.Builder)?.Build() ?? this.parenthesizedExpr.Value, CopyTrackerToken);
				try
				{
					// Without an origin, OraEmit builds a new clause from the expression and
					// comments alone.
					return OraEmit.Instance.DebugClause(((IBuilder<Miberia.AnsiSql.AST.SqlParenthesizedExpr>) this.parenthesizedExpr.Builder)?.Build() ?? this.parenthesizedExpr.Value, Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from OraEmit is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
