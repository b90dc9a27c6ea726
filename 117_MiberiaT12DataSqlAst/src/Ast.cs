/*
 * Defines two syntax-tree node types for a SQL dialect. The first holds optional TIME and ZONE
 * keywords plus an expression. The second is a data type attribute that wraps a with/without time
 * zone clause. Each node exposes its children through numbered slots, makes copies and
 * replacements through TdEmit, and writes and reads its children in a fixed order through an
 * exported serializer. Each node also offers a mutable Builder: it records member changes, and
 * BuildImpl turns them into a new node.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
	/// <summary>
	/// Node for an optional TIME keyword, an optional ZONE keyword and a required expression. An
	/// empty Option stands for an absent keyword.
	/// </summary>
	public class TdTimeZoneValue : TdAtTimeZoneValue {
		public readonly Option<SqlKeyword> Time;
		public readonly Option<SqlKeyword> Zone;
		public readonly SqlExpr Expr;
		/// <summary>
		/// Hides the base type's constant with `new`, so each node type reports its own name.
		/// </summary>
		public new const String NodeName = "TimeZoneValue";

    /// <summary>
    /// Created on first read of Factory and reused after that.
    /// </summary>
    static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key to identify this node type's serializer delegate.
		/// </summary>
		const long uniqueKey = 639276723623432082L;

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlExpr expr)
		{
			// Only Expr is checked. Time and Zone are Option values, so an absent keyword is an
			// empty Option rather than null.
			string paramName = (expr == null)? "Expr" : null;
			if (paramName != null) throw new ArgumentNullException(paramName, "TdTimeZoneValue must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TdTimeZoneValue(Option<SqlKeyword> time, Option<SqlKeyword> zone, SqlExpr expr) : this(MemberValidation(expr) ? time : default, zone, expr, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdTimeZoneValue(Option<SqlKeyword> time, Option<SqlKeyword> zone, SqlExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? time : default, zone, expr) { }

		[ExcludeFromCodeCoverage]
		protected TdTimeZoneValue(Option<SqlKeyword> time, Option<SqlKeyword> zone, SqlExpr expr, int __filler) : base(0)
		{
			Time = time; Zone = zone; Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		protected TdTimeZoneValue(ref LocationInfo locationInfo, Option<SqlKeyword> time, Option<SqlKeyword> zone, SqlExpr expr) :
			base(ref locationInfo, false)
		{
			Time = time; Zone = zone; Expr = expr;
		}

		/// <summary>
		/// Location-based constructor that lets a caller choose the error flag. The other
		/// location-only constructor always passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeZoneValue(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal TdTimeZoneValue(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal TdTimeZoneValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdTimeZoneValue(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.TimeZoneValue; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is 0 Time, 1 Zone, 2 Expr, and it must stay in step with SlotCount.
			switch (index)
			{
				case 0: return  Time.Fill(ref slot);
				case 1: return  Zone.Fill(ref slot);
				case 2: return  slot.Fill(Expr);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

    [ExcludeFromCodeCoverage]
    public static Factory<TdTimeZoneValue, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Each nullable flag works in three ways: null keeps the current keyword, true puts the
		/// keyword in, and false leaves it out. A null expr keeps Expr. For example, Copy(time:
		/// false) yields a node with no TIME keyword and the same Zone and Expr.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdTimeZoneValue Copy(Nullable<bool> time = null, Nullable<bool> zone = null, SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
      var copy = TdEmit.Instance.CreateTimeZoneValue(
				time.HasValue? (time.Value? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Time : Option.Empty) : Time, 
				zone.HasValue? (zone.Value? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Zone : Option.Empty) : Zone, 
				expr ?? Expr
			);
			// Records the copy against the token source so copies can be traced back to this node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Runs the replacer over every child and builds a new node, even for the optional
			// keywords.
			return TdEmit.Instance.CreateTimeZoneValue(ctx.Apply(Time), ctx.Apply(Zone), ctx.Apply(Expr));
		}

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdTimeZoneValue, Builder>
    {
      protected override TdTimeZoneValue CreateErrorNode(ref LocationInfo location) { return new TdTimeZoneValue(ref location); }
      protected override TdTimeZoneValue CreateErrorNode(Sequence<PlainAtom> text) { return new TdTimeZoneValue(text); }
  
      public override Builder CreateBuilder(TdTimeZoneValue node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdTimeZoneValue>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdTimeZoneValue node, SerializerContext ctx)
			{
				node.Time.Serialize(ctx);
				node.Zone.Serialize(ctx);
				ctx.Write(node.Expr);
			}

			protected override TdTimeZoneValue CreateObject(SerializerContext ctx)
			{
				return new TdTimeZoneValue(Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), 0);
			}
		}

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdTimeZoneValue>
    {
      /// <summary>
      /// Null means "not set". On Copy that keeps the origin's keyword, and on a fresh build it is
      /// passed to TdEmit as is.
      /// </summary>
      Nullable<bool> time;

			public Nullable<bool> Time
			{
				get { return time; }
				set { time = value; SetModified(); }
			}

      Nullable<bool> zone;

			public Nullable<bool> Zone
			{
				get { return zone; }
				set { zone = value; SetModified(); }
			}

      Member<SqlExpr> expr;

			public SqlExpr Expr
			{
				get { return expr.Value; }
				// Rejects null here, so a missing expression can only come from never assigning
				// one.
				set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			}

			/// <summary>
			/// Returns a child builder bound to the expr member, so later edits to that builder
			/// flow into this builder's Expr.
			/// </summary>
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
			}

				public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
				{
					expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
				}

				public MemberProxy<SqlExpr> GetExprSlot()
				{
					// Gives a by-ref proxy to the expr member, so callers can read or swap the
					// slot without going through the Expr property.
					return CreateMemberProxy(this, obj => ref obj.expr);
				}

      public Builder(TdTimeZoneValue origin = null) : base(origin) {
        if (origin != null) {
					// Sets true only when the keyword is present. An absent keyword stays null,
					// and Copy then keeps the origin's empty Option, which gives the same result.
					if (origin.Time.HasValue) time = origin.Time.HasValue;
					if (origin.Zone.HasValue) zone = origin.Zone.HasValue;
					expr.Value = origin.Expr;
        }
      }

      public override int TypeId { get { return TdConstants.TimeZoneValue; } }

			protected override TdTimeZoneValue BuildImpl()
			{
				// With an origin, the node is built by Copy, so unchanged (null) members keep
				// their original values.
				if(Origin != null)
					return Origin.Copy(time, zone, expr.GetValue(), CopyTrackerToken);
				
				try{
          // Without an origin, a missing expression surfaces as ArgumentNullException.
          // GetMissingMemberException turns it into the builder's missing-member error.
          return TdEmit.Instance.TimeZoneValue(expr.GetValue(), time, zone, Comments);
        }
        catch(ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
			}
    }
  }

	/// <summary>
	/// Attribute node for a data type, holding one with/without time zone clause.
	/// </summary>
	public class TdWithTimeZoneAttribute : TdDataTypeAttribute
    {
		public readonly SqlWithWithoutTimeZone WithTimeZone;

		public new const String NodeName = "WithTimeZoneAttribute";

		static NodeFactory factory;

		const long uniqueKey = 639276723623433169L;

		[ExcludeFromCodeCoverage]
		internal TdWithTimeZoneAttribute(SqlWithWithoutTimeZone withTimeZone) : this(MemberValidation(withTimeZone)? withTimeZone : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlWithWithoutTimeZone withTimeZone)
		{
			string paramName = (withTimeZone == null)? "WithTimeZone" : null;
			if (paramName != null) throw new ArgumentNullException(paramName, "TdWithTimeZoneAttribute must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdWithTimeZoneAttribute(SqlWithWithoutTimeZone withTimeZone, int __filler) : base(0)
		{
			WithTimeZone = withTimeZone;
		}

		[ExcludeFromCodeCoverage]
		internal TdWithTimeZoneAttribute(SqlWithWithoutTimeZone withTimeZone, ref LocationInfo locationInfo) : 
			this(ref locationInfo, MemberValidation(withTimeZone)? withTimeZone : null) {}

		[ExcludeFromCodeCoverage]
		protected TdWithTimeZoneAttribute(ref LocationInfo locationInfo, SqlWithWithoutTimeZone withTimeZone) : 
			base(ref locationInfo, false)
		{
			WithTimeZone = withTimeZone;
		}

		[ExcludeFromCodeCoverage]
		protected TdWithTimeZoneAttribute(ref LocationInfo locationInfo, bool isError) : 
			base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal TdWithTimeZoneAttribute(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal TdWithTimeZoneAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdWithTimeZoneAttribute(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.WithTimeZoneAttribute; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// One slot only, so any index other than 0 throws.
				case 0: return  slot.Fill(WithTimeZone);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

    [ExcludeFromCodeCoverage]
    public static Factory<TdWithTimeZoneAttribute, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// The parameters are parts of the inner clause, not of this node. The inner clause is
		/// copied with the same tracker source, and the result is then wrapped in a new attribute.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdWithTimeZoneAttribute Copy(SqlWithOrWithoutKeyword withOrWithoutKeyword = null, SqlTimeZoneOption timeZone = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
      var copy = TdEmit.Instance.CreateWithTimeZoneAttribute(WithTimeZone.Copy(withOrWithoutKeyword, timeZone, trackerTokenSource));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Replaces the single child through the context and wraps the result in a new
			// attribute.
			return TdEmit.Instance.CreateWithTimeZoneAttribute(ctx.Apply(WithTimeZone));
		}

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdWithTimeZoneAttribute, Builder>
    {
      protected override TdWithTimeZoneAttribute CreateErrorNode(ref LocationInfo location) { return new TdWithTimeZoneAttribute(ref location); }
      protected override TdWithTimeZoneAttribute CreateErrorNode(Sequence<PlainAtom> text) { return new TdWithTimeZoneAttribute(text); }
  
      public override Builder CreateBuilder(TdWithTimeZoneAttribute node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdWithTimeZoneAttribute>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdWithTimeZoneAttribute node, SerializerContext ctx)
			{
				// The single child written here is read back and cast in CreateObject.
				ctx.Write(node.WithTimeZone);
			}

			protected override TdWithTimeZoneAttribute CreateObject(SerializerContext ctx)
			{
				return new TdWithTimeZoneAttribute((SqlWithWithoutTimeZone)ctx.Read(), 0);
			}
		}

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdWithTimeZoneAttribute>
    {
      Member<SqlWithWithoutTimeZone> withTimeZone;

			public SqlWithWithoutTimeZone WithTimeZone
			{
				get { return withTimeZone.Value; }
				// Null is rejected here, just as the node's validating constructors reject it.
				set { withTimeZone.SetValue(value ?? throw new ArgumentNullException("value", "WithTimeZone value can't be null."), this); }
			}

			public TBuilder GetWithTimeZoneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWithWithoutTimeZone where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlWithWithoutTimeZone, TNode, TBuilder>(factory, ref withTimeZone);
			}

				public void SetWithTimeZoneBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWithWithoutTimeZone
				{
					withTimeZone.SetBuilder((IAstBuilder<SqlWithWithoutTimeZone>)builder, this);
				}

				public MemberProxy<SqlWithWithoutTimeZone> GetWithTimeZoneSlot()
				{
					return CreateMemberProxy(this, obj => ref obj.withTimeZone);
				}

      public Builder(TdWithTimeZoneAttribute origin = null) : base(origin) {
        if (origin != null) {
					// Seeds the member from the origin, so an unedited builder rebuilds an
					// equivalent clause.
					withTimeZone.Value = origin.WithTimeZone;
        }
      }

      public override int TypeId { get { return TdConstants.WithTimeZoneAttribute; } }

			/// <summary>
			/// Unlike the other Builder, there is no Origin branch: every build goes through TdEmit
			/// with the current member value. A member that was never set becomes a missing-member
			/// error.
			/// </summary>
			protected override TdWithTimeZoneAttribute BuildImpl()
			{
				try{
          return TdEmit.Instance.WithTimeZoneAttribute(withTimeZone.GetValue());
        }
        catch(ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
			}
    }
  }
}
