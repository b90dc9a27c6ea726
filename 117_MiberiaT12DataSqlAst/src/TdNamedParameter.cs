/*
 * Represents a SQL expression node made of a question-mark punctuator followed by a name
 * expression, along with the hooks the shared AST framework calls on it. Checked constructors
 * reject null children, while the filler and error constructors build nodes without checks for
 * deserialization and error recovery. The framework walks the two children through GetSlot and
 * SlotCount, rebuilds the node in Replace, persists it through the nested Serializer, and edits it
 * through the nested Builder, which exposes only Name.
 */
namespace Miberia.T12Data.Sql.Ast
{
  using System;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using Miberia.AnsiSql.AST;
  
  public class TdNamedParameter : SqlExpr
  {
    public const string NodeName = "NamedParameter";
    /// <summary>
    /// Filled by the static constructor from TdLanguageServices.InitToken, and read by every
    /// instance constructor.
    /// </summary>
    private static readonly Nil InitToken;
    /// <summary>
    /// Created on the first read of the Factory property and reused after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to identify this node type in serialized data, so it has to stay
    /// distinct from the keys of other node types.
    /// </summary>
    private const long uniqueKey = 639276723624139591L;
    public readonly SqlPunctuator QuestionMark;
    public readonly SqlExpr Name;

    /// <summary>
    /// A named parameter is a single operand, so it reports Primary precedence.
    /// </summary>
    protected override Precedence Precedence
    {
      get
      {
        return Precedence.Primary;
      }
    }

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, before any base constructor, and
    /// throws on a null child. It returns true whenever it returns at all, so the conditional just
    /// passes questionMark on to the filler constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] internal TdNamedParameter(SqlPunctuator questionMark, SqlExpr name) : this(MemberValidation(questionMark, name) ? questionMark : null, name, 0)
    {
    }

    /// <summary>
    /// QuestionMark is tested first, so when both are null the exception names QuestionMark.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] private static bool MemberValidation(SqlPunctuator questionMark, SqlExpr name)
    {
      string arg = questionMark == null ? "QuestionMark" : name == null ? "Name" : null;
      if (arg != null)
      {
        throw new ArgumentNullException(arg, "TdNamedParameter must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Unchecked constructor. The int parameter only tells this overload apart from the checked
    /// one, and the Serializer calls it directly, so deserialized children skip the null check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamedParameter(SqlPunctuator questionMark, SqlExpr name, int __filler) : base(0)
    {
      Nil _ = InitToken;
      this.QuestionMark = questionMark;
      this.Name = name;
    }

    /// <summary>
    /// Same check as the two-argument constructor, but the node also keeps the given source
    /// location and passes false as the error flag.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] internal TdNamedParameter(SqlPunctuator questionMark, SqlExpr name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(questionMark, name) ? questionMark : null, name)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamedParameter(ref LocationInfo locationInfo, SqlPunctuator questionMark, SqlExpr name) : base(ref locationInfo, false)
    {
      Nil _ = InitToken;
      this.QuestionMark = questionMark;
      this.Name = name;
    }

    /// <summary>
    /// This and the constructors below leave QuestionMark and Name null, so code reading those
    /// fields must allow null on such nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamedParameter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      Nil _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected internal TdNamedParameter(Sequence<PlainAtom> text) : base(text)
    {
      Nil _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected internal TdNamedParameter(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      Nil _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamedParameter(PlainAtom node) : base(node)
    {
      Nil _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected override int AstType
    {
      get
      {
        return TdConstants.NamedParameter;
      }
    }

    /// <summary>
    /// Slots follow source order: 0 is QuestionMark and 1 is Name. Any other index throws, and
    /// SlotCount has to stay 2 to match.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(this.QuestionMark);
      }
      if (index == 1)
      {
        return slot.Fill(this.Name);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] public static Factory<TdNamedParameter, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// The copy keeps this QuestionMark and takes the given name, or the current Name when name is
    /// null, so Copy can never clear Name. TrackCopy then links the copy to this node through the
    /// optional token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] public TdNamedParameter Copy(SqlExpr name = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdNamedParameter node = TdEmit.Instance.CreateNamedParameter(this.QuestionMark, name ?? this.Name);
      this.TrackCopy(node, trackerTokenSource);
      return node;
    }

    /// <summary>
    /// Both children pass through ctx.Apply, and a node is built from the results, leaving this
    /// node's readonly fields untouched.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected override Compound Replace(ReplacerContext ctx)
    {
      return TdEmit.Instance.CreateNamedParameter(ctx.Apply(this.QuestionMark), ctx.Apply(this.Name));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] public override LanguageServices Services
    {
      get
      {
        return TdLanguageServices.Instance;
      }
    }

    static TdNamedParameter()
    {
      InitToken = TdLanguageServices.InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] private class NodeFactory : Factory<TdNamedParameter, Builder>
    {
      protected override TdNamedParameter CreateErrorNode(ref LocationInfo location)
      {
        return new TdNamedParameter(ref location);
      }

      protected override TdNamedParameter CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdNamedParameter(text);
      }

      public override Builder CreateBuilder(TdNamedParameter node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// The export lets the serialization framework find this class as an ISerializerDelegate.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))] internal class Serializer : CompoundSerializer<TdNamedParameter>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      /// <summary>
      /// Writes QuestionMark and then Name, and CreateObject must read them back in that order.
      /// </summary>
      protected override void WriteChildren(TdNamedParameter node, SerializerContext ctx)
      {
        ctx.Write(node.QuestionMark);
        ctx.Write(node.Name);
      }

      protected override TdNamedParameter CreateObject(SerializerContext ctx)
      {
        // Arguments are evaluated left to right, so the first Read yields the punctuator. Using
        // the filler constructor means no null check applies.
        return new TdNamedParameter((SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] public class Builder : CompoundBuilder<TdNamedParameter>
    {
      private BaseBuilder.Member<SqlExpr> name;

      /// <summary>
      /// With an origin, Name starts as the origin's Name, so a build without edits reproduces it.
      /// </summary>
      public Builder(TdNamedParameter origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.name.Value = origin.Name;
        }
      }

      public override int TypeId
      {
        get
        {
          return TdConstants.NamedParameter;
        }
      }

      public SqlExpr Name
      {
        get
        {
          return this.name.Value;
        }
        set
        {
          this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
        }
      }

      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
      {
        this.name.SetBuilder(builder, this);
      }

      /// <summary>
      /// The ref-returning lambda gives the proxy direct access to this builder's name field, not
      /// to a copy of it.
      /// </summary>
      public MemberProxy<SqlExpr> GetNameSlot()
      {
        return CreateMemberProxy<Builder, SqlExpr>(this, t => ref t.name);
      }

      /// <summary>
      /// With an origin, Copy keeps the origin's QuestionMark, and a null name value makes it keep
      /// the origin's Name; Comments are not passed on this path. Otherwise TdEmit builds the node
      /// with Comments, and an ArgumentNullException from a missing name becomes the builder's
      /// missing-member exception.
      /// </summary>
      protected override TdNamedParameter BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(this.name.GetValue(), CopyTrackerToken);
        }
        try
        {
          return TdEmit.Instance.NamedParameter(this.name.GetValue(), Comments);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
