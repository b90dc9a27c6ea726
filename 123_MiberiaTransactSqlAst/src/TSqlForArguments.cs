using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// Represents the FOR [ BROWSE | NO BROWSE { [ [ ,XML_COMPRESSION = ON ] [ [ ,] ROOT ['Tag']]] | [ [ ,XML_COMPRESSION = ON | OFF ] [[ ,] ELEMENTS]} | JSON | XML] option in a T-Sql query.
  ///</summary>
  public class TSqlForArguments: SqlCompound, ITSqlAst
  {
    public readonly TSqlForArgumentOptionKeyword Browse;
    /// <summary>
    /// May be an empty sequence, but must not be null. Items are separated by commas.
    /// </summary>
    public readonly Sequence<TSqlForArgumentsMode, SqlComma> Arguments;

    /// <summary>
    /// Name of the node wrapped by this class.
    ///</summary>
    public const String NodeName = "ForArguments";

    /// <summary>
    /// Read in every constructor so that the static constructor runs, and with it
    /// TSqlLanguageServices initialization, before any instance exists.
    /// </summary>
    private static readonly Nil InitToken;

    [ExcludeFromCodeCoverage]
    internal TSqlForArguments(TSqlForArgumentOptionKeyword browse, Sequence<TSqlForArgumentsMode, SqlComma> arguments)
      : this(MemberValidation(browse, arguments) ? browse : null, arguments, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static Boolean MemberValidation(TSqlForArgumentOptionKeyword browse, Sequence<TSqlForArgumentsMode, SqlComma> arguments)
    {
      // Browse is checked first, so when both are null the exception names "Browse".
      string paramName = (browse == null ? "Browse" : (arguments == null ? "Arguments" : null));

      if (paramName != null)
      {
        throw new ArgumentNullException(paramName, "TSqlForArguments must not contain null members.");
      }

      return true;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlForArguments(TSqlForArgumentOptionKeyword browse, Sequence<TSqlForArgumentsMode, SqlComma> arguments, int __filler)
      : base(0)
    {
      // The local is unused; the read forces the static initializer described above.
      Nil initToken = InitToken;
      this.Browse = browse;
      this.Arguments = arguments;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlForArguments(TSqlForArgumentOptionKeyword browse, Sequence<TSqlForArgumentsMode, SqlComma> arguments, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(browse, arguments) ? browse : null, arguments)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlForArguments(ref LocationInfo locationInfo, TSqlForArgumentOptionKeyword browse, Sequence<TSqlForArgumentsMode, SqlComma> arguments)
      : base(ref locationInfo, false)
    {
      Nil initToken = InitToken;
      this.Browse = browse;
      this.Arguments = arguments;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlForArguments(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      Nil initToken = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlForArguments(Sequence<PlainAtom> text)
      : base(text)
    {
      Nil initToken = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlForArguments(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      Nil initToken = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlForArguments(PlainAtom node)
      : base(node)
    {
      Nil initToken = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return global::Miberia.Transact.Sql.Ast.TSqlConstants.ForArguments;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
        return slot.Fill(this.Browse);
        case 1:
        // The sequence fills slot 1 itself, covering both its items and its separators.
        return this.Arguments.Fill(ref slot);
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

    private static NodeFactory factory = null;

    /// <summary>
    /// Gets the factory object used to create instances of
    /// <see cref="TSqlForArguments"/> and its associated builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlForArguments, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Creates a copy of this instance with the given overrides.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlForArguments Copy(TSqlForArgumentOptionKeyword browse = null, Sequence<TSqlForArgumentsMode, SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current member. Browse and Arguments can only be replaced, never
      // cleared.
      TSqlForArguments result = TSqlEmit.Instance.CreateForArguments(browse != null ? browse : this.Browse, arguments ?? this.Arguments);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Create a new copy of this instance with replaced members from given context.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateForArguments(ctx.Apply(this.Browse), ctx.Apply(this.Arguments));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
      {
        return TSqlLanguageServices.Instance;
      }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<TSqlForArguments, Builder>
    {
      protected override TSqlForArguments CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlForArguments(ref location);
      }

      protected override TSqlForArguments CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlForArguments(text);
      }

      public override Builder CreateBuilder(TSqlForArguments node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<TSqlForArguments>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(TSqlForArguments node, SerializerContext ctx)
      {
        ctx.Write(node.Browse);
        // Browse is written first, then the sequence; CreateObject must read them in the same
        // order.
        node.Arguments.Serialize(ctx);
      }

      protected override TSqlForArguments CreateObject(SerializerContext ctx)
      {
        return new TSqlForArguments((TSqlForArgumentOptionKeyword)ctx.Read(), Sequence<TSqlForArgumentsMode, SqlComma>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// InitToken is taken from TSqlLanguageServices here, so that type is initialized whenever this
    /// one is.
    /// </summary>
    static TSqlForArguments()
    {
      InitToken = TSqlLanguageServices.InitToken;
    }

    private const long uniqueKey = 639276723842489998L;

    /// <summary>
    /// Represents the builder object used to create instances of <see cref="TSqlForArguments"/>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TSqlForArguments>
    {
      /// <summary>
      /// If <paramref name="origin"/> argument is not null, the initialization of the builder
      /// is made with data contained in the node; a copy of that node will be produced when calling
      /// the Build method.
      ///</summary>
      /// <param name="origin">The base node from which this builder was created.</param>
      public Builder(TSqlForArguments origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          browse = origin.Browse;
          arguments = origin.Arguments;
        }
      }

      /// <summary>
      /// Returns the unique number associated to the node we are building.
      ///</summary>
      public override int TypeId
      {
        get
        {
          return TSqlConstants.ForArguments;
        }
      }

      private TSqlForArgumentOptionKeyword browse;
      /// <summary>
      /// Gets or sets a non-null AST node that corresponds with the 'Browse' member.
      ///</summary>
      public TSqlForArgumentOptionKeyword Browse
      {
        get
        {
          return browse;
        }
        set
        {
          // Null is accepted only when there is an origin, which makes Copy keep the origin's
          // Browse.
          if (Origin == null && value == null)
          {
            throw new ArgumentNullException("value", "Browse value can't be null.");
          }

          browse = value;
          SetModified();
        }
      }

      private Sequence<TSqlForArgumentsMode, SqlComma> arguments;
      private SequenceBuilder<TSqlForArgumentsMode, SqlComma> argumentsBuilder;
      /// <summary>
      /// Gets a builder object that corresponds with the 'Arguments' sequence.
      ///</summary>
      public SequenceBuilder<TSqlForArgumentsMode, SqlComma> ArgumentsBuilder
      {
        get
        {
          return argumentsBuilder ?? (argumentsBuilder = CreateSequenceBuilder(arguments));
        }
      }

      /// <summary>
      /// Gets or sets a non-null AST node that corresponds with the 'Arguments' member.
      ///</summary>
      public Sequence<TSqlForArgumentsMode, SqlComma> Arguments
      {
        get
        {
          return arguments;
        }
        set
        {
          // Unlike Browse, null is not rejected here. Without an origin, the emitter's own checks
          // decide, and a null becomes a missing-member error in BuildImpl.
          arguments = value;
          SetModified();
          argumentsBuilder = null;
        }
      }

      protected override TSqlForArguments BuildImpl()
      {
        if (Origin != null)
        {
          // A built sequence builder takes precedence; if it is absent or builds null, the plain
          // arguments value is used, and if that is null too, Copy keeps the origin's sequence.
          return Origin.Copy(browse, argumentsBuilder?.Build() ?? arguments, CopyTrackerToken);
        }

        try
        {
          return TSqlEmit.Instance.ForArguments(browse, argumentsBuilder?.Build() ?? arguments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
