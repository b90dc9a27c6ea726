using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;


#pragma warning disable CC0021

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// CREATE TABLE statement fragment that adds WITH (&lt;table_option&gt;[ [ ,]...&lt;n&gt; ] ) clause. For more information, see Table options.
  /// </summary>
  /// <remarks>
  /// Grammar: <pre>
  ///     WITH ( &lt;table_option&gt; [ [ ,] ... n ] )
  ///   
  /// &lt;table_option&gt; ::= { 
  ///       MEMORY_OPTIMIZED = { OFF | ON }
  ///     | DURABILITY = ( SCHEMA_ONLY | SCHEMA_AND_DATA )
  ///     | CLUSTERED COLUMNSTORE INDEX
  ///     | DATA_COMPRESSION = { NONE | ROW | PAGE } [ ON PARTITIONS ( { &lt;partition_number_expression&gt; | &lt;range&gt; } [ , ...n ] ) ]          }
  ///  
  /// &lt;partition_number_expression&gt; ::= { number | partition_parameter }  
  /// &lt;range&gt; ::= &lt;partition_number_expression&gt; TO &lt;partition_number_expression&gt;  
  /// 
  /// </pre>
  /// 
  /// </remarks>
  public class TSqlWithTableOption : SqlCompound, ISqlCreateTableOption, ITSqlAst
  {
    public readonly SqlKeyword With;

    public readonly SqlPunctuator Lpar;

    public readonly Sequence<ISqlCreateTableOption, SqlComma> TableOption;

    public readonly SqlPunctuator Rpar;

    public const string NodeName = "WithTableOption";

    /// <summary>
    ///   Initialization token. Please do not use the static constructor,
    ///   use this token as an argument in order to call a module initialization
    ///   code from a language service property getter.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// Ties this type's static initialization to TSqlLanguageServices, so touching InitToken also
    /// initializes the language services.
    /// </summary>
    static TSqlWithTableOption()
    {
      // Activate language service initialization
      InitToken = TSqlLanguageServices.InitToken;
    }

    #region Constructor and properties/fields

    #region Construction

    ///<summary>
    /// Creates a node instance with the denoted property values.
    ///</summary>
    ///<remarks>
    /// This internal constructor verifies that none of the children is null, which would be an invalid tree.
    ///</remarks>
    [ExcludeFromCodeCoverage]
    internal TSqlWithTableOption(
      SqlKeyword with,
      SqlPunctuator lpar,
      Sequence<ISqlCreateTableOption,SqlComma> tableOption,
      SqlPunctuator rpar
    ) : this(
      MemberValidation(with, lpar, tableOption, rpar) ? with : null, 
      lpar, 
      tableOption, 
      rpar, 0)
    {
    }

    ///<summary>
    /// Called from constructors, checks for sanity the members.
    ///</summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      SqlKeyword with,
      SqlPunctuator lpar,
      Sequence<ISqlCreateTableOption,SqlComma> tableOption,
      SqlPunctuator rpar
    )
    {
      // Members are checked in child order, so the exception names the first null one: With, then
      // Lpar, TableOption and Rpar.
      string param = 
        (with == null) ? "With" :
        (lpar == null) ? "Lpar" :
        (tableOption == null) ? "TableOption" :
        (rpar == null) ? "Rpar" :
        null;

      if (param != null)
      {
        throw new ArgumentNullException(param, "TSqlWithTableOption must not contain null members.");
      }

      return true;
    }


    ///<summary>
    /// Creates a node instance with the denoted property values.
    ///</summary>
    ///<remarks>
    /// This protected constructor does not verify whether members are nulls.
    ///</remarks>
    [ExcludeFromCodeCoverage]
    protected TSqlWithTableOption(
      SqlKeyword with,
      SqlPunctuator lpar,
      Sequence<ISqlCreateTableOption,SqlComma> tableOption,
      SqlPunctuator rpar,
      int __filler) : base(0)
    { 
      // Reading the static field forces the static constructor to run before the instance exists,
      // so the T-SQL language services are initialized before any node of this type is used. Each
      // constructor repeats this read for the same reason.
      _ = InitToken;
      With = with;
      Lpar = lpar;
      TableOption = tableOption;
      Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlWithTableOption(
      SqlKeyword with,
      SqlPunctuator lpar,
      Sequence<ISqlCreateTableOption,SqlComma> tableOption,
      SqlPunctuator rpar,
      ref LocationInfo locationInfo
    ) : this(
      ref locationInfo, 
      MemberValidation(with, lpar, tableOption, rpar) ? with : null, 
      lpar, 
      tableOption, 
      rpar)
    {
    }

    ///<summary>
    /// Creates a node instance with the denoted property values, and associate it with the given location.
    ///</summary>
    ///<remarks>
    /// This protected constructor does not verify whether members are nulls.
    ///</remarks>
    [ExcludeFromCodeCoverage]
    protected TSqlWithTableOption(
      ref LocationInfo locationInfo,
      SqlKeyword with,
      SqlPunctuator lpar,
      Sequence<ISqlCreateTableOption,SqlComma> tableOption,
      SqlPunctuator rpar
    ) : base(ref locationInfo, isError: false)
    {
      _ = InitToken;
      With = with;
      Lpar = lpar;
      TableOption = tableOption;
      Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlWithTableOption(
      ref LocationInfo locationInfo,
      bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// Serialization constructor
    [ExcludeFromCodeCoverage]
    protected internal TSqlWithTableOption(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    /// Creates a node representing a syntax error, with the denoted location information.
    [ExcludeFromCodeCoverage]
    protected internal TSqlWithTableOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
      _ = InitToken;
    }

    /// Internal constructor, for copying purposes only.
    [ExcludeFromCodeCoverage]
    protected TSqlWithTableOption(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    /// The type id to assign to this node type.
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.WithTableOption; } }

    /// Gets the child at the denoted index.
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Indices 0 to 3 must stay in step with SlotCount (4) and with the serialization order. Any
      // other index throws.
      switch (index)
      {
        case 0: return slot.Fill(With);
        case 1: return slot.Fill(Lpar);
        // The sequence fills the slot itself instead of being passed to slot.Fill like the
        // single-token children.
        case 2: return TableOption.Fill(ref slot);
        case 3: return slot.Fill(Rpar);

        default:
            throw new ArgumentException("Index out of bounds");
        }
    }

    /// Gets the number of children. Used by Slot operations.
    [ExcludeFromCodeCoverage]
    protected  override int SlotCount { get { return 4; } }

    #endregion

    #region Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlWithTableOption, Builder>
    {

      protected override TSqlWithTableOption CreateErrorNode(ref LocationInfo location)
      { 
        return new TSqlWithTableOption(ref location);
      }

      protected override TSqlWithTableOption CreateErrorNode(Sequence<PlainAtom> text)
      { 
        return new TSqlWithTableOption(text);
      }

      public override Builder CreateBuilder(TSqlWithTableOption node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlWithTableOption, Builder> Factory
    {
      get
      {
        // The factory is created on first access and then reused.
        return factory ?? (factory = new NodeFactory());
      }
    }

    #endregion // Factory

    #region Copy
    /// Creates a copy of this node, replacing children with the denoted values;
    [ExcludeFromCodeCoverage]
    public TSqlWithTableOption Copy(
      Sequence<ISqlCreateTableOption,SqlComma> tableOption = null, 
      ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      // Only the option list can be replaced. A null argument keeps the current TableOption, and
      // the keyword and both parentheses are always reused.
      var result = TSqlEmit.Instance.CreateWithTableOption(
        With,
        Lpar,
        tableOption ?? TableOption,
        Rpar);

      // Records the copy for the optional tracker token source. The tracker source may be null.
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    #endregion Copy

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every child goes through the replacer context. The result is built through the emitter and
      // not through Copy, so no copy tracking happens here.
      return TSqlEmit.Instance.CreateWithTableOption(
        ctx.Apply(With),
        ctx.Apply(Lpar),
        ctx.Apply(TableOption),
        ctx.Apply(Rpar)
      );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

    #endregion

    #region Serialization

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlWithTableOption>
    {
      public override long Key { get { return uniqueKey; } }

      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(TSqlWithTableOption node, SerializerContext ctx)
      {   ctx.Write(node.With);
      ctx.Write(node.Lpar);
      node.TableOption.Serialize(ctx);
      ctx.Write(node.Rpar);
         }

      [ExcludeFromCodeCoverage]
      protected override TSqlWithTableOption CreateObject(SerializerContext ctx)
      {
        // The reads must follow the exact order of WriteChildren: keyword, left paren, option
        // sequence, right paren. This goes through the non-validating constructor, so nulls in the
        // stream are not rejected here.
        return new TSqlWithTableOption(
          (SqlKeyword)ctx.Read(),
          (SqlPunctuator)ctx.Read(),
          Sequence<ISqlCreateTableOption,SqlComma>.Read(ctx),
          (SqlPunctuator)ctx.Read(),
          0);
      }
    }

    #endregion

    /// <summary>
    /// Returned as this serializer's Key. It must stay distinct from the keys of other serializers.
    /// </summary>
    private const long uniqueKey = 639276723842204721L;

    #region Collective initializers suppport

    #region Builder
    /// Builder class that helps create WithTableOption instances.
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlWithTableOption>
    {
      private Sequence<ISqlCreateTableOption,SqlComma> tableOption;
      private SequenceBuilder<ISqlCreateTableOption,SqlComma> tableOptionBuilder;

      public Builder(TSqlWithTableOption origin = null) : base(origin)
      {
        if (origin != null)
        {
          // A builder started from an existing node begins with that node's option list. An empty
          // builder begins with null.
          this.tableOption = origin.TableOption;
        }
      }

      public override int TypeId { get { return TSqlConstants.WithTableOption; } }

      public SequenceBuilder<ISqlCreateTableOption,SqlComma> TableOptionBuilder
      {
        // Created lazily from whatever tableOption holds at first access. Later edits go to the
        // builder, not to tableOption.
        get { return tableOptionBuilder ?? (tableOptionBuilder = CreateSequenceBuilder<ISqlCreateTableOption,SqlComma>(tableOption)); }
      }

      /// <summary>
      /// Assigning the list drops any pending sequence builder, so edits made through
      /// TableOptionBuilder before this assignment are lost.
      /// </summary>
      public Sequence<ISqlCreateTableOption,SqlComma> TableOption { get { return tableOption; } set { tableOption = value; SetModified(); tableOptionBuilder = null; } }

      protected override TSqlWithTableOption BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(
            (tableOptionBuilder?.Build() ?? tableOption),
            CopyTrackerToken
          );
        }
        else
        {
          try
          {
            // For a new node, only the option list and comments are supplied. A missing list
            // surfaces as ArgumentNullException, which is rethrown as a missing-member error.
            return TSqlEmit.Instance.WithTableOption(
              (tableOptionBuilder?.Build() ?? tableOption),
              Comments
            );
          }
          catch (ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }
        }
      }
    }
    #endregion
    #endregion
    // Factory object that creates the nodes for this type.
    private static NodeFactory factory;
  }
}
