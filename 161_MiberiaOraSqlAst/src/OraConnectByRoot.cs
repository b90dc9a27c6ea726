/*
 * Defines the syntax-tree node for Oracle's CONNECT_BY_ROOT operator: an immutable expression
 * holding the operator keyword and the operand expression, exposed to tree walkers as two ordered
 * slots. Public constructors check both children for null and then chain to protected constructors
 * that only assign fields. Error constructors leave the children unset. New trees come from the
 * nested Builder, from Copy and Replace (both going through OraEmit), or from the serializer,
 * which reads the children in the order it wrote them. The serializer is exported to MEF under a
 * fixed key.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast
{
  [Category("Operator", true, false), GrammarElement("CONNECT_BY_ROOT", true, false)]
  public class OraConnectByRoot : SqlExpr, IOraAst
  {
    public readonly OraKeyword Connect_By_Root;
    public readonly SqlExpr Expression;
    public const string NodeName = "ConnectByRoot";
    
    /// <summary>
    /// Set from OraLanguageServices.InitToken in the static constructor. Each instance constructor
    /// reads it, which makes OraLanguageServices initialize before any node of this type exists.
    /// </summary>
    private static readonly Nil InitToken;
    
    static OraConnectByRoot()
    {
      InitToken = OraLanguageServices.InitToken;
    }
    
    protected override Precedence Precedence {
      get {
        return Precedence.Atomic;
      }
    }

    [ExcludeFromCodeCoverage]
    internal OraConnectByRoot(OraKeyword connect_By_Root, SqlExpr expression)
      :this(MemberValidation(connect_By_Root, expression) ? connect_By_Root : null, expression, 0)
    {
    }
    
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(OraKeyword connect_By_Root, SqlExpr expression)
    {
      // Checks run in order: if both arguments are null, the exception names "Connect_By_Root".
      var nullMember = connect_By_Root == null ? "Connect_By_Root" : expression == null ? "Expression" : null;
      if (nullMember != null)
      {
        throw new ArgumentNullException(nullMember, "OraConnectByRoot must not contain null members.");
      }
      
      // Returning true lets the calling constructor run this check inside its this(...) argument
      // list. The ternary then always forwards connect_By_Root, because a null member has already
      // thrown.
      return true;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraConnectByRoot(OraKeyword connect_By_Root, SqlExpr expression, int __filler)
      :base(0)
    {
      // Discarding the read only forces the static field access. The value itself is not used.
      _ = InitToken;
      Connect_By_Root = connect_By_Root;
      Expression = expression;
    }

    
    [ExcludeFromCodeCoverage]
    internal OraConnectByRoot(OraKeyword connect_By_Root, SqlExpr expression, ref LocationInfo locationInfo)
      :this(ref locationInfo, MemberValidation(connect_By_Root, expression) ? connect_By_Root : null, expression)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected OraConnectByRoot(ref LocationInfo locationInfo, OraKeyword connect_By_Root, SqlExpr expression)
      :base(ref locationInfo, false)
    {
      _ = InitToken;
      Connect_By_Root = connect_By_Root;
      Expression = expression;
    }

    
    [ExcludeFromCodeCoverage]
    protected OraConnectByRoot(ref LocationInfo locationInfo, bool isError)
      :base(ref locationInfo, isError)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal OraConnectByRoot(Sequence<PlainAtom> text)
      :base(text)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal OraConnectByRoot(ref LocationInfo locationInfo)
      :base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraConnectByRoot(PlainAtom node)
      :base(node)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return OraConstants.ConnectByRoot;
      }
    }
    
    /// <summary>
    /// Index 0 is the keyword and index 1 the operand; any other index throws. This numbering must
    /// stay in step with SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(Connect_By_Root);
      }
      if (index == 1)
      {
        return slot.Fill(Expression);
      }
      throw new ArgumentException("Index out of bounds");
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraConnectByRoot, Builder>
    {
      protected override OraConnectByRoot CreateErrorNode(ref LocationInfo location)
      {
        return new OraConnectByRoot(ref location);
      }
      
      protected override OraConnectByRoot CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraConnectByRoot(text);
      }
      
      public override OraConnectByRoot.Builder CreateBuilder(OraConnectByRoot node)
      {
        
        return new OraConnectByRoot.Builder(node);
      }
    }
    
    /// <summary>
    /// Identifies this node type in serialized data, so it must not change once data has been
    /// written with it.
    /// </summary>
    const long uniqueKey = 639276723779994113L;
    
    private static OraConnectByRoot.NodeFactory factory = null;
    
    [ExcludeFromCodeCoverage]
    public static Factory<OraConnectByRoot, Builder> Factory
    {
      get
      {
        // Created on the first access and reused on later accesses.
        return factory ?? (factory = new NodeFactory());
      }
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraConnectByRoot>
    {
      public override long Key {
        get {
          return uniqueKey;
        }
      }
      
      /// <summary>
      /// The keyword is written before the expression. CreateObject reads them back in that same
      /// order.
      /// </summary>
      protected override void WriteChildren(OraConnectByRoot node, SerializerContext ctx)
      {
        ctx.Write(node.Connect_By_Root);
        ctx.Write(node.Expression);
        
      }
      
      protected override OraConnectByRoot CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, which skips MemberValidation, so null children that were
        // read back are not rejected here.
        return new OraConnectByRoot(
          connect_By_Root: (OraKeyword)ctx.Read(),
          expression: (SqlExpr)ctx.Read(),
          __filler: 0);
      }
    }
        
    [ExcludeFromCodeCoverage]
    public OraConnectByRoot Copy(
      SqlExpr expression = null,
      ICopyTrackerTokenSource trackerTokenSource = null
    ) {
      // The keyword is always carried over unchanged. Passing null for expression keeps the
      // current operand, so this parameter cannot clear the child.
      var copy = OraEmit.Instance.CreateConnectByRoot(
        Connect_By_Root,
          expression == null ? Expression
                              : expression
      );
      // Lets a caller-supplied token source record that the copy derives from this node.
      TrackCopy(copy, trackerTokenSource);
	  return copy;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node from whatever the context returns for each child, keyword first.
      return OraEmit.Instance.CreateConnectByRoot(
        ctx.Apply(Connect_By_Root),
        ctx.Apply(Expression));
    }
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get {
        return OraLanguageServices.Instance;
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder :
      CompoundBuilder<OraConnectByRoot>
    {
      /// <summary>
      /// With an origin, the operand starts as the origin's Expression, so a build with no edits
      /// reproduces the same operand.
      /// </summary>
      public Builder(OraConnectByRoot origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          expression.Value = origin.Expression;
        }
      }
      
      public override int TypeId {
        get {
          return OraConstants.ConnectByRoot;
        }
      }
      Member<SqlExpr> expression;
      
      public SqlExpr Expression {
        get {
          return expression.Value;
        }
        set {
          // Null is rejected at assignment time rather than at build time.
          expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
        }
      }
      
      public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref expression);
      }
      
      public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlExpr
      {
        SetBuilder(builder, ref expression);
      }
      
      public MemberProxy<SqlExpr> GetExpressionSlot()
      {
        // The static lambda returns a reference to the expression field, so the proxy reads and
        // writes the builder's own member storage.
        return CreateMemberProxy(this, static (builder) => ref builder.expression);
      }
      
      protected override OraConnectByRoot BuildImpl()
      {
        
        // When editing an existing node, the origin's keyword is kept and only the operand is
        // replaced through Copy.
        if (Origin != null)
          {
          return Origin.Copy(
            expression: expression.GetValue(),
            trackerTokenSource: CopyTrackerToken
          );
          }
        try
        {
          // A fresh node gets only the operand and the builder's comments.
          return OraEmit.Instance.ConnectByRoot(
            expression: expression.GetValue(),
            comments: Comments
            );
        }
      
        catch (ArgumentNullException ex)
        {
          // A missing operand surfaces from the emitter as ArgumentNullException. It is converted
          // into the builder's missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
