using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using TdsAstBuilder = Miberia.T12Data.Script.Ast.TdsEmit;

namespace Miberia.T12Data.Script.Ast
{
  /// <summary>
  /// Exit routine declaration: a keyword and a name are required, and Text is optional and held in
  /// an Option.
  /// </summary>
  public class TdsFLExit
    : TdsCompound, IFLoadAst
  {
    /// <summary>
    /// Option is not null-checked; an absent Text is shown by an Option with no value, not by null.
    /// </summary>
    public readonly TdsFLExitKeyword ExitKeyword;
    public readonly TdsIdent Name;
    public readonly Option<TdsFLText> Text;
    public const string NodeName = "FLExit";
    private static NodeFactory factory;
    private const long uniqueKey = 639276723738928630L;

    #region Parse Node definition
    [ExcludeFromCodeCoverage]
    public new static Factory<TdsFLExit, Builder> Factory
      => factory ?? (factory = new NodeFactory());
    #endregion

    #region Robust Internal Constructors
    /// <summary>Constructor ensuring a valid instance.</summary>
    [ExcludeFromCodeCoverage]
    internal TdsFLExit(TdsFLExitKeyword exitKeyword, TdsIdent name, Option<TdsFLText> text)
        : this(MemberValidation(exitKeyword, name) ? exitKeyword : default, name, text, 0) { }
    /// <summary>Ensures that no required member is null.</summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsFLExitKeyword exitKeyword, TdsIdent name)
    {
        // Only the required members are checked; Text is never validated.
        var nullMember 
            = exitKeyword == null ? nameof(ExitKeyword)
            : name == null ? nameof(Name)
            : default;
        if (nullMember != default)
        {
            throw new ArgumentNullException(nullMember, $"{nameof(TdsFLExit)} must not contain null members.");
        }
        return true;
    }
    /// <summary>The '__filler' argument is a dummy used for overloading.</summary>
    [ExcludeFromCodeCoverage]
    protected TdsFLExit(TdsFLExitKeyword exitKeyword, TdsIdent name, Option<TdsFLText> text, int __filler)
        : base(0)
    {
        ExitKeyword = exitKeyword; Name = name; Text = text; 
    }
    #endregion
    #region Location Internal Constructors
    /// <summary>Constructor ensuring a valid instance.</summary>
    [ExcludeFromCodeCoverage]
    internal TdsFLExit(TdsFLExitKeyword exitKeyword, TdsIdent name, Option<TdsFLText> text, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(exitKeyword, name) ? exitKeyword : default, name, text) { }
    /// <summary>This constructor is used internally to create a copy of this node during editing or replace operations.</summary>
    [ExcludeFromCodeCoverage]
    protected TdsFLExit(ref LocationInfo locationInfo, TdsFLExitKeyword exitKeyword, TdsIdent name, Option<TdsFLText> text)
        : base(ref locationInfo, isError: false)
    {
        ExitKeyword = exitKeyword; Name = name; Text = text; 
    }
    /// <summary>Constructor with an explicit error flag.</summary>
    [ExcludeFromCodeCoverage]
    protected TdsFLExit(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    #endregion
    #region Error Constructors
    [ExcludeFromCodeCoverage]
    protected internal TdsFLExit(Sequence<PlainAtom> text)
        : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal TdsFLExit(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true) { }
    #endregion
    #region Prototype Constructor
    [ExcludeFromCodeCoverage]
    protected TdsFLExit(PlainAtom node)
        : base(node) { }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.FLExit;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 2 lets the Option fill the slot itself, which covers the case where Text has no
        // value.
        return index == 0 ? slot.Fill(ExitKeyword)
            : index == 1 ? slot.Fill(Name)
            : index == 2 ? Text.Fill(ref slot)
            : throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public TdsFLExit Copy(TdsFLExitKeyword exitKeyword = default, TdsIdent name = default, Option<TdsFLText>? text = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // A null argument or a null Option keeps the current member, so Copy can replace Text but
      // cannot remove it.
      var copy = TdsAstBuilder.Instance.CreateFLExit(exitKeyword ?? ExitKeyword, name ?? Name, text ?? Text);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsAstBuilder.Instance.CreateFLExit(ctx.Apply(ExitKeyword), ctx.Apply(Name), ctx.Apply(Text));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory
      : Factory<TdsFLExit, Builder>
    {
      protected override TdsFLExit CreateErrorNode(ref LocationInfo location)
      {
        return new TdsFLExit(ref location);
      }

      protected override TdsFLExit CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsFLExit(text);
      }

      public override Builder CreateBuilder(TdsFLExit node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer
      : Compound.CompoundSerializer<TdsFLExit>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(TdsFLExit node, SerializerContext ctx)
      {
        ctx.Write(node.ExitKeyword);
        ctx.Write(node.Name);
        // The Option writes itself, including whether it has a value, and Option<TdsFLText>.Read
        // must consume exactly that on reading.
        node.Text.Serialize(ctx);
      }

      protected override TdsFLExit CreateObject(SerializerContext ctx)
      {
        return new TdsFLExit((TdsFLExitKeyword)ctx.Read(), (TdsIdent)ctx.Read(), Option<TdsFLText>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder
      : CompoundBuilder<TdsFLExit>
    {
      public Builder(TdsFLExit origin = default)
          : base(origin)
      {
        if (origin != null)
        {
          // The required members are plain fields, not Member slots, so they cannot be given
          // nested builders.
          exitKeyword = origin.ExitKeyword; name = origin.Name; 
          // An empty Text leaves the member unset, so the builder reads it back as null.
          if (origin.Text is { HasValue: true } text)
          {
            this.text.Value = text.Value;
          }
        }
      }

      public override int TypeId => TdsConstants.FLExit;

      #region Properties
      /// <summary>Gets or sets the <see cref="TdsFLExit.ExitKeyword"/> member value. This property supports object initializers.</summary>
      /// <value>An <see cref="TdsFLExitKeyword"/> instance or <b>null</b>.</value>
      public TdsFLExitKeyword ExitKeyword
      {
        get => exitKeyword;
        set
        {
          // With an origin, null is allowed, because building then passes it to Copy, which keeps
          // the origin's value.
          if (Origin == default && value == null)
          {
            throw new ArgumentNullException(nameof(value), $"{nameof(ExitKeyword)} value can't be null.");
          }
          exitKeyword = value; SetModified();
        }
      }
      TdsFLExitKeyword exitKeyword;
      /// <summary>Gets or sets the <see cref="TdsFLExit.Name"/> member value. This property supports object initializers.</summary>
      /// <value>An <see cref="TdsIdent"/> instance or <b>null</b>.</value>
      public TdsIdent Name
      {
        get => name;
        set
        {
          if (Origin == default && value == null)
          {
            throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null.");
          }
          name = value; SetModified();
        }
      }
      TdsIdent name;
      /// <summary>Gets or sets the <see cref="TdsFLExit.Text"/> member value. This property supports object initializers.</summary>
      /// <value>An <see cref="TdsFLText"/> instance or <b>null</b>.</value>
      /// <seealso cref="GetTextBuilder{TNode, TBuilder}"/>
      /// <seealso cref="SetTextBuilder{TNode}"/>
      /// <seealso cref="GetTextSlot"/>
      public TdsFLText Text
      {
        get => text.Value;
        set => text.SetValue(value, this);
      }
      Member<TdsFLText> text;
      /// <summary>Gets the <see cref="IAstBuilder{T}"/> for a <see cref="Text"/> node of the specified type using the specified factory.</summary>
      /// <returns>An <see cref="IAstBuilder{T}"/> for the <see cref="Text"/> node.</returns>
      /// <remarks>
      /// If the <see cref="Text"/> member already has a builder, this method will cast that builder; otherwise the specified factory
      /// will be used to create and assign a builder to the member.
      /// </remarks>
      /// <seealso cref="Text"/>
      /// <seealso cref="GetTextSlot"/>
      public TBuilder GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdsFLText
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsFLText, TNode, TBuilder>(factory, ref text);
      }
      /// <summary>Sets the <see cref="Text"/> member with a builder.</summary>
      /// <seealso cref="Text"/>
      /// <seealso cref="GetTextBuilder{TNode, TBuilder}"/>
      /// <seealso cref="GetTextSlot"/>
      public void SetTextBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TdsFLText
      {
        text.SetBuilder((IAstBuilder<TdsFLText>)builder, this); 
      }
      #endregion

      /// <summary>
      /// Gets a <see cref="MemberProxy{T}"/> to the <see cref="Text"/> member.
      /// </summary>
      /// <returns>A <see cref="MemberProxy{T}"/> for the <see cref="Text"/> member.</returns>
      /// <seealso cref="Text"/>
      public MemberProxy<TdsFLText> GetTextSlot()
      {
        var accessor = new MemberAccessor<TdsFLText, Builder>((Builder builder) => ref builder.text);
        return CreateMemberProxy<Builder, TdsFLText>(this, accessor);
      }

      protected override TdsFLExit BuildImpl()
      {
        if (Origin != null)
        {
          // A pending nested builder takes precedence over a stored value. If both are null, Copy
          // receives an Option with no value, and that is not null, so whether the origin's Text
          // survives depends on how Option.New treats null.
          return Origin.Copy(exitKeyword, name, Option.New<TdsFLText>(((IBuilder<TdsFLText>)text.Builder)?.Build() ?? text.Value), CopyTrackerToken);
        }
        try
        {
          // The emitter receives Text as a plain node, so null here means the Text clause is
          // absent.
          return TdsAstBuilder.Instance.FLExit(exitKeyword, name, ((IBuilder<TdsFLText>)text.Builder)?.Build() ?? text.Value);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
