/*
 * Defines a syntax-tree node for the column part of an ALTER statement, adding an optional
 * IfExists child to the inherited SqlAlterColumnDefinition. The node has five child slots in a
 * fixed order: AlterModify, Column, IfExists, ColumnName, AlterColumnAction. That same order is
 * used by GetSlot, by Serializer when it writes and reads, and by Replace. New nodes come from
 * BQEmit, from Copy, or from the nested Builder, which can either edit an existing node (its
 * Origin) or build a new one. The nested NodeFactory and Serializer supply error nodes, builders
 * and serialization to the shared AST framework.
 */
using System;
using System.CodeDom.Compiler;


using Zenletia.Common.AST;

using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// Node type; the four children other than IfExists are stored and validated by the base class
	/// constructors this class chains to.
	/// </summary>
	public class BQAlterColumnDefinition : SqlAlterColumnDefinition
	{
		/// <summary>
		/// Creates a NodeFactory on first access and caches it in the static factory field; later
		/// calls return the cached instance.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new static Zenletia.Common.AST.Factory<BQAlterColumnDefinition,BQAlterColumnDefinition.Builder> Factory
		{
			get
			{
				return BQAlterColumnDefinition.factory ?? (BQAlterColumnDefinition.factory = new BQAlterColumnDefinition.NodeFactory());
			}
		}

		/// <summary>Constant value representation of the NodeName constant</summary>
		public new const string NodeName = "AlterColumnDefinition";

		/// <summary>
		/// The attribute names Column, which is the slot just before IfExists in the child order
		/// used below.
		/// </summary>
		[Zenletia.Common.AST.Compound.AfterAttribute("Column")]
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> IfExists;


		/// <summary>
		/// Public entry point for construction: it runs MemberValidation before chaining to the
		/// protected constructor. The conditional always yields alterModify, because
		/// MemberValidation either returns true or throws, so it exists only to make the check run
		/// first.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal BQAlterColumnDefinition(Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> column, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction) : this(MemberValidation(alterModify, columnName, alterColumnAction) ? alterModify : null, column, ifExists, columnName, alterColumnAction, 0)
		{
		}

		/// <summary>
		/// Checks the three required children in a fixed order and reports only the first null one.
		/// For example, if both alterModify and columnName are null, the exception names
		/// "AlterModify". Column and ifExists are Option values and are not checked.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify, Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction)
		{
			string strA;
			if (alterModify == null)
			{
				strA = "AlterModify";
			} else
			{
				if (columnName == null)
				{
					strA = "ColumnName";
				} else
				{
					if (alterColumnAction == null)
					{
						strA = "AlterColumnAction";
					} else
					{
						strA = null;
					}
				}
			}
			// A non-null strA means one of the checks above failed, and it holds the name of the
			// missing member.
			if (strA != null)
			{
				throw new  System.ArgumentNullException(strA, "BQAlterColumnDefinition must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Performs no null checks. The __filler parameter only makes this signature differ from
		/// the validating internal one. Serializer.CreateObject calls this constructor directly
		/// with 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQAlterColumnDefinition(Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> column, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction, int __filler) : base(alterModify, column, columnName, alterColumnAction, 0)
		{
			// Reading InitToken makes the static constructor run, and that in turn reads
			// BQLanguageServices.InitToken before any instance is used. Every constructor repeats
			// this line.
			var _ = BQAlterColumnDefinition.InitToken;
			this.IfExists = ifExists;
		}

		/// <summary>
		/// Same as the first internal constructor, but also takes source location information,
		/// which is passed by reference to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal BQAlterColumnDefinition(Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> column, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alterModify, columnName, alterColumnAction) ? alterModify : null, column, ifExists, columnName, alterColumnAction)
		{
		}

		/// <summary>
		/// Non-validating counterpart that carries location information; the validating constructor
		/// above chains to it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQAlterColumnDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> column, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction) : base(ref locationInfo, alterModify, column, columnName, alterColumnAction)
		{
			var _ = BQAlterColumnDefinition.InitToken;
			this.IfExists = ifExists;
		}

		/// <summary>
		/// Error-node constructor. No children are set, so IfExists keeps its default value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQAlterColumnDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var _ = BQAlterColumnDefinition.InitToken;
		}

		/// <summary>
		/// Builds an error node from raw text; NodeFactory.CreateErrorNode(text) uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal BQAlterColumnDefinition(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
			var _ = BQAlterColumnDefinition.InitToken;
		}

		/// <summary>
		/// Builds an error node from a location only, passing isError as true;
		/// NodeFactory.CreateErrorNode(location) uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal BQAlterColumnDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var _ = BQAlterColumnDefinition.InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQAlterColumnDefinition(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
			var _ = BQAlterColumnDefinition.InitToken;
		}

		/// <summary>
		/// Returns the same constant as Builder.TypeId, which links the node kind to its builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{ 
			get
			{
				return BQConstants.AlterColumnDefinition;
			}
		}

		/// <summary>
		/// Fills slot with the child at index 0 to 4, following the order given at the top of the
		/// file. The Option children (1 and 2) fill the slot through their own Fill method;
		/// required children go through slot.Fill. Any other index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch(index)
			{
				case 0:
				{
					return slot.Fill(this.AlterModify);
				}
				case 1:
				{
					return this.Column.Fill(ref slot);
				}
				case 2:
				{
					return this.IfExists.Fill(ref slot);
				}
				case 3:
				{
					return slot.Fill(this.ColumnName);
				}
				case 4:
				{
					return slot.Fill(this.AlterColumnAction);
				}
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Must match the number of cases in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{ 
			get
			{
				return 5;
			}
		}

		/// <summary>
		/// Gives the framework error nodes and builders for this type; the Factory property returns
		/// the one cached instance.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<BQAlterColumnDefinition,BQAlterColumnDefinition.Builder>
		{
			protected override BQAlterColumnDefinition CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new BQAlterColumnDefinition(ref location);
			}

			protected override BQAlterColumnDefinition CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new BQAlterColumnDefinition(text);
			}

			public override BQAlterColumnDefinition.Builder CreateBuilder(BQAlterColumnDefinition node)
			{
				return new BQAlterColumnDefinition.Builder(node);
			}

		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so a composition container can discover
		/// it without a direct reference.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<BQAlterColumnDefinition>
		{
			/// <summary>
			/// Returns the uniqueKey constant declared at the end of this class.
			/// </summary>
			public override long Key
			{
				 get
				 { 
					return BQAlterColumnDefinition.uniqueKey;
				}
			}

			/// <summary>
			/// Writes the children in slot order. CreateObject must read them back in exactly this
			/// order, so reordering one side breaks round-tripping.
			/// </summary>
			protected override void WriteChildren(BQAlterColumnDefinition node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<Miberia.AnsiSql.AST.SqlAlterModifyKeyword>(node.AlterModify);
				node.Column.Serialize(ctx);
				node.IfExists.Serialize(ctx);
				ctx.Write<Miberia.AnsiSql.AST.SqlName>(node.ColumnName);
				ctx.Write<Miberia.AnsiSql.AST.SqlAlterColumnAction>(node.AlterColumnAction);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them and uses the non-validating
			/// constructor, so a null read back for a required child is not rejected here.
			/// </summary>
			protected override BQAlterColumnDefinition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new BQAlterColumnDefinition((Miberia.AnsiSql.AST.SqlAlterModifyKeyword)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), (Miberia.AnsiSql.AST.SqlAlterColumnAction)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Mutable builder. With an origin it edits a copy of that node; without one it assembles a
		/// new node through BQEmit.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<BQAlterColumnDefinition>
		{
			/// <summary>
			/// Copies each child of origin into the builder. Column is kept as a bool? flag (true
			/// when the keyword is present) rather than as the keyword node. IfExists is copied
			/// only when it is present, so an absent IfExists leaves the member at its default.
			/// </summary>
			public Builder(BQAlterColumnDefinition origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.alterModify = origin.AlterModify;
					if (origin.Column.HasValue)
					{
						this.column = new bool?(origin.Column.HasValue);
					}
					if (origin.IfExists.HasValue)
					{
						this.ifExists.Value = origin.IfExists.Value;
					}
					this.columnName.Value = origin.ColumnName;
					this.alterColumnAction.Value = origin.AlterColumnAction;
				}
			}

			public override int TypeId
			{ 
				get
				{
					return BQConstants.AlterColumnDefinition;
				}
			}

			/// <summary>
			/// Plain field rather than a Member, so there are no nested-builder or slot methods for
			/// AlterModify.
			/// </summary>
			private Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify;
			public Miberia.AnsiSql.AST.SqlAlterModifyKeyword AlterModify
			{ 
				get
				{
					return this.alterModify;
				}
				// Null is allowed only when editing an origin; in BuildImpl a null is then passed
				// to Copy, which keeps the origin's AlterModify.
				set
				{
					if (this.Origin == null && value == null)
					{
						throw new System.ArgumentNullException("value", "AlterModify value can't be null.");
					}
					this.alterModify = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// True means the COLUMN keyword is present and false means it is absent. When editing,
			/// null makes Copy keep the origin's Column.
			/// </summary>
			private bool? column;
			public bool? Column
			{ 
				get
				{
					return this.column;
				}
				set
				{
					this.column = value;
					this.SetModified();
				}
			}

			
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists;
			public Miberia.AnsiSql.AST.SqlIfNotExists IfExists
			{ 
				get
				{
					return this.ifExists.Value;
				}
				// Unlike ColumnName and AlterColumnAction, this setter has no null check, because
				// IfExists is optional.
				set
				{
					this.ifExists.SetValue(value, this);
				}
			}

			/// <summary>
			/// Returns a nested builder for IfExists made by factory. In BuildImpl its result takes
			/// priority over the stored value.
			/// </summary>
			public TBuilder GetIfExistsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<Miberia.AnsiSql.AST.SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
			}

			public void SetIfExistsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
			{
				this.ifExists.SetBuilder(builder, this);
			}

			/// <summary>
			/// Creates the shared accessor once, stores it in MemberAccessors.IfExistsAccessor, and
			/// reuses it for every builder.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfExistsSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<BQAlterColumnDefinition.Builder, Miberia.AnsiSql.AST.SqlIfNotExists>(this, BQAlterColumnDefinition.Builder.MemberAccessors.IfExistsAccessor ?? (BQAlterColumnDefinition.Builder.MemberAccessors.IfExistsAccessor = new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlIfNotExists, BQAlterColumnDefinition.Builder>(BQAlterColumnDefinition.Builder.MemberAccessors.Instance.IfExistsMember)));
			}

			
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> columnName;
			public Miberia.AnsiSql.AST.SqlName ColumnName
			{ 
				get
				{
					return this.columnName.Value;
				}
				// Null is rejected even when an origin exists, so ColumnName cannot be cleared
				// through the builder.
				set
				{
					this.columnName.SetValue(value ?? throw  new System.ArgumentNullException("value", "ColumnName value can't be null."), this);
				}
			}

			
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.columnName);
			}


			public void SetColumnNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
			{
				this.columnName.SetBuilder(builder, this);
			}


			/// <summary>
			/// Same lazy-caching pattern as GetIfExistsSlot, using ColumnNameAccessor.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetColumnNameSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<BQAlterColumnDefinition.Builder, Miberia.AnsiSql.AST.SqlName>(this, BQAlterColumnDefinition.Builder.MemberAccessors.ColumnNameAccessor ?? (BQAlterColumnDefinition.Builder.MemberAccessors.ColumnNameAccessor = new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlName, BQAlterColumnDefinition.Builder>(BQAlterColumnDefinition.Builder.MemberAccessors.Instance.ColumnNameMember)));
			}

			
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlAlterColumnAction> alterColumnAction;
			public Miberia.AnsiSql.AST.SqlAlterColumnAction AlterColumnAction
			{ 
				get
				{
					return this.alterColumnAction.Value;
				}
				// Null is rejected even when an origin exists, just as in ColumnName.
				set
				{
					this.alterColumnAction.SetValue(value ?? throw  new System.ArgumentNullException("value", "AlterColumnAction value can't be null."), this);
				}
			}

			
			public TBuilder GetAlterColumnActionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlAlterColumnAction where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<Miberia.AnsiSql.AST.SqlAlterColumnAction, TNode, TBuilder>(factory, ref this.alterColumnAction);
			}


			public void SetAlterColumnActionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlAlterColumnAction
			{
				this.alterColumnAction.SetBuilder(builder, this);
			}


			/// <summary>
			/// Same lazy-caching pattern, using AlterColumnActionAccessor.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlAlterColumnAction> GetAlterColumnActionSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<BQAlterColumnDefinition.Builder, Miberia.AnsiSql.AST.SqlAlterColumnAction>(this, BQAlterColumnDefinition.Builder.MemberAccessors.AlterColumnActionAccessor ?? (BQAlterColumnDefinition.Builder.MemberAccessors.AlterColumnActionAccessor = new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlAlterColumnAction, BQAlterColumnDefinition.Builder>(BQAlterColumnDefinition.Builder.MemberAccessors.Instance.AlterColumnActionMember)));
			}

			/// <summary>
			/// For IfExists, a nested builder's Build result is used when one is set; otherwise the
			/// stored value is used.
			/// </summary>
			protected override BQAlterColumnDefinition BuildImpl()
			{
				// When editing, IfExists is always passed to Copy as a present Option, so the
				// builder's IfExists value replaces the origin's instead of being kept. Null
				// values for AlterModify or Column fall back to the origin's values in Copy.
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.alterModify, this.column, new Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>?(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlIfNotExists>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>) this.ifExists.Builder)?.Build() ?? this.ifExists.Value)), this.columnName.GetValue(), this.alterColumnAction.GetValue(), this.CopyTrackerToken);
				}
				// BQEmit.AlterColumnDefinition takes its arguments in a different order from the
				// slot order: the three required children first, then column, ifExists and the
				// builder's comments.
				try
				{
					return BQEmit.Instance.AlterColumnDefinition(this.alterModify, this.columnName.GetValue(), this.alterColumnAction.GetValue(), this.column, ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>) this.ifExists.Builder)?.Build() ?? this.ifExists.Value, this.Comments);
				} catch (System.ArgumentNullException exception){
					throw this.GetMissingMemberException(exception);
				}
			}

			/// <summary>
			/// Holds the lazily created accessors and ref-returning methods. The ref returns let a
			/// MemberProxy reach the builder's private Member fields themselves.
			/// </summary>
			internal sealed class MemberAccessors
			{
				public static Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlIfNotExists, BQAlterColumnDefinition.Builder> IfExistsAccessor;
				public static Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlName, BQAlterColumnDefinition.Builder> ColumnNameAccessor;
				public static Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlAlterColumnAction, BQAlterColumnDefinition.Builder> AlterColumnActionAccessor;
				public static readonly BQAlterColumnDefinition.Builder.MemberAccessors Instance = new BQAlterColumnDefinition.Builder.MemberAccessors();

				internal ref Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlIfNotExists> IfExistsMember(BQAlterColumnDefinition.Builder builder)
				{
					return ref builder.ifExists;
				}

				internal ref Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> ColumnNameMember(BQAlterColumnDefinition.Builder builder)
				{
					return ref builder.columnName;
				}

				internal ref Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlAlterColumnAction> AlterColumnActionMember(BQAlterColumnDefinition.Builder builder)
				{
					return ref builder.alterColumnAction;
				}
			}
		}
		/// <summary>
		/// Set only by the static constructor; constructors read it so that initialization happens
		/// first.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		private static BQAlterColumnDefinition.NodeFactory factory;

		/// <summary>
		/// A null argument keeps the current child. For column, true gives the COLUMN keyword,
		/// false gives an empty Option, and null keeps the current one. For example, Copy(column:
		/// false) returns a node that is identical except that the keyword is removed. ifExists is
		/// a nullable Option: null keeps the current value, while any value, even an empty Option,
		/// replaces it. TrackCopy then records the copy using trackerTokenSource.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new BQAlterColumnDefinition Copy(Miberia.AnsiSql.AST.SqlAlterModifyKeyword alterModify = null, bool? column = null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExists = null, Miberia.AnsiSql.AST.SqlName columnName = null , Miberia.AnsiSql.AST.SqlAlterColumnAction alterColumnAction = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = BQEmit.Instance.CreateAlterColumnDefinition((((alterModify == null ? this.AlterModify : alterModify))), (column.HasValue ? (column.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Column : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty) : Column), (ifExists.HasValue ? ifExists.Value : IfExists), (((columnName == null ? this.ColumnName : columnName))), (((alterColumnAction == null ? this.AlterColumnAction : alterColumnAction))));
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Applies ctx to each child in slot order and builds a new node from the results through
		/// BQEmit.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return  BQEmit.Instance.CreateAlterColumnDefinition(ctx.Apply<Miberia.AnsiSql.AST.SqlAlterModifyKeyword>(this.AlterModify), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Column), ctx.Apply<Miberia.AnsiSql.AST.SqlIfNotExists>(this.IfExists), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(this.ColumnName), ctx.Apply<Miberia.AnsiSql.AST.SqlAlterColumnAction>(this.AlterColumnAction));
		}

		/// <summary>
		/// Returns the BQ language services, linking this node to the same BQLanguageServices whose
		/// InitToken the static constructor reads.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services
		{ 
			get
			{
				return BQLanguageServices.Instance;
			}
		}

		/// <summary>
		/// An explicit static constructor runs exactly when the type is first used, which is the
		/// moment the InitToken reads in the constructors rely on.
		/// </summary>
		static BQAlterColumnDefinition()
		{
			InitToken = BQLanguageServices.InitToken;
		}
		/// <summary>
		/// The key that Serializer.Key reports for this node type.
		/// </summary>
		private const long uniqueKey = 639276723729953813L;
	}
}
