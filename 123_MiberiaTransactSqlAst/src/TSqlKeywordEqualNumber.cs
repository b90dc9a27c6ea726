/*
 * Defines a syntax node with three readonly children (Keyword, Equal, NumberValue) and what the
 * tree infrastructure needs for it: validating and non-validating constructors, error-node
 * constructors, indexed child slots, a lazily created factory, a serializer, Copy, Replace and a
 * mutable Builder. The child order Keyword, Equal, NumberValue is shared by GetSlot, WriteChildren
 * and CreateObject, so reordering one without the others breaks slot access or serialization round
 * trips. Since the fields are readonly, changes go through Copy, Replace or the Builder, and each
 * of these obtains a new node from TSqlEmit.Instance. The Builder exposes only Keyword and
 * NumberValue, so Equal comes from the origin node or is left to the emitter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using ComponentModel = System.ComponentModel.Composition;
using Factory = Zenletia.Common.AST.Factory<Miberia.Transact.Sql.Ast.TSqlKeywordEqualNumber, Miberia.Transact.Sql.Ast.TSqlKeywordEqualNumber.Builder>;

#pragma warning disable 1591 // missing XML documentation
namespace Miberia.Transact.Sql.Ast
{
  public class TSqlKeywordEqualNumber : TSqlCompound, ITSqlQueryStoreOptionList
  {
    public readonly SqlName Keyword;
    public readonly SqlOperator Equal;
    public readonly SqlLiteralExpr NumberValue;

    public const string NodeName = "KeywordEqualNumber";

    /// <summary>
    /// Returns the keyword's name in simple format. Error nodes leave Keyword null, because their
    /// constructors assign no fields.
    /// </summary>
    public string GetKeywordValue()
    {
      return Keyword.GetName(NameFormat.Simple);
    }

    /// <summary>
    /// Validating constructor. MemberValidation runs inside the argument list and throws before any
    /// field is set. When it returns, it returns true, so the conditional just passes keyword
    /// through. The trailing 0 selects the non-validating overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlKeywordEqualNumber(SqlName keyword, SqlOperator equal, SqlLiteralExpr numberValue)
      : this (MemberValidation(keyword, equal, numberValue) ? keyword : null, equal, numberValue, 0)
    {
    }

    /// <summary>
    /// Checks the children in field order and reports only the first null one. For example, a
    /// non-null keyword with null equal and numberValue throws ArgumentNullException with the
    /// parameter name "Equal".
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlName keyword, SqlOperator equal, SqlLiteralExpr numberValue)
    {
      string memberName =
        keyword == null ? "Keyword" :
        equal == null ? "Equal" :
        numberValue == null ? "NumberValue" :
        null;

      if (memberName != null)
        throw new ArgumentNullException(memberName, "TSqlKeywordEqualNumber must not contain null members.");

      return true;
    }

    /// <summary>
    /// Non-validating constructor. The unused __filler parameter only makes its signature differ
    /// from the internal constructor. The serializer calls it with 0, so deserialized nodes skip
    /// the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlKeywordEqualNumber(SqlName keyword, SqlOperator equal, SqlLiteralExpr numberValue, int __filler)
      : base(0)
    {
      Keyword = keyword;
      Equal = equal;
      NumberValue = numberValue;
    }

    /// <summary>
    /// Validates the same way as above, then delegates to the location-first overload, whose
    /// parameter order keeps the two signatures distinct.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlKeywordEqualNumber(SqlName keyword, SqlOperator equal, SqlLiteralExpr numberValue, ref LocationInfo locationInfo)
      : this(ref locationInfo,
             MemberValidation(keyword, equal, numberValue) ? keyword : null, equal, numberValue)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlKeywordEqualNumber(ref LocationInfo locationInfo, SqlName keyword, SqlOperator equal, SqlLiteralExpr numberValue)
      : base(ref locationInfo, false)
    {
      Keyword = keyword;
      Equal = equal;
      NumberValue = numberValue;
    }

    /// <summary>
    /// The error-node constructors leave all three children null. NodeFactory uses the text
    /// overload and the location-only overload, which passes isError true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlKeywordEqualNumber(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TSqlKeywordEqualNumber(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal TSqlKeywordEqualNumber(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TSqlKeywordEqualNumber(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]

    protected override int AstType { get { return TSqlConstants.KeywordEqualNumber; } }

    /// <summary>
    /// Maps indexes 0 to 2 to the children in field order and throws for any other index. Keep it
    /// in step with SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Keyword);
        case 1: return slot.Fill(Equal);
        case 2: return slot.Fill(NumberValue);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory Factory { get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory
    {
      protected override TSqlKeywordEqualNumber CreateErrorNode(ref LocationInfo location) { return new TSqlKeywordEqualNumber(ref location); }
      protected override TSqlKeywordEqualNumber CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlKeywordEqualNumber(text); }

      public override TSqlKeywordEqualNumber.Builder CreateBuilder(TSqlKeywordEqualNumber node) { return new TSqlKeywordEqualNumber.Builder(node); }
    }

    #region Visitor

    [ExcludeFromCodeCoverage]
    [ComponentModel.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlKeywordEqualNumber>
    {
      const long uniqueKey = 639276723841950086L;
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(TSqlKeywordEqualNumber node, SerializerContext ctx)
      {
        ctx.Write<SqlName>(node.Keyword);
        ctx.Write<SqlOperator>(node.Equal);
        ctx.Write<SqlLiteralExpr>(node.NumberValue);
      }

      protected override TSqlKeywordEqualNumber CreateObject(SerializerContext ctx)
      {
        // Reads the children in the order WriteChildren wrote them. It uses the non-validating
        // constructor, so null children in the stream are not rejected here.
        return new TSqlKeywordEqualNumber(
            (SqlName)ctx.Read(),
            (SqlOperator)ctx.Read(),
            (SqlLiteralExpr)ctx.Read(), 0);
      }
    }

    /// <include file='TSqlKeywordEqualNumberDoc.xml' path='docs/Copy/*'/>
    [ExcludeFromCodeCoverage]
    public TSqlKeywordEqualNumber Copy(SqlName keyword = null, SqlLiteralExpr numberValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current child, so Copy cannot clear a member, and Equal is
      // always reused. For example, Copy(numberValue: n) yields the old Keyword, the old Equal and
      // n.
      TSqlKeywordEqualNumber copy = TSqlEmit.Instance.CreateKeywordEqualNumber(keyword ?? Keyword, Equal, numberValue ?? NumberValue);

      TrackCopy(copy, trackerTokenSource);
      return copy;
    }  

    /// <include file='TSqlKeywordEqualNumberDoc.xml' path='docs/ReplaceSlots/*'/>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
      // Passes each child through ctx.Apply and combines the results, in field order, into a new
      // node.
      return TSqlEmit.Instance.CreateKeywordEqualNumber(ctx.Apply(Keyword), ctx.Apply(Equal), ctx.Apply(NumberValue));
    }
    #endregion
    ///<summary> Represents a builder for the TSqlKeywordEqualNumber element inmutable object.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TSqlKeywordEqualNumber>
    {
      /// <summary>
      /// Only Keyword and NumberValue are held here; Equal has no builder member.
      /// </summary>
      Member<SqlName> keyword;
      Member<SqlLiteralExpr> numberValue;

      /// <summary>
      /// Built once, on the first slot request, and shared by all Builder instances. The static
      /// lambdas return a ref to the given builder's own field, so a proxy reads and writes that
      /// builder's member.
      /// </summary>
      static MemberAccessor<SqlName, Builder> keywordAccessor;
      static MemberAccessor<SqlLiteralExpr, Builder> numberValueAccessor;

      public Builder(TSqlKeywordEqualNumber origin = null) : base(origin)
      {
        // A builder started from a node preloads both members from it; without an origin they
        // start empty.
        if (origin != null)
        {
          keyword.Value = origin.Keyword;
          numberValue.Value = origin.NumberValue;
        }
      }

      public override int TypeId { get { return TSqlConstants.KeywordEqualNumber; } }

      #region Builder Setters
      public SqlName Keyword
      {
        get { return keyword.Value; }
        // Null is rejected when set. A member that was never set is reported only at build time.
        set { keyword.SetValue(value ?? throw new ArgumentNullException("value", "Keyword value can't be null."), this); }
      }

      public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref keyword);
      }

      public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
      {
        keyword.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetKeywordSlot()
      {
        return CreateMemberProxy(this, keywordAccessor ?? (keywordAccessor = new MemberAccessor<SqlName, Builder>(static builder => ref builder.keyword)));
      }

      public SqlLiteralExpr NumberValue
      {
        get { return numberValue.Value; }
        set { numberValue.SetValue(value ?? throw new ArgumentNullException("value", "NumberValue value can't be null."), this); }
      }

      public TBuilder GetNumberValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlLiteralExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref numberValue);
      }

      public void SetNumberValueBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlLiteralExpr
      {
        numberValue.SetBuilder(builder, this);
      }

      public MemberProxy<SqlLiteralExpr> GetNumberValueSlot()
      {
        return CreateMemberProxy(this, numberValueAccessor ?? (numberValueAccessor = new MemberAccessor<SqlLiteralExpr, Builder>(static builder => ref builder.numberValue)));
      }
      #endregion

      /// <summary>
      /// With an origin the result is origin.Copy, so a null from GetValue falls back to the
      /// origin's child and the origin's Equal is kept. Without an origin, the emitter receives the
      /// two members plus Comments, and an ArgumentNullException it throws is rethrown as the
      /// builder's missing-member exception.
      /// </summary>
      protected override TSqlKeywordEqualNumber BuildImpl()
      {
        if (Origin != null)
          return Origin.Copy(keyword.GetValue(), numberValue.GetValue(), CopyTrackerToken);

        try
        {
          return TSqlEmit.Instance.KeywordEqualNumber(keyword.GetValue(), numberValue.GetValue(), Comments);
        }
        catch(ArgumentNullException emitionNullMember)
        { 
          throw GetMissingMemberException(emitionNullMember);
        }
      }
    }
  }
}
#pragma warning restore 1591
