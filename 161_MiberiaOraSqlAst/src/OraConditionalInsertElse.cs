/*
 * Models the else branch of a conditional multi-table insert as an immutable syntax-tree node
 * holding a required SqlKeyword and a required sequence of SqlInsertIntoBody entries. The internal
 * constructors validate both members before assigning them, while the int overload used by the
 * serializer assigns them without checks. Copy, Replace and the nested Builder make new nodes
 * through OraEmit. The Builder tracks only the insert-body sequence, so when it copies an origin
 * node, the keyword comes from that node.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraConditionalInsertElse : OraCompound
	{
		public readonly SqlKeyword Else;
		public readonly Sequence<SqlInsertIntoBody> ElseMultiInsert;

		public const string NodeName = "ConditionalInsertElse";

		#region Factory

		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraConditionalInsertElse, Builder>
		{
			protected override OraConditionalInsertElse CreateErrorNode(ref LocationInfo location)
			{
				return new OraConditionalInsertElse(ref location);
			}

			protected override OraConditionalInsertElse CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraConditionalInsertElse(text);
			}

			public override Builder CreateBuilder(OraConditionalInsertElse node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal OraConditionalInsertElse(SqlKeyword @else, Sequence<SqlInsertIntoBody> elseMultiInsert) : this(MemberValidation(@else, elseMultiInsert) ? @else : null, elseMultiInsert, 0) {}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @else, Sequence<SqlInsertIntoBody> elseMultiInsert)
		{
			// Else is checked first, so when both members are null the exception names Else.
			var missingMemberName = @else == null ? "Else" : elseMultiInsert == null ? "ElseMultiInsert" : null;
			if (missingMemberName != null)
			{
				throw new System.ArgumentNullException(missingMemberName, "OraConditionalInsertElse must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertElse(SqlKeyword @else, Sequence<SqlInsertIntoBody> elseMultiInsert, int __filler) : base(0)
		{
			Else = @else;
			ElseMultiInsert = elseMultiInsert;
		}

		/// <summary>
		/// Runs the same validation, then chains to the location constructor, which marks the node
		/// as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConditionalInsertElse(SqlKeyword @else, Sequence<SqlInsertIntoBody> elseMultiInsert, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@else, elseMultiInsert) ? @else : null, elseMultiInsert) {}

		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertElse(ref LocationInfo locationInfo, SqlKeyword @else, Sequence<SqlInsertIntoBody> elseMultiInsert) : base(ref locationInfo, false)
		{
			Else = @else;
			ElseMultiInsert = elseMultiInsert;
		}

		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertElse(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal OraConditionalInsertElse(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal OraConditionalInsertElse(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraConditionalInsertElse(PlainAtom node) : base(node) {}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ConditionalInsertElse; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The keyword is a single node filled through the slot, while the sequence fills the
			// slot itself; only indexes 0 and 1 are valid, matching SlotCount.
			if (index == 0) return slot.Fill(Else);
			if (index == 1) return ElseMultiInsert.Fill(ref slot);
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<OraConditionalInsertElse, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only the insert bodies can be replaced, and the keyword is always taken from this node;
		/// passing null keeps the current sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraConditionalInsertElse Copy(Sequence<SqlInsertIntoBody> elseMultiInsert = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateConditionalInsertElse(this.Else, elseMultiInsert ?? this.ElseMultiInsert);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateConditionalInsertElse(ctx.Apply(Else), ctx.Apply(ElseMultiInsert));
		}

		#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraConditionalInsertElse>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraConditionalInsertElse node, SerializerContext ctx)
			{
				// The keyword is written as a plain object and read back with a cast in
				// CreateObject, so both methods must keep this order.
				ctx.Write(node.Else);
				node.ElseMultiInsert.Serialize(ctx);
			}

			protected override OraConditionalInsertElse CreateObject(SerializerContext ctx)
			{
				// Uses the int overload, which skips MemberValidation and builds the node without
				// a location.
				return new OraConditionalInsertElse((SqlKeyword)ctx.Read(), Sequence<SqlInsertIntoBody>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 639276723780163724L;
		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraConditionalInsertElse>
		{
			/// <summary>
			/// There is no keyword field; this builder edits only the insert-body sequence.
			/// </summary>
			private Sequence<SqlInsertIntoBody> elseMultiInsert;
			private SequenceBuilder<SqlInsertIntoBody> elseMultiInsertBuilder;

			public Builder(OraConditionalInsertElse origin = null) : base(origin)
			{
				if (origin != null)
				{
					elseMultiInsert = origin.ElseMultiInsert;
				}
			}

			public override int TypeId { get { return OraConstants.ConditionalInsertElse; } }

			public SequenceBuilder<SqlInsertIntoBody> ElseMultiInsertBuilder
			{
				// Created from the current sequence on first use; when it exists, its built result
				// replaces elseMultiInsert in BuildImpl.
				get { return elseMultiInsertBuilder ?? (elseMultiInsertBuilder = CreateSequenceBuilder(elseMultiInsert)); }
			}

			public Sequence<SqlInsertIntoBody> ElseMultiInsert
			{
				get { return elseMultiInsert; }
				// Dropping the sequence builder makes the newly assigned sequence the one
				// BuildImpl uses.
				set { elseMultiInsert = value; SetModified(); elseMultiInsertBuilder = null; }
			}

			protected override OraConditionalInsertElse BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, Copy keeps the origin's keyword and replaces only the
					// bodies, so copy tracking carries over.
					return Origin.Copy(elseMultiInsertBuilder?.Build() ?? elseMultiInsert, CopyTrackerToken);
				}

				try
				{
					// Without an origin, OraEmit gets only the bodies and the builder's Comments;
					// an ArgumentNullException is rethrown as a missing-member exception.
					return OraEmit.Instance.ConditionalInsertElse(elseMultiInsertBuilder?.Build() ?? elseMultiInsert, Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
