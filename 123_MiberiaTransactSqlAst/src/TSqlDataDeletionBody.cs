/*
 * Holds a parenthesized, comma-separated list of data-deletion options as an immutable syntax node
 * with three children: left parenthesis, option sequence and right parenthesis. Nodes come from
 * the validating internal constructors, from the nested Serializer, from Copy and Replace through
 * TSqlEmit, or from the nested Builder. The Builder stages a new option sequence, then either
 * copies its origin or asks TSqlEmit for a fresh node. GetSlot exposes the children by index in
 * source order, the same order the Serializer writes and reads them.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlDataDeletionBody:TSqlCompound
  {
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		public readonly Sequence<TSqlDataDeletionOption,global::Miberia.AnsiSql.AST.SqlComma> DeletionOptions;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
		public const string NodeName = "DataDeletionBody";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key, the value that pairs serialized data with this node type.
		/// </summary>
		private const long uniqueKey = 639276723842052125L;

		/// <summary>
		/// The conditional always yields lpar, because MemberValidation either returns true or
		/// throws; its only effect is to run the null check before any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlDataDeletionBody(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma> deletionOptions, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: this(MemberValidation(lpar, deletionOptions, rpar) ? lpar : null, deletionOptions, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma> deletionOptions, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Reports only the first null member, in declaration order; for example, with lpar set
			// but deletionOptions and rpar both null, the exception names DeletionOptions.
			string missing = lpar == null ? "Lpar"
				: deletionOptions == null ? "DeletionOptions"
				: rpar == null ? "Rpar"
				: null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TSqlDataDeletionBody must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the children without a null check. The int argument only separates this overload
		/// from the validating internal constructor with the same first three parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlDataDeletionBody(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma> deletionOptions, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Lpar = lpar;
			DeletionOptions = deletionOptions;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlDataDeletionBody(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma> deletionOptions, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, deletionOptions, rpar) ? lpar : null, deletionOptions, rpar)
		{
		}

		/// <summary>
		/// Unvalidated location-bearing form that passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlDataDeletionBody(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma> deletionOptions, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			DeletionOptions = deletionOptions;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDataDeletionBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlDataDeletionBody(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error-node form used by NodeFactory; isError is true and all three children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlDataDeletionBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDataDeletionBody(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.DataDeletionBody; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)Lpar);
				case 1:
					// The option sequence fills the slot itself, while both punctuators are cast
					// to Atom.
					return DeletionOptions.Fill(ref slot);
				case 2:
					return slot.Fill((Atom)Rpar);
				default:
					// Only indexes 0 to 2 exist, matching SlotCount.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TSqlDataDeletionBody, Builder> Factory
		{
			// Created on first access and cached in the static field, so later reads return the
			// same factory.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TSqlDataDeletionBody Copy(Sequence<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma> deletionOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the options can change: a null argument keeps the current DeletionOptions, and
			// both parentheses are reused from this node.
			TSqlDataDeletionBody copy = TSqlEmit.Instance.CreateDataDeletionBody(Lpar, deletionOptions ?? DeletionOptions, Rpar);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The fields are readonly, so each child passes through ctx.Apply and a new node is
			// emitted.
			return TSqlEmit.Instance.CreateDataDeletionBody(
				ctx.Apply<global::Miberia.AnsiSql.AST.SqlPunctuator>(Lpar),
				ctx.Apply<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma>(DeletionOptions),
				ctx.Apply<global::Miberia.AnsiSql.AST.SqlPunctuator>(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory:Zenletia.Common.AST.Factory<TSqlDataDeletionBody, Builder>
		{
			/// <summary>
			/// Both CreateErrorNode overloads yield nodes whose three children are null.
			/// </summary>
			protected override TSqlDataDeletionBody CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlDataDeletionBody(ref location);
			}

			protected override TSqlDataDeletionBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlDataDeletionBody(text);
			}

			public override Builder CreateBuilder(TSqlDataDeletionBody node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer:Compound.CompoundSerializer<TSqlDataDeletionBody>
		{
			public override long Key
			{
				get { return TSqlDataDeletionBody.uniqueKey; }
			}

			protected override void WriteChildren(TSqlDataDeletionBody node, SerializerContext ctx)
			{
				// CreateObject must read the children back in this same order.
				ctx.Write<global::Miberia.AnsiSql.AST.SqlPunctuator>(node.Lpar);
				SequenceExt.Serialize<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma>(node.DeletionOptions, ctx);
				ctx.Write<global::Miberia.AnsiSql.AST.SqlPunctuator>(node.Rpar);
			}

			protected override TSqlDataDeletionBody CreateObject(SerializerContext ctx)
			{
				// Goes through the filler constructor, so deserialized nodes skip
				// MemberValidation.
				return new TSqlDataDeletionBody(
					(global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
					Sequence<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
					(global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder:CompoundBuilder<TSqlDataDeletionBody>
		{
			/// <summary>
			/// Staged option sequence, seeded from the origin when editing an existing node and
			/// null otherwise.
			/// </summary>
			private Sequence<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma> deletionOptions;
			/// <summary>
			/// Created lazily from the staged sequence, and preferred over that sequence in
			/// BuildImpl.
			/// </summary>
			private SequenceBuilder<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma> deletionOptionsBuilder;

			public Builder(TSqlDataDeletionBody origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					deletionOptions = origin.DeletionOptions;
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.DataDeletionBody; }
			}

			public SequenceBuilder<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma> DeletionOptionsBuilder
			{
				get { return deletionOptionsBuilder ?? (deletionOptionsBuilder = CreateSequenceBuilder<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma>(deletionOptions)); }
			}

			public Sequence<TSqlDataDeletionOption, global::Miberia.AnsiSql.AST.SqlComma> DeletionOptions
			{
				get { return deletionOptions; }
				set
				{
					deletionOptions = value;
					SetModified();
					// Drops any pending sequence builder so its edits cannot override the sequence
					// just assigned.
					deletionOptionsBuilder = null;
				}
			}

			protected override TSqlDataDeletionBody BuildImpl()
			{
				if (Origin != null)
				{
					// With no sequence builder and a null staged sequence, Copy receives null and
					// keeps the origin's options.
					return Origin.Copy(deletionOptionsBuilder?.Build() ?? deletionOptions, CopyTrackerToken);
				}
				try
				{
					// Without an origin, only the options and Comments are passed; an
					// ArgumentNullException from TSqlEmit becomes the builder's missing-member
					// exception.
					return TSqlEmit.Instance.DataDeletionBody(deletionOptionsBuilder?.Build() ?? deletionOptions, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
