/*
 * Models a list-partitioning clause as an immutable syntax-tree node. It holds six required
 * children (two keywords, the list keyword, parentheses and a column name list) and an optional
 * automatic store-in part. The nested Builder can change only Columns and Automatic, and builds
 * either a copy of its origin node or a new node through OraEmit. Serialization, GetSlot and
 * Replace all visit the seven children in the same order. Constructors that take members check for
 * nulls first, while the error constructors create nodes with no members.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	public class OraCommonListPartition : OraTablePartitioningClause
	{
		public readonly OraKeyword Partition;

		public readonly SqlKeyword By;

		public readonly OraKeyword List;

		public readonly SqlPunctuator Lpar;

		public readonly SqlNameList Columns;

		public readonly SqlPunctuator Rpar;

		/// <summary>
		/// Optional child that may be empty. GetSlot and the serializer pass it to the Option
		/// itself rather than filling or writing it directly.
		/// </summary>
		public readonly Option<OraAutomaticStoreIn> Automatic;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCommonListPartition>
		{
			/// <summary>
			/// Holds either a plain value or a child builder; BuildImpl prefers the builder's built
			/// result over the stored value.
			/// </summary>
			Member<SqlNameList> columns;

			Member<OraAutomaticStoreIn> automatic;

			public Builder(OraCommonListPartition origin = null) : base(origin)
			{
				// Seeds the builder from its origin. Automatic is copied only when present, so an
				// absent part stays unset.
				if (origin != null)
				{
					columns.Value = origin.Columns;
					if (origin.Automatic.HasValue) automatic.Value = origin.Automatic.Value;
				}
			}

			public override int TypeId => OraConstants.CommonListPartition;

			public SqlNameList Columns
			{
				get { return columns.Value; }
				set
				{
					// Null is rejected at assignment time; the Automatic setter below has no such
					// check.
					this.columns.SetValue(value != null ? value : throw new ArgumentNullException(nameof(value), "Columns value can't be null."), this);
				}
			}

			public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the member field by reference to the base GetBuilder with the caller's
				// factory. BuildImpl later builds from columns.Builder when one is set.
				return ((IBaseBuilder) this).GetBuilder(factory, ref this.columns);
			}

			public SqlNameList.Builder GetColumnsBuilder()
			{
				return GetColumnsBuilder(SqlNameList.Factory);
			}

			public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
			{
				this.columns.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNameList> GetColumnsSlot()
			{
				// The static lambda returns a ref to the field, so the proxy works on this
				// builder's own member rather than on a copy.
				return CreateMemberProxy(this, static member => ref member.columns);
			}

			public OraAutomaticStoreIn Automatic
			{
				get { return automatic.Value; }
				set
				{
					this.automatic.SetValue(value, this);
				}
			}

			public TBuilder GetAutomaticBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAutomaticStoreIn where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder) this).GetBuilder(factory, ref this.automatic);
			}

			public void SetAutomaticBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAutomaticStoreIn
			{
				this.automatic.SetBuilder(builder, this);
			}

			public MemberProxy<OraAutomaticStoreIn> GetAutomaticSlot()
			{
				return CreateMemberProxy(this, static member => ref member.automatic);
			}

			protected override OraCommonListPartition BuildImpl()
			{
				// With an origin, Copy keeps the origin's keywords and punctuators and replaces
				// only columns and automatic. A null columns result falls back to the origin's
				// Columns inside Copy.
				if (Origin != null)
				{
					return Origin.Copy(((IBuilder<SqlNameList>) columns.Builder)?.Build() ?? columns.Value, Option.New(((IBuilder<OraAutomaticStoreIn>) automatic.Builder)?.Build() ?? automatic.Value), CopyTrackerToken);
				}
				// Without an origin, the node is created from scratch along with the builder's
				// Comments. An ArgumentNullException for a missing member is turned into the base
				// class's missing-member exception.
				try	{ return OraEmit.Instance.CommonListPartition(((IBuilder<SqlNameList>) columns.Builder)?.Build() ?? columns.Value, ((IBuilder<OraAutomaticStoreIn>) automatic.Builder)?.Build() ?? automatic.Value, Comments); }
				catch (ArgumentNullException absent)
				{
					throw GetMissingMemberException(absent);
				}
			}
		}

		public const string NodeName = "CommonListPartition";

#pragma warning disable 0169

		private static NodeFactory factory;

#pragma warning restore 0169

		/// <summary>
		/// Returned as the serializer Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723778797885L;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraCommonListPartition, OraCommonListPartition.Builder>
		{
			/// <summary>
			/// Error nodes carry only a location or raw text; all member fields stay null.
			/// </summary>
			protected override OraCommonListPartition CreateErrorNode(ref LocationInfo location)
			{
				return new OraCommonListPartition(ref location);
			}

			protected override OraCommonListPartition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCommonListPartition(text);
			}

			public override OraCommonListPartition.Builder CreateBuilder(OraCommonListPartition node)
			{
				return new OraCommonListPartition.Builder(node);
			}
		}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCommonListPartition>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraCommonListPartition node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject. Automatic is written
				// last through the Option's own Serialize and read back with Option.Read.
				ctx.Write(node.Partition);
				ctx.Write(node.By);
				ctx.Write(node.List);
				ctx.Write(node.Lpar);
				ctx.Write(node.Columns);
				ctx.Write(node.Rpar);
				node.Automatic.Serialize(ctx);
			}

			protected override OraCommonListPartition CreateObject(SerializerContext ctx)
			{
				// The trailing 0 selects the protected constructor, so deserialized members bypass
				// MemberValidation.
				return new OraCommonListPartition((OraKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (OraKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlNameList) ctx.Read(), (SqlPunctuator) ctx.Read(), Option<OraAutomaticStoreIn>.Read(ctx), 0);
			}
		}

/// <summary>
/// MemberValidation runs inside the this(...) argument list, so nulls are rejected before any field
/// is assigned. For example, a null columns throws ArgumentNullException with the parameter name
/// "Columns".
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommonListPartition(OraKeyword partition, SqlKeyword by, OraKeyword list, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar, Option<OraAutomaticStoreIn> automatic) : this(MemberValidation(partition, by, list, lpar, columns, rpar) ? partition : null, by, list, lpar, columns, rpar, automatic, 0)
		{
		}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword partition, SqlKeyword by, OraKeyword list, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar)
		{
			// Records only the first null member, checked in declaration order. If both partition
			// and rpar are null, the exception names "Partition".
			string ands = null;
			if (partition == null) ands = "Partition";
			else if (by == null) ands = "By";
			else if (list == null) ands = "List";
			else if (lpar == null) ands = "Lpar";
			else if (columns == null) ands = "Columns";
			else if (rpar == null) ands = "Rpar";
			if (ands != null) throw new ArgumentNullException(ands, "OraCommonListPartition must not contain null members.");
			return true;
		}

/// <summary>
/// The unused __filler parameter only separates this non-validating overload from the validating
/// one with the same member types.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommonListPartition(OraKeyword partition, SqlKeyword by, OraKeyword list, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar, Option<OraAutomaticStoreIn> automatic, int __filler) : base(0)
		{
			Partition = partition;
			By = by;
			List = list;
			Lpar = lpar;
			Columns = columns;
			Rpar = rpar;
			Automatic = automatic;
		}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommonListPartition(OraKeyword partition, SqlKeyword by, OraKeyword list, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar, Option<OraAutomaticStoreIn> automatic, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partition, by, list, lpar, columns, rpar) ? partition : null, by, list, lpar, columns, rpar, automatic)
		{
		}

/// <summary>
/// Location-carrying variant that marks the node as not an error; its internal counterpart above
/// validates members first.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommonListPartition(ref LocationInfo locationInfo, OraKeyword partition, SqlKeyword by, OraKeyword list, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar, Option<OraAutomaticStoreIn> automatic) : base(ref locationInfo, false)
		{
			Partition = partition;
			By = by;
			List = list;
			Lpar = lpar;
			Columns = columns;
			Rpar = rpar;
			Automatic = automatic;
		}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommonListPartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommonListPartition(Sequence<PlainAtom> text) : base(text)
		{
		}

/// <summary>
/// Builds an error node that has a location and no members.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommonListPartition(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommonListPartition(PlainAtom node) : base(node)
		{
		}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.CommonListPartition; }
		}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 6 follow the serializer order, and SlotCount must stay at 7 to match.
			// Any other index throws.
			switch(index)
			{
				case 0: return slot.Fill(Partition);
				case 1: return slot.Fill(By);
				case 2: return slot.Fill(List);
				case 3: return slot.Fill(Lpar);
				case 4: return slot.Fill(Columns);
				case 5: return slot.Fill(Rpar);
				// The Option fills the slot itself, which covers the case where no automatic part
				// is present.
				case 6: return Automatic.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 7; }
		}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static Factory<OraCommonListPartition, Builder> Factory => factory != null ? factory : (factory = new NodeFactory());

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public OraCommonListPartition Copy(SqlNameList columns = null, Option<OraAutomaticStoreIn>? automatic = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
	// A null columns keeps the current Columns. The nullable Option separates "not given" (null,
	// which keeps Automatic) from a supplied Option, which replaces Automatic even when empty.
	var newNode = OraEmit.Instance.CreateCommonListPartition(Partition, By, List, Lpar, columns ?? Columns, Rpar, automatic.HasValue ? automatic.Value : Automatic);
	// Links the new node to this one through the optional tracker source.
	TrackCopy(newNode, trackerTokenSource);
	return newNode; }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to every child, including the optional Automatic, and emits a
			// fresh node from the results.
			return OraEmit.Instance.CreateCommonListPartition(ctx.Apply(Partition), ctx.Apply(By), ctx.Apply(List), ctx.Apply(Lpar), ctx.Apply(Columns), ctx.Apply(Rpar), ctx.Apply(Automatic));
		}
	}
}
