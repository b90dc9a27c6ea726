/*
 * Syntax node for an index defined over a table: a table name, optional opening and closing
 * parentheses and a comma-separated list of index elements, with helpers that report the table and
 * the column names in the list. Internal constructors reject a null name or list, while the filler
 * constructor used by the serializer does not check. GetSlot exposes the four children in field
 * order, and the serializer keeps that same order. The builder holds the parentheses as nullable
 * flags and the list as a sequence or a lazily made sequence builder, and rebuilds through Copy
 * when it starts from an existing node.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using ArgumentNullException = System.ArgumentNullException;
#pragma warning disable 1591

namespace Miberia.AnsiSql.AST {
 /// <summary>
 /// NS: Miberia.AnsiSql.Ast
 /// <br/>
 /// AT: TableIndexDefinition
 /// </summary>
 public class SqlTableIndexDefinition : SqlIndexDefinition, IIndexOverTable
 {
  public readonly SqlName TableName;
  /// <summary>
  /// Lpar and Rpar may be empty; only TableName and ElementList are checked for null by the
  /// constructors.
  /// </summary>
  public readonly Option<SqlPunctuator> Lpar;
  public readonly Sequence<SqlIndexElement, SqlComma> ElementList;
  public readonly Option<SqlPunctuator> Rpar;

  public const string NodeName = "TableIndexDefinition";
  private static NodeFactory factory;
  private const long uniqueKey = 639276723485217896L;

  /// <summary>
  /// Collects the full names of list entries whose value is present and is a SqlExprName; any other
  /// entry is skipped, so an empty list or one with no such names gives an empty result.
  /// </summary>
  public IEnumerable<string> GetReferencedColumns()
  {
   var columns = new List<string>();
   foreach(var item in ElementList)
    if(item.Value.HasValue)
     if(item.Value.Value is SqlExprName exprName)
      columns.Add(exprName.GetName(NameFormat.Fullname));
   return columns;
  }
  /// <summary>
  /// GetReferencedTable and GetName both expose TableName, the first as a full-name string and the
  /// second as the node itself.
  /// </summary>
  public string GetReferencedTable()
  {
   return TableName.GetName(NameFormat.Fullname);
  }
  public ISqlName GetName()
  {
   return TableName;
  }
  #region Constructors

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlTableIndexDefinition(SqlName tableName, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar)
		: this(MemberValidation(tableName, elementList) ? tableName : null, lpar, elementList, rpar, 0)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName tableName, Sequence<SqlIndexElement, SqlComma> elementList)
		{
			// TableName is checked before ElementList, so when both are null the exception names
			// TableName.
			var member = tableName == null ? nameof(TableName)
				: elementList == null ? nameof(ElementList)
				: default;
			if(member != default)
				throw new ArgumentNullException(member, $"{ nameof(SqlTableIndexDefinition) } must not contain null members.");
			
			return true;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlTableIndexDefinition(SqlName tableName, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar, int __filler)
		: base(0)
		{
			this.TableName = tableName;
			this.Lpar = lpar;
			this.ElementList = elementList;
			this.Rpar = rpar;
		}
		#endregion
		#region Location Constructors

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlTableIndexDefinition(SqlName tableName, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(tableName, elementList) ? tableName : null, lpar, elementList, rpar)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlTableIndexDefinition(ref LocationInfo locationInfo, SqlName tableName, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar)
		: base(ref locationInfo, false)
		{
			this.TableName = tableName;
			this.Lpar = lpar;
			this.ElementList = elementList;
			this.Rpar = rpar;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlTableIndexDefinition(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{

		}
		#endregion
		#region Error Constructors

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlTableIndexDefinition(Sequence<PlainAtom> text)
		: base(text)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlTableIndexDefinition(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlTableIndexDefinition(PlainAtom node)
		: base(node)
		{

		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.TableIndexDefinition;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// Indices 0 to 3 follow field order and must match SlotCount; the optional and
				// sequence children fill the slot themselves, while TableName is filled directly.
				case 0: return slot.Fill(TableName);
				case 1: return Lpar.Fill(ref slot);
				case 2: return ElementList.Fill(ref slot);
				case 3: return Rpar.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// Instanciador exclusivo de <see cref="SqlTableIndexDefinition"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlTableIndexDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());
  #region Copy and Replace
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlTableIndexDefinition Copy(
   SqlName tableName = default,
   bool? lpar = default,
   Sequence<SqlIndexElement, SqlComma> elementList = default,
   bool? rpar = default,
   ICopyTrackerTokenSource trackerTokenSource = null)
  {
   // Each nullable flag picks the parenthesis: null keeps this node's Lpar or Rpar, true puts in a
   // new punctuator and false leaves it out. For example, Copy(lpar: false) gives the same index
   // with no opening parenthesis, while null node arguments keep the current values.
   SqlTableIndexDefinition copy = SqlEmit.Instance.CreateTableIndexDefinition(tableName ?? this.TableName,
    lpar.HasValue ? lpar.Value ? Punctuator.Lpar : Option.Empty : this.Lpar,
    elementList ?? this.ElementList,
    rpar.HasValue ? rpar.Value ? Punctuator.Rpar : Option.Empty : this.Rpar);
   TrackCopy(copy, trackerTokenSource);
   return copy;
  }
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
   // Every child, optional ones included, passes through the replacer context before a new node is
   // emitted.
   return SqlEmit.Instance.CreateTableIndexDefinition(
    ctx.Apply(this.TableName),
    ctx.Apply(this.Lpar),
    ctx.Apply(this.ElementList),
    ctx.Apply(this.Rpar));
  }
  #endregion

  #region Factory Implementation
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  class NodeFactory : Factory<SqlTableIndexDefinition, Builder>
		{
			protected override SqlTableIndexDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new SqlTableIndexDefinition(ref location);
			}

			protected override SqlTableIndexDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlTableIndexDefinition(text);
			}

			public override Builder CreateBuilder(SqlTableIndexDefinition node)
			{
				return new Builder(node);
			}
		}
  #endregion
  #region Serialization
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<SqlTableIndexDefinition>
  {
   public override long Key => uniqueKey;

   protected override void WriteChildren(SqlTableIndexDefinition node, Zenletia.Common.Serialization.SerializerContext ctx)
   {
    // Name, then Lpar, list and Rpar; CreateObject must read them in this same order.
    ctx.Write<SqlName>(node.TableName);
    node.Lpar.Serialize(ctx);
    node.ElementList.Serialize<SqlIndexElement, SqlComma>(ctx);
    node.Rpar.Serialize(ctx);
    
   }
   protected override SqlTableIndexDefinition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
   {
    // Goes through the filler constructor, so the read children skip the null checks.
    return new SqlTableIndexDefinition((SqlName)ctx.Read(),
     (Option<SqlPunctuator>)Option<SqlPunctuator>.Read(ctx),
     (Sequence<SqlIndexElement, SqlComma>)Sequence<SqlIndexElement, SqlComma>.Read(ctx),
     (Option<SqlPunctuator>)Option<SqlPunctuator>.Read(ctx),
     0);
   }
		}
  #endregion
  #region Builder
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public new class Builder : CompoundBuilder<SqlTableIndexDefinition>
  {
   private Member<SqlName> tableName;
   private bool? lpar;
   private Sequence<SqlIndexElement, SqlComma> elementList;
   private SequenceBuilder<SqlIndexElement, SqlComma> elementListBuilder;
   private bool? rpar;
   public Builder(SqlTableIndexDefinition origin = null)
   : base(origin)
   {
    if(origin != null)
    {
     // Seeds the name directly through Value, skipping the setter's null check.
     this.tableName.Value = origin.TableName;
     // A flag is set only when the origin has the parenthesis, so an absent one stays null rather
     // than false, and Copy then keeps the origin's empty option.
     if(origin.Lpar.HasValue)
      this.lpar = origin.Lpar.HasValue;
     this.elementList = origin.ElementList;
     if(origin.Rpar.HasValue)
      this.rpar = origin.Rpar.HasValue;
    }
   }

   public override int TypeId => SqlConstants.TableIndexDefinition;
   public SqlName TableName
   {
    get => tableName.Value;
    set => tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(TableName) + " value can't be null."), this);
   }

   public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
    where TNode : SqlName
    where TBuilder : BaseBuilder, IAstBuilder<TNode>
   {
    return GetBuilder(factory, ref this.tableName);
   }

   public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
    where TNode : SqlName
   {
    tableName.SetBuilder(builder, this);
   }

   public MemberProxy<SqlName> GetTableNameSlot()
   {
    return CreateMemberProxy(this, static builder => ref builder.tableName);
   }
   public bool? Lpar
   {
    get => lpar;
    set
    {
     lpar = value;
     SetModified();
    }
   }
   /// <summary>
   /// Created on first access from the current elementList, so edits through it start from the
   /// origin's list or the last assigned sequence.
   /// </summary>
   public SequenceBuilder<SqlIndexElement, SqlComma> ElementListBuilder => elementListBuilder ?? (elementListBuilder = base.CreateSequenceBuilder<SqlIndexElement, SqlComma>(this.elementList));

   public Sequence<SqlIndexElement, SqlComma> ElementList
   {
    get => elementList;
    set
    {
     elementList = value;
     SetModified();
     // Drops any existing sequence builder so it cannot override the newly assigned sequence at
     // build time.
     elementListBuilder = null;
    }
   }
   public bool? Rpar
   {
    get => rpar;
    set
    {
     rpar = value;
     SetModified();
    }
   }
   protected override SqlTableIndexDefinition BuildImpl()
   {
    // With an origin, the flags go to Copy unchanged, so null ones keep the origin's parentheses.
    if(Origin != null)
     return Origin.Copy(
      tableName.GetValue(),
      lpar,
      elementListBuilder?.Build() ?? elementList,
      rpar,
      this.CopyTrackerToken);
    // Only this path turns an ArgumentNullException from emitting into the exception from
    // GetMissingMemberException.
    try
    {
     return SqlEmit.Instance.TableIndexDefinition(
      tableName.GetValue(),
      lpar,
      elementListBuilder?.Build() ?? this.elementList,
      rpar,
      Comments);
    }
    catch(ArgumentNullException e)
    {
     throw this.GetMissingMemberException(e);
    }
   }
  }
  #endregion
 }
}
#pragma warning restore 1591
