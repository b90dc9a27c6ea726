/*
 * Models the external table clause of an Oracle SQL syntax tree: required opening and closing
 * parenthesis punctuators around an optional TYPE keyword, access driver keyword and data
 * properties, followed by an optional reject limit and an optional inmemory clause. Every member
 * field is readonly, so changes go through Copy, Replace or a Builder, and each of these produces
 * a new node. GetSlot and SlotCount expose the seven children in source order. Serializer writes
 * and reads the children in that same order, so the two must change together. NodeFactory makes
 * error nodes and builders, and Builder.BuildImpl either copies its origin node or emits a fresh
 * one through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
  using Miberia.AnsiSql.AST;
  using System;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools;

  /// <summary>
  /// ace_node OraExternalTableClause AST
  /// </summary>
  public class OraExternalTableClause : OraCompound
  {
    public const string NodeName = "ExternalTableClause";
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
    public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Type;
    public readonly Option<OraAccessDriverTypesKeyword> AccessDriverKeyword;
    public readonly Option<OraExternalDataProps> DataProps;
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
    public readonly Option<OraRejectLimitValue> Reject;
    public readonly Option<OraInmemoryTableClause> Inmemory;

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so the punctuators are checked
    /// before any field is assigned. The conditional always yields lpar, because the check either
    /// returns true or throws. The trailing 0 selects the unchecked overload that does the
    /// assignments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraExternalTableClause(Miberia.AnsiSql.AST.SqlPunctuator lpar, Option<Miberia.AnsiSql.AST.SqlKeyword> type, Option<OraAccessDriverTypesKeyword> accessDriverKeyword, Option<OraExternalDataProps> dataProps, Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<OraRejectLimitValue> reject, Option<OraInmemoryTableClause> inmemory)
      : this(MemberValidation(lpar, rpar) ?
      lpar : null, type, accessDriverKeyword, dataProps, rpar, reject, inmemory, 0)
    {
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlPunctuator rpar)
    {
      // Lpar is checked first, so when both punctuators are null the exception names Lpar. The
      // Option members need no check: Copy takes them as nullable Options, which means Option is a
      // value type and can't be null.
      string param = lpar == null ? "Lpar" : rpar == null ? "Rpar" : null;

      if (param != null)
      {
        throw new System.ArgumentNullException(param, "OraExternalTableClause must not contain null members.");
      }
      return true;
    }


    /// <summary>
    /// The __filler argument exists only to give this unchecked overload a different signature from
    /// the validating internal one. Serializer.CreateObject calls it directly, so no null check is
    /// made there.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraExternalTableClause(Miberia.AnsiSql.AST.SqlPunctuator lpar, Option<Miberia.AnsiSql.AST.SqlKeyword> type, Option<OraAccessDriverTypesKeyword> accessDriverKeyword, Option<OraExternalDataProps> dataProps, Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<OraRejectLimitValue> reject, Option<OraInmemoryTableClause> inmemory, int __filler)
      : base(0)
    {
      Lpar = lpar;
      Type = type;
      AccessDriverKeyword = accessDriverKeyword;
      DataProps = dataProps;
      Rpar = rpar;
      Reject = reject;
      Inmemory = inmemory;
    }


    /// <summary>
    /// Same check as the first internal constructor, but the location info is forwarded. The ref
    /// parameter is placed first in the target overload to keep the two signatures apart.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraExternalTableClause(Miberia.AnsiSql.AST.SqlPunctuator lpar, Option<Miberia.AnsiSql.AST.SqlKeyword> type, Option<OraAccessDriverTypesKeyword> accessDriverKeyword, Option<OraExternalDataProps> dataProps, Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<OraRejectLimitValue> reject, Option<OraInmemoryTableClause> inmemory, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(lpar, rpar) ?
      lpar : null, type, accessDriverKeyword, dataProps, rpar, reject, inmemory)
    {
    }


    /// <summary>
    /// The false passed to the base marks this as a normal node, unlike the single-argument
    /// location constructor, which passes true and leaves every member unset.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraExternalTableClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Option<Miberia.AnsiSql.AST.SqlKeyword> type, Option<OraAccessDriverTypesKeyword> accessDriverKeyword, Option<OraExternalDataProps> dataProps, Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<OraRejectLimitValue> reject, Option<OraInmemoryTableClause> inmemory)
      : base(ref locationInfo, false)
    {
      Lpar = lpar;
      Type = type;
      AccessDriverKeyword = accessDriverKeyword;
      DataProps = dataProps;
      Rpar = rpar;
      Reject = reject;
      Inmemory = inmemory;
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraExternalTableClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraExternalTableClause(Sequence<PlainAtom> text) : base(text)
    {
    }


    /// <summary>
    /// NodeFactory.CreateErrorNode(ref location) calls this. The result is an error node whose
    /// seven members stay at their defaults.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraExternalTableClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraExternalTableClause(PlainAtom node) : base(node)
    {
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        // Must match Builder.TypeId, which returns the same constant.
        return OraConstants.ExternalTableClause;
      }
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is Lpar, 1 Type, 2 AccessDriverKeyword, 3 DataProps, 4 Rpar, 5 Reject and 6
      // Inmemory. The required punctuators are filled through slot.Fill and the optional members
      // through their own Fill. Any index outside 0 to 6, negatives included, throws.
      switch (index)
      {
        case 0:
          return slot.Fill(Lpar); // "("
        case 1:
          return Type.Fill(ref slot); // "TYPE"
        case 2:
          return AccessDriverKeyword.Fill(ref slot);
        case 3:
          return DataProps.Fill(ref slot);
        case 4:
          return slot.Fill(Rpar);
        case 5:
          return Reject.Fill(ref slot);
        case 6:
          return Inmemory.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        // Must equal the number of cases handled in GetSlot.
        return 7;
      }
    }


    static NodeFactory factory;


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<OraExternalTableClause, Builder> Factory
    {
      get
      {
        // The factory is created on the first read of Factory and reused after that.
        return factory ?? (factory = new NodeFactory());
      }
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraExternalTableClause Copy(bool? type = null, Option<OraAccessDriverTypesKeyword>? accessDriverKeyword = null, Option<OraExternalDataProps>? dataProps = null, Option<OraRejectLimitValue>? reject = null, Option<OraInmemoryTableClause>? inmemory = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // An argument left null keeps the current member, and a non-null one replaces it. type works
      // as a switch: true inserts a new Keyword.Type keyword, false sets Type to Option.Empty, and
      // null keeps Type as it is. Lpar and Rpar always come from this node. For example,
      // Copy(type: false) on a node with TYPE returns a node whose Type is empty and whose other
      // six members are unchanged.
      OraExternalTableClause copy = OraEmit.Instance.CreateExternalTableClause(Lpar, type.HasValue ? type.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Type : Option.Empty : Type, accessDriverKeyword.HasValue ? accessDriverKeyword.Value : AccessDriverKeyword, dataProps.HasValue ? dataProps.Value : DataProps, Rpar, reject.HasValue ? reject.Value : Reject, inmemory.HasValue ? inmemory.Value : Inmemory);
      // Registers the copy with the tracker token source before it is returned.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Unlike Copy, the replacer is applied to all seven members, punctuators included.
      return OraEmit.Instance.CreateExternalTableClause(ctx.Apply(Lpar), ctx.Apply(Type), ctx.Apply(AccessDriverKeyword), ctx.Apply(DataProps), ctx.Apply(Rpar), ctx.Apply(Reject), ctx.Apply(Inmemory));
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraExternalTableClause, Builder>
    {
      protected override OraExternalTableClause CreateErrorNode(ref LocationInfo location)
      {
        return new OraExternalTableClause(ref location);
      }


      protected override OraExternalTableClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraExternalTableClause(text);
      }


      public override OraExternalTableClause.Builder CreateBuilder(OraExternalTableClause node)
      {
        return new Builder(node);
      }
    }


    /// <summary>
    /// Returned as Serializer.Key.
    /// </summary>
    const long uniqueKey = 639276723778568625;


    /// <summary>
    /// The MEF Export attribute publishes this class as an ISerializerDelegate, so a composition
    /// container can discover it.
    /// </summary>
    [ExportAttribute(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<OraExternalTableClause>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }


      protected override void WriteChildren(OraExternalTableClause node, SerializerContext ctx)
      {
        // The order here is the read order in CreateObject: punctuator, three Options, punctuator,
        // two Options.
        ctx.Write(node.Lpar);
        node.Type.Serialize(ctx);
        node.AccessDriverKeyword.Serialize(ctx);
        node.DataProps.Serialize(ctx);
        ctx.Write(node.Rpar);
        node.Reject.Serialize(ctx);
        node.Inmemory.Serialize(ctx);
      }


      protected override OraExternalTableClause CreateObject(SerializerContext ctx)
      {
        // Each member is read back in write order. The 0 picks the unchecked constructor, so
        // punctuators read as null are not rejected here.
        return new OraExternalTableClause((SqlPunctuator)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Option<OraAccessDriverTypesKeyword>.Read(ctx), Option<OraExternalDataProps>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<OraRejectLimitValue>.Read(ctx), Option<OraInmemoryTableClause>.Read(ctx), 0);
      }
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraExternalTableClause>
    {
      /// <summary>
      /// type only records whether TYPE is present: null means unset, true adds it and false
      /// removes it. accessDriverKeyword is a plain value with no child builder. The three Member
      /// fields can each hold either a value or a child builder.
      /// </summary>
      bool? type;
      OraAccessDriverTypesKeyword accessDriverKeyword;
      Member<OraExternalDataProps> dataProps;
      Member<OraRejectLimitValue> reject;
      Member<OraInmemoryTableClause> inmemory;


      public Builder(OraExternalTableClause origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.Type.HasValue)
          {
            // This is always true inside the if. Only the presence of TYPE is kept, so a build
            // recreates the keyword from Keyword.Type instead of reusing the origin's keyword
            // node.
            type = origin.Type.HasValue;
          }

          if (origin.AccessDriverKeyword.HasValue)
          {
            accessDriverKeyword = origin.AccessDriverKeyword.Value;
          }

          if (origin.DataProps.HasValue)
          {
            dataProps.Value = origin.DataProps.Value;
          }

          if (origin.Reject.HasValue)
          {
            reject.Value = origin.Reject.Value;
          }

          if (origin.Inmemory.HasValue)
          {
            inmemory.Value = origin.Inmemory.Value;
          }
        }
      }


      public override int TypeId
      {
        get
        {
          return OraConstants.ExternalTableClause;
        }
      }


      public bool? Type
      {
        get
        {
          return type;
        }
        set
        {
          type = value;
          // Setting the value through this property marks the builder as modified.
          SetModified();
        }
      }


      public OraAccessDriverTypesKeyword AccessDriverKeyword
      {
        get
        {
          return accessDriverKeyword;
        }
        set
        {
          accessDriverKeyword = value;
          SetModified();
        }
      }


      public OraExternalDataProps DataProps
      {
        get
        {
          return dataProps.Value;
        }
        set
        {
          dataProps.SetValue(value, this);
        }
      }


      public TBuilder GetDataPropsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraExternalDataProps where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // The ref to the field lets the child builder be stored in dataProps itself. BuildImpl
        // then prefers that builder's Build() result over the stored value.
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.dataProps);
      }


      public void SetDataPropsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraExternalDataProps
      {
        dataProps.SetBuilder(builder, this);
      }


      public MemberProxy<OraExternalDataProps> GetDataPropsSlot()
      {
        // The ref-returning lambda lets the proxy read and write this builder's own dataProps
        // field.
        return CreateMemberProxy<Builder, OraExternalDataProps>(this, ((Builder b) => ref b.dataProps));
      }


      public OraRejectLimitValue Reject
      {
        get
        {
          return reject.Value;
        }
        set
        {
          reject.SetValue(value, this);
        }
      }


      public TBuilder GetRejectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraRejectLimitValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.reject);
      }


      public void SetRejectBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRejectLimitValue
      {
        reject.SetBuilder(builder, this);
      }


      public MemberProxy<OraRejectLimitValue> GetRejectSlot()
      {
        return CreateMemberProxy<Builder, OraRejectLimitValue>(this, ((Builder b) => ref b.reject));
      }


      public OraInmemoryTableClause Inmemory
      {
        get
        {
          return inmemory.Value;
        }
        set
        {
          inmemory.SetValue(value, this);
        }
      }


      public TBuilder GetInmemoryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraInmemoryTableClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.inmemory);
      }


      public OraInmemoryTableClause.Builder GetInmemoryBuilder()
      {
        // Shortcut that uses the node's own factory, so the child builder is an
        // OraInmemoryTableClause.Builder.
        return GetInmemoryBuilder<OraInmemoryTableClause, OraInmemoryTableClause.Builder>(OraInmemoryTableClause.Factory);
      }


      public void SetInmemoryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraInmemoryTableClause
      {
        inmemory.SetBuilder(builder, this);
      }


      public MemberProxy<OraInmemoryTableClause> GetInmemorySlot()
      {
        return CreateMemberProxy<Builder, OraInmemoryTableClause>(this, ((Builder b) => ref b.inmemory));
      }


      protected override OraExternalTableClause BuildImpl()
      {
        if (Origin != null)
        {
          // When there is an origin, the node is built by copying it. Each Member argument prefers
          // its child builder's result over its stored value and is wrapped in Option.New, so Copy
          // always takes it rather than keeping the origin's. type is passed as is, so a builder
          // Type of null keeps whatever TYPE the origin had, while false removes it.
          return Origin.Copy(type, accessDriverKeyword, Option.New(dataProps.Builder?.Build() ?? dataProps.Value), Option.New(reject.Builder?.Build() ?? reject.Value), Option.New(inmemory.Builder?.Build() ?? inmemory.Value), CopyTrackerToken);
        }


        try
        {
          // Without an origin, the node is emitted from the raw builder values plus Comments.
          return OraEmit.Instance.ExternalTableClause(type, accessDriverKeyword, dataProps.Builder?.Build() ?? dataProps.Value, reject.Builder?.Build() ?? reject.Value, inmemory.Builder?.Build() ?? inmemory.Value, Comments);
        }
        catch (ArgumentNullException e)
        {
          // An ArgumentNullException raised while emitting is rethrown as the builder's
          // missing-member exception.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
