/*
 * Represents a parsed ALTER EXTERNAL TABLE statement as an immutable syntax node holding three
 * keywords, the table name and a comma-separated list of alter actions. The internal constructors
 * check that every child is non-null before storing it, while the error and raw-text constructors
 * build nodes without children. GetSlot, the Serializer and Replace all walk the same five
 * children in the same order. The nested Builder collects an edited table name or action list and
 * produces a new node, either by copying an origin node or by emitting a fresh one.
 * CodeUnitCategory reports "OUT OF SCOPE" when any action flags itself that way.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.GP.Sql.Ast
{
	/// <summary>
	/// Greenplum ALTER EXTERNAL TABLE statement
	/// </summary>
	[GrammarElement("ALTER EXTERNAL TABLE")]
	[Category("DDL")]
	public class GPAlterExternalTable : SqlAlterStatement, IGPAst, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword External;
		public readonly SqlKeyword Table;
		public readonly SqlName TableName;
		public readonly Sequence<SqlAlterTableAction, SqlComma> AlterTableAction;
		public const string NodeName = "AlterExternalTable";

		/// <summary>
		/// The static initializer reads GPLanguageServices.InitToken before any instance exists,
		/// and every constructor reads this field again.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = GPLanguageServices.InitToken;

		public override ElementKind GetElementKind() => ElementKind.AlterExternalTable;

		public ISqlName GetName() => TableName;

		/// <summary>
		/// Error nodes are never out of scope. Otherwise the result is true if at least one action
		/// implements ISqlOutOfScopeFlagger with its flag set. An empty action list gives false.
		/// </summary>
		private bool IsOutOfScope()
		{
			if (IsError)
			{
				return false;
			}

			return AlterTableAction.Any(action => action is ISqlOutOfScopeFlagger flagger && flagger.IsOutOfScope);
		}

		/// <summary>
		/// The validation call either throws or returns true, so the ternary always passes alter
		/// through unchanged.
		/// </summary>
		internal GPAlterExternalTable(SqlKeyword alter, SqlKeyword external, SqlKeyword table, SqlName tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction) :
			this(MemberValidation(alter, external, table, tableName, alterTableAction) ? alter : null, external, table, tableName, alterTableAction, 0)
		{
		}
		/// <summary>
		/// Only the first null member in declaration order is reported. For example, if both
		/// external and table are null, the exception names "External".
		/// </summary>
		static bool MemberValidation(SqlKeyword alter, SqlKeyword external, SqlKeyword table, SqlName tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction)
		{
			var _nullMember_ = (alter == null ? "Alter" : null) ?? (external == null ? "External" : null) ?? (table == null ? "Table" : null) ?? (tableName == null ? "TableName" : null) ?? (alterTableAction == null ? "AlterTableAction" : null);
			if (_nullMember_ != null)
			{
				throw new ArgumentNullException(_nullMember_, "GPAlterExternalTable must not contain null members.");
			}

			return true;
		}
		/// <summary>
		/// The int parameter only selects this overload, which stores the children without
		/// validation. Serializer.CreateObject uses this path.
		/// </summary>
		protected GPAlterExternalTable (SqlKeyword alter, SqlKeyword external, SqlKeyword table, SqlName tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction, int __filler) : base(0)
		{ 
_ = InitToken;
Alter = alter;

External = external;

Table = table;

TableName = tableName;

AlterTableAction = alterTableAction;


		}
		/// <summary>
		/// This overload validates the children and then records the source location through the
		/// protected constructor.
		/// </summary>
		internal GPAlterExternalTable (SqlKeyword alter, SqlKeyword external, SqlKeyword table, SqlName tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alter, external, table, tableName, alterTableAction) ? alter : null,  external, table, tableName, alterTableAction)
		{
		}
		protected GPAlterExternalTable(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword external, SqlKeyword table, SqlName tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction) : base(ref locationInfo, false)
		{ 
_ = InitToken;
Alter = alter;

External = external;

Table = table;

TableName = tableName;

AlterTableAction = alterTableAction;


		}
		/// <summary>
		/// Builds a node with no children, marked as an error or not as the caller chooses.
		/// </summary>
		protected GPAlterExternalTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{ 
_ = InitToken;
		}
		protected internal GPAlterExternalTable(Sequence<PlainAtom> text) : base(text)
		{ 
_ = InitToken;
		}
		protected internal GPAlterExternalTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ 
_ = InitToken;
		}
		protected GPAlterExternalTable(PlainAtom node) : base(node)
		{ 
_ = InitToken;
		}

	
     	protected override int AstType
	{
		    	get { return GPConstants.AlterExternalTable; }
	}

		/// <summary>
		/// The indices 0 to 4 must match SlotCount and the order used by Serializer.WriteChildren
		/// and CreateObject. Index 4 lets the sequence fill the slot itself.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Alter);

				case 1: return slot.Fill(External);

				case 2: return slot.Fill(Table);

				case 3: return slot.Fill(TableName);

				case 4: return AlterTableAction.Fill(ref slot);

				default: throw new ArgumentException("Index out of bounds");
			}
		}
        protected override int SlotCount { get { return 5; } }

		/// <summary>
		/// The factory is created on first access and then cached in the static factory field.
		/// </summary>
		public static Factory<GPAlterExternalTable, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// A null argument keeps the current value, so these parameters cannot clear a member. The
		/// three keywords always come from this node. The copy is then registered through TrackCopy
		/// with the given token source.
		/// </summary>
		public GPAlterExternalTable Copy(SqlName tableName = null, Sequence<SqlAlterTableAction, SqlComma> alterTableAction = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			GPAlterExternalTable copy = GPEmit.Instance.CreateAlterExternalTable(Alter, External, Table, tableName ?? TableName, alterTableAction ?? AlterTableAction);
			this.TrackCopy(copy, trackerTokenSource); return copy;
		}

		/// <summary>
		/// Unlike Copy, this passes every child, including the keywords, through the replacer
		/// context.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx) => GPEmit.Instance.CreateAlterExternalTable(ctx.Apply(Alter), ctx.Apply(External), ctx.Apply(Table), ctx.Apply(TableName), ctx.Apply(AlterTableAction));
		static NodeFactory factory;
		/// <summary>
		/// This is the serializer's Key, and it identifies this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723827822514;
		public override LanguageServices Services => GPLanguageServices.Instance;

		#region Factory
		private class NodeFactory : Factory<GPAlterExternalTable, Builder>
		{
			protected override GPAlterExternalTable CreateErrorNode(ref LocationInfo location)
			{
				return new GPAlterExternalTable(ref location);
			}
			protected override GPAlterExternalTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPAlterExternalTable(text);
			}
			public override Builder CreateBuilder(GPAlterExternalTable node)
			{
				return new Builder(node);
			}
		}
		#endregion Factory

		#region Serializer
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPAlterExternalTable>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must stay identical to the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(GPAlterExternalTable node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.External);
				ctx.Write(node.Table);
				ctx.Write(node.TableName);
				node.AlterTableAction.Serialize(ctx);
			}

			protected override GPAlterExternalTable CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads consume the children in the
				// order WriteChildren wrote them.
				return new GPAlterExternalTable((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<SqlAlterTableAction, SqlComma>.Read(ctx), 0);
			}
		}
		#endregion Serializer
		public string CodeUnitCategory => (IsOutOfScope()) ? "OUT OF SCOPE" : "TABLE";
		#region Builder
		public class Builder : CompoundBuilder<GPAlterExternalTable>
		{
									/// <summary>
									/// The keywords are not held here, because BuildImpl takes them
									/// from Origin or lets GPEmit produce them.
									/// </summary>
									private Member<SqlName> tableName;
			private Sequence<SqlAlterTableAction, SqlComma> alterTableAction;
			private SequenceBuilder<SqlAlterTableAction, SqlComma> alterTableActionBuilder;

			/// <summary>
			/// With an origin, the builder starts from that node's table name and action list.
			/// Without one, both start empty.
			/// </summary>
			public Builder(GPAlterExternalTable origin = null) : base(origin)
			{
				if (origin != null)
				{
					tableName.Value = origin.TableName;
					alterTableAction = origin.AlterTableAction;
				}
			}  				

			public override int TypeId => GPConstants.AlterExternalTable;


			public SqlName TableName
			{
				get
				{
					return tableName.Value;
				}
				set
				{
					// The name is required, so null is rejected here rather than at build time.
					if (value == null) throw new ArgumentNullException("value", "TableName value can't be null.");
					tableName.SetValue(value, this);
				}
			}
	
			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableName);
			}

			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				tableName.SetBuilder(builder, this);
			}
			/// <summary>
			/// Returns a proxy bound by reference to the tableName member of this builder.
			/// </summary>
			public MemberProxy<SqlName> GetTableNameSlot()
            {
				return CreateMemberProxy(this, b => ref b.tableName);
			}
							/// <summary>
			/// Gets the builder for the parent node's child list.
			/// If the child list was not built before, 
			/// new builder is instantiated and the child list is copied to it.
			/// </summary>
			public SequenceBuilder<SqlAlterTableAction, SqlComma> AlterTableActionBuilder
			{
				get
				{
					return alterTableActionBuilder ?? (alterTableActionBuilder = CreateSequenceBuilder<SqlAlterTableAction, SqlComma>(alterTableAction));
				}
			}

			/// <summary>
			/// Gets or sets the child nodes of the parent node.
			/// </summary>
			public Sequence<SqlAlterTableAction, SqlComma> AlterTableAction
			{
				get
				{
					return alterTableAction;
				}
				set
				{ 
					// The setter drops any pending sequence builder, so the assigned sequence wins
					// at build time. Reading AlterTableActionBuilder afterwards starts a new
					// builder from this value.
					alterTableAction = value;
					SetModified();
					alterTableActionBuilder = null;
				}
			}

			/// <summary>
			/// A pending sequence builder takes precedence over the stored alterTableAction.
			/// </summary>
			protected override GPAlterExternalTable BuildImpl()
			{
				if (Origin != null)
				{
					// If tableName holds no value, Copy falls back to the origin's name.
					return Origin.Copy(tableName.GetValue(), alterTableActionBuilder?.Build() ?? alterTableAction, CopyTrackerToken);
				}
				else{
					try 
					{
						return GPEmit.Instance.AlterExternalTable(tableName.GetValue(), alterTableActionBuilder?.Build() ?? alterTableAction, Comments);

					} 
					catch(ArgumentNullException ex)
					{
						// A null member reported by GPEmit is rethrown as the builder's
						// missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}

		}
		#endregion Builder
	}
}
