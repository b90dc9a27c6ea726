/*
 * Holds a node with six required children in a fixed order: an OraKeyword, a SqlKeyword, an
 * OraHashListRangeKeyword, and a SqlNameList between two SqlPunctuator members. Constructors that
 * take members check all six for null before storing them, while the storing and error
 * constructors skip that check. GetSlot, Replace and the Serializer all walk the children in the
 * same order. The Builder keeps only the OraHashListRangeKeyword and the name list. It applies
 * them to a copy of an origin node, or passes them with comments to OraEmit.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using Zenletia.Common.Serialization;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraTableSubpartitioningClause : OraCompound
	{
		/// <summary>
		/// MemberValidation runs in the constructor-chain argument, so nulls are rejected before
		/// any field is set. The ternary always yields subpartition, since validation returns true
		/// or throws. The 0 selects the storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTableSubpartitioningClause(OraKeyword subpartition, global::Miberia.AnsiSql.AST.SqlKeyword by, OraHashListRangeKeyword keyword, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlNameList columnsList, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
		: this(MemberValidation(subpartition, by, keyword, lpar, columnsList, rpar) ? subpartition : default, by, keyword, lpar, columnsList, rpar, 0){}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword subpartition, global::Miberia.AnsiSql.AST.SqlKeyword by, OraHashListRangeKeyword keyword, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlNameList columnsList, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Reports the first null in the order Subpartition, By, Keyword, Lpar, ColumnsList,
			// Rpar; for example, with Keyword and Rpar both null, the exception names "Keyword".
			string paramName =
				(subpartition == default(OraKeyword)) ? "Subpartition" :
				(by == default(global::Miberia.AnsiSql.AST.SqlKeyword)) ? "By" :
				(keyword == default(OraHashListRangeKeyword)) ? "Keyword" :
				(lpar == default(global::Miberia.AnsiSql.AST.SqlPunctuator)) ? "Lpar" :
				(columnsList == default(global::Miberia.AnsiSql.AST.SqlNameList)) ? "ColumnsList" :
				(rpar == default(global::Miberia.AnsiSql.AST.SqlPunctuator)) ? "Rpar" :
				default;

			if (paramName != default) { throw new System.ArgumentNullException(paramName, "OraTableSubpartitioningClause must not contain null members."); }

			return true;
		}

		/// <summary>
		/// Stores all six members without checks; Serializer.CreateObject creates nodes through
		/// this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTableSubpartitioningClause(OraKeyword subpartition, global::Miberia.AnsiSql.AST.SqlKeyword by, OraHashListRangeKeyword keyword, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlNameList columnsList, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : base(0)
		{
			this.Subpartition = subpartition; this.By = by; this.Keyword = keyword; this.Lpar = lpar; this.ColumnsList = columnsList; this.Rpar = rpar;
		}

		/// <summary>
		/// Validates exactly like the plain constructor, then forwards to the location-aware
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTableSubpartitioningClause(OraKeyword subpartition, global::Miberia.AnsiSql.AST.SqlKeyword by, OraHashListRangeKeyword keyword, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlNameList columnsList, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(subpartition, by, keyword, lpar, columnsList, rpar) ? subpartition : default, by, keyword, lpar, columnsList, rpar){}
		/// <summary>
		/// Passes false as the error flag; a derived type calling this directly skips
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTableSubpartitioningClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, OraKeyword subpartition, global::Miberia.AnsiSql.AST.SqlKeyword by, OraHashListRangeKeyword keyword, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlNameList columnsList, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
		: base(ref locationInfo, false)
		{
			this.Subpartition = subpartition; this.By = by; this.Keyword = keyword; this.Lpar = lpar; this.ColumnsList = columnsList; this.Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		protected OraTableSubpartitioningClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){ }

		/// <summary>
		/// NodeFactory uses this to build an error node from text, leaving all six fields at their
		/// defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTableSubpartitioningClause(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// This location-only form always passes true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTableSubpartitioningClause(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true){ }
		[ExcludeFromCodeCoverage]
		protected OraTableSubpartitioningClause(PlainAtom node) : base(node) { }

		/// <summary>
		/// Contains the <see cref="OraTableSubpartitioningClause"/> slot <see cref="OraTableSubpartitioningClause.Subpartition" /> (OraKeyword)
		/// </summary>
		public readonly OraKeyword Subpartition;

		/// <summary>
		/// Contains the <see cref="OraTableSubpartitioningClause"/> slot <see cref="OraTableSubpartitioningClause.By" /> (global::Miberia.AnsiSql.AST.SqlKeyword)
		/// </summary>
		public readonly global::Miberia.AnsiSql.AST.SqlKeyword By;

		/// <summary>
		/// Contains the <see cref="OraTableSubpartitioningClause"/> slot <see cref="OraTableSubpartitioningClause.Keyword" /> (OraHashListRangeKeyword)
		/// </summary>
		public readonly OraHashListRangeKeyword Keyword;

		/// <summary>
		/// Contains the <see cref="OraTableSubpartitioningClause"/> slot <see cref="OraTableSubpartitioningClause.Lpar" /> (global::Miberia.AnsiSql.AST.SqlPunctuator)
		/// </summary>
		public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Lpar;

		/// <summary>
		/// Contains the <see cref="OraTableSubpartitioningClause"/> slot <see cref="OraTableSubpartitioningClause.ColumnsList" /> (global::Miberia.AnsiSql.AST.SqlNameList)
		/// </summary>
		public readonly global::Miberia.AnsiSql.AST.SqlNameList ColumnsList;

		/// <summary>
		/// Contains the <see cref="OraTableSubpartitioningClause"/> slot <see cref="OraTableSubpartitioningClause.Rpar" /> (global::Miberia.AnsiSql.AST.SqlPunctuator)
		/// </summary>
		public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Rpar;

		/// <summary>
		/// Gets the <see cref="Zenletia.Common.AST.Compound" /> type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.TableSubpartitioningClause;

		/// <summary>
		/// Fills the <see cref="Compound" /> content for a given <paramref name="index" /> in the <paramref name="slot" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 5 mirror declaration order and must agree with SlotCount, Replace,
			// WriteChildren and CreateObject; any other index throws ArgumentException.
			switch (index)
			{
				case 0: {return slot.Fill(Subpartition);}
				case 1: {return slot.Fill(By);}
				case 2: {return slot.Fill(Keyword);}
				case 3: {return slot.Fill(Lpar);}
				case 4: {return slot.Fill(ColumnsList);}
				case 5: {return slot.Fill(Rpar);}
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Gets the number of potential child slots, filled or not.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		/// <summary>
		/// Created on the first read of Factory and reused for later reads.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraTableSubpartitioningClause, Builder> Factory
		{
			get
			{
				return factory = factory ?? new NodeFactory();
			}
		}

		[ExcludeFromCodeCoverage]
		public OraTableSubpartitioningClause Copy(OraHashListRangeKeyword keyword = null, global::Miberia.AnsiSql.AST.SqlNameList columnsList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only Keyword and ColumnsList can be swapped, and passing null for either keeps this
			// node's value. So Copy() with no arguments produces a node with the same six
			// children, made through OraEmit rather than a constructor.
			var copy = OraEmit.Instance.CreateTableSubpartitioningClause(this.Subpartition, this.By, keyword ?? this.Keyword, this.Lpar, columnsList ?? this.ColumnsList, this.Rpar);
			// Records the new node against the given tracker token source before returning it.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with each of the six children passed through the replacer context,
			// in slot order.
			return OraEmit.Instance.CreateTableSubpartitioningClause(
				ctx.Apply(this.Subpartition),
				ctx.Apply(this.By),
				ctx.Apply(this.Keyword),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.ColumnsList),
				ctx.Apply(this.Rpar)
			);
		}

		/// <summary>
		/// Supplies error nodes from a location or from text, and builders seeded with an existing
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraTableSubpartitioningClause, Builder>
		{
			protected override OraTableSubpartitioningClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraTableSubpartitioningClause(ref location);
			}

			protected override OraTableSubpartitioningClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraTableSubpartitioningClause(text);
			}

			public override Builder CreateBuilder(OraTableSubpartitioningClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Provides the serialization methods for <see cref="OraTableSubpartitioningClause" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraTableSubpartitioningClause>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Constant exposed as this serializer's Key.
			/// </summary>
			private const long uniqueKey = 639276723778917754;

			protected override void WriteChildren(OraTableSubpartitioningClause node, SerializerContext ctx)
			{
				// This write order must match the casts and order in CreateObject exactly;
				// swapping two writes would feed a child into the wrong parameter.
				ctx.Write(node.Subpartition);
				ctx.Write(node.By);
				ctx.Write(node.Keyword);
				ctx.Write(node.Lpar);
				ctx.Write(node.ColumnsList);
				ctx.Write(node.Rpar);
			}

			protected override OraTableSubpartitioningClause CreateObject(SerializerContext ctx)
			{
				// Reads the six children in written order and uses the unvalidated storing
				// constructor.
				return new OraTableSubpartitioningClause((OraKeyword)ctx.Read(),(global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),(OraHashListRangeKeyword)ctx.Read(),(global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),(global::Miberia.AnsiSql.AST.SqlNameList)ctx.Read(),(global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraTableSubpartitioningClause>
		{
			/// <summary>
			/// Seeds the keyword and the ColumnsList member from an origin. Subpartition, By and
			/// the punctuators are never held by the builder.
			/// </summary>
			public Builder(OraTableSubpartitioningClause origin = default) : base(origin)
			{
				if (origin != default)
				{
					keyword = origin.Keyword;
					columnsList.Value = origin.ColumnsList;
				}
			}

			public override int TypeId => OraConstants.TableSubpartitioningClause;

			private OraHashListRangeKeyword keyword;
			/// <summary>
			/// Member wrapper for the name list, which can hold a value or a nested builder;
			/// BuildImpl reads it through GetValue.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlNameList> columnsList;

			public OraHashListRangeKeyword Keyword
			{
				get => keyword;
				set
				{
					// Null is refused only without an origin. With an origin, a null keyword makes
					// Copy fall back to the origin's keyword.
					if (Origin == default && value == null)
					{
						throw new System.ArgumentNullException(nameof(value), "Keyword value can't be null.");
					}
					keyword = value;
					SetModified();
				}
			}
			/// <summary>
			/// Unlike Keyword, a null list is refused even when an origin exists; SetValue also
			/// receives this builder.
			/// </summary>
			public global::Miberia.AnsiSql.AST.SqlNameList ColumnsList { get => columnsList.Value; set => columnsList.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnsList value can't be null."), this); }

			/// <summary>
			/// Gets a nested builder of the requested node type for the list from the given
			/// factory, working on the columnsList field by reference.
			/// </summary>
			public TBuilder GetColumnsListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlNameList where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder<global::Miberia.AnsiSql.AST.SqlNameList, TNode, TBuilder>(factory, ref columnsList);
			/// <summary>
			/// Shortcut that uses SqlNameList's own Factory.
			/// </summary>
			public global::Miberia.AnsiSql.AST.SqlNameList.Builder GetColumnsListBuilder() => GetColumnsListBuilder(global::Miberia.AnsiSql.AST.SqlNameList.Factory);
			/// <summary>
			/// Places a ready builder into the member in place of a value.
			/// </summary>
			public void SetColumnsListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlNameList => columnsList.SetBuilder(builder, this);
			/// <summary>
			/// The static lambda returns the columnsList field by reference, so the proxy reaches
			/// this builder's own member rather than a copy of it.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlNameList> GetColumnsListSlot() { return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlNameList>(this, static builder => ref builder.columnsList); }

			protected override OraTableSubpartitioningClause BuildImpl()
			{
				if (Origin != default)
				{
					// With an origin, a keyword that is still null, or a null from GetValue,
					// leaves the origin's value in place through Copy's null fallback.
					return Origin.Copy(keyword, columnsList.GetValue(), CopyTrackerToken);
				}

				// Without an origin, OraEmit gets the keyword, the list and the comments. An
				// ArgumentNullException from it is rethrown as the builder's missing-member
				// exception.
				try
				{
					var node = OraEmit.Instance;
					var builtColumnsList = columnsList.GetValue();
					return node.TableSubpartitioningClause(
						keyword,
						builtColumnsList,
						Comments
					);
				}
				catch(ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
	}
}
