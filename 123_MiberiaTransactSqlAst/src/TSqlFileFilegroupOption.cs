/*
 * Models a T-SQL option made of a FILENAME or FILEGROUP keyword, an equal operator and an
 * expression as an immutable syntax-tree node. The internal constructors check for null members,
 * then chain to protected constructors that only assign fields. GetSlot and the Serializer both
 * expose the three children in the order keyword, operator, expression. Nodes are changed by
 * building new ones: Builder, Copy and Replace all produce a fresh node through TSqlEmit. The
 * Factory creates error nodes and builders.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// An TSQL FILENAME or FILEGROUP option
  /// </summary>
  public class TSqlFileFilegroupOption: TSqlCompound
  {
    /// <summary>The equal operator</summary>
    public readonly SqlOperator Equal;

    /// <summary>The FILENAME or FILEGROUP keyword</summary>
    public readonly TSqlFileFilegroupKeyword FileFilegroup;

    /// <summary>The expression</summary>
    public readonly SqlExpr Expression;

    public const string NodeName = "FileFilegroupOption";
    static NodeFactory factory;

    const long uniqueKey = 639276723842363284L;

    [ExcludeFromCodeCoverage]
    internal TSqlFileFilegroupOption(TSqlFileFilegroupKeyword fileFilegroup, SqlOperator equal, SqlExpr expression) : this(MemberValidation(fileFilegroup, equal, expression) ? fileFilegroup : null, equal, expression, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TSqlFileFilegroupKeyword fileFilegroup, SqlOperator equal, SqlExpr expression)
    {
      // Members are checked in the order keyword, operator, expression, and only the first null is
      // named. For example, if equal and expression are both null, the exception names "Equal".
      string paramName =
          fileFilegroup is null ? "FileFilegroup" :
          equal is null ? "Equal" :
          expression is null ? "Expression" :
          null;

      if (paramName != null)
        throw new ArgumentNullException(paramName, "TSqlFileFilegroupOption must not contain null members.");

      return true;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlFileFilegroupOption(TSqlFileFilegroupKeyword fileFilegroup, SqlOperator equal, SqlExpr expression, int __filler) : base(0)
    {
      this.FileFilegroup = fileFilegroup;
      this.Equal = equal;
      this.Expression = expression;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlFileFilegroupOption(TSqlFileFilegroupKeyword fileFilegroup, SqlOperator equal, SqlExpr expression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(fileFilegroup, equal, expression) ? fileFilegroup : null, equal, expression) { }

    [ExcludeFromCodeCoverage]
    protected TSqlFileFilegroupOption(ref LocationInfo locationInfo, TSqlFileFilegroupKeyword fileFilegroup, SqlOperator equal, SqlExpr expression) : base(ref locationInfo, false)
    {
      this.FileFilegroup = fileFilegroup;
      this.Equal = equal;
      this.Expression = expression;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlFileFilegroupOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlFileFilegroupOption(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Used by NodeFactory to create an error node from a location; isError is forced to true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlFileFilegroupOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

    [ExcludeFromCodeCoverage]
    protected TSqlFileFilegroupOption(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.FileFilegroupOption;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
      case 0: return slot.Fill(FileFilegroup);
      case 1: return slot.Fill(Equal);
      case 2: return slot.Fill(Expression);
      default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// The factory is created on first access and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlFileFilegroupOption, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    class NodeFactory: Factory<TSqlFileFilegroupOption, Builder>
    {
      protected override TSqlFileFilegroupOption CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlFileFilegroupOption(ref location);
      }

      protected override TSqlFileFilegroupOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlFileFilegroupOption(text);
      }

      public override Builder CreateBuilder(TSqlFileFilegroupOption node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlFileFilegroupOption>
    {
      /// <summary>
      /// Exposes the class's uniqueKey constant to the serialization framework as this serializer's
      /// key.
      /// </summary>
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order must match the read order in CreateObject, since children are read back by
      /// position.
      /// </summary>
      protected override void WriteChildren(TSqlFileFilegroupOption node, SerializerContext ctx)
      {
        ctx.Write(node.FileFilegroup);
        ctx.Write(node.Equal);
        ctx.Write(node.Expression);
      }

      protected override TSqlFileFilegroupOption CreateObject(SerializerContext ctx)
      {
        // Reads the three children back by position and casts each one to its member type.
        return new TSqlFileFilegroupOption((TSqlFileFilegroupKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
      }
    }

    /// <summary>
    /// Provides methods to create, copy, and modify <see cref='TSqlFileFilegroupOption'/>
    /// nodes during a parser action routine, a node finder or via pattern-matching
    /// substitution.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlFileFilegroupOption>
    {
      /// <summary>
      /// The builder has no Equal member. A build from an Origin keeps the Origin's operator
      /// through Copy.
      /// </summary>
      TSqlFileFilegroupKeyword fileFilegroup;
      BaseBuilder.Member<SqlExpr> expression;

      public Builder(TSqlFileFilegroupOption origin = null) : base(origin)
      {
        // Starting from the origin's values means any property the caller never sets keeps its
        // current value.
        if (origin != null) {
          fileFilegroup = origin.FileFilegroup;
          expression.Value = origin.Expression;
        }
      }

      public override int TypeId => TSqlConstants.FileFilegroupOption;

      /// <summary>The FILENAME or FILEGROUP keyword</summary>
      public TSqlFileFilegroupKeyword FileFilegroup {
        get => fileFilegroup;
        set {
          // Null is rejected only when there is no Origin. With an Origin, a null keyword reaches
          // Copy, whose ?? falls back to the Origin's keyword.
          if (Origin == null && value == null)
            throw new ArgumentNullException("value", "FileFilegroup value can't be null.");
          fileFilegroup = value;
          SetModified();
        }
      }

      /// <summary>The expression</summary>
      public SqlExpr Expression {
        get => expression.Value;
        // Unlike FileFilegroup, Expression rejects null even when an Origin exists.
        set => expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
      }

      /// <summary>
      /// Gets or sets the value of the <c>Expression</c>
      /// property for the resulting node, with a specific builder.
      /// </summary>
      /// <typeparam name="TNode">node type to set.</typeparam>
      /// <typeparam name="TBuilder">builder type to set/create.</typeparam>
      /// <param name="factory">Accessor to the specific builder</param>
      /// <returns>The specific builder itself.</returns>
      public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
          GetBuilder(factory, ref expression);

      /// <summary>
      /// Stores a child builder in the expression member instead of a finished node.
      /// </summary>
      public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr =>
        expression.SetBuilder(builder, this);

      /// <summary>
      /// Gets or sets the value of the <c>Expression</c>
      /// property for the resulting node, using
      /// generic builders
      /// </summary>
      /// <returns>A builder for the AST node.</returns>
      public MemberProxy<SqlExpr> GetExpressionSlot() =>
          CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expression);

      protected override TSqlFileFilegroupOption BuildImpl()
      {
        // When editing an existing node, the builder copies it, reusing its Equal and recording
        // the copy with CopyTrackerToken.
        if (Origin != null)
          return Origin.Copy(fileFilegroup, expression.GetValue(), CopyTrackerToken);
        try {
          // An ArgumentNullException from emitting is turned into the builder's missing-member
          // exception.
          return TSqlEmit.Instance.FileFilegroupOption(fileFilegroup, expression.GetValue(), Comments);
        } catch (ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }

    /// <summary>
    /// Shallow copies the current node with optional parameters to selectively replace its data.
    /// </summary>
    /// <param name='fileFilegroup'>Replaces the node's <see cref='TSqlFileFilegroupOption.FileFilegroup'/> property.</param>
    /// <param name='expression'>Replaces the node's <see cref='TSqlFileFilegroupOption.Expression'/> property.</param>
    /// <param name='trackerTokenSource'>A <see cref="ICopyTrackerTokenSource"/>.</param>
    /// <returns>A shallow copy of the node, with requested replacements if desired.</returns>
    [ExcludeFromCodeCoverage]
    public TSqlFileFilegroupOption Copy(TSqlFileFilegroupKeyword fileFilegroup = null, SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Null arguments mean "keep the current value", so Copy cannot set a member to null. Equal
      // is always reused from this node.
      var res = TSqlEmit.Instance.CreateFileFilegroupOption(
        fileFilegroup ?? FileFilegroup, Equal, expression ?? Expression);
      TrackCopy(res, trackerTokenSource);
      return res;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Unlike Copy, Replace passes all three children, Equal included, through the replacer
      // context.
      return TSqlEmit.Instance.CreateFileFilegroupOption(ctx.Apply(FileFilegroup), ctx.Apply(Equal), ctx.Apply(Expression));
    }
  }
}
