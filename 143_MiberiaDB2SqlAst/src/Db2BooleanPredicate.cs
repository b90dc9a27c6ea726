/*
 * Defines the DB2 syntax-tree expression for a boolean predicate: an expression, IS, an optional
 * NOT and then an on/off-mode keyword, together with its serializer, error-node factory and
 * builder. The node reports relational precedence and the Db2 language services, and every
 * constructor path reads InitToken. Copy and the Builder describe NOT as a nullable bool and the
 * final keyword as an OnOffModeKeyword value, turning both back into keyword nodes through
 * Db2Emit, while the IS keyword is always reused from the original. Public constructors validate
 * the required members, and the serializer's filler constructor skips that check.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#nullable enable

namespace Miberia.DB2.Sql.Ast {
	using Cmp = Db2BooleanPredicate;
	using Builder = Db2BooleanPredicate.Builder;

	public class Db2BooleanPredicate : SqlExpr, IDb2Ast {
		public readonly SqlExpr Expr;
		public readonly SqlKeyword Is;
		/// <summary>
		/// Optional; an empty Option means the predicate has no NOT.
		/// </summary>
		public readonly Option<SqlKeyword> Not;
		public readonly Db2OnOffModeKeyword Keyword;

		#region Node Name
		public const string NodeName = "BooleanPredicate";
		#endregion
		#region Precedence
		protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;
		#endregion

		#region Factory
		static NodeFactory? factory;

		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[ExcludeFromCodeCoverage]
		public static Factory<Cmp, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}
		#endregion
		#region Copy

		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		public Cmp Copy(SqlExpr? expr = null, bool? not = null, OnOffModeKeyword? keyword = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
			// Each argument left null keeps the current child. For not, true builds a new NOT
			// keyword, false empties the option and null keeps Not; for example, Copy(not: false)
			// on a predicate with NOT yields one without it. A given keyword value becomes a new
			// node through Db2Emit.OnOffModeKeyword, and Is is always reused.
			var ret = Db2Emit.Instance.CreateBooleanPredicate(expr ?? Expr, Is, not.HasValue ? not.Value ? (Option<SqlKeyword>) (SqlKeyword) Miberia.AnsiSql.AST.Keyword.Not : (Option<SqlKeyword>) Option.Empty : Not, keyword == null ? Keyword : Db2Emit.Instance.OnOffModeKeyword(keyword.Value));
			// Links the copy to this node through the optional token source.
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		#endregion
		#region Replace

		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// All four children, including the optional Not, go through the replacer context in
			// slot order.
			return Db2Emit.Instance.CreateBooleanPredicate(ctx.Apply(Expr), ctx.Apply(Is), ctx.Apply(Not), ctx.Apply(Keyword));
		}
		#endregion
		#region Services
		/// <summary>
		/// The constructors read this field so that this class's static initialization, and with it
		/// the initialization of Db2LanguageServices, has run before any instance exists.
		/// </summary>
		static readonly Nil InitToken = Db2LanguageServices.InitToken;

		public override LanguageServices Services => Db2LanguageServices.Instance;
		#endregion
		#region Children

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.BooleanPredicate;

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slots are 0 Expr, 1 Is, 2 Not and 3 Keyword, and the Option fills slot 2 itself. Any
			// other index throws, so this must stay in step with SlotCount.
			switch(index) {
				case 0: return slot.Fill(Expr);
				case 1: return slot.Fill(Is);
				case 2: return Not.Fill(ref slot);
				case 3: return slot.Fill(Keyword);
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
		#endregion

		#region Member validation

		/// <summary>
		/// Validates that <paramref name="expr"/>, <paramref name="is"/> and <paramref name="keyword"/> are not null
		/// </summary>
		/// <param name="expr"></param>
		/// <param name="is"></param>
		/// <param name="keyword"></param>
		/// <exception cref="ArgumentNullException">
		/// If <paramref name="expr"/>, <paramref name="is"/> or <paramref name="keyword"/> is null.
		/// </exception>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlExpr expr, SqlKeyword @is, Db2OnOffModeKeyword keyword) {
			// Not is optional and left unchecked; the other members are checked in field order,
			// and the first null one is named in the exception.
			var selector = expr == null ? nameof(Expr)
				         : @is == null ? nameof(Is)
				         : keyword == null ? nameof(Keyword)
				         : null;
			if(selector != null) {
				throw new ArgumentNullException(selector, "Db2BooleanPredicate must not contain null members.");
			}
			// Never returns false; the constructor initializers use the true result only to run
			// validation before chaining.
			return true;
		}
		#endregion
		#region Constructors

		[ExcludeFromCodeCoverage]
		internal Db2BooleanPredicate(
			SqlExpr expr, 
			SqlKeyword @is, 
			Option<SqlKeyword> not, 
			Db2OnOffModeKeyword keyword) 
			: this(MemberValidation(expr, @is, keyword) ? expr : null!,
			       @is,
			       not,
			       keyword,
			       0) {
		}
		#region Internal constructors used by factory

		/// <summary>
		/// Unvalidated overload that the serializer reaches through the filler argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2BooleanPredicate(
			SqlExpr expr, 
			SqlKeyword @is, 
			Option<SqlKeyword> not, 
			Db2OnOffModeKeyword keyword,
			int __filler) : base(0) {
			_ = InitToken; // static constructor
			Expr = expr;
			Is = @is;
			Not = not;
			Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		internal Db2BooleanPredicate(
			SqlExpr expr, 
			SqlKeyword @is, 
			Option<SqlKeyword> not, 
			Db2OnOffModeKeyword keyword, 
			ref LocationInfo locationInfo) 
			: this(ref locationInfo,
			       MemberValidation(expr, @is, keyword) ? expr : null!,
			       @is,
			       not,
			       keyword) {
		}

		/// <summary>
		/// Records the location with the error flag set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2BooleanPredicate(
			ref LocationInfo locationInfo, 
			SqlExpr expr, 
			SqlKeyword @is, 
			Option<SqlKeyword> not, 
			Db2OnOffModeKeyword keyword) 
			: base(ref locationInfo, false) {
			_ = InitToken; // static constructor
			Expr = expr;
			Is = @is;
			Not = not;
			Keyword = keyword;
		}

		#endregion
	#region Private constructors used by factory

		[ExcludeFromCodeCoverage]
		protected Db2BooleanPredicate(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken; // static constructor
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2BooleanPredicate(Sequence<PlainAtom> text) : base(text) {
			_ = InitToken; // static constructor
		}

		/// <summary>
		/// Error node built from a location alone: the error flag is true and all four members are
		/// left unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2BooleanPredicate(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true) {
			_ = InitToken; // static constructor
		}

		[ExcludeFromCodeCoverage]
		protected Db2BooleanPredicate(PlainAtom node) : base(node) {
			_ = InitToken; // static constructor
		}
		#endregion
		#endregion

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Cmp> {
			public override long Key => uniqueKey;

			const long uniqueKey = 639276723740530396L;

			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(Cmp node, SerializerContext ctx) {
				ctx.Write(node.Expr);
				ctx.Write(node.Is);
				// The option writes itself and is read back with Option<SqlKeyword>.Read, so the
				// order here must match CreateObject.
				node.Not.Serialize(ctx);
				ctx.Write(node.Keyword);
			}

			[ExcludeFromCodeCoverage]
			protected override Cmp CreateObject(SerializerContext ctx) {
				// Reads the children in the order they were written and bypasses MemberValidation
				// through the filler overload.
				return new Cmp(
				    (SqlExpr) ctx.Read(),
				    (SqlKeyword) ctx.Read(),
				    Option<SqlKeyword>.Read(ctx),
				    (Db2OnOffModeKeyword) ctx.Read(),
				    __filler: 0);
			}
		}
		#endregion
		#region NodeFactory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Cmp, Builder>
			{
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			protected override Cmp CreateErrorNode(ref LocationInfo location) {
				return new Cmp(ref location);
			}

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			protected override Cmp CreateErrorNode(Sequence<PlainAtom> text) {
				return new Cmp(text);
			}

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			public override Builder CreateBuilder(Cmp node) {
				return new Builder(node);
			}
		}
		#endregion
		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Cmp> {
			/// <summary>
			/// Can hold either an expression value (Value, SetValue) or a nested builder
			/// (SetBuilder, GetBuilder).
			/// </summary>
			Member<SqlExpr> expr;
			/// <summary>
			/// Null makes Copy keep the origin's NOT; without an origin it is passed unchanged to
			/// Db2Emit.BooleanPredicate.
			/// </summary>
			bool? not;
			/// <summary>
			/// A value, not a node; without an origin it stays default(OnOffModeKeyword) until set.
			/// </summary>
			OnOffModeKeyword keyword;

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			[ExcludeFromCodeCoverage]
			public Builder(Cmp? origin = null) : base(origin) {
				if(origin != null) {
					expr.Value = origin.Expr;
					// HasValue is true inside this branch, so not becomes true; when the origin
					// has no NOT, not stays null and Copy keeps the empty option.
					if(origin.Not.HasValue) {
						not = origin.Not.HasValue;
					}
					// The origin's keyword node is reduced to its Kind and cast back to the enum
					// value.
					keyword = (OnOffModeKeyword) origin.Keyword.Kind;
				}
			}

			public override int TypeId {
				[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
				[ExcludeFromCodeCoverage]
				get { return Db2Constants.BooleanPredicate; }
			}

			#region Properties
			[ExcludeFromCodeCoverage]
			public SqlExpr? Expr {
				get {
					return expr.Value;
				}
				[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
				set {
					// Null is always refused, whether or not the builder has an origin.
					expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
				}
			}
			[ExcludeFromCodeCoverage]
			public TBuilder? GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref expr);
			}

			[ExcludeFromCodeCoverage]
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr {
				expr.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetExprSlot() {
				// The static lambda returns a reference to this builder's expr field, so the proxy
				// reads and writes the member in place.
				return CreateMemberProxy(this, static builder => ref builder.expr);
			}

			[ExcludeFromCodeCoverage]
			public bool? Not {
				get {
					return not;
				}
				
				set {
					// Null is accepted here and makes Copy keep the origin's Not.
					not = value;
					SetModified();
				}
			}

			[ExcludeFromCodeCoverage]
			public OnOffModeKeyword Keyword {
				get {
					return keyword;
				}
				
				set {
					_ = Origin;
					keyword = value;
					SetModified();
				}
			}
			#endregion
			#region Buildimpl

			[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			[ExcludeFromCodeCoverage]
			protected override Cmp BuildImpl() {
				// Because keyword is a non-nullable value, Copy always receives one and rebuilds
				// the Keyword node even when it was never changed; a null not keeps the origin's
				// NOT, and Is comes from the origin.
				if(Origin != null) {
					return Origin.Copy(
						expr.GetValue(),
						not,
						keyword,
						CopyTrackerToken);
				}

				// Without an origin, no Is is passed in: Db2Emit.BooleanPredicate gets the
				// expression, keyword, not flag and comments, and any ArgumentNullException it
				// throws is rethrown through GetMissingMemberException.
				try {
					return Db2Emit.Instance.BooleanPredicate(
						expr.GetValue()!,
						this.keyword,
						not,
						comments	: Comments);
				} catch(ArgumentNullException exc) {
					throw GetMissingMemberException(exc);
				}
			}
			#endregion
		}
		#endregion
	}
}
