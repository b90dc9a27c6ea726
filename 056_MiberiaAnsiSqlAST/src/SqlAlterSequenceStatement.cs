/*
 * Models an ALTER SEQUENCE statement as an immutable node with five children: two keywords, an
 * optional IF EXISTS clause typed as SqlIfNotExists, the sequence name, and a list of generator
 * options. Typed accessors scan that list for the first option of a given kind, and GetCategory
 * sorts the statement by the extension of the file being converted. Public construction goes
 * through MemberValidation, which throws on any null required child. GetSlot, Replace, Serializer
 * and the constructors all handle the children in the same order: Alter, Sequence_, IfExists,
 * SequenceName, Options. The nested Builder holds mutable members and, in BuildImpl, either copies
 * an origin node with overrides or emits a fresh node through SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


namespace Miberia.AnsiSql.AST
{
  [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("ALTER SEQUENCE", true, false)]
  public class SqlAlterSequenceStatement : SqlAlterStatement, Miberia.Assessment.AssessmentMode.Attributes.IDynamicCategory, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement
  {
    public readonly SqlKeyword Alter;
    public readonly SqlKeyword Sequence_;
    /// <summary>
    /// Option is a value type (Copy takes it as a Nullable), so this field is never null; an absent
    /// clause shows as HasValue false.
    /// </summary>
    public readonly Option<SqlIfNotExists> IfExists;
    public readonly SqlName SequenceName;
    /// <summary>
    /// May hold several options of the same kind; the accessor methods below return only the first
    /// of each.
    /// </summary>
    public readonly Sequence<ISqlCommonSequenceGeneratorOption> Options;
    public const string NodeName = "AlterSequenceStatement";
    /// <summary>
    /// Created on first read of the Factory property and reused after that.
    /// </summary>
    private static SqlAlterSequenceStatement.NodeFactory factory;
    /// <summary>
    /// Returned as Key by the nested Serializer; the number is not derived from anything in this
    /// file.
    /// </summary>
    private const long uniqueKey = 639276723485058739L;

    public string CodeUnitCategory => "SEQUENCE";

    /// <summary>
    /// Scans Options in order and returns the first match, or null if there is none; for
    /// [IncrementBy, Rename a, Rename b] it returns Rename a and ignores Rename b. Each accessor
    /// below follows this same pattern for its own option type.
    /// </summary>
    public SqlSequenceGeneratorRenameOption RenameClause()
    {
      return Options.FirstOrDefault(option => option is SqlSequenceGeneratorRenameOption) as SqlSequenceGeneratorRenameOption;
    }

    public SqlSequenceGeneratorSetSchemaOption SetSchema()
    {
      return Options.FirstOrDefault(option => option is SqlSequenceGeneratorSetSchemaOption) as SqlSequenceGeneratorSetSchemaOption;
    }

    public SqlSequenceGeneratorStartWithOption StartWithClause()
    {
      return Options.FirstOrDefault(option => option is SqlSequenceGeneratorStartWithOption) as SqlSequenceGeneratorStartWithOption;
    }

    public SqlSequenceGeneratorDataTypeOption DataTypeClause()
    {
      return Options.FirstOrDefault(option => option is SqlSequenceGeneratorDataTypeOption) as SqlSequenceGeneratorDataTypeOption;
    }

    public SqlAlterSequenceGeneratorRestartOption RestartClause()
    {
      return Options.FirstOrDefault(option => option is SqlAlterSequenceGeneratorRestartOption) as SqlAlterSequenceGeneratorRestartOption;
    }

    public SqlCacheIdentityOption CacheIdentity()
    {
      return Options.FirstOrDefault(option => option is SqlCacheIdentityOption) as SqlCacheIdentityOption;
    }

    public SqlOrderIdentityOption OrderIdentity()
    {
      return Options.FirstOrDefault(option => option is SqlOrderIdentityOption) as SqlOrderIdentityOption;
    }

    public SqlSequenceGeneratorCycleOption CycleClause()
    {
      return Options.FirstOrDefault(option => option is SqlSequenceGeneratorCycleOption) as SqlSequenceGeneratorCycleOption;
    }

    public SqlSequenceGeneratorIncrementByOption IncrementBy()
    {
      return Options.FirstOrDefault(option => option is SqlSequenceGeneratorIncrementByOption) as SqlSequenceGeneratorIncrementByOption;
    }

    public SqlSequenceGeneratorMaxValueOption MaxValue()
    {
      return Options.FirstOrDefault(option => option is SqlSequenceGeneratorMaxValueOption) as SqlSequenceGeneratorMaxValueOption;
    }

    public SqlSequenceGeneratorMinValueOption MinValue()
    {
      return Options.FirstOrDefault(option => option is SqlSequenceGeneratorMinValueOption) as SqlSequenceGeneratorMinValueOption;
    }

    /// <summary>
    /// The extension test ignores case, so "proc.sql" and "PROC.SQL" both give "DDL", while
    /// "load.txt" or a name with no extension gives "TPUMP".
    /// </summary>
    public string GetCategory(Miberia.Assessment.AssessmentMode.Model.IElementsContext elementsContext)
    {
      if (!elementsContext.CurrentDetailedConversionEntry.FileName.EndsWith(".SQL", System.StringComparison.OrdinalIgnoreCase))
      {
        return "TPUMP";
      }
      return "DDL";
    }

    public override ElementKind GetElementKind()
    {
      return ElementKind.AlterSequence;
    }

    /// <summary>
    /// Validation runs inside the argument list because nothing else can run before the chained
    /// constructor call. The ternary always yields alter, because MemberValidation either throws or
    /// returns true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlAlterSequenceStatement(SqlKeyword alter, SqlKeyword sequence_, Option<SqlIfNotExists> ifExists, SqlName sequenceName, Sequence<ISqlCommonSequenceGeneratorOption> options)
      : this(MemberValidation(alter, sequence_, sequenceName, options) ? alter : null, sequence_, ifExists, sequenceName, options, 0)
    {
    }

    /// <summary>
    /// Casting to object forces a reference comparison, so an overloaded == on the node types
    /// cannot change the null test. IfExists is not checked because it is a value type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword alter, SqlKeyword sequence_, SqlName sequenceName, Sequence<ISqlCommonSequenceGeneratorOption> options)
    {
      // Only the first null in this order is reported; if both sequence_ and sequenceName are
      // null, the message names "Sequence_".
      string missingMember = (object)alter == null ? "Alter"
        : (object)sequence_ == null ? "Sequence_"
        : (object)sequenceName == null ? "SequenceName"
        : (object)options == null ? "Options"
        : null;
      if (missingMember != null)
      {
        throw new System.ArgumentNullException(missingMember, "SqlAlterSequenceStatement must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Assigns the fields without any null check and passes 0 to the base. Both the validating
    /// constructor and the deserializer reach this one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlAlterSequenceStatement(SqlKeyword alter, SqlKeyword sequence_, Option<SqlIfNotExists> ifExists, SqlName sequenceName, Sequence<ISqlCommonSequenceGeneratorOption> options, int __filler)
      : base(0)
    {
      Alter = alter;
      Sequence_ = sequence_;
      IfExists = ifExists;
      SequenceName = sequenceName;
      Options = options;
    }

    /// <summary>
    /// Same validate-then-chain pattern as above, but it also records a source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlAlterSequenceStatement(SqlKeyword alter, SqlKeyword sequence_, Option<SqlIfNotExists> ifExists, SqlName sequenceName, Sequence<ISqlCommonSequenceGeneratorOption> options, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(alter, sequence_, sequenceName, options) ? alter : null, sequence_, ifExists, sequenceName, options)
    {
    }

    /// <summary>
    /// Passes false, so a node built with a location and real children is not marked as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlAlterSequenceStatement(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword sequence_, Option<SqlIfNotExists> ifExists, SqlName sequenceName, Sequence<ISqlCommonSequenceGeneratorOption> options)
      : base(ref locationInfo, false)
    {
      Alter = alter;
      Sequence_ = sequence_;
      IfExists = ifExists;
      SequenceName = sequenceName;
      Options = options;
    }

    /// <summary>
    /// Leaves every field at its default (null keywords and name, empty Option and Options); only
    /// the base records the location and error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlAlterSequenceStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlAlterSequenceStatement(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always flags the node as an error; NodeFactory uses this for error nodes built from a
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlAlterSequenceStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlAlterSequenceStatement(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.AlterSequenceStatement;

    /// <summary>
    /// Indices 0–4 must stay in the same order as the constructor parameters and the serializer.
    /// The Option and Sequence members fill the slot through their own Fill, and any other index
    /// throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill((Atom)Alter);
        case 1:
          return slot.Fill((Atom)Sequence_);
        case 2:
          return IfExists.Fill(ref slot);
        case 3:
          return slot.Fill((ICompound)SequenceName);
        case 4:
          return Options.Fill(ref slot);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlAlterSequenceStatement, SqlAlterSequenceStatement.Builder> Factory => factory ??= new SqlAlterSequenceStatement.NodeFactory();

    /// <summary>
    /// Alter and Sequence_ are always taken from this node. A null argument keeps the current
    /// value, but for ifExists a non-null Nullable that holds an empty Option clears the clause.
    /// The new node is then registered through TrackCopy with the given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAlterSequenceStatement Copy(Option<SqlIfNotExists>? ifExists = null, SqlName sequenceName = null, Sequence<ISqlCommonSequenceGeneratorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SqlAlterSequenceStatement copy = SqlEmit.Instance.CreateAlterSequenceStatement(Alter, Sequence_, ifExists.HasValue ? ifExists.Value : IfExists, sequenceName ?? SequenceName, options ?? Options);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Each child goes through ctx.Apply in slot order, and a new node is emitted from the results,
    /// so this node is left as it was.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SqlEmit.Instance.CreateAlterSequenceStatement(ctx.Apply<SqlKeyword>(Alter), ctx.Apply<SqlKeyword>(Sequence_), ctx.Apply<SqlIfNotExists>(IfExists), ctx.Apply<SqlName>(SequenceName), ctx.Apply<ISqlCommonSequenceGeneratorOption>(Options));
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlAlterSequenceStatement>
    {
      public override long Key => uniqueKey;
      
      /// <summary>
      /// The write order must match the read order in CreateObject; reordering either side would
      /// cast the wrong child on read.
      /// </summary>
      protected override void WriteChildren(SqlAlterSequenceStatement node, SerializerContext ctx)
      {
        {
          ctx.Write(node.Alter);
          ctx.Write(node.Sequence_);
          node.IfExists.Serialize(ctx);
          ctx.Write(node.SequenceName);
          node.Options.Serialize(ctx);
        }
      }
      
      protected override SqlAlterSequenceStatement CreateObject(SerializerContext ctx)
      {
        // Uses the unvalidated filler constructor, so deserialized nodes skip the null checks of
        // MemberValidation.
        return new SqlAlterSequenceStatement( /*SqlAlterSequenceStatement:0*/(SqlKeyword)ctx.Read(),
        /*SqlAlterSequenceStatement:1*/(SqlKeyword)ctx.Read(),
        /*SqlAlterSequenceStatement:2*/Option<SqlIfNotExists>.Read(ctx),
        /*SqlAlterSequenceStatement:3*/(SqlName)ctx.Read(),
        /*SqlAlterSequenceStatement:4*/Sequence<ISqlCommonSequenceGeneratorOption>.Read(ctx), 0);
      }
    }
    
    /// <summary>
    /// Creates error nodes from a location (flagged as error) or from raw text, and wraps an
    /// existing node in a Builder for editing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlAlterSequenceStatement, SqlAlterSequenceStatement.Builder>
    {
      protected override SqlAlterSequenceStatement CreateErrorNode(ref LocationInfo location)
      {
        return new SqlAlterSequenceStatement(ref location);
      }
      
      protected override SqlAlterSequenceStatement CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlAlterSequenceStatement(text);
      }
      
      public override SqlAlterSequenceStatement.Builder CreateBuilder(SqlAlterSequenceStatement node)
      {
        return new SqlAlterSequenceStatement.Builder( /*NodeFactory*/node);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlAlterSequenceStatement>
    {
      /// <summary>
      /// The Builder has no members for Alter and Sequence_. On the origin path they come from the
      /// origin through Copy, and on the fresh path SqlEmit.AlterSequenceStatement is called
      /// without them.
      /// </summary>
      private BaseBuilder.Member<SqlIfNotExists> ifExists;
      private BaseBuilder.Member<SqlName> sequenceName;
      private Sequence<ISqlCommonSequenceGeneratorOption> options;
      private SequenceBuilder<ISqlCommonSequenceGeneratorOption> optionsBuilder;

      /// <summary>
      /// IfExists is copied only when the origin has the clause; otherwise the member stays unset.
      /// </summary>
      public Builder(SqlAlterSequenceStatement origin = null) : base( /*Builder*/origin)
      {
        if (origin != null)
        {
          {
            if (origin.IfExists.HasValue)
            {
              ifExists.Value = origin.IfExists.Value;
            }
            sequenceName.Value = origin.SequenceName;
            options = origin.Options;
          }
        }
      }
      public override int TypeId => SqlConstants.AlterSequenceStatement;
      public SqlIfNotExists IfExists
      {
        get
        {
          return ifExists.Value;
        }
        
        set
        {
          // Unlike SequenceName below, this setter does not reject null.
          ifExists.SetValue( /*Builder*/value, this);
        }
      }
      
      public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists /*Builder*/);
      }
      
      public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
      {
        ifExists.SetBuilder( /*Builder*/builder, this);
      }
      public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
      {
        return BaseBuilder.CreateMemberProxy<SqlAlterSequenceStatement.Builder, SqlIfNotExists>(this, /*Builder*/(SqlAlterSequenceStatement.Builder builder) => ref builder.ifExists);
      }
      public SqlName SequenceName
      {
        get
        {
          return sequenceName.Value;
        }
        
        set
        {
          // Rejects null at once rather than waiting for BuildImpl to fail.
          sequenceName.SetValue((value ?? throw new System.ArgumentNullException("value", "SequenceName value can't be null.")), this);
        }
      }
      
      public TBuilder GetSequenceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>( /*Builder*/factory, ref sequenceName);
      }
      
      public void SetSequenceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        sequenceName.SetBuilder( /*Builder*/builder, this);
      }
      public MemberProxy<SqlName> GetSequenceNameSlot()
      {
        return BaseBuilder.CreateMemberProxy<SqlAlterSequenceStatement.Builder, SqlName>(this, /*Builder*/(SqlAlterSequenceStatement.Builder builder) => ref builder.sequenceName);
      }
      /// <summary>
      /// Created on first access from the current options. Once it exists, BuildImpl uses its
      /// result in place of the options field.
      /// </summary>
      public SequenceBuilder<ISqlCommonSequenceGeneratorOption> OptionsBuilder => optionsBuilder ??= CreateSequenceBuilder(options);
      public Sequence<ISqlCommonSequenceGeneratorOption> Options
      {
        get
        {
          return options;
        }
        
        // Dropping the cached OptionsBuilder makes the next build use this new list rather than
        // the edits of an older builder. SetModified marks the builder as changed.
        set
        {
          options = value /*Builder*/;
          SetModified();
          optionsBuilder = null;
        }
      }
      /// <summary>
      /// For each member, a nested builder takes priority over a stored value.
      /// </summary>
      protected override SqlAlterSequenceStatement BuildImpl()
      {
        if (Origin != null)
        {
          // The IfExists argument is always passed as a non-null Nullable, so the builder's
          // member, not the origin's field, decides the clause in the copy.
          return Origin.Copy(
          /*Builder*/Option.New<SqlIfNotExists>(ifExists.Builder?.Build() ?? ifExists.Value),
          sequenceName.GetValue(),
          optionsBuilder?.Build() ?? options,
          CopyTrackerToken
          );
        }
        else
        {
          try
          {
            return SqlEmit.Instance.AlterSequenceStatement(sequenceName.GetValue(),
            ifExists.Builder?.Build() ?? ifExists.Value,
            optionsBuilder?.Build() ?? options,
            Comments
            );
          }
          catch (System.ArgumentNullException ex)
          {
            // Converts the ArgumentNullException from the emitter into the exception
            // GetMissingMemberException returns, and throws that one instead.
            throw (GetMissingMemberException(ex));
          }
        }
      }
    }
  }
}
