/*
 * Defines a query-hint node holding a Use keyword, a Plan keyword and an N-literal expression,
 * along with its null validation, slot access, copy and replace paths, serializer and builder. The
 * internal constructors validate all three children and then delegate to protected constructors
 * that assign them. Deserialization goes through the filler constructor and skips that check. Slot
 * indexing, WriteChildren and CreateObject share the order Use, Plan, NLiteralExpr. The Builder
 * edits only NLiteralExpr: copies keep the origin's Use and Plan, and a fresh build hands only the
 * literal and comments to TSqlEmit.UsePlanN.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using AstAnsiSql = global::Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlUsePlanN : TSqlQueryHint
	{
		public  readonly SqlKeyword Use;

		public  readonly TSqlKeyword Plan;

		public  readonly SqlNLiteralExpr NLiteralExpr;


		public const string NodeName = "UsePlanN";

		/// <summary>
		/// Serializer.Key returns this to identify the node type among the exported serializer
		/// delegates.
		/// </summary>
		private const long uniqueKey = 639276723842342977L;

		/// <summary>
		/// The conditional never yields null, because MemberValidation throws rather than return
		/// false. It only forces validation before the chained constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlUsePlanN (SqlKeyword use, TSqlKeyword plan, SqlNLiteralExpr nLiteralExpr)
			: this(MemberValidation(use, plan, nLiteralExpr) ? use : null, plan, nLiteralExpr, 0)
		{
		}

		/// <summary>
		/// Reports only the first missing child, in the order Use, Plan, NLiteralExpr. For example,
		/// if use and plan are set but the literal is null, the exception names "NLiteralExpr".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation (SqlKeyword use, TSqlKeyword plan, SqlNLiteralExpr nLiteralExpr)
		{
			string paramName = (use == null ) ? "Use" : (plan == null ) ? "Plan" : (nLiteralExpr == null ) ? "NLiteralExpr" : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "TSqlUsePlanN must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns the children without checking for null. The unused int separates this overload
		/// from the validating one, and CreateObject passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlUsePlanN(SqlKeyword use, TSqlKeyword plan, SqlNLiteralExpr nLiteralExpr, int __filler)
			: base(0)
		{
			Use = use;
			Plan = plan;
			NLiteralExpr = nLiteralExpr;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlUsePlanN(SqlKeyword use, TSqlKeyword plan, SqlNLiteralExpr nLiteralExpr, ref LocationInfo locationInfo)
		: this (ref locationInfo, (MemberValidation(use, plan, nLiteralExpr) ? use : null), plan, nLiteralExpr)
		{
		}

		/// <summary>
		/// Assigns the children on a located node that is flagged as not being an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlUsePlanN(ref LocationInfo locationInfo, SqlKeyword use, TSqlKeyword plan, SqlNLiteralExpr nLiteralExpr)
		: base (ref locationInfo, false)
		{
			Use = use;
			Plan = plan;
			NLiteralExpr = nLiteralExpr;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlUsePlanN(ref LocationInfo locationInfo, bool isError)
		: base (ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlUsePlanN(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Always produces an error node from a location alone. NodeFactory's CreateErrorNode
		/// relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlUsePlanN(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlUsePlanN(PlainAtom node)
		: base (node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override  int AstType { get { return TSqlConstants.UsePlanN; } }

		/// <summary>
		/// Index 0 is Use, 1 is Plan and 2 is NLiteralExpr. Other indexes throw, which matches the
		/// count of 3 from SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override  int GetSlot (int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Use);
				case 1: return slot.Fill(Plan);
				case 2: return slot.Fill(NLiteralExpr);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override  int SlotCount { get { return 3; } }

		/// <summary>
		/// Lazily assigned by the Factory getter and then reused.
		/// </summary>
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlUsePlanN, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Creates a new node through TSqlEmit that reuses Use and Plan and takes the given
		/// literal, or NLiteralExpr when the argument is null. The copy is then registered through
		/// TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlUsePlanN Copy (SqlNLiteralExpr nLiteralExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateUsePlanN(Use, Plan, (nLiteralExpr??NLiteralExpr));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes each child through ctx.Apply and emits a new node, leaving this one unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override  Compound Replace (ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateUsePlanN(ctx.Apply(Use), ctx.Apply(Plan), ctx.Apply(NLiteralExpr));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlUsePlanN, Builder>
		{
			protected override  TSqlUsePlanN CreateErrorNode (ref LocationInfo location)
			{
				return new TSqlUsePlanN(ref location);
			}

			protected override  TSqlUsePlanN CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new TSqlUsePlanN (text);
			}

			public override  Builder CreateBuilder (TSqlUsePlanN node)
			{
				return new Builder (node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlUsePlanN>
		{
			public override  long Key { get { return uniqueKey; } }

			protected override  void WriteChildren (TSqlUsePlanN node, SerializerContext ctx)
			{
				ctx.Write(node.Use);
				ctx.Write(node.Plan);
				ctx.Write(node.NLiteralExpr);
			}

			protected override  TSqlUsePlanN CreateObject (SerializerContext ctx)
			{
				// Reads in the same order WriteChildren wrote Use, Plan and NLiteralExpr. A
				// mismatch would fail at these casts.
				return new TSqlUsePlanN ((SqlKeyword)ctx.Read(),(TSqlKeyword)ctx.Read(),(SqlNLiteralExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlUsePlanN>
		{
			static MemberAccessor<SqlNLiteralExpr, Builder> nLiteralExprAccessor;

			Member<SqlNLiteralExpr> nLiteralExpr;

			/// <summary>
			/// When seeded from an origin, its literal is copied in, so building without edits
			/// reproduces that literal.
			/// </summary>
			public Builder (TSqlUsePlanN origin = null) : base (origin)
			{
				if (origin != null)
				{
					nLiteralExpr.Value = origin.NLiteralExpr;
				}
			}

			public override  int TypeId { get { return TSqlConstants.UsePlanN; } }

			public SqlNLiteralExpr NLiteralExpr
			{
				get
				{
					return nLiteralExpr.Value;
				}

				set
				{
					// Null throws here, so the literal can be replaced but not removed through the
					// setter.
					nLiteralExpr.SetValue(value ?? throw new ArgumentNullException("value", "NLiteralExpr value can't be null."), this);
				}
			}
			public TBuilder GetNLiteralExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlNLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref nLiteralExpr);
			}

			public void SetNLiteralExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNLiteralExpr
			{
				nLiteralExpr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNLiteralExpr> GetNLiteralExprSlot()
			{
				// The accessor lambda is created once and kept in a static field shared by all
				// builders.
				return CreateMemberProxy(
					this,
					nLiteralExprAccessor ?? (nLiteralExprAccessor = new MemberAccessor<SqlNLiteralExpr, Builder>(builder => ref builder.nLiteralExpr))
				);
			}

			/// <summary>
			/// Both paths read the literal through nLiteralExpr.GetValue(). With an origin, the
			/// node is copied and Use and Plan are kept. Otherwise, an ArgumentNullException raised
			/// while emitting, such as when no literal was supplied, becomes a missing-member
			/// exception.
			/// </summary>
			protected override  TSqlUsePlanN BuildImpl ()
			{
				if (Origin != null)
				return Origin.Copy(nLiteralExpr: nLiteralExpr.GetValue(), CopyTrackerToken);
				try
				{
					return TSqlEmit.Instance.UsePlanN(nLiteralExpr.GetValue(), this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}

		}
	}

}
