/*
 * Represents a parsed CREATE ERROR TABLE statement as an immutable syntax-tree node with eight
 * children: the CREATE, ERROR, TABLE and FOR keywords, an optional error-table name, the required
 * data-table name, and optional NO and RLS keywords. The internal constructors validate the five
 * required children before storing them, while the protected ones and the error-node constructors
 * store without checks. Tree walkers read the children through GetSlot in a fixed order, and the
 * nested serializer writes and reads them in that same order. New nodes are produced through
 * TdEmit, either by Copy, by Replace, or by the nested Builder, which edits only the two names and
 * the two flags.
 */
namespace Miberia.T12Data.Sql.Ast {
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
	
	[Category("DDL", true, false)]
	[GrammarElement("CREATE ERROR TABLE", true, false)]
	public class TdCreateErrorTable: SqlDataDefinitionLanguage, IT12DataAst {
		public readonly Miberia.AnsiSql.AST.SqlKeyword Create;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Error;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Table;
		/// <summary>
		/// Empty when the statement gives no separate name for the error table.
		/// </summary>
		public readonly Option<Miberia.AnsiSql.AST.SqlName> ErrorTableName;
		public readonly Miberia.AnsiSql.AST.SqlKeyword For;
		public readonly Miberia.AnsiSql.AST.SqlName DataTableName;
		/// <summary>
		/// NO and RLS are optional keywords; Copy and Builder expose each one only as a
		/// present-or-absent flag.
		/// </summary>
		public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> No;
		public readonly Option<TdKeyword> Rls;
		public const string NodeName = "CreateErrorTable";
		/// <summary>
		/// Each constructor reads this field, which makes the static initializer, and with it the
		/// read of TdLanguageServices.InitToken, run before the instance is used.
		/// </summary>
		static readonly Nil InitToken = TdLanguageServices.InitToken;
		/// <summary>
		/// Returned as the serializer's Key for this node type.
		/// </summary>
		const long uniqueKey = 639276723623988452L;
		
		/// <summary>
		/// MemberValidation runs inside the chained-call arguments, so it throws before anything is
		/// stored; when it does not throw it returns true, so the ternary always passes create. The
		/// trailing 0 selects the storing overload that takes the filler.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCreateErrorTable(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword error, Miberia.AnsiSql.AST.SqlKeyword table, Option<Miberia.AnsiSql.AST.SqlName> errorTableName, Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlName dataTableName, Option<Miberia.AnsiSql.AST.SqlKeyword> no, Option<TdKeyword> rls): this(MemberValidation(create, error, table, @for, dataTableName) ? create : null, error, table, errorTableName, @for, dataTableName, no, rls, 0){
		}
		
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword error, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlName dataTableName){
			// Checks run in order Create, Error, Table, For, DataTableName, and only the first
			// null is reported: with error and @for both null, the exception names Error. The
			// three Option members are not checked.
			var memberName = create == null
				? "Create"
				: error == null
					? "Error"
					: table == null
						? "Table"
						: @for == null
							? "For"
							: dataTableName == null
								? "DataTableName"
								: null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, $"{nameof(TdCreateErrorTable)} must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Stores the members without validation; Serializer.CreateObject reaches it by passing 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateErrorTable(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword error, Miberia.AnsiSql.AST.SqlKeyword table, Option<Miberia.AnsiSql.AST.SqlName> errorTableName, Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlName dataTableName, Option<Miberia.AnsiSql.AST.SqlKeyword> no, Option<TdKeyword> rls, int __filler): base(0){
			_ = InitToken;
			this.Create = create;
			this.Error = error;
			this.Table = table;
			this.ErrorTableName = errorTableName;
			this.For = @for;
			this.DataTableName = dataTableName;
			this.No = no;
			this.Rls = rls;
		}
		
		/// <summary>
		/// Same validation as the location-less constructor, then keeps the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCreateErrorTable(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword error, Miberia.AnsiSql.AST.SqlKeyword table, Option<Miberia.AnsiSql.AST.SqlName> errorTableName, Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlName dataTableName, Option<Miberia.AnsiSql.AST.SqlKeyword> no, Option<TdKeyword> rls, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(create, error, table, @for, dataTableName) ? create : null, error, table, errorTableName, @for, dataTableName, no, rls){
		}
		
		/// <summary>
		/// The false argument marks this as a normal node, not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateErrorTable(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword error, Miberia.AnsiSql.AST.SqlKeyword table, Option<Miberia.AnsiSql.AST.SqlName> errorTableName, Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlName dataTableName, Option<Miberia.AnsiSql.AST.SqlKeyword> no, Option<TdKeyword> rls): base(ref locationInfo, false){
			_ = InitToken;
			this.Create = create;
			this.Error = error;
			this.Table = table;
			this.ErrorTableName = errorTableName;
			this.For = @for;
			this.DataTableName = dataTableName;
			this.No = no;
			this.Rls = rls;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdCreateErrorTable(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdCreateErrorTable(Sequence<PlainAtom> text): base(text){
			_ = InitToken;
		}
		
		/// <summary>
		/// Error-node constructor used by NodeFactory; the members stay unset, so only a location
		/// is carried.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdCreateErrorTable(ref LocationInfo locationInfo): base(ref locationInfo, true){
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdCreateErrorTable(PlainAtom node): base(node){
			_ = InitToken;
		}
		
		protected override int AstType {
			[ExcludeFromCodeCoverage]
			get {
				return TdConstants.CreateErrorTable;
			}
		}
		
		/// <summary>
		/// Indices 0 to 7 follow the member order and match SlotCount; the three optional members
		/// fill the slot through their own Option.Fill. Any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot){
			switch (index) {
				case 0:
					return slot.Fill(this.Create);
				case 1:
					return slot.Fill(this.Error);
				case 2:
					return slot.Fill(this.Table);
				case 3:
					return this.ErrorTableName.Fill(ref slot);
				case 4:
					return slot.Fill(this.For);
				case 5:
					return slot.Fill(this.DataTableName);
				case 6:
					return this.No.Fill(ref slot);
				case 7:
					return this.Rls.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 8;
			}
		}
		
		/// <summary>
		/// Created on first access to Factory and reused afterwards.
		/// </summary>
		static Factory<TdCreateErrorTable, Builder> factory;
		public static Factory<TdCreateErrorTable, Builder> Factory {
			[ExcludeFromCodeCoverage]
			get {
				if (factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdCreateErrorTable, Builder> {
			protected override TdCreateErrorTable CreateErrorNode(ref LocationInfo location){
				return new TdCreateErrorTable(ref location);
			}
			
			protected override TdCreateErrorTable CreateErrorNode(Sequence<PlainAtom> text){
				return new TdCreateErrorTable(text);
			}
			
			public override Builder CreateBuilder(TdCreateErrorTable node){
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// A null argument keeps the current value. The nullable errorTableName separates keep
		/// (null) from an explicit empty Option that drops the name. For no and rls, true puts the
		/// keyword, false removes it and null keeps it, so Copy(no: false) on a node with NO
		/// returns the same statement without NO. Create, Error, Table and For are always taken
		/// from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCreateErrorTable Copy(Option<Miberia.AnsiSql.AST.SqlName>? errorTableName = null, Miberia.AnsiSql.AST.SqlName dataTableName = null, bool? no = null, bool? rls = null, ICopyTrackerTokenSource trackerTokenSource = null){
			var result = TdEmit.Instance.CreateCreateErrorTable(this.Create, this.Error, this.Table, errorTableName.HasValue ? errorTableName.Value : this.ErrorTableName, this.For, dataTableName ?? this.DataTableName, no.HasValue ? (no.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.No : Option.Empty) : this.No, rls.HasValue ? (rls.Value ? (Option<TdKeyword>)Keyword.Rls : Option.Empty) : this.Rls);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Applies the context to all eight children in slot order and builds a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx){
			return TdEmit.Instance.CreateCreateErrorTable(ctx.Apply(this.Create), ctx.Apply(this.Error), ctx.Apply(this.Table), ctx.Apply(this.ErrorTableName), ctx.Apply(this.For), ctx.Apply(this.DataTableName), ctx.Apply(this.No), ctx.Apply(this.Rls));
		}
		
		public override LanguageServices Services {
			[ExcludeFromCodeCoverage]
			get {
				return TdLanguageServices.Instance;
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<TdCreateErrorTable> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}
			
			/// <summary>
			/// This write order must match the read order in CreateObject, or children would be
			/// cast to the wrong types when read back.
			/// </summary>
			protected override void WriteChildren(TdCreateErrorTable node, SerializerContext ctx){
				ctx.Write(node.Create);
				ctx.Write(node.Error);
				ctx.Write(node.Table);
				node.ErrorTableName.Serialize(ctx);
				ctx.Write(node.For);
				ctx.Write(node.DataTableName);
				node.No.Serialize(ctx);
				node.Rls.Serialize(ctx);
			}
			
			protected override TdCreateErrorTable CreateObject(SerializerContext ctx){
				// Uses the unvalidated storing constructor, so a null read for a required member
				// is not rejected here.
				return new TdCreateErrorTable((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlName>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Option<TdKeyword>.Read(ctx), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdCreateErrorTable> {
			/// <summary>
			/// Only these four members can be edited; the four required keywords come from the
			/// origin through Copy or are supplied by TdEmit.
			/// </summary>
			private Member<SqlName> errorTableName;
			private Member<SqlName> dataTableName;
			private bool? no;
			private bool? rls;
			
			/// <summary>
			/// Inside each test HasValue is true, so no and rls become true only when the origin
			/// has the keyword and otherwise stay null, which BuildImpl passes to Copy as
			/// keep-as-is.
			/// </summary>
			public Builder(TdCreateErrorTable origin = null): base(origin){
				if (origin != null) {
					if (origin.ErrorTableName.HasValue)
						this.errorTableName.Value = origin.ErrorTableName.Value;
					this.dataTableName.Value = origin.DataTableName;
					if (origin.No.HasValue)
						this.no = origin.No.HasValue;
					if (origin.Rls.HasValue)
						this.rls = origin.Rls.HasValue;
				}
			}
			
			public override int TypeId {
				get {
					return TdConstants.CreateErrorTable;
				}
			}
			
			public Miberia.AnsiSql.AST.SqlName ErrorTableName {
				get {
					return this.errorTableName.Value;
				}
				set {
					this.errorTableName.SetValue(value, this);
				}
			}
			
			/// <summary>
			/// Lets a nested builder supply the error-table name; BuildImpl prefers that builder's
			/// result over the stored value.
			/// </summary>
			public TBuilder GetErrorTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return this.GetBuilder(factory, ref this.errorTableName);
			}
			
			public void SetErrorTableNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: SqlName {
				this.errorTableName.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlName> GetErrorTableNameSlot(){
				return CreateMemberProxy<TdCreateErrorTable.Builder, SqlName>(this, static builder => ref builder.errorTableName);
			}
			
			public Miberia.AnsiSql.AST.SqlName DataTableName {
				get {
					return this.dataTableName.Value;
				}
				set {
					// Rejects null because the data-table name is required in every statement.
					this.dataTableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.DataTableName)} value can't be null."), this);
				}
			}
			
			public TBuilder GetDataTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return this.GetBuilder(factory, ref this.dataTableName);
			}
			
			public void SetDataTableNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: SqlName {
				this.dataTableName.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlName> GetDataTableNameSlot(){
				return CreateMemberProxy<TdCreateErrorTable.Builder, SqlName>(this, static builder => ref builder.dataTableName);
			}
			
			/// <summary>
			/// Null means unchanged when editing an origin; any assignment marks the builder as
			/// modified.
			/// </summary>
			public bool? No {
				get {
					return this.no;
				}
				set {
					this.no = value;
					this.SetModified();
				}
			}
			
			public bool? Rls {
				get {
					return this.rls;
				}
				set {
					this.rls = value;
					this.SetModified();
				}
			}
			
			/// <summary>
			/// With an origin, the edits go through Copy so that the origin's keywords and its
			/// copy-tracking token carry over. Without one, the node is built from the names, flags
			/// and comments, and an ArgumentNullException raised there, for example when the
			/// data-table name was never set, is rethrown as the builder's missing-member
			/// exception.
			/// </summary>
			protected override TdCreateErrorTable BuildImpl(){
				if (base.Origin != null)
					return base.Origin.Copy(this.errorTableName.Builder?.Build() ?? this.errorTableName.Value, this.dataTableName.GetValue(), this.no, this.rls, base.CopyTrackerToken);
				try {
					return TdEmit.Instance.CreateErrorTable(this.dataTableName.GetValue(), this.errorTableName.Builder?.Build() ?? this.errorTableName.Value, this.no, this.rls, this.Comments);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
