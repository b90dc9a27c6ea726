/*
 * Models an Oracle ALTER TABLE statement as a syntax-tree node that extends the ANSI one with
 * optional read and write memoptimize clauses and a trailing sequence of post-action items. The
 * internal constructors check the required members and then hand off to protected constructors
 * that store the three new slots, while the base receives the keywords, the table name and the
 * actions. GetSlot, the serializer and Replace all visit the same seven children in one fixed
 * order. Edits go through the nested Builder, whose BuildImpl either copies its origin node
 * through Copy or emits a new node through OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
	#region AlterTableStatement

    [Category("DDL", true)]
    [GrammarElement("ALTER TABLE")]
    public class OraAlterTableStatement : SqlAlterTableStatement, IOraAst
    {
		#region Metadata
		public const string NodeName = "AlterTableStatement";
		#endregion 

		#region Slots
		/// <summary>
		/// These ordering attributes put ReadClause directly after TableName, WriteClause after
		/// ReadClause, and Items at the end, matching the child order used by GetSlot and the
		/// serializer.
		/// </summary>
		[After(nameof(TableName))]
		public readonly Option<OraTableMemoptimize> ReadClause; // memoptimize_read_clause
		[After(nameof(ReadClause))]
		public readonly Option<OraTableMemoptimize> WriteClause;
		
		[Last]
		public readonly Sequence<OraPostAlterTableActionItem> Items;
		#endregion

		/// <summary>
		/// Set by the static constructor from OraLanguageServices.InitToken, so OraLanguageServices
		/// is touched before any instance of this class is created; every constructor reads it
		/// through GC.KeepAlive.
		/// </summary>
		static readonly Nil InitToken;
		static OraAlterTableStatement() { InitToken = OraLanguageServices.InitToken; }
		#region Contructors
		/// <summary>
		/// Runs MemberValidation inside the argument list, so the null check happens before any
		/// base constructor runs; it returns true, so the ternary always passes alter through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterTableStatement(SqlKeyword alter, SqlKeyword table, Sequence<SqlName, SqlComma> tableName, Option<OraTableMemoptimize> readClause, Option<OraTableMemoptimize> writeClause, Sequence<SqlAlterTableAction> alterTableAction, Sequence<OraPostAlterTableActionItem> items) : this(MemberValidation(alter, table, tableName, alterTableAction, items) ? alter : null, table, tableName, readClause, writeClause, alterTableAction, items, default) { }
		/// <summary>
		/// Checks the required members in the order alter, table, tableName, alterTableAction,
		/// items and reports only the first null one; for example, if table and items are both
		/// null, the exception names "Table". The two Option clauses are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage] 
		static bool MemberValidation(SqlKeyword alter, SqlKeyword table, Sequence<SqlName, SqlComma> tableName, Sequence<SqlAlterTableAction> alterTableAction, Sequence<OraPostAlterTableActionItem> items) {
            // A null name here means no missing member has been found yet.
            string paramName = null!;
			{ 
				if (alter == null) {
					paramName = "Alter";
				} else if (table == null) {
					paramName = "Table";
				} else if (tableName == null) {
					paramName = "TableName";
				} else if(alterTableAction == null) {
					paramName = "AlterTableAction";
				} else if (items == null) {
					paramName = "Items";
				}  
				
				  
			}
			// Throws rather than returning false, so callers never reach the null branch of their
			// ternary.
			if (paramName != null) {
				throw new 
				ArgumentNullException(paramName, 
				"OraAlterTableStatement must not contain null members.");
			}

			return true;
		}   
        /// <summary>
        /// Stores the values without validation and passes default as the base constructor's last
        /// argument; the serializer's CreateObject uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterTableStatement(SqlKeyword alter, SqlKeyword table, Sequence<SqlName, SqlComma> tableName, Option<OraTableMemoptimize> readClause, Option<OraTableMemoptimize> writeClause, Sequence<SqlAlterTableAction> alterTableAction, Sequence<OraPostAlterTableActionItem> items, int __filler)
            : base(alter, table, tableName, alterTableAction, default)
        {
            GC.KeepAlive(InitToken);
            this.ReadClause = readClause;
            this.WriteClause = writeClause;
            this.Items = items;
        }  
		/// <summary>
		/// Same validation as the overload above, but the located constructor also carries the
		/// source LocationInfo by reference to the base.
		/// </summary>
		[ExcludeFromCodeCoverage] 
		internal OraAlterTableStatement(SqlKeyword alter, SqlKeyword table, Sequence<SqlName, SqlComma> tableName, Option<OraTableMemoptimize> readClause, Option<OraTableMemoptimize> writeClause, Sequence<SqlAlterTableAction> alterTableAction, Sequence<OraPostAlterTableActionItem> items, ref LocationInfo locationInfo) : this(locationInfo: ref locationInfo, MemberValidation(alter, table, tableName, alterTableAction, items) ? alter : null, table, tableName, readClause, writeClause, alterTableAction, items) { }
        [ExcludeFromCodeCoverage]
        protected OraAlterTableStatement(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword table, Sequence<SqlName, SqlComma> tableName, Option<OraTableMemoptimize> readClause, Option<OraTableMemoptimize> writeClause, Sequence<SqlAlterTableAction> alterTableAction, Sequence<OraPostAlterTableActionItem> items)
            : base(ref locationInfo, alter, table, tableName, alterTableAction)
        {
            GC.KeepAlive(InitToken);
            this.ReadClause = readClause;
            this.WriteClause = writeClause;
            this.Items = items;
        }

        /// <summary>
        /// These constructors build error or placeholder nodes from a location or from raw text and
        /// leave the three new slots unset.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraAlterTableStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { GC.KeepAlive(InitToken); }
		[ExcludeFromCodeCoverage] internal protected OraAlterTableStatement(Sequence<PlainAtom> text) : base(text) { GC.KeepAlive(InitToken); }
		[ExcludeFromCodeCoverage] internal protected OraAlterTableStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { GC.KeepAlive(InitToken); }
		[ExcludeFromCodeCoverage] protected OraAlterTableStatement(PlainAtom node) : base(node) { GC.KeepAlive(InitToken); }
		[ExcludeFromCodeCoverage] protected override int AstType { get { return OraConstants.AlterTableStatement; } }
        /// <summary>
        /// Maps child indexes 0 to 6 onto the members in tree order; for example, index 3 fills
        /// ReadClause and index 6 fills Items. SlotCount must stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot) 
		{
			switch (index)
			{
				case 0: return slot.Fill(Alter); 
				case 1: return slot.Fill(Table); 
				case 2: return TableName.Fill(ref slot); 
				case 3: return ReadClause.Fill(ref slot); 
				case 4: return WriteClause.Fill(ref slot); 
				case 5: return AlterTableAction.Fill(ref slot); 
				case 6: return Items.Fill(ref slot); 
				// Any index outside 0 to 6 is rejected.
				default: throw new ArgumentException("Index out of bounds"); 
			}
		}
		[ExcludeFromCodeCoverage] protected override int SlotCount { get { return 7; } }
		[ExcludeFromCodeCoverage] public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
		#endregion

		#region Factory
		/// <summary>
		/// Supplies error nodes and builders to the shared factory machinery; error nodes come from
		/// the location or raw-text constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraAlterTableStatement, Builder>
		{ 
			protected override OraAlterTableStatement CreateErrorNode(ref LocationInfo location) { return new OraAlterTableStatement(ref location); }
			protected override OraAlterTableStatement CreateErrorNode(Sequence<PlainAtom> text) { return new OraAlterTableStatement(text); }
			public override Builder CreateBuilder(OraAlterTableStatement node) { return new Builder(node); } 
		} 
		static NodeFactory factory; 
		[ExcludeFromCodeCoverage] public static Factory<OraAlterTableStatement, Builder> Factory 
		{ 
			get
			{
				// The factory is created on first access and cached in the static field.
				return factory ?? (factory = new NodeFactory());
			}
		}
    	#endregion

    	#region Copy  
		/// <summary>
		/// A parameter left null or default keeps the current member. Because the Option parameters
		/// are nullable, passing an explicitly empty Option clears a clause, while omitting it
		/// keeps the clause. Alter and Table are always carried over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage] 
		public OraAlterTableStatement Copy(Sequence<SqlName, SqlComma> tableName = null, Option<OraTableMemoptimize>? readClause = default, Option<OraTableMemoptimize>? writeClause = default, Sequence<SqlAlterTableAction> alterTableAction = null, Sequence<OraPostAlterTableActionItem> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraAlterTableStatement result = OraEmit.Instance.CreateAlterTableStatement(alter: Alter, table: Table, tableName: tableName ?? TableName, readClause: readClause.HasValue ? readClause.Value : ReadClause, writeClause: writeClause.HasValue ? writeClause.Value : WriteClause, alterTableAction: alterTableAction ?? AlterTableAction, items: items ?? Items);
			// Registers the new node with the tracker token source so the copy can be related to
			// this node.
			TrackCopy(result, trackerTokenSource);
			return result;
		}  
		/// <summary>
		/// Rebuilds the node with every child, keywords included, passed through the replacer
		/// context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) 
		{
			return OraEmit.Instance.CreateAlterTableStatement(alter: ctx.Apply(Alter), table: ctx.Apply(Table), tableName: ctx.Apply(TableName), readClause: ctx.Apply(ReadClause), writeClause: ctx.Apply(WriteClause), alterTableAction: ctx.Apply(AlterTableAction), items: ctx.Apply(Items));
		}
		#endregion

		#region Serializer
		/// <summary>
		/// Exported as an ISerializerDelegate through MEF so it can be discovered.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterTableStatement>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order here must match the read order in CreateObject, or children would be
			/// read into the wrong slots.
			/// </summary>
			protected override void WriteChildren(OraAlterTableStatement node, SerializerContext ctx) {
				ctx.Write(node.Alter);
				ctx.Write(node.Table);
				node.TableName.Serialize(ctx);
				node.ReadClause.Serialize(ctx);
				node.WriteClause.Serialize(ctx);
				node.AlterTableAction.Serialize(ctx);
				node.Items.Serialize(ctx);
			}
			/// <summary>
			/// C# evaluates these arguments left to right, so each Read consumes the stream in the
			/// order WriteChildren wrote it.
			/// </summary>
			protected override OraAlterTableStatement CreateObject(SerializerContext ctx) {
				return new OraAlterTableStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), Option<OraTableMemoptimize>.Read(ctx), Option<OraTableMemoptimize>.Read(ctx), Sequence<SqlAlterTableAction>.Read(ctx), Sequence<OraPostAlterTableActionItem>.Read(ctx), default);
			}
		} 
		const long uniqueKey = 639276723778210279L;
		#endregion

		#region Builder
		/// <summary>
		/// Holds editable copies of the members; for each sequence it keeps both a value and a
		/// builder that is created on demand, and for each clause it keeps a Member holding either
		/// a value or a builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterTableStatement>
		{
			/// <summary>
			/// Copies an origin node's members; the clauses are copied only when present, so an
			/// absent clause stays unset in the builder.
			/// </summary>
			public Builder(OraAlterTableStatement origin = null) : base(origin) { if (origin != null) {
				this.tableName = origin.TableName;
				if (origin.ReadClause.HasValue) {
					this.readClause.Value = origin.ReadClause.Value;
				}
				if (origin.WriteClause.HasValue) {
					this.writeClause.Value = origin.WriteClause.Value;
				}
				this.alterTableAction = origin.AlterTableAction;
				this.items = origin.Items;
			} }
			#region MetaInfo
			public override int TypeId { get { return OraConstants.AlterTableStatement; } }
			#endregion

			#region Slots
			/// <summary>
			/// The builder is created from the current value on first access; setting TableName
			/// drops it, so a later BuildImpl uses the assigned value instead.
			/// </summary>
			SequenceBuilder<SqlName, SqlComma> tableNameBuilder; public SequenceBuilder<SqlName, SqlComma> TableNameBuilder { get { return tableNameBuilder ?? (tableNameBuilder = CreateSequenceBuilder(tableName)); } }
			Sequence<SqlName, SqlComma> tableName; public Sequence<SqlName, SqlComma> TableName { get { return tableName; } set { { tableName = value; SetModified(); tableNameBuilder = null; } } }
			
			/// <summary>
			/// Assignment goes through SetValue with this builder, so the change is recorded on it.
			/// </summary>
			public OraTableMemoptimize ReadClause { get { return readClause.Value; } set { readClause.SetValue(value, this); } } 
			
			public TBuilder GetReadClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:OraTableMemoptimize where TBuilder: BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<OraTableMemoptimize, TNode, TBuilder>(factory, ref readClause); } 
			
			public void SetReadClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:OraTableMemoptimize {
				readClause.SetBuilder((IAstBuilder<OraTableMemoptimize>)builder, this); 
			}

			/// <summary>
			/// The accessor is created once and shared by all builders through the static
			/// MemberAccessors cache.
			/// </summary>
			public MemberProxy<OraTableMemoptimize> GetReadClauseSlot() {
				return CreateMemberProxy(this, MemberAccessors.readClause ??= new MemberAccessor<OraTableMemoptimize, Builder>(b => ref b.readClause)); 
			} 
			
			private Member<OraTableMemoptimize> readClause; 
			public OraTableMemoptimize WriteClause { get { return writeClause.Value; } set { writeClause.SetValue(value, this); } } 
			
			public TBuilder GetWriteClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:OraTableMemoptimize where TBuilder: BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<OraTableMemoptimize, TNode, TBuilder>(factory, ref writeClause); } 
			
			public void SetWriteClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:OraTableMemoptimize {
				writeClause.SetBuilder((IAstBuilder<OraTableMemoptimize>)builder, this); 
			}

			public MemberProxy<OraTableMemoptimize> GetWriteClauseSlot() {
				return CreateMemberProxy(this, MemberAccessors.writeClause ??= new MemberAccessor<OraTableMemoptimize, Builder>(b => ref b.writeClause)); 
			} 
			
			private Member<OraTableMemoptimize> writeClause; 
			SequenceBuilder<SqlAlterTableAction> alterTableActionBuilder; public SequenceBuilder<SqlAlterTableAction> AlterTableActionBuilder { get { return alterTableActionBuilder ?? (alterTableActionBuilder = CreateSequenceBuilder(alterTableAction)); } }
			Sequence<SqlAlterTableAction> alterTableAction; public Sequence<SqlAlterTableAction> AlterTableAction { get { return alterTableAction; } set { { alterTableAction = value; SetModified(); alterTableActionBuilder = null; } } }
			SequenceBuilder<OraPostAlterTableActionItem> itemsBuilder; public SequenceBuilder<OraPostAlterTableActionItem> ItemsBuilder { get { return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items)); } }
			Sequence<OraPostAlterTableActionItem> items; public Sequence<OraPostAlterTableActionItem> Items { get { return items; } set { { items = value; SetModified(); itemsBuilder = null; } } }

			/// <summary>
			/// Caches one accessor per clause field so that slot proxies reuse the same accessor.
			/// </summary>
			static class MemberAccessors
			{
				public static MemberAccessor<OraTableMemoptimize, Builder> readClause;
				public static MemberAccessor<OraTableMemoptimize, Builder> writeClause;
			}
			#endregion
			#region Sanity
			/// <summary>
			/// For each member, a pending builder's result takes priority over the stored value.
			/// </summary>
			protected override OraAlterTableStatement BuildImpl() { 
				if (Origin != null) {
					// With an origin, copying keeps Alter and Table from that origin; both clauses
					// are always wrapped in Option.New, so the origin's clauses never pass through
					// by default.
					return Origin.Copy(tableNameBuilder?.Build() ?? tableName, readClause: Option.New(readClause.Builder?.Build() ?? readClause.Value), writeClause: Option.New(writeClause.Builder?.Build() ?? writeClause.Value), alterTableActionBuilder?.Build() ?? alterTableAction, itemsBuilder?.Build() ?? items, CopyTrackerToken);
				} else {
					try {
						// Without an origin, the node is emitted from the members alone, with the
						// builder's Comments attached.
						return OraEmit.Instance.AlterTableStatement(tableName: tableNameBuilder?.Build() ?? tableName, readClause: readClause.Builder?.Build() ?? readClause.Value, writeClause: writeClause.Builder?.Build() ?? writeClause.Value, alterTableActionBuilder?.Build() ?? alterTableAction, itemsBuilder?.Build() ?? items, Comments);
					} catch (ArgumentNullException ex) {
						// Converts the null-argument failure into the builder's missing-member
						// exception.
						throw GetMissingMemberException(ex); 
					}
				}
			}
			#endregion
		}
		#endregion
	}
	#endregion 

}
