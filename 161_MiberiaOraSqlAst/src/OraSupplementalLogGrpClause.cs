/*
 * Represents a parsed supplemental log group clause as an immutable syntax node. The node holds
 * the GROUP keyword, a group name, a parenthesised comma-separated column list and an optional
 * ALWAYS keyword. Internal constructors check the required children before storing them, while the
 * protected and error constructors store or skip children without checks. GetSlot, Serializer,
 * Replace and Copy visit the children in the same fixed order, so adding or reordering a member
 * means changing all of them together with SlotCount. The nested Builder gathers a group name, a
 * column sequence or its builder, and an ALWAYS flag, then either copies an existing node or asks
 * the emitter for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;

	public class OraSupplementalLogGrpClause : OraCompound
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword Group;
		public readonly Miberia.AnsiSql.AST.SqlName GroupName;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		public readonly Zenletia.Common.AST.Sequence<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma> ColumnsSequence;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Always;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional never passes null; it
		/// only forces the check to run inside the constructor initializer before the storing
		/// constructor is reached.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSupplementalLogGrpClause(Miberia.AnsiSql.AST.SqlKeyword group, Miberia.AnsiSql.AST.SqlName groupName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma> columnsSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> always)
			: this(MemberValidation(group, groupName, lpar, columnsSequence, rpar) ? group : null, groupName, lpar, columnsSequence, rpar, always, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword group, Miberia.AnsiSql.AST.SqlName groupName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma> columnsSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Reports the first null in the order Group, GroupName, Lpar, ColumnsSequence, Rpar;
			// if both GroupName and Rpar are null, the exception names GroupName. Always is an
			// Option and is not checked.
			string missingMember = group == null ? "Group"
				: groupName == null ? "GroupName"
				: lpar == null ? "Lpar"
				: columnsSequence == null ? "ColumnsSequence"
				: rpar == null ? "Rpar"
				: null;
			if (missingMember != null)
				throw new System.ArgumentNullException(missingMember, "OraSupplementalLogGrpClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores children with no null check; the unused int parameter gives this overload a
		/// signature distinct from the six-argument validating constructor, and the serializer
		/// calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSupplementalLogGrpClause(Miberia.AnsiSql.AST.SqlKeyword group, Miberia.AnsiSql.AST.SqlName groupName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma> columnsSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> always, int __filler)
			: base(0)
		{
			this.Group = group;
			this.GroupName = groupName;
			this.Lpar = lpar;
			this.ColumnsSequence = columnsSequence;
			this.Rpar = rpar;
			this.Always = always;
		}

		[ExcludeFromCodeCoverage]
		internal OraSupplementalLogGrpClause(Miberia.AnsiSql.AST.SqlKeyword group, Miberia.AnsiSql.AST.SqlName groupName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma> columnsSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> always, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(group, groupName, lpar, columnsSequence, rpar) ? group : null, groupName, lpar, columnsSequence, rpar, always)
		{
		}

		/// <summary>
		/// Same as the filler constructor but also records the source location; false marks the
		/// node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSupplementalLogGrpClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword group, Miberia.AnsiSql.AST.SqlName groupName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma> columnsSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> always)
			: base(ref locationInfo, false)
		{
			this.Group = group;
			this.GroupName = groupName;
			this.Lpar = lpar;
			this.ColumnsSequence = columnsSequence;
			this.Rpar = rpar;
			this.Always = always;
		}

		[ExcludeFromCodeCoverage]
		protected OraSupplementalLogGrpClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal OraSupplementalLogGrpClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Error-node constructor used by NodeFactory; passes true as the error flag and leaves all
		/// children unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSupplementalLogGrpClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraSupplementalLogGrpClause(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.SupplementalLogGrpClause;
			}
		}

		/// <summary>
		/// Maps slot indexes 0 to 5 to children in declaration order; Option and Sequence children
		/// fill the slot themselves, and any index outside 0..5 throws, matching SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Group);
				case 1: return slot.Fill(this.GroupName);
				case 2: return slot.Fill(this.Lpar);
				case 3: return this.ColumnsSequence.Fill(ref slot);
				case 4: return slot.Fill(this.Rpar);
				case 5: return this.Always.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 6;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraSupplementalLogGrpClause, OraSupplementalLogGrpClause.Builder> Factory
		{
			get
			{
				// Created on first access and cached in the static field afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}
		public const string NodeName = "SupplementalLogGrpClause";
		private static NodeFactory factory;

		/// <summary>
		/// Null arguments keep this node's values; for always, null keeps Always, true puts in the
		/// ALWAYS keyword and false clears it. Group, Lpar and Rpar are always taken from this
		/// node, and the result is registered with the tracker source through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraSupplementalLogGrpClause Copy(Miberia.AnsiSql.AST.SqlName groupName = null, Zenletia.Common.AST.Sequence<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma> columnsSequence = null, bool? always = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraSupplementalLogGrpClause result = OraEmit.Instance.CreateSupplementalLogGrpClause(this.Group, groupName ?? this.GroupName, this.Lpar, columnsSequence ?? this.ColumnsSequence, this.Rpar, always.HasValue ? (always.Value ? (Miberia.AnsiSql.AST.SqlKeyword)(Miberia.AnsiSql.AST.Keyword.Always) : Zenletia.Common.AST.Option.Empty) : this.Always);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node through the emitter after applying the context to each child in slot
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateSupplementalLogGrpClause(
				ctx.Apply(this.Group),
				ctx.Apply(this.GroupName),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.ColumnsSequence),
				ctx.Apply(this.Rpar),
				ctx.Apply(this.Always));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraSupplementalLogGrpClause, Builder>
		{
			protected override OraSupplementalLogGrpClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraSupplementalLogGrpClause(ref location);
			}

			protected override OraSupplementalLogGrpClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new OraSupplementalLogGrpClause(text);
			}

			public override Builder CreateBuilder(OraSupplementalLogGrpClause node)
			{
				return new Builder(node);
			}

		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraSupplementalLogGrpClause>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order here must match the read order in CreateObject, or deserialized
			/// children land in the wrong fields.
			/// </summary>
			protected override void WriteChildren(OraSupplementalLogGrpClause node, SerializerContext ctx)
			{
				ctx.Write(node.Group);
				ctx.Write(node.GroupName);
				ctx.Write(node.Lpar);
				node.ColumnsSequence.Serialize(ctx);
				ctx.Write(node.Rpar);
				node.Always.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized nodes skip the null-member check.
			/// </summary>
			protected override OraSupplementalLogGrpClause CreateObject(SerializerContext ctx)
			{
				return new OraSupplementalLogGrpClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 0);
			}
		}
		/// <summary>
		/// Value returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723778677332L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraSupplementalLogGrpClause>
		{
			/// <summary>
			/// Holds either a group name node or a sub-builder for it; BuildImpl reads the final
			/// name through GetValue.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> groupName;
			private Zenletia.Common.AST.Sequence<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma> columnsSequence;
			/// <summary>
			/// Created lazily from columnsSequence; when present, its Build result takes precedence
			/// over columnsSequence in BuildImpl.
			/// </summary>
			private Zenletia.Common.AST.SequenceBuilder<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma> columnsSequenceBuilder;
			/// <summary>
			/// Null means unset; the constructor sets it to true only when the origin has ALWAYS,
			/// so an origin without ALWAYS leaves it null.
			/// </summary>
			private bool? always;

			public Builder(OraSupplementalLogGrpClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.groupName.Value = origin.GroupName;
					this.columnsSequence = origin.ColumnsSequence;
					if (origin.Always.HasValue)
						this.always = origin.Always.HasValue;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.SupplementalLogGrpClause;
				}
			}

			public Miberia.AnsiSql.AST.SqlName GroupName
			{
				get
				{
					return this.groupName.Value;
				}

				set
				{
					// Null is rejected before SetValue, so the member can't be cleared through
					// this setter.
					this.groupName.SetValue(value ?? throw new ArgumentNullException("value", "GroupName value can't be null."), this);
				}
			}
			public TBuilder GetGroupNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref groupName);
			}

			public void SetGroupNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.groupName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetGroupNameSlot()
			{
				// The static lambda returns a reference to the groupName field, so the proxy reads
				// and writes the builder's own member rather than a copy.
				return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.groupName);
			}

			public Zenletia.Common.AST.SequenceBuilder<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma> ColumnsSequenceBuilder
			{
				get
				{
					return this.columnsSequenceBuilder ?? (this.columnsSequenceBuilder = CreateSequenceBuilder<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma>(this.columnsSequence));
				}
			}

			public Zenletia.Common.AST.Sequence<OraColumnNoLog, Miberia.AnsiSql.AST.SqlComma> ColumnsSequence
			{
				get
				{
					return this.columnsSequence;
				}

				// Discarding the sequence builder makes the assigned sequence win in BuildImpl;
				// otherwise pending builder edits would override it.
				set
				{
					this.columnsSequence = value;
					SetModified();
					this.columnsSequenceBuilder = null;
				}
			}

			public bool? Always
			{
				get
				{
					return this.always;
				}

				set
				{
					this.always = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, this builds through Copy, so null or unset members keep the origin's
			/// values and Group, Lpar and Rpar come from it. Without one, the emitter receives the
			/// name, columns, flag and Comments, and a missing required member surfaces as an
			/// ArgumentNullException that GetMissingMemberException converts.
			/// </summary>
			protected override OraSupplementalLogGrpClause BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(this.groupName.GetValue(), this.columnsSequenceBuilder?.Build() ?? this.columnsSequence, this.always, CopyTrackerToken);
				try
				{
					return OraEmit.Instance.SupplementalLogGrpClause(this.groupName.GetValue(), this.columnsSequenceBuilder?.Build() ?? this.columnsSequence, this.always, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
