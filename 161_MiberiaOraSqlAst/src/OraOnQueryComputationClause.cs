/*
 * Defines a syntax-tree clause node made of four keywords: an enable/disable keyword followed by
 * On, Query and Computation. Each member is checked for null before the storing constructors run.
 * The four are exposed as slots 0 to 3 in that order, and the serializer writes and reads them in
 * the same order. Copies and the nested Builder can change only the enable/disable keyword: copies
 * keep the other three from the existing node, and the Builder without an origin passes only that
 * keyword and its comments to OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraOnQueryComputationClause : OraClause
	{
		public readonly SqlEnableDisableKeyword EnableDisableKeyword;
		public readonly SqlKeyword On;
		public readonly SqlKeyword Query;
		public readonly OraKeyword Computation;
		public new const string NodeName = "OnQueryComputationClause";
		private const long uniqueKey = 639276723778467111L;
		/// <summary>
		/// The ternary always yields enableDisableKeyword, because MemberValidation either returns
		/// true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraOnQueryComputationClause(SqlEnableDisableKeyword enableDisableKeyword, SqlKeyword on, SqlKeyword query, OraKeyword computation)
		  : this(MemberValidation(enableDisableKeyword, on, query, computation) ? enableDisableKeyword : null, on, query, computation, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlEnableDisableKeyword enableDisableKeyword, SqlKeyword on, SqlKeyword query, OraKeyword computation)
		{
			// Checks run in member order and stop at the first null, so the exception names only
			// that member; for example, a null on and a null query report On.
			string argumentNullMessage = null;
			if (enableDisableKeyword == null)
				argumentNullMessage = "EnableDisableKeyword";
			else if (on == null)
				argumentNullMessage = "On";
			else if (query == null)
				argumentNullMessage = "Query";
			else if (computation == null)
				argumentNullMessage = "Computation";
			if (!(argumentNullMessage is null))
				throw new ArgumentNullException(argumentNullMessage, "OraOnQueryComputationClause must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected OraOnQueryComputationClause(SqlEnableDisableKeyword enableDisableKeyword, SqlKeyword on, SqlKeyword query, OraKeyword computation, int __filler)
		  : base(0)
		{
			this.EnableDisableKeyword = enableDisableKeyword;
			this.On = on;
			this.Query = query;
			this.Computation = computation;
		}
		[ExcludeFromCodeCoverage]
		internal OraOnQueryComputationClause(SqlEnableDisableKeyword enableDisableKeyword, SqlKeyword on, SqlKeyword query, OraKeyword computation, ref LocationInfo locationInfo)
		  : this(ref locationInfo, MemberValidation(enableDisableKeyword, on, query, computation) ? enableDisableKeyword : null, on, query, computation)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraOnQueryComputationClause(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisableKeyword, SqlKeyword on, SqlKeyword query, OraKeyword computation)
		  : base(ref locationInfo, false)
		{
			this.EnableDisableKeyword = enableDisableKeyword;
			this.On = on;
			this.Query = query;
			this.Computation = computation;
		}
		[ExcludeFromCodeCoverage]
		protected OraOnQueryComputationClause(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraOnQueryComputationClause(Sequence<PlainAtom> text)
		  : base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraOnQueryComputationClause(ref LocationInfo locationInfo)
		  : base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraOnQueryComputationClause(PlainAtom node)
		  : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.OnQueryComputationClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow declaration order and must stay in step with SlotCount of 4 and
			// with the serializer's write order.
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)this.EnableDisableKeyword);
				case 1:
					return slot.Fill((Atom)this.On);
				case 2:
					return slot.Fill((Atom)this.Query);
				case 3:
					return slot.Fill((Atom)this.Computation);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraOnQueryComputationClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public OraOnQueryComputationClause Copy(
		  SqlEnableDisableKeyword enableDisableKeyword = null,
		  ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the enable/disable keyword can be replaced, and null keeps the current one; On,
			// Query and Computation are always reused from this node.
			OraOnQueryComputationClause copyInstance = OraEmit.Instance.CreateOnQueryComputationClause(enableDisableKeyword == null ? this.EnableDisableKeyword : enableDisableKeyword, this.On, this.Query, this.Computation);
			this.TrackCopy(copyInstance, trackerTokenSource);
			return copyInstance;
		}

		/// <summary>
		/// Each of the four members goes through the replacer context, unlike Copy, which can
		/// change only the first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateOnQueryComputationClause(ctx.Apply<SqlEnableDisableKeyword>(this.EnableDisableKeyword), ctx.Apply<SqlKeyword>(this.On), ctx.Apply<SqlKeyword>(this.Query), ctx.Apply<OraKeyword>(this.Computation));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraOnQueryComputationClause, Builder>
		{
			protected override OraOnQueryComputationClause CreateErrorNode(ref LocationInfo location) => new OraOnQueryComputationClause(ref location);

			protected override OraOnQueryComputationClause CreateErrorNode(Sequence<PlainAtom> text) => new OraOnQueryComputationClause(text);

			public override Builder CreateBuilder(OraOnQueryComputationClause node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraOnQueryComputationClause>
		{
			public override long Key => OraOnQueryComputationClause.uniqueKey;

			protected override void WriteChildren(OraOnQueryComputationClause node, SerializerContext ctx)
			{
				ctx.Write<SqlEnableDisableKeyword>(node.EnableDisableKeyword);
				ctx.Write<SqlKeyword>(node.On);
				ctx.Write<SqlKeyword>(node.Query);
				ctx.Write<OraKeyword>(node.Computation);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the four Read calls consume values in the
			/// order WriteChildren wrote them; the filler constructor skips MemberValidation.
			/// </summary>
			protected override OraOnQueryComputationClause CreateObject(SerializerContext ctx) => new OraOnQueryComputationClause((SqlEnableDisableKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOnQueryComputationClause>
		{
			private SqlEnableDisableKeyword enableDisableKeyword;

			public Builder(OraOnQueryComputationClause origin = null)
			  : base(origin)
			{
				if (origin == null)
					return;
				this.enableDisableKeyword = origin.EnableDisableKeyword;
			}

			public override int TypeId => OraConstants.OnQueryComputationClause;

			public SqlEnableDisableKeyword EnableDisableKeyword
			{
				get => this.enableDisableKeyword;
				set
				{
					// Null is rejected only without an origin; with an origin, a null value makes
					// Copy keep the origin's keyword.
					if (this.Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "EnableDisableKeyword value can't be null.");
					this.enableDisableKeyword = value;
					this.SetModified();
				}
			}

			protected override OraOnQueryComputationClause BuildImpl()
			{
				// An origin is copied with the builder's keyword, and the three fixed keywords
				// come from the origin.
				if (this.Origin != null)
					return this.Origin.Copy(this.enableDisableKeyword, this.CopyTrackerToken);
				try
				{
					// Without an origin, only the enable/disable keyword and the builder's
					// comments are supplied.
					return OraEmit.Instance.OnQueryComputationClause(this.enableDisableKeyword, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException raised during creation is rethrown as the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
