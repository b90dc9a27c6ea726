/*
 * Represents a DB2 UPDATE option node whose single child is a SKIP LOCKED element, inside an
 * immutable syntax tree. The checked internal constructors reject a null child, the error
 * constructors build childless nodes for NodeFactory, and the serializer stores the child under
 * this class's key. Builder gathers the child as either a value or a nested builder and creates
 * the node through Db2Emit on Build. Copy and Replace also produce new nodes through Db2Emit
 * instead of changing the readonly child.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
  /// <summary>
  /// Approximation of the BNF grammar:
  /// UpdateSkipLockedOption:
  ///   <u> UpdateSkipLockedOption </u>
  ///   -> <o> <b> sql_update_skip_locked_option </b> <t> Db2SkipLocked </t>
  /// </summary>
  public class Db2UpdateSkipLockedOption : SqlUpdateOption, IDb2Ast
  {
    /// <summary>
    /// MemberValidation either throws or returns true, so this conditional always forwards
    /// skipLocked and never picks null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2UpdateSkipLockedOption(Db2SkipLocked skipLocked)
    : this(MemberValidation(skipLocked) ? skipLocked : null, 0)
    {
    }

    /// <summary>
    /// Returns true only so that it can be used inside constructor chaining; a null child throws
    /// ArgumentNullException naming SkipLocked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2SkipLocked skipLocked)
    {
      const string Text = "Db2UpdateSkipLockedOption must not contain null members.";
      if (skipLocked == null) throw new System.ArgumentNullException("SkipLocked", Text);
      return true;
    }

    /// <summary>
    /// The int argument exists only to separate this overload from the checked one; the child is
    /// stored without validation and 0 is passed to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2UpdateSkipLockedOption(Db2SkipLocked skipLocked, int __filler)
      : base(0)
    {
      // Touching the static token ties construction to the static constructor having copied
      // Db2LanguageServices.InitToken.
      _ = InitToken;
      this.SkipLocked = skipLocked;
    }

    /// <summary>
    /// Located form of the checked constructor: the child is validated before the location-based
    /// constructor stores it on a node marked as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2UpdateSkipLockedOption(Db2SkipLocked skipLocked, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(skipLocked) ? skipLocked : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2UpdateSkipLockedOption(ref LocationInfo locationInfo, Db2SkipLocked skipLocked)
    : base(ref locationInfo, false)
    {
      _ = InitToken;
      this.SkipLocked = skipLocked;
    }

    /// <summary>
    /// Takes a location and an error flag without a child, so SkipLocked remains null on these
    /// nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2UpdateSkipLockedOption(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error node built from raw text atoms; NodeFactory.CreateErrorNode uses it for text input.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2UpdateSkipLockedOption(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Always sets the error flag to true; NodeFactory uses it for location-based error nodes
    /// without a child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2UpdateSkipLockedOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
      {
        _ = InitToken;
      }

    [ExcludeFromCodeCoverage]
    protected Db2UpdateSkipLockedOption(PlainAtom node)
      : base(node)
      {
        _ = InitToken;
      }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
        {
          return Db2Constants.UpdateSkipLockedOption; 
        }
    }

    /// <summary>
    /// Only index 0 is valid and yields SkipLocked; index 1, or any other value, throws, consistent
    /// with SlotCount returning 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return slot.Fill(this.SkipLocked);
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
        {
          return 1;
        }
    }

    /// <summary>
    /// Built on first access and cached in the static field, so every later access returns the same
    /// factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new static Factory<Db2UpdateSkipLockedOption, Builder> Factory
    {
      get
        {
          return factory ?? (factory = new NodeFactory());
        }
    }

    public readonly Db2SkipLocked SkipLocked;

    /// <summary>
    /// Forwards data and the tracker source to the child's Copy, builds a new node from the copied
    /// child through Db2Emit, and registers the copy with the tracker.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2UpdateSkipLockedOption Copy(bool? data = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      Db2UpdateSkipLockedOption copy = (Db2UpdateSkipLockedOption)Db2Emit.Instance.CreateUpdateSkipLockedOption(this.SkipLocked.Copy(data, trackerTokenSource));
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Runs the replacer context over the child and builds a new node from the result; this node
    /// itself is not modified.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound  Replace(ReplacerContext ctx)
    {
      return Db2Emit.Instance.CreateUpdateSkipLockedOption(
        ctx.Apply<Db2SkipLocked>(SkipLocked)
      );
    }

    /// <summary>
    /// Gets the language services provider instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
        {
          return Db2LanguageServices.Instance;
        }
    }
    /// <summary>
    /// The full text node name identifier.
    /// </summary>
    public const string NodeName = "UpdateSkipLockedOption";
    /// <summary>
    /// The unique key identifier.
    /// </summary>
    private const long uniqueKey = 639276723740839404;
    /// <summary>
    /// Placeholder for the static non deterministic initializer.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// Holder for the node factory.
    /// </summary>
    private static NodeFactory factory;

    static Db2UpdateSkipLockedOption()
    {
      InitToken = Db2LanguageServices.InitToken;
    }

    /// <summary>
    /// Factory instance to create nodes and builders.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2UpdateSkipLockedOption, Builder>
    {
      protected override Db2UpdateSkipLockedOption CreateErrorNode(ref LocationInfo location)
      {
        return new Db2UpdateSkipLockedOption(ref location);
      }

      protected override Db2UpdateSkipLockedOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new Db2UpdateSkipLockedOption(text);
      }

      public override Builder CreateBuilder(Db2UpdateSkipLockedOption node)
      {
        return new Builder(node);
      }
    }
    /// <summary>
    /// Exported for MEF discovery; Key returns uniqueKey, and CreateObject reads the single child
    /// in the same order that WriteChildren writes it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<Db2UpdateSkipLockedOption>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(Db2UpdateSkipLockedOption node, SerializerContext ctx)
      {
        ctx.Write<Db2SkipLocked>(node.SkipLocked);
      }

      protected override Db2UpdateSkipLockedOption CreateObject(SerializerContext ctx)
      {
        return new Db2UpdateSkipLockedOption((Db2SkipLocked)ctx.Read(),0);
      }
    }
    /// <summary>
    /// Copies the origin's child when an origin is given; otherwise the child stays unset until a
    /// value or a nested builder is supplied.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2UpdateSkipLockedOption>
    {
      private BaseBuilder.Member<Db2SkipLocked> skipLocked;

      public Builder(Db2UpdateSkipLockedOption origin= null)
      :base(origin)
      {
        if(origin != null)
        {
          skipLocked.Value = origin.SkipLocked;
        }
      }

      public override int TypeId
      {
        get
        {
          return Db2Constants.UpdateSkipLockedOption;
        }
      }

      public Db2SkipLocked SkipLocked
      {
        get
        {
          return this.skipLocked.Value;
        }
        set
        {
          // Rejects null, so a child that has been set cannot be cleared through this property.
          this.skipLocked.SetValue(value ?? throw new System.ArgumentNullException("value", "SkipLocked value can't be null."), this);
        }
      }

      /// <summary>
      /// Gets or creates a nested builder for the child from the supplied factory and stores it in
      /// the member that BuildImpl reads.
      /// </summary>
      public TBuilder GetSkipLockedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Db2SkipLocked
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2SkipLocked, TNode, TBuilder>(factory, ref this.skipLocked);
      }

      public void SetSkipLockedBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : Db2SkipLocked
      {
        this.skipLocked.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy reaches the builder's field through a ref-returning lambda, so reads and writes
      /// go to the builder itself.
      /// </summary>
      public MemberProxy<Db2SkipLocked> GetSkipLockedSlot()
      {
        return CreateMemberProxy<Builder, Db2SkipLocked>(this, (Builder builder) => ref builder.skipLocked);
      }

      /// <summary>
      /// A nested builder takes precedence over a stored value; an ArgumentNullException from
      /// Db2Emit, as when neither is set, becomes this builder's missing-member exception.
      /// </summary>
      protected override Db2UpdateSkipLockedOption BuildImpl()
      {
        try
          {
            return Db2Emit.Instance.UpdateSkipLockedOption(this.skipLocked.Builder?.Build() ?? this.skipLocked.Value);
          }
        catch (System.ArgumentNullException e)
          {
            throw this.GetMissingMemberException(e);
          }
      }

    }
  }
}
