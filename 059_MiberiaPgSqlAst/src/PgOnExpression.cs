/*
 * Models a syntax node made of a keyword, an opening punctuator, a comma-separated expression
 * sequence and a closing punctuator, and gives it slot access, copying, rewriting, binary
 * serialization and a builder. The internal constructors reject null members and then delegate to
 * protected constructors that only assign fields. The error constructors leave every member null.
 * Copy, Replace and the builder create new nodes through PgEmit.Instance instead of calling
 * constructors. The builder edits only the expression sequence and takes the keyword and
 * punctuators from its origin node.
 */
#nullable disable

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Pg.Sql.Ast
{
	///
	/// <summary>Represents the internal node <c>OnExpression</c>.</summary>
	/// 
	public class PgOnExpression : SqlCompound, IPgAst
	{
		public const string NodeName = "OnExpression";

		/// <summary>
		/// Every constructor reads this field. Because the static constructor copies
		/// PgLanguageServices.InitToken into it, PgLanguageServices is initialized before any node
		/// of this type exists.
		/// </summary>
		private static readonly Nil InitToken;

		static PgOnExpression()
		{
			InitToken = PgLanguageServices.InitToken;
		}
		
		///
		/// <summary>
		/// Creates a PgOnExpression node.
		/// </summary>
		/// 
		/// <exception cref="ArgumentNullException">Thrown when one of the specified members is null.</exception>
		/// 
		[ExcludeFromCodeCoverage]
		internal PgOnExpression(SqlKeyword on, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar):
			this(MemberValidation(on, lpar, expr, rpar) ? on : null, lpar, expr, rpar, 0)
		{
		}

		/// <summary>
		/// Checks On, Lpar, Expr and Rpar in that order and throws for the first null one. It
		/// returns true only so that it can sit inside the constructor-initializer conditional,
		/// whose null branch is therefore never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword on, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar)
		{
			if(on == null) throw new ArgumentNullException("On", "PgOnExpression must not contain null members.");
			if(lpar == null) throw new ArgumentNullException("Lpar", "PgOnExpression must not contain null members.");
			if(expr == null) throw new ArgumentNullException("Expr", "PgOnExpression must not contain null members.");
			if(rpar == null) throw new ArgumentNullException("Rpar", "PgOnExpression must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns the members without any null check. The unused int only separates this signature
		/// from the validating one, and the serializer calls this constructor directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgOnExpression(SqlKeyword on, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar, int __filler):
			base(0)
		{
			_ = InitToken;
			On = on;
			Lpar = lpar;
			Expr = expr;
			Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		internal PgOnExpression(SqlKeyword on, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(on, lpar, expr, rpar) ? on : null, lpar, expr, rpar)
		{
		}
		
		/// <summary>
		/// Works like the filler constructor but keeps the source location. Base receives isError
		/// false, which marks a well-formed node.
		/// </summary>
		[ExcludeFromCodeCoverage]
	    protected PgOnExpression(ref LocationInfo locationInfo, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar) :
	        base(ref locationInfo, false)
	    {
	        _ = InitToken;
	        On = on;
	        Lpar = lpar;
	        Expr = expr;
	        Rpar = rpar;
	    }
	
	    [ExcludeFromCodeCoverage]
	    protected PgOnExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	    {
	        _ = InitToken;
	    }
	
	    [ExcludeFromCodeCoverage]
	    protected internal PgOnExpression(Sequence<PlainAtom> text) : base(text)
	    {
	        _ = InitToken;
	    }
	
	    /// <summary>
	    /// Builds an error node from a location only, with isError true. All four members stay
	    /// null.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected internal PgOnExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	    {
	        _ = InitToken;
	    }
	
		[ExcludeFromCodeCoverage]
		protected PgOnExpression(PlainAtom node) : base(node) { _ = InitToken; }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.OnExpression; } }
		
		/// <summary>
		/// Exposes the children in source order. Index 2 hands the slot to Expr.Fill so that the
		/// sequence fills it itself. Any index outside 0 to 3 throws, matching SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(On);
				case 1: return slot.Fill(Lpar);
				case 2: return Expr.Fill(ref slot);
				case 3: return slot.Fill(Rpar);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		
		
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<PgOnExpression, PgOnExpression.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgOnExpression, PgOnExpression.Builder>
		{
			protected override PgOnExpression CreateErrorNode(ref LocationInfo location)
			{
				return new PgOnExpression(ref location);
			}

			protected override PgOnExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgOnExpression(text);
			}

			public override PgOnExpression.Builder CreateBuilder(PgOnExpression node)
			{
				return new PgOnExpression.Builder(node);
			}
		}
		/// <summary>
		/// Only Expr can be swapped. Passing null, the default, keeps the current sequence, and On,
		/// Lpar and Rpar are reused unchanged. For example, Copy() creates a new node from the same
		/// four members and hands it to TrackCopy with the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgOnExpression Copy
		(
			Sequence<SqlExpr, SqlComma> expr = default(Sequence<SqlExpr, SqlComma> ),
		    ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var instance = PgEmit.Instance.CreateOnExpression(this.On, this.Lpar, expr ?? this.Expr, this.Rpar);
			TrackCopy(instance, trackerTokenSource);
			return instance;
		}
		
		/// <summary>
		/// Runs each of the four members through the replacer context and builds a new node from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateOnExpression(ctx.Apply(this.On), ctx.Apply(this.Lpar), ctx.Apply(this.Expr), ctx.Apply(this.Rpar));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgOnExpression>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order On, Lpar, Expr, Rpar must match the read order in CreateObject. Expr
			/// writes its own elements through Serialize.
			/// </summary>
			protected override void WriteChildren(PgOnExpression node, SerializerContext ctx)
			{
				ctx.Write(node.On);
				ctx.Write(node.Lpar);
				node.Expr.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Reads the four members back in write order and uses the filler constructor, so null
			/// members from the stream are not rejected here.
			/// </summary>
			protected override PgOnExpression CreateObject(SerializerContext ctx)
			{
				var node = new PgOnExpression((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
				return node;
			}
		}
		
		
		public readonly SqlKeyword On;
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<SqlExpr, SqlComma> Expr;
		public readonly SqlPunctuator Rpar;

		private const long uniqueKey = 639276723732210425L;

        ///
        /// <summary>
        /// Represents a simple builder for the node <c>PgOnExpression</c>.
        /// </summary>
        /// 
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgOnExpression>
		{
			/// <summary>
			/// Seeds only the expression sequence, because the builder does not hold the other
			/// three members.
			/// </summary>
			public Builder(PgOnExpression origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.expr = origin.Expr;
				}
			}

			public override int TypeId
			{
				get { return PgConstants.OnExpression; }
			}
			
			private Sequence<SqlExpr, SqlComma> expr;
			private SequenceBuilder<SqlExpr, SqlComma> exprBuilder;
			public SequenceBuilder<SqlExpr, SqlComma> ExprBuilder
			{
				// Created on first access from the current expr value and reused until Expr is
				// assigned.
				get { return exprBuilder ?? (exprBuilder = CreateSequenceBuilder(this.expr)); }
			}
			public Sequence<SqlExpr, SqlComma> Expr
			{
				get { return this.expr; }
				// Dropping exprBuilder makes the assigned sequence win in BuildImpl over an
				// earlier nested builder's output.
				set { this.expr = value; SetModified(); exprBuilder = null; }
			}

			/// <summary>
			/// Uses exprBuilder's result once ExprBuilder has been read, otherwise the stored
			/// sequence. With an origin it copies that node. Without one it asks PgEmit for a node
			/// from the sequence and the comments, and turns an ArgumentNullException into the
			/// builder's missing-member exception.
			/// </summary>
			protected override PgOnExpression BuildImpl()
			{
		        if(Origin != null)
		        {
			        return Origin.Copy(exprBuilder?.Build() ?? this.expr, this.CopyTrackerToken );
		        }
		        else
					try { return PgEmit.Instance.OnExpression(
					    exprBuilder?.Build() ?? this.expr ,
						this.Comments
					); } catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
