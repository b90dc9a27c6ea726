/*
 * Represents a TREAT(expr AS name) node in an immutable SQL syntax tree, holding its six tokens
 * and sub-nodes in source order. The internal constructors reject any null member. The error and
 * text constructors leave all members unset. The six children are exposed by position through
 * GetSlot, rebuilt through Copy and Replace via SqlEmit, and written and read in one fixed order
 * by the nested Serializer. The nested Builder edits only Expr and Name; the keyword and
 * parenthesis tokens come from the origin node when copying, or are left to SqlEmit.TreatExpr when
 * building without one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlTreatExpr: SqlExpr
	{
		public readonly SqlKeyword Treat;
		public readonly SqlPunctuator Lpar;
		public readonly SqlExpr Expr;
		public readonly SqlKeyword Aas;
		public readonly SqlName Name;
		public readonly SqlPunctuator Rpar;
		
		public const string NodeName = "TreatExpr";
		
		/// <summary>
		/// Every instance reports unary precedence, whatever the inner expression is.
		/// </summary>
		protected internal override Precedence Precedence { get { return Miberia.AnsiSql.AST.Precedence.Unary; } }
		
		/// <summary>
		/// C# allows no statements before a this(...) call, so validation runs inside the argument
		/// list; MemberValidation either throws or returns true, so treat is always passed on
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTreatExpr(
			SqlKeyword treat,
			SqlPunctuator lpar,
			SqlExpr expr,
			SqlKeyword aas,
			SqlName name,
			SqlPunctuator rpar
		): this((MemberValidation(treat, lpar, expr, aas, name, rpar)) ? treat : null, lpar, expr, aas, name, rpar, 0) {}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword treat,
			SqlPunctuator lpar,
			SqlExpr expr,
			SqlKeyword aas,
			SqlName name,
			SqlPunctuator rpar
		)
		{
			// Only the first null member in source order is reported: with lpar and name both
			// null, the exception names "Lpar". A null expr is reported under SqlExpr.NodeName
			// instead of a field name.
			var __throw =
				treat == null ? "Treat"
				: lpar == null ? "Lpar"
				: expr == null ? SqlExpr.NodeName
				: aas == null ? "Aas"
				: name == null ? "Name"
				: rpar == null ? "Rpar"
				: null;
			if(__throw != null)
			{
				throw new System.ArgumentNullException(__throw, "SqlTreatExpr must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unchecked constructor; the trailing __filler only gives it a signature distinct from the
		/// validating six-argument one, and the Serializer calls it, so nodes read back are not
		/// revalidated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected SqlTreatExpr(
			SqlKeyword treat,
			SqlPunctuator lpar,
			SqlExpr expr,
			SqlKeyword aas,
			SqlName name,
			SqlPunctuator rpar,
			int __filler
		) : base(0)
		{
			this.Treat = treat;
			this.Lpar = lpar;
			this.Expr = expr;
			this.Aas = aas;
			this.Name = name;
			this.Rpar = rpar;
		}
		
		
		/// <summary>Creates a parented (has file name and source information) SqlTreatExpr node and validates members</summary>
		/// <param name="locationInfo">Origin location that will be assigned to this node to tell where in the source this node originated</param>
		/// <param name="treat">Node of type <see cref="SqlKeyword" /></param>
		/// <param name="lpar">Node of type <see cref="SqlPunctuator" /></param>
		/// <param name="expr">Node of type <see cref="SqlExpr" /></param>
		/// <param name="aas">Node of type <see cref="SqlKeyword" /></param>
		/// <param name="name">Node of type <see cref="SqlName" /></param>
		/// <param name="rpar">Node of type <see cref="SqlPunctuator" /></param>
		[ExcludeFromCodeCoverage]
		internal SqlTreatExpr(
			SqlKeyword treat,
			SqlPunctuator lpar,
			SqlExpr expr,
			SqlKeyword aas,
			SqlName name,
			SqlPunctuator rpar, 
			ref LocationInfo locationInfo
		) : this(ref locationInfo, (MemberValidation(treat, lpar, expr, aas, name, rpar)) ? treat : null, lpar, expr, aas, name, rpar) {}
		
		/// <summary>
		/// Location-bearing counterpart of the unchecked constructor; it passes false as the base
		/// error flag, whereas the single-LocationInfo overload passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected SqlTreatExpr(
			ref LocationInfo locationInfo,
			SqlKeyword treat,
			SqlPunctuator lpar,
			SqlExpr expr,
			SqlKeyword aas,
			SqlName name,
			SqlPunctuator rpar
		) : base(ref locationInfo, false)
		{
			this.Treat = treat;
			this.Lpar = lpar;
			this.Expr = expr;
			this.Aas = aas;
			this.Name = name;
			this.Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		
		protected SqlTreatExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		
		protected internal SqlTreatExpr(Sequence<PlainAtom> text) : base(text) {}
		
		/// <summary>
		/// Used by NodeFactory.CreateErrorNode; the node is flagged as an error and all six members
		/// stay null, so code reading them must allow for null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected internal SqlTreatExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		
		[ExcludeFromCodeCoverage]
		
		protected SqlTreatExpr(PlainAtom node) : base(node) {}
		
		[ExcludeFromCodeCoverage]
		
        protected override int AstType { get { return SqlConstants.TreatExpr; } }
		
		[ExcludeFromCodeCoverage]
		
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index order matches field and source order and the SlotCount of 6; any index outside
			// 0..5 throws ArgumentException.
			switch(index)
			{
				case 0: return slot.Fill(this.Treat);
				case 1: return slot.Fill(this.Lpar);
				case 2: return slot.Fill(this.Expr);
				case 3: return slot.Fill(this.Aas);
				case 4: return slot.Fill(this.Name);
				case 5: return slot.Fill(this.Rpar);
			}
			throw new System.ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		
		protected override int SlotCount { get { return 6; } }
		
		[ExcludeFromCodeCoverage]
		public static Factory<SqlTreatExpr, Builder> Factory
		{
			// Created on first access and cached in the static factory field for later calls.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		public SqlTreatExpr Copy(
			SqlExpr expr = null,
			SqlName name = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// A null argument means keep the current child, so Copy cannot clear a member; the
			// four tokens are always reused from this node. TrackCopy then ties the copy to this
			// node through the optional token source.
			var __copy = SqlEmit.Instance.CreateTreatExpr(
				this.Treat,
				this.Lpar,
				expr ?? this.Expr,
				this.Aas,
				name ?? this.Name,
				this.Rpar
			);
			TrackCopy(__copy, trackerTokenSource);
			return __copy;
		}
		
		[ExcludeFromCodeCoverage]
		
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every child, including the fixed tokens, passes through the replacer
			// context before a new node is emitted.
			return SqlEmit.Instance.CreateTreatExpr(
				ctx.Apply(this.Treat),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.Expr),
				ctx.Apply(this.Aas),
				ctx.Apply(this.Name),
				ctx.Apply(this.Rpar)
			);
		}

		/// <summary>
		/// Supplies error nodes built from a location or from raw text, and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTreatExpr, Builder>
        {
            protected override SqlTreatExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTreatExpr(ref location);
            }

            protected override SqlTreatExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTreatExpr(text);
            }

            public override Builder CreateBuilder(SqlTreatExpr node)
            {
                return new Builder(node);
            }
        }

		/// <summary>
		/// Exported as ISerializerDelegate so MEF composition can find it; Key returns this class's
		/// uniqueKey constant to identify the node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlTreatExpr>
        {
            public override long Key{get { return uniqueKey; }}

            protected override void WriteChildren(
                SqlTreatExpr node,
                SerializerContext ctx
            )
            {
				// This write order must match the read order in CreateObject exactly, because
				// children are read back by position and cast.
				ctx.Write<SqlKeyword>(node.Treat);
				ctx.Write<SqlPunctuator>(node.Lpar);
				ctx.Write<SqlExpr>(node.Expr);
				ctx.Write<SqlKeyword>(node.Aas);
				ctx.Write<SqlName>(node.Name);
				ctx.Write<SqlPunctuator>(node.Rpar);
            }
            
            protected override SqlTreatExpr CreateObject(
                SerializerContext ctx)
            {
                // Uses the unchecked constructor, so null children read back are not rejected
                // here.
                return new SqlTreatExpr(
					(SqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(SqlExpr)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
        			0
				);
            }
        }

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SqlTreatExpr>
		{
			public Builder(SqlTreatExpr origin = null): base (origin)
			{
				// With an origin, the editable members start from its children, so building
				// without changes reproduces them.
				if(origin != null)
				{
					this.expr.Value = origin.Expr;
					this.name.Value = origin.Name;
				}
			}
			
			public override int TypeId { get { return SqlConstants.TreatExpr; } }
			
			private Member<SqlExpr> expr;
			public SqlExpr Expr
			{
				get { return this.expr.Value; }
				// The throw expression rejects null before SetValue runs, so a null can never be
				// stored through this setter.
				set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", $"Expr value can't be null."), this); }
			}
			
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlExpr
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref expr);
			}
			
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
			{
				expr.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// The proxy reaches the expr member by reference, so writes through it change this
			/// builder's own field and not a copy of it.
			/// </summary>
			public MemberProxy<SqlExpr> GetExprSlot() => CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expr);
			
			private Member<SqlName> name;
			public SqlName Name
			{
				get { return this.name.Value; }
				set { this.name.SetValue(value ?? throw new ArgumentNullException("value", $"Name value can't be null."), this); }
			}
			
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlName
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref name);
			}
			
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{
				name.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);

			/// <summary>
			/// With an origin, the node is built by Copy, keeping the origin's tokens and passing
			/// CopyTrackerToken. Otherwise SqlEmit.TreatExpr builds it from the two members and
			/// Comments, and any ArgumentNullException it raises is turned into the builder's
			/// missing-member exception.
			/// </summary>
			protected override SqlTreatExpr BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(
						expr:
							expr.GetValue(),
						name:
							name.GetValue(),
						CopyTrackerToken
					);
				}
				try
				{
					return SqlEmit.Instance.TreatExpr(
						expr.GetValue(),
						name.GetValue(),
						Comments
					);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		private static NodeFactory factory;
		/// <summary>
		/// Fixed value returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723485793421L;
	}
	
}
