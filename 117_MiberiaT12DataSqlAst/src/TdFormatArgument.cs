/*
 * Represents a parenthesised format target in the syntax tree: a left punctuator, a
 * TdDataAttributeFormatTarget and a right punctuator, held as three readonly fields. The internal
 * constructors check all three for null, then chain to protected constructors that only assign
 * them. GetSlot and SlotCount expose the same three children by index, in that order. A lazily
 * created NodeFactory supplies error nodes and builders, and the exported Serializer writes and
 * reads the children in the same order. Copy, Replace and Builder.BuildImpl each produce a new
 * node through TdEmit.Instance and leave the existing node unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
  using Builder = TdFormatArgument.Builder;

  /// <summary>
  /// Node TdFormatArgument.
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506")]
  public class TdFormatArgument : SqlCompound {

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal TdFormatArgument(SqlPunctuator lpar, TdDataAttributeFormatTarget formatAttribute, SqlPunctuator rpar) : this(MemberValidation(lpar, formatAttribute, rpar) ? lpar : null, formatAttribute, rpar,  0) {
    }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlPunctuator lpar, TdDataAttributeFormatTarget formatAttribute, SqlPunctuator rpar) {
      // Checks Lpar, then FormatAttribute, then Rpar, so when several are null the exception names
      // only the first; for example, a null lpar and a null rpar give "Lpar".
      var excMessage = lpar == null ? "Lpar" : formatAttribute == null ? "FormatAttribute" : rpar == null ? "Rpar" : null;
      if (excMessage != null) throw new ArgumentNullException(excMessage, "TdFormatArgument must not contain null members.");
      // Returning true lets the caller's ternary pass lpar through unchanged, which is how the
      // check runs inside the constructor initializer before the chained constructor.
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected TdFormatArgument(SqlPunctuator lpar, TdDataAttributeFormatTarget formatAttribute, SqlPunctuator rpar,  int __filler) : base( 0) {
      // Reading the static field ensures the class's static field initializers, and so the read of
      // TdLanguageServices.InitToken, have run before the instance is set up.
      _ = InitToken;
      this.Lpar = lpar;
      this.FormatAttribute = formatAttribute;
      this.Rpar = rpar;
      
    }

    [ExcludeFromCodeCoverage]
    internal TdFormatArgument(SqlPunctuator lpar, TdDataAttributeFormatTarget formatAttribute, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, formatAttribute, rpar) ? lpar : null, formatAttribute, rpar) {
    }
    [ExcludeFromCodeCoverage]
    protected TdFormatArgument(ref LocationInfo locationInfo, SqlPunctuator lpar, TdDataAttributeFormatTarget formatAttribute, SqlPunctuator rpar) : base(ref locationInfo) {
      _ = InitToken;
      this.Lpar = lpar;
      this.FormatAttribute = formatAttribute;
      this.Rpar = rpar;
            
    }
    
    [ExcludeFromCodeCoverage]
    protected TdFormatArgument(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
      _ = InitToken;
      
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdFormatArgument(Sequence<PlainAtom> text) : base(text) {
      _ = InitToken;
      
    }
    
    /// <summary>
    /// Always builds an error node by passing true as isError to the base; NodeFactory uses it for
    /// error nodes made from a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdFormatArgument(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      _ = InitToken;
      
    }

    [ExcludeFromCodeCoverage]
    protected TdFormatArgument(PlainAtom node) : base(node) {
      _ = InitToken;
      
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.FormatArgument; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case  0: return slot.Fill(Lpar);
        case  1: return slot.Fill(FormatAttribute);
        case  2: return slot.Fill(Rpar);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    #endregion

    #region Factory

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdFormatArgument, Builder> {
      protected override TdFormatArgument CreateErrorNode(ref LocationInfo location) {
        return new TdFormatArgument(ref location);
      }
      protected override TdFormatArgument CreateErrorNode(Sequence<PlainAtom> text) {
        return new TdFormatArgument(text);
      }
      public override Builder CreateBuilder(TdFormatArgument node) {
        return new Builder(node);
      }
    }  

    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static new Factory<TdFormatArgument, Builder> Factory {
      get {
        // Creates the factory on first access and returns the cached instance on later calls.
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate and identified by uniqueKey; WriteChildren
    /// and CreateObject must keep the same child order, Lpar, FormatAttribute, Rpar.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdFormatArgument> {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(TdFormatArgument node, SerializerContext ctx) {
        ctx.Write(node.Lpar);
        ctx.Write(node.FormatAttribute);
        ctx.Write(node.Rpar);
        
      }
      protected override TdFormatArgument CreateObject(SerializerContext ctx) {
        // Reads the three children in the order they were written, casts each to its field type,
        // and uses the filler constructor, so no null check runs here.
        return new TdFormatArgument((SqlPunctuator) ctx.Read(),(TdDataAttributeFormatTarget) ctx.Read(),(SqlPunctuator) ctx.Read(), 0);
      }
    }
    #endregion

    #region Copy and Replace

    /// <summary>
    /// Creates a copy of TdFormatArgument.
    /// </summary>
    /// <param name="trackerTokenSource">
    /// A <see cref="ICopyTrackerTokenSource"/>
    /// token used to signal the end of an emit/rewrite process. This token is
    /// the responsibility of the issuer.
    /// </param>
    [ExcludeFromCodeCoverage]
    public TdFormatArgument Copy(TdDataAttributeFormatTarget formatAttribute = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null formatAttribute keeps the current one, while Lpar and Rpar are always taken from
      // this node. TrackCopy then records the copy against the optional tracker token.
      var result = TdEmit.Instance.CreateFormatArgument(Lpar, formatAttribute ?? FormatAttribute, Rpar);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Passes each child through the replacer context and emits a new node from the results.
      return TdEmit.Instance.CreateFormatArgument(ctx.Apply(Lpar), ctx.Apply(FormatAttribute), ctx.Apply(Rpar));
    }
    #endregion

    #region Members

    public readonly SqlPunctuator Lpar;

    public readonly TdDataAttributeFormatTarget FormatAttribute;

    public readonly SqlPunctuator Rpar;

    #endregion

    #region Misc

    public const string NodeName = "FormatArgument";

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get {
        return TdLanguageServices.Instance;
      }
    }
    const long uniqueKey = 639276723623428355L;
    static readonly Nil InitToken = TdLanguageServices.InitToken;
    
    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdFormatArgument> {
      /// <summary>
      /// The builder holds only the format target; the emit call below receives just that value and
      /// the comments, and a copy takes its punctuators from Origin.
      /// </summary>
      Member<TdDataAttributeFormatTarget> formatAttribute;

      public Builder(TdFormatArgument origin = null) : base(origin) {
        if (origin != null) {
          formatAttribute.Value = origin.FormatAttribute;
        }
      }
      public override int TypeId { get { return TdConstants.FormatArgument; } }

      public TdDataAttributeFormatTarget FormatAttribute {
        get {
          return formatAttribute.Value;
        }
        set {
          // Null is rejected here, so a missing format attribute can only surface at build time,
          // and only when it was never set.
          formatAttribute.SetValue(value ?? throw new ArgumentNullException("value", "FormatAttribute value can't be null."), this);
        }
      }
      
      public TBuilder GetFormatAttributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdDataAttributeFormatTarget where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref formatAttribute);
      }

      public void SetFormatAttributeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdDataAttributeFormatTarget {
        formatAttribute.SetBuilder(builder, this);
      }

      public MemberProxy<TdDataAttributeFormatTarget> GetFormatAttributeSlot() {
        // The proxy reaches the formatAttribute field by reference, so writes through it change
        // this builder's member directly.
        return CreateMemberProxy<Builder, TdDataAttributeFormatTarget>(this, x => ref x.formatAttribute);
      }

      protected override TdFormatArgument BuildImpl() {
        // With an origin, the node is copied with the builder's format attribute substituted.
        // Without one, a new node is emitted, and an ArgumentNullException from TdEmit becomes the
        // builder's missing-member exception.
        if (Origin != null) {
          return Origin.Copy(formatAttribute.GetValue(), CopyTrackerToken);
        } else {
          try {
            return TdEmit.Instance.FormatArgument(formatAttribute.GetValue(), Comments);
          } catch (ArgumentNullException e) {
            throw GetMissingMemberException(e);
          }
        }
      }
		}
    #endregion

  }

}
