/*
 * Immutable syntax node for a clause made of three required keywords (Add, System and Versioning),
 * used as an ALTER TABLE action. The internal constructors throw ArgumentNullException for the
 * first null keyword before assigning the fields. Deserialization uses the protected overload that
 * assigns without checking. GetSlot, WriteChildren and CreateObject all use the same Add, System,
 * Versioning order. The Builder holds no members of its own: it either copies its origin or asks
 * SqlEmit for a new clause carrying only the comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlAddSystemVersioningClause : SqlAlterTableAction
    {
		public readonly SqlKeyword Add;

		public readonly SqlKeyword System;

		public readonly SqlKeyword Versioning;

        public const string NodeName = "AddSystemVersioningClause";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723485113152;

		[ExcludeFromCodeCoverage]
		internal SqlAddSystemVersioningClause(SqlKeyword @add, SqlKeyword system, SqlKeyword versioning) : this(MemberValidation(@add, system, versioning) ? @add : default, system, versioning, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @add, SqlKeyword system, SqlKeyword versioning)
		{
			// Checked in declaration order, so only the first null keyword is reported.
			var memberName = @add == null ? "Add" :  system == null ? "System" :  versioning == null ? "Versioning" :  default;
			if (memberName != default)
			{
				// Inside this class the name System refers to the field, so the namespace must be
				// reached through global::.
				throw new global::System.ArgumentNullException(memberName, $"{nameof(SqlAddSystemVersioningClause)} must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SqlAddSystemVersioningClause(SqlKeyword @add, SqlKeyword system, SqlKeyword versioning, int __filler) : base(0)
		{
			this.Add = @add;
			this.System = system;
			this.Versioning = versioning;
		}

		[ExcludeFromCodeCoverage]
		internal SqlAddSystemVersioningClause(SqlKeyword @add, SqlKeyword system, SqlKeyword versioning, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@add, system, versioning) ? @add : default, system, versioning)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlAddSystemVersioningClause(ref LocationInfo locationInfo, SqlKeyword @add, SqlKeyword system, SqlKeyword versioning) : base(ref locationInfo, isError: false)
		{
			this.Add = @add;
			this.System = system;
			this.Versioning = versioning;
		}

		[ExcludeFromCodeCoverage]
		protected SqlAddSystemVersioningClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlAddSystemVersioningClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlAddSystemVersioningClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlAddSystemVersioningClause(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.AddSystemVersioningClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Must stay in the same order as WriteChildren and CreateObject.
			switch (index)
			{
				case 0: return slot.Fill(Add);
				case 1: return slot.Fill(System);
				case 2: return slot.Fill(Versioning);
				default: throw new global::System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<SqlAddSystemVersioningClause, Builder>
		{
			protected override SqlAddSystemVersioningClause CreateErrorNode(ref LocationInfo location)
			{
				return new SqlAddSystemVersioningClause(ref location);
			}

			protected override SqlAddSystemVersioningClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlAddSystemVersioningClause(text);
			}

			public override Builder CreateBuilder(SqlAddSystemVersioningClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SqlAddSystemVersioningClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public SqlAddSystemVersioningClause Copy(ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// The copy has no parameters to change, so it reuses all three keywords and records
			// tracking.
			var __temp__ = SqlEmit.Instance.CreateAddSystemVersioningClause(this.Add, this.System, this.Versioning);
			TrackCopy(__temp__, trackerTokenSource);
			return __temp__;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each keyword is passed through ctx.Apply, so replacements can target any of them.
			return SqlEmit.Instance.CreateAddSystemVersioningClause(ctx.Apply(this.Add), ctx.Apply(this.System), ctx.Apply(this.Versioning));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<SqlAddSystemVersioningClause>
		{
			/// <summary>
			/// Serialized data is tied to this type through uniqueKey.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlAddSystemVersioningClause node, SerializerContext ctx)
			{
				// The read order in CreateObject depends on this write order.
				ctx.Write(node.Add);
				ctx.Write(node.System);
				ctx.Write(node.Versioning);
			}

			protected override SqlAddSystemVersioningClause CreateObject(SerializerContext ctx)
			{
				// Reads three keywords in write order into the non-checking constructor.
				return new SqlAddSystemVersioningClause(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlAddSystemVersioningClause>
		{
            /// <summary>
            /// Nothing is read from the origin because the builder has no editable members.
            /// </summary>
            public Builder(SqlAddSystemVersioningClause origin = default): base(origin)
            {
            }

			public override int TypeId => SqlConstants.AddSystemVersioningClause;

			protected override SqlAddSystemVersioningClause BuildImpl()
			{
				// With an origin, the result is a copy that carries the copy-tracking token.
				if (this.Origin != default)
				{
					return this.Origin.Copy(
						this.CopyTrackerToken
					);
				}
				try
				{
					// Only the comments are passed in. An ArgumentNullException thrown here is
					// turned into a missing-member error.
					return SqlEmit.Instance.AddSystemVersioningClause(
						this.Comments
					);
				}
				catch (global::System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
