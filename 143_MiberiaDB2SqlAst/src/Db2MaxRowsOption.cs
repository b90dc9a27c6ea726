/*
 * Models a syntax node with a single required keyword child and gives it the usual node services:
 * construction, child slots, copying, tree rewriting, serialization and a mutable builder. The
 * public-facing constructors validate the keyword inside their constructor initializer and then
 * chain to protected constructors that only store it. Error-node constructors build the node
 * without a keyword. Copy and Replace both produce new nodes through Db2Emit.Instance. The
 * Serializer writes the keyword and reads it back. The Builder keeps its own keyword field and
 * produces either a copy of its origin or a new node.
 */
namespace Miberia.DB2.Sql.Ast
{
  using System;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  #region Node

  /// <summary>
  /// Represents the ast MaxRowsOption compund.
  /// </summary>
  /// <remarks>
  /// The class is the syntax node for MaxRowsOption ast.
  /// It is used to maintain the DB2 application
  /// object model.
  /// </remarks>
  ///
  /// <remarks>The following are the non-optional children:
  /// <li><see cref="Db2MaxRowsOption.Keyword" /> - This is the Db2MaxRowsKeyword in MaxRowsOption.</li>
  /// </remarks>
  public class Db2MaxRowsOption : Db2ImportingOption
  {
    #region Children Definitions

    /// <summary>
    /// This is the Db2MaxRowsKeyword in MaxRowsOption.
    /// </summary>
    public readonly Db2MaxRowsKeyword Keyword;

    #endregion
    #region Initialization

    /// <summary>
    /// Creates an instance of the Db2MaxRowsOption class.
    /// </summary>
    ///
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="keyword" /> is null.</para>
    /// </exception>
    [ExcludeFromCodeCoverage]
    internal Db2MaxRowsOption(Db2MaxRowsKeyword keyword) : this(
      MemberValidation(keyword) ? keyword : default, 0)
    { }

    /// <summary>
    /// Either returns true or throws, so in the constructor initializer "MemberValidation(keyword)
    /// ? keyword : default" the default branch is never taken. Its only job is to run the null
    /// check before chaining to the storing constructor. A null keyword throws
    /// ArgumentNullException with parameter name "Keyword".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2MaxRowsKeyword keyword)
    {
      var invalidMemberName
        = keyword is null ? "Keyword"
        : default;
      if (invalidMemberName != null)
      {
        throw new ArgumentNullException(invalidMemberName,
          $"Db2MaxRowsOption must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Stores the keyword without any null check. The int __filler argument, passed as 0, only
    /// keeps this signature distinct from the validating constructor. Serializer.CreateObject also
    /// uses this constructor, so deserialized nodes bypass MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2MaxRowsOption(Db2MaxRowsKeyword keyword, int __filler) : base(0)
    {
      Keyword = keyword;
    }

    [ExcludeFromCodeCoverage]
    internal Db2MaxRowsOption(Db2MaxRowsKeyword keyword,
      ref LocationInfo locationInfo) : this(
      ref locationInfo, MemberValidation(keyword) ? keyword : default)
    { }

    [ExcludeFromCodeCoverage]
    protected Db2MaxRowsOption(ref LocationInfo locationInfo,
      Db2MaxRowsKeyword keyword) : base(ref locationInfo, false)
    {
      Keyword = keyword;
    }

    /// <summary>
    /// Error-node constructors leave Keyword null; the NodeFactory uses the two below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2MaxRowsOption(ref LocationInfo locationInfo,
      bool isError) : base(ref locationInfo, isError)
    { }

    [ExcludeFromCodeCoverage]
    protected internal Db2MaxRowsOption(Sequence<PlainAtom> text) : base(text)
    { }

    [ExcludeFromCodeCoverage]
    protected internal Db2MaxRowsOption(ref LocationInfo locationInfo) : base(
      ref locationInfo, true)
    { }

    [ExcludeFromCodeCoverage]
    protected Db2MaxRowsOption(PlainAtom node) : base(node)
    { }

    #endregion
    #region Overrides and implementation

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.MaxRowsOption;

    /// <summary>
    /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) { return slot.Fill(Keyword); }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    private static Factory<Db2MaxRowsOption, Builder> factory;

    /// <summary>
    /// The NodeFactory is created on first read and cached in the static field for later reads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<Db2MaxRowsOption, Builder> Factory =>
      factory ?? (factory = new NodeFactory());

    public new const string NodeName = "MaxRowsOption";

    private const long uniqueKey = 639276723740414779L;

    /// <summary>
    /// A null keyword argument means "keep the current Keyword", so Copy can replace the keyword
    /// but never clear it. TrackCopy links the new node to the tracker token source before it is
    /// returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2MaxRowsOption Copy(
      Db2MaxRowsKeyword keyword = default,
      ICopyTrackerTokenSource trackerTokenSource = default)
    {
      var result = Db2Emit.Instance.
        CreateMaxRowsOption(keyword is null ?
          Keyword : keyword);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Runs the replacer over the keyword child and rebuilds the node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return Db2Emit.Instance.
        CreateMaxRowsOption(
        ctx.Apply(Keyword));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2MaxRowsOption, Builder>
    {

      protected override Db2MaxRowsOption CreateErrorNode(
        ref LocationInfo location)
      {
        return new Db2MaxRowsOption(ref location);
      }

      protected override Db2MaxRowsOption CreateErrorNode(
        Sequence<PlainAtom> text)
      {
        return new Db2MaxRowsOption(text);
      }

      public override Builder CreateBuilder(Db2MaxRowsOption node)
      {
        return new Builder(node);
      }
    }
    #endregion

    #region Serialization

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2MaxRowsOption>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(Db2MaxRowsOption node,
        SerializerContext ctx)
      {
        ctx.Write(node.Keyword);
      }

      /// <summary>
      /// Reads the keyword in the same single-child order that WriteChildren wrote it.
      /// </summary>
      protected override Db2MaxRowsOption CreateObject(SerializerContext ctx)
      {
        return new Db2MaxRowsOption(
          (Db2MaxRowsKeyword)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<Db2MaxRowsOption>
    {
      public Builder(Db2MaxRowsOption origin = default) : base(origin)
      {
        if (origin is object)
        {
          keyword = origin.Keyword;
        }
      }

      public override int TypeId => Db2Constants.MaxRowsOption;

      private Db2MaxRowsKeyword keyword;
      public Db2MaxRowsKeyword Keyword
      {
        get => keyword;
        set
        {
          // Null is accepted only when the builder has an origin. BuildImpl then hands the value
          // to Origin.Copy, where null means keep the origin's keyword.
          if (Origin is null && value is null) {
            throw new ArgumentNullException(nameof(value),
              $"{nameof(Keyword)} value can't be null.");
          }
          keyword = value;
          SetModified();
        }
      }

      /// <summary>
      /// With an origin, the node is produced by Origin.Copy with this builder's copy tracker
      /// token. Otherwise it is produced by Db2Emit.Instance.MaxRowsOption. An
      /// ArgumentNullException from that path, for example when a builder without an origin never
      /// had Keyword set, is rethrown as a missing-member exception.
      /// </summary>
      protected override Db2MaxRowsOption BuildImpl()
      {
        if (Origin is object)
        {
          return Origin.Copy(
            keyword: keyword,
            trackerTokenSource: CopyTrackerToken);
        }
        try
        {
          return Db2Emit.Instance.
            MaxRowsOption(
            keyword);
        }
        catch (ArgumentNullException anex)
        {
          throw GetMissingMemberException(anex);
        }
      }
    }
    #endregion
  }

  #endregion
}
