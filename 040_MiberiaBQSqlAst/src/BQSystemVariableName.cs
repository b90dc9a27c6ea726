/*
 * Represents a system variable name: a required identifier, optionally followed by an operator and
 * a further name. GetName rebuilds the text from these parts; Names and GetGrammarElement both
 * return the SimpleQualified form. The constructors, Copy, Replace, the serializer and the nested
 * Builder work like those of other nodes. In the Builder and in Copy the dot is a nullable bool
 * rather than an operator: null keeps the existing dot, true creates the standard dot operator and
 * false removes it. Only Name is checked for null. Dot and Right are options that may be empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;



using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Model;

using Miberia.BQ.Sql.Ast;

namespace Miberia.BQ.Sql.Ast
{
  [CategoryAttribute("System Variable", true, false)]
  public class BQSystemVariableName :
    SqlExprName,
    IBQAst,
    IDynamicGrammarElement
  {
    public const string NodeName = "SystemVariableName";
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Serializer returns this as its Key.
    /// </summary>
    private const long uniqueKey = 639276723729999208L;

    public readonly SqlIdent Name;

    public readonly Option<SqlOperator> Dot;

    public readonly Option<SqlName> Right;

    public override string GetName(NameFormat format) {
      // With the Qualified flag the name is built recursively through Right. For example, Name
      // "x", Dot text "." and a Right that yields "y" give "x.y". Without Right, or without the
      // flag, only Name.Text is returned.
      if(format.HasFlag(NameFormat.Qualified))
      {
        // Dot.Value is read only when Dot has a value, so a node with Right but no Dot joins the
        // two names directly.
        return Right.HasValue ? this.Name.Text + (this.Dot.HasValue ? this.Dot.Value.Text : "") + this.Right.Value.GetName(format) : this.Name.Text;
      }

      return this.Name.Text;
    }

    public override IEnumerable<string> Names {
      get {
        // Yields exactly one entry, the same string GetName gives for SimpleQualified.
        yield return GetName(NameFormat.SimpleQualified);
      }
    }

 #region IDynamicGrammarElement

    /// <summary>
    /// The elements context is not used, so the grammar element is always the node's own
    /// SimpleQualified name.
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext)
    {
        return GetName(NameFormat.SimpleQualified);
    }

    #endregion

    static BQSystemVariableName() {
      InitToken = BQLanguageServices.InitToken;
    }

    /// <summary>
    /// MemberValidation either throws or returns true, so name passes through unchanged once it is
    /// confirmed non-null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal BQSystemVariableName(SqlIdent name, Option<SqlOperator> dot, Option<SqlName> right) 
         : this(MemberValidation(name) ? name : null, dot, right, 0)
    { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlIdent name)
    {
      string memberName = name == null ? "Name" : null;
      if (memberName != null) { throw new ArgumentNullException(memberName, "BQSystemVariableName must not contain null members."); }
      return true;
    }

    /// <summary>
    /// The int parameter only tells this unchecked constructor apart from the checked one. The
    /// serializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQSystemVariableName(SqlIdent name, Option<SqlOperator> dot, Option<SqlName> right, int __filler)
      : base(0) {
      _ = InitToken;
      Name = name;
      Dot = dot;
      Right = right;
    }

    [ExcludeFromCodeCoverage]
    internal BQSystemVariableName(SqlIdent name, Option<SqlOperator> dot, Option<SqlName> right, ref LocationInfo locationInfo) 
         : this(ref locationInfo, MemberValidation(name) ? name : null, dot, right)
    { }

    [ExcludeFromCodeCoverage]
    protected BQSystemVariableName(ref LocationInfo locationInfo, SqlIdent name, Option<SqlOperator> dot, Option<SqlName> right)
      : base(ref locationInfo, false) {
      _ = InitToken;
      Name = name;
      Dot = dot;
      Right = right;
    }

    /// <summary>
    /// This constructor and the ones after it create error nodes and leave all three members unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQSystemVariableName(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal BQSystemVariableName(Sequence<PlainAtom> text)
      : base(text) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal BQSystemVariableName(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected BQSystemVariableName(PlainAtom node)
      : base(node) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => BQConstants.SystemVariableName;

    /// <summary>
    /// Slots are 0 for Name, 1 for Dot and 2 for Right. The optional members fill their own slots
    /// through Option.Fill, and SlotCount must stay at 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {

      switch (index) {
      case 0: return slot.Fill(Name);
      case 1: return Dot.Fill(ref slot);
      case 2: return Right.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<BQSystemVariableName, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Null arguments keep the current values. dot true sets the standard dot operator and dot
    /// false clears it. A given right option replaces Right even when that option is empty, which
    /// removes Right.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public BQSystemVariableName Copy(SqlIdent name = null, bool? dot = null, Option<SqlName>? right = null,
      ICopyTrackerTokenSource trackerTokenSource = null) {
      // The dot operator is created from the shared Operator.Dot value instead of reusing the
      // original operator node.
      var clone = BQEmit.Instance.CreateSystemVariableName(name ?? Name, dot != null ? (dot.Value ? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Dot : Option.Empty) : Dot, right != null ? right.Value : Right);

      TrackCopy(clone, trackerTokenSource);
      return clone;
    }

    /// <summary>
    /// Each member, including the two options, goes through the replacer context before a fresh
    /// node is created.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return BQEmit.Instance.CreateSystemVariableName(ctx.Apply(Name), ctx.Apply(Dot), ctx.Apply(Right));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => BQLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<BQSystemVariableName, Builder>
    {
      protected override BQSystemVariableName CreateErrorNode(ref LocationInfo location) {
        return new BQSystemVariableName(ref location);
      }
      protected override BQSystemVariableName CreateErrorNode(Sequence<PlainAtom> text) {
        return new BQSystemVariableName(text);
      }

      public override Builder CreateBuilder(BQSystemVariableName node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<BQSystemVariableName>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order (Name, Dot, Right) must match the reads in CreateObject.
      /// </summary>
      protected override void WriteChildren(BQSystemVariableName node, SerializerContext ctx) {
        ctx.Write(node.Name);
        node.Dot.Serialize(ctx);
        node.Right.Serialize(ctx);
      }

      protected override BQSystemVariableName CreateObject(SerializerContext ctx) {
        return new BQSystemVariableName((SqlIdent)ctx.Read(), Option<SqlOperator>.Read(ctx), Option<SqlName>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<BQSystemVariableName>
    {
      /// <summary>
      /// The builder is seeded from the origin: dot becomes true only when the origin has one and
      /// otherwise stays null. Right is copied only when present.
      /// </summary>
      public Builder(BQSystemVariableName origin = null) : base(origin) {
        if (origin != null) {
          name = origin.Name;
          if (origin.Dot.HasValue) {
            dot = origin.Dot.HasValue;
          }
          if (origin.Right.HasValue) {
            right.Value = origin.Right.Value;
          }
        }
      }

      public override int TypeId {
         get { return BQConstants.SystemVariableName; }
      }

      public SqlIdent Name {
        get { return name; }
        // Null is allowed only when there is an origin. In that case Copy falls back to the
        // origin's Name.
        set {
          if (Origin == null && value == null) { throw new ArgumentNullException("value", "Name value can't be null."); }
          name = value;
          SetModified();
        }
      }

      /// <summary>
      /// This is a tri-state flag instead of an operator. null means keep, true means add the dot
      /// and false means drop it. See Copy.
      /// </summary>
      public bool? Dot {
        get { return dot; }
        set {
          dot = value;
          SetModified();
        }
      }

      /// <summary>
      /// Assigning null is not rejected here. A null Right just means no right-hand name.
      /// </summary>
      public SqlName Right {
        get { return right.Value; }
        set { right.SetValue(value, this); }
      }

      public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref right);
            }
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                right.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetRightSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.right);
            }

      private SqlIdent name;
      private bool? dot;
      private Member<SqlName> right;

      /// <summary>
      /// The right part comes from a pending child builder first, then from the stored value. With
      /// an origin the result always replaces Right through Copy, and name and dot use Copy's
      /// null-means-keep rules.
      /// </summary>
      protected override BQSystemVariableName BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(name, dot, Option.New(right.Builder?.Build() ?? right.Value), CopyTrackerToken);

        }
        
        try
        {
          return BQEmit.Instance.SystemVariableName(name, dot, right.Builder?.Build() ?? right.Value, Comments);
        }
        catch (ArgumentNullException x)
        {
          // Construction failures caused by null arguments are rethrown as the builder's
          // missing-member exception.
          throw GetMissingMemberException(x);
        }
      }
    }
  }
}
