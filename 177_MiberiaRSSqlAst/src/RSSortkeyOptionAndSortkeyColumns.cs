/*
 * Defines the SORTKEY table option node for the RS SQL syntax tree: an abstract base that holds
 * the SORTKEY keyword, and a concrete variant that adds an optional RSCompoundInterleavedKeyword
 * and a column name list. Every member field is readonly. Copy, Replace and the nested Builder
 * create new nodes through RSEmit.Instance instead of changing existing ones. Children are ordered
 * CompoundOrInterleaved, Sortkey, ColumnList, and GetSlot, the serializer's WriteChildren and
 * CreateObject must keep that same order. The internal constructors reject a null Sortkey or
 * ColumnList, while the serializer and error constructors skip that check.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using BridgeConstants = Miberia.AnsiSql.AST.SqlConstants;

namespace Miberia.RS.Sql.Ast
{
	/// <summary>Sortkey Option.</summary>
	[CategoryAttribute("DDL Content", true, false),
	GrammarElementAttribute("SORTKEY", true, false)]
	public abstract class RSSortkeyOption : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, IRSAst, ISqlViewSpecification
	{
		/// <summary>
		/// Shared by every variant; the error, text and atom constructors leave it null.
		/// </summary>
		public readonly RSKeyword Sortkey;

		/// <summary>
		/// Each constructor reads this field and discards the value; the static constructor fills
		/// it from RSLanguageServices.InitToken.
		/// </summary>
		private static readonly Nil InitToken;

		public const string NodeName = "SortkeyOption";

		/// <summary>Creates a clone of this instance.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSSortkeyOption Copy(ICopyTrackerTokenSource trackerTokenSource = null) => CopySortkeyOption(trackerTokenSource);

		/// <summary>
		/// Each concrete subclass supplies the clone, so Copy on the abstract type returns a copy
		/// of the right concrete type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected abstract RSSortkeyOption CopySortkeyOption(ICopyTrackerTokenSource trackerTokenSource);

		/// <summary>Initialize a RSSortkeyOption node with the specified <p>sortkey</p>.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSSortkeyOption(RSKeyword sortkey, int __filler) : base(0)
		{
			// The int __filler argument only gives this constructor a distinct signature; base
			// receives 0 and sortkey is stored without a null check.
			_ = InitToken;
			Sortkey = sortkey;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSSortkeyOption(ref LocationInfo locationInfo, RSKeyword sortkey) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Sortkey = sortkey;
		}

		/// <summary>
		/// Error node: isError is passed to the base, and Sortkey stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSSortkeyOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds the node from raw atoms; Sortkey stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSSortkeyOption(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Same as the isError overload, with isError fixed to true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSSortkeyOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSSortkeyOption(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return RSLanguageServices.Instance; } }

		static RSSortkeyOption()
		{
			InitToken = RSLanguageServices.InitToken;
		}
	}

	/// <summary>Sortkey Columns Option.</summary>
	public class RSSortkeyColumns : RSSortkeyOption
	{
		public const string NodeName = "SortkeyColumns";
		
		/// <summary>
		/// The position attributes put this optional member first and ColumnList after the
		/// inherited Sortkey, which matches the slot order in GetSlot.
		/// </summary>
		[Compound.First]
		public readonly Option<RSCompoundInterleavedKeyword> CompoundOrInterleaved;

		[Compound.After("Sortkey")]
		public readonly SqlColumnNameList ColumnList;

		/// <summary>
		/// Checks Sortkey before ColumnList, so when both are null the exception names Sortkey. It
		/// returns true only so that it can sit inside a constructor-chaining expression.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(RSKeyword sortkey, SqlColumnNameList columnList)
		{
			string whoIsNull = sortkey is null ? "Sortkey" : columnList is null ? "ColumnList" : null;
			if (whoIsNull != null)
				throw new ArgumentNullException(whoIsNull, "RSSortkeyColumns must not contain null members.");
			return true;
		}

		/// <summary>Initialize a RSSortkeyColumns node.</summary>
		[ExcludeFromCodeCoverage]
		internal RSSortkeyColumns(Option<RSCompoundInterleavedKeyword> compoundOrInterleaved, RSKeyword sortkey, SqlColumnNameList columnList) : this(MemberValidation(sortkey, columnList) ? compoundOrInterleaved : default, sortkey, columnList, 0) { }

		/// <summary>
		/// As in the overload above, validation runs in the argument list of the this(...) call, so
		/// a null member throws before any base constructor runs. The ternary always yields
		/// compoundOrInterleaved, because MemberValidation either throws or returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSSortkeyColumns(Option<RSCompoundInterleavedKeyword> compoundOrInterleaved, RSKeyword sortkey, SqlColumnNameList columnList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sortkey, columnList) ? compoundOrInterleaved : default, sortkey, columnList) { }

		/// <summary>
		/// Unchecked path, reached after MemberValidation and from the serializer's CreateObject;
		/// __filler is ignored.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSSortkeyColumns(Option<RSCompoundInterleavedKeyword> compoundOrInterleaved, RSKeyword sortkey, SqlColumnNameList columnList, int __filler) : base(sortkey, 0)
		{
			CompoundOrInterleaved = compoundOrInterleaved;
			ColumnList = columnList;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSSortkeyColumns(ref LocationInfo locationInfo, Option<RSCompoundInterleavedKeyword> compoundOrInterleaved, RSKeyword sortkey, SqlColumnNameList columnList) : base(ref locationInfo, sortkey)
		{
			CompoundOrInterleaved = compoundOrInterleaved;
			ColumnList = columnList;
		}

		/// <summary>
		/// Error node: all three members keep their default values.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSSortkeyColumns(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSSortkeyColumns(Sequence<PlainAtom> text)
			: base(text)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSSortkeyColumns(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSSortkeyColumns(PlainAtom node)
			: base(node) { }

		/// <summary>
		/// The Builder's TypeId returns the same RSConstants value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => RSConstants.SortkeyColumns;

		/// <summary>
		/// Slot 0 is the optional keyword, filled through the option itself. Slot 1 is Sortkey and
		/// slot 2 is ColumnList. Any other index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) => index switch
		{	
			0 => CompoundOrInterleaved.Fill(ref slot),
			1 => slot.Fill((Atom)Sortkey),
			2 => slot.Fill((ICompound)ColumnList),
			_ => throw new System.ArgumentException("Index out of bounds")
		};

		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Supplies error nodes and builders for the public Factory property.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSSortkeyColumns, RSSortkeyColumns.Builder>
		{
			protected override RSSortkeyColumns CreateErrorNode(ref LocationInfo location) =>
				new RSSortkeyColumns(ref location);

			protected override RSSortkeyColumns CreateErrorNode(Sequence<PlainAtom> text) =>
				new RSSortkeyColumns(text);

			public override RSSortkeyColumns.Builder CreateBuilder(RSSortkeyColumns node) =>
				new RSSortkeyColumns.Builder(node);
		}

		private static NodeFactory factory;
		/// <summary>
		/// Created on first access, then cached in factory.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<RSSortkeyColumns, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Passing only the tracker argument keeps all three members unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override RSSortkeyOption CopySortkeyOption(ICopyTrackerTokenSource trackerTokenSource) =>
			Copy(trackerTokenSource: trackerTokenSource);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSSortkeyColumns Copy(Option<RSCompoundInterleavedKeyword>? compoundOrInterleaved = null, SqlColumnNameList columnList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means keep the current value, and Sortkey always comes from this
			// node. Example: Copy(columnList: other) keeps CompoundOrInterleaved and Sortkey and
			// replaces only ColumnList.
			RSSortkeyColumns result = RSEmit.Instance.CreateSortkeyColumns(compoundOrInterleaved.HasValue ? compoundOrInterleaved.Value : CompoundOrInterleaved, Sortkey, columnList ?? ColumnList);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer context to each of the three members and rebuilds through the
		/// emitter.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			RSEmit.Instance.CreateSortkeyColumns(ctx.Apply(CompoundOrInterleaved), ctx.Apply(Sortkey), ctx.Apply(ColumnList));

		/// <summary>
		/// Returned as Key by the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639276723833012327L;
		
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<RSSortkeyColumns>
		{
			public override long Key => RSSortkeyColumns.uniqueKey;

			/// <summary>
			/// Writes the members in slot order; CreateObject reads them back in this same order.
			/// </summary>
			protected override void WriteChildren(RSSortkeyColumns node, SerializerContext ctx) {
				node.CompoundOrInterleaved.Serialize(ctx);
				ctx.Write(node.Sortkey);
				ctx.Write(node.ColumnList);
			}

			/// <summary>
			/// Uses the __filler constructor, so deserialized nodes skip MemberValidation.
			/// </summary>
			protected override RSSortkeyColumns CreateObject(SerializerContext ctx) =>
				new RSSortkeyColumns(Option<RSCompoundInterleavedKeyword>.Read(ctx), (RSKeyword)ctx.Read(), (SqlColumnNameList)ctx.Read(), 0);
		}

		/// <summary>Builder for Sortkey Columns Option.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSSortkeyColumns>
		{
			/// <summary>
			/// Stays null when the origin has no keyword or when nothing has been set.
			/// </summary>
			private RSCompoundInterleavedKeyword compoundOrInterleaved;
			/// <summary>
			/// Holds either a value or a child builder attached through the ColumnList builder
			/// methods; BuildImpl reads it with GetValue.
			/// </summary>
			private Member<SqlColumnNameList> columnList;

			public Builder(RSSortkeyColumns origin = null) : base(origin) {
				if (origin != null) {
					if (origin.CompoundOrInterleaved.HasValue)
						compoundOrInterleaved = origin.CompoundOrInterleaved.Value;
					columnList.Value = origin.ColumnList;
				}
			}

			public override int TypeId => RSConstants.SortkeyColumns;

			public RSCompoundInterleavedKeyword CompoundOrInterleaved {
				get { return compoundOrInterleaved; }
				set {
					compoundOrInterleaved = value;
					// Marks the builder as changed; the ColumnList setter passes this to SetValue
					// instead.
					SetModified();
				}
			}

			public SqlColumnNameList ColumnList {
				get { return columnList.Value; }
				set {
					// A null value is rejected here rather than at build time.
					columnList.SetValue(value ?? throw new ArgumentNullException("value", "ColumnList value can't be null."), this);
				}
			}	

			public TBuilder GetColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlColumnNameList
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref columnList);
			}

			public SqlColumnNameList.Builder GetColumnListBuilder()
			{
				return GetColumnListBuilder(SqlColumnNameList.Factory);
			}

			public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlColumnNameList
			{
				columnList.SetBuilder(builder, this);
			} 

			public MemberProxy<SqlColumnNameList> GetColumnListSlot()
			{
				// The proxy reaches the field through a static ref-returning lambda, so it works
				// on this builder's own member.
				return CreateMemberProxy(this, static (Builder builder) => ref builder.columnList);
			}

			/// <summary>
			/// With an origin, the node is rebuilt through Copy, which keeps the origin's Sortkey
			/// and records the copy. Without an origin, the emitter builds a new node and receives
			/// no Sortkey argument.
			/// </summary>
			protected override  RSSortkeyColumns BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(compoundOrInterleaved, columnList.GetValue(), CopyTrackerToken);
				try {
					return RSEmit.Instance.SortkeyColumns(compoundOrInterleaved, columnList.GetValue(), Comments);
				} catch (ArgumentNullException e) {
					// Null-argument errors from the emitter are rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
