/*
 * Defines the syntax-tree node for a PL function heading, made of a procedure-or-function keyword,
 * a name, an optional parameter list and a required return clause. The internal constructors run
 * MemberValidation before handing the shared members to the base routine heading, while the
 * protected overloads set them without checks. The four children are exposed by index through
 * GetSlot, written in the same order by Serializer, and rebuilt through OraEmit by Copy and
 * Replace. The nested Builder holds editable members and builds through Copy when it started from
 * an existing node, or through OraEmit when it started empty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
  public partial class OraPlFunctionHeading : OraPlRoutineHeading
  {
    public const string NodeName = "PlFunctionHeading";

      
    /// <summary>
    /// Serializer.Key returns this value to identify the node type, so changing it breaks reading
    /// data stored under the old key.
    /// </summary>
    private const long uniqueKey = 639276723780406348;

    #region Constructors

    /// <summary>
    /// Validation has to happen in the initializer because the chained constructor runs before any
    /// body; MemberValidation either throws or returns true, so the conditional always passes
    /// procedureOrFunction through and its null branch is never reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlFunctionHeading(OraProcedureOrFunctionKeyword procedureOrFunction, SqlName name, Option<SqlParameterList> parametersList, SqlReturnsClause returnClause)
      : this(MemberValidation(procedureOrFunction, name, returnClause) ? procedureOrFunction : null, name, parametersList, returnClause, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraProcedureOrFunctionKeyword procedureOrFunction, SqlName name, SqlReturnsClause returnClause)
    {
      // Only the first null is reported, checked in the order keyword, name, return clause; for
      // example, with both name and returnClause null the exception names "Name". The parameter
      // list is an Option and is not checked.
      var paramName =
        procedureOrFunction == null ? "ProcedureOrFunction" :
        name == null ? "Name" :
        returnClause == null ? "ReturnClause" : null;

       if (paramName != null)
          throw new ArgumentNullException(paramName, "OraPlFunctionHeading must not contain null members.");

      return true;
    }

    /// <summary>
    /// The unused __filler argument only separates this overload from the internal one with the
    /// same four leading parameters; it performs no null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlFunctionHeading(OraProcedureOrFunctionKeyword procedureOrFunction, SqlName name, Option<SqlParameterList> parametersList, SqlReturnsClause returnClause, int __filler)
      : base(procedureOrFunction, name, parametersList, 0)
    {
      ReturnClause = returnClause;
    }

    #endregion

    #region Location Constructors

    /// <summary>
    /// Same validation as the plain constructor, but the location is passed on to the base so the
    /// node carries its source position.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlFunctionHeading(OraProcedureOrFunctionKeyword procedureOrFunction, SqlName name, Option<SqlParameterList> parametersList, SqlReturnsClause returnClause, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(procedureOrFunction, name, returnClause) ? procedureOrFunction : null, name, parametersList, returnClause)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlFunctionHeading(ref LocationInfo locationInfo, OraProcedureOrFunctionKeyword procedureOrFunction, SqlName name, Option<SqlParameterList> parametersList, SqlReturnsClause returnClause)
      : base(ref locationInfo, procedureOrFunction, name, parametersList)
    {
      ReturnClause = returnClause;
    }

    /// <summary>
    /// Leaves ReturnClause unset, so it stays null on this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlFunctionHeading(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    #endregion

    #region Parse Constructors

    [ExcludeFromCodeCoverage]
    protected internal OraPlFunctionHeading(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Builds an error node from a location alone by passing isError true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlFunctionHeading(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected OraPlFunctionHeading(PlainAtom node) : base(node) { }
    #endregion

    #region ASTNode Members

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.PlFunctionHeading; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {

      switch (index)
      {
        case 0:
          return slot.Fill(this.ProcedureOrFunction);
        case 1:
          return slot.Fill(Name);
        case 2:
          return ParametersList.Fill(ref slot);
        case 3:
          return slot.Fill(ReturnClause);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    #endregion

    #region Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlFunctionHeading, Builder>
    {
      protected override OraPlFunctionHeading CreateErrorNode(ref LocationInfo location) { return new OraPlFunctionHeading(ref location); }

      protected override OraPlFunctionHeading CreateErrorNode(Sequence<PlainAtom> text) { return new OraPlFunctionHeading(text); }
      public override Builder CreateBuilder(OraPlFunctionHeading node) { return new Builder(node); }
    }

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
      
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlFunctionHeading, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    #endregion

    #region Copy Methods

    /// <summary>
    /// Passes null for the return clause, which Copy treats as keeping the current one, so copies
    /// made through the base heading API keep ReturnClause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override OraPlRoutineHeading CopyPlRoutineHeading(OraProcedureOrFunctionKeyword procedureOrFunction, SqlName name, Option<SqlParameterList>? parametersList, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(procedureOrFunction, name, parametersList, null, trackerTokenSource);
    }

    /// <summary>
    /// Each null argument means keep this node's value. The parameter list is a nullable Option so
    /// that null keeps the current list while an empty Option replaces it with none. The new node
    /// is registered with TrackCopy before it is returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlFunctionHeading Copy(OraProcedureOrFunctionKeyword procedureOrFunction = null, SqlName name = null, Option<SqlParameterList>? parametersList = null, SqlReturnsClause returnClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      OraPlFunctionHeading copiedNode = OraEmit.Instance.CreatePlFunctionHeading(
        procedureOrFunction == null ? this.ProcedureOrFunction : procedureOrFunction,
        name ?? Name,
        parametersList == null ? ParametersList : parametersList.Value,
        returnClause ?? ReturnClause);

    TrackCopy(copiedNode, trackerTokenSource);
    return copiedNode;
    }
    #endregion
      
    #region Replace Methods

    /// <summary>
    /// Every child, including the optional parameter list, is passed through ctx.Apply and the
    /// heading is rebuilt from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreatePlFunctionHeading(
        ctx.Apply<OraProcedureOrFunctionKeyword>(ProcedureOrFunction),
        ctx.Apply<SqlName>(Name),
        ctx.Apply<SqlParameterList>(ParametersList),
        ctx.Apply<SqlReturnsClause>(ReturnClause));
    }
    #endregion

    #region Serialization

    /// <summary>
    /// Exported as an ISerializerDelegate so MEF composition can find it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlFunctionHeading>
    {
      public override long Key
      { get { return uniqueKey; } }

      /// <summary>
      /// The write order must match the read order in CreateObject: keyword, name, parameter list,
      /// return clause.
      /// </summary>
      protected override void WriteChildren(OraPlFunctionHeading node, SerializerContext ctx)
      {
        ctx.Write<OraProcedureOrFunctionKeyword>(node.ProcedureOrFunction);
        ctx.Write<SqlName>(node.Name);
        node.ParametersList.Serialize(ctx);
        ctx.Write<SqlReturnsClause>(node.ReturnClause);
      }

      protected override OraPlFunctionHeading CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so a stored node is rebuilt without the null checks of
        // MemberValidation.
        return new OraPlFunctionHeading((OraProcedureOrFunctionKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SqlParameterList>.Read(ctx), (SqlReturnsClause)ctx.Read(), 0);
      }
    }
    #endregion
      
    #region BuilderAndMembers

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlFunctionHeading>
    {
      /// <summary>
      /// With no origin every member starts empty. The parameter list is copied only when the
      /// origin has one, so an absent list leaves the member unset.
      /// </summary>
      public Builder(OraPlFunctionHeading origin = null)
        : base(origin)
      {
        if (origin == null) return;
        procedureOrFunction = origin.ProcedureOrFunction;
            
        name.Value = origin.Name;

        if (origin.ParametersList.HasValue)
        {
        parametersList.Value = origin.ParametersList.Value;
        }

        returnClause.Value = origin.ReturnClause;
      }

      public override int TypeId { get { return OraConstants.PlFunctionHeading; } }

    #region ProcedureOrFunction Member

      private OraProcedureOrFunctionKeyword procedureOrFunction;

      public  OraProcedureOrFunctionKeyword ProcedureOrFunction
      {
        get { return procedureOrFunction; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        set
        {
          // Null is rejected only for a fresh builder; with an Origin a null keyword is accepted
          // because BuildImpl hands it to Copy, where null means keep the origin's keyword.
          if (Origin == null)
          {
            if (value == null)
              throw new ArgumentNullException("value", "ProcedureOrFunction value can't be null.");

            procedureOrFunction = value;
            SetModified();
            return;
          }
         
          procedureOrFunction = value;
          SetModified();
        }
      }
      #endregion

      #region Name Member

      private BaseBuilder.Member<SqlName> name;
      public SqlName Name
      {
        get
        {
          return name.Value;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        set
        {
          // Unlike ProcedureOrFunction, null is rejected even when the builder has an Origin.
          name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
        }
      }

      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlName
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        name.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetNameSlot()
      {
        return CreateMemberProxy<Builder, SqlName>(this,
          (builder => ref builder.name));
      }
      #endregion

      #region ParametersList Member

      private BaseBuilder.Member<SqlParameterList> parametersList;
      public SqlParameterList ParametersList
      {
        get
        {
           return parametersList.Value;
        }
        set
        {
          // No null check, since the parameter list is optional.
          parametersList.SetValue(value, this);
        }
      }

      public TBuilder GetParametersListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlParameterList
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlParameterList, TNode, TBuilder>(factory, ref parametersList);
      }

      /// <summary>
      /// Shortcut that supplies SqlParameterList's own factory and builder type.
      /// </summary>
      public SqlParameterList.Builder GetParametersListBuilder()
      {
        return GetParametersListBuilder<SqlParameterList, SqlParameterList.Builder>(SqlParameterList.Factory);
      }

      public void SetParametersListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList
      {
        parametersList.SetBuilder(builder, this);
      }

      public MemberProxy<SqlParameterList> GetParametersListSlot()
      {
        return CreateMemberProxy<Builder, SqlParameterList>(this,
          (builder => ref builder.parametersList));
      }
      #endregion

      #region ReturnClause Member

      private BaseBuilder.Member<SqlReturnsClause> returnClause;
      public SqlReturnsClause ReturnClause
      {
        get
        {
          return returnClause.Value;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        set
        {
          // Null is rejected whether or not the builder has an Origin, matching the required
          // return clause on the node.
          returnClause.SetValue(value ?? throw new ArgumentNullException("value", "ReturnClause value can't be null."), this);
        }
      }

      public TBuilder GetReturnClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlReturnsClause
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlReturnsClause, TNode, TBuilder>(factory, ref returnClause);
      }

      public void SetReturnClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReturnsClause
      {
        returnClause.SetBuilder(builder, this);
      }

      public MemberProxy<SqlReturnsClause> GetReturnClauseSlot()
      {
        return CreateMemberProxy<Builder, SqlReturnsClause>(this,
          (builder => ref builder.returnClause));
      }
      #endregion
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override OraPlFunctionHeading BuildImpl()
      {
        // Building from an origin goes through Copy so the result is tracked with
        // CopyTrackerToken. A nested parameter-list builder, when one was requested, takes
        // precedence over the stored value.
        if (Origin != null)
        {
          return Origin.Copy(
            procedureOrFunction,
            name.GetValue(), 
            Option.New(parametersList.Builder?.Build() ?? parametersList.Value),
            returnClause.GetValue(), 
            CopyTrackerToken);
        }
         
        try
        {
          // Arguments here come in the order keyword, name, return clause, parameter list, unlike
          // the order passed to CreatePlFunctionHeading.
          return OraEmit.Instance.PlFunctionHeading(
            procedureOrFunction,
            name.GetValue(), 
            returnClause.GetValue(), 
            parametersList.Builder?.Build() ?? parametersList.Value); 
        }
        catch(ArgumentNullException et)
        {
          // A missing member reaches this point as ArgumentNullException and is rethrown as the
          // exception GetMissingMemberException builds from it.
          throw GetMissingMemberException(et);
        }
      }
    }
    #endregion
  }
}
