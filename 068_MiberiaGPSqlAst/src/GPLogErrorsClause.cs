/*
 * Models a log-errors clause as a syntax node made of two keywords: Log is an ANSI SqlKeyword and
 * Errors is a GPKeyword. The two are exposed as two ordered slots and serialized in that same
 * order. Constructors either validate both members, skip validation for deserialization, or create
 * error nodes through the nested NodeFactory. Copy and Replace produce new nodes through GPEmit.
 * The Builder has no editable members: building from an origin copies it unchanged, and building
 * from scratch hands only the collected comments to GPEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
  /// <summary>
  /// Instances are immutable, and any change yields a new node through Copy, Replace or the
  /// Builder.
  /// </summary>
  [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
    INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
  public class GPLogErrorsClause :
    GPCompound
  {
    [SuppressMessage("Minor Code Smell", "S100:Methods and properties should be named in PascalCase", Justification =
    INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    public readonly SqlKeyword Log;

    /// <summary>
    /// Typed GPKeyword, unlike Log, so Replace and the Serializer cast it to a different type than
    /// the first child.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S100:Methods and properties should be named in PascalCase", Justification =
    INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    public readonly GPKeyword Errors;

    public const string NodeName = "LogErrorsClause";
    /// <summary>
    /// Stays null until the Factory property is first read, and is reused after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// The value Serializer.Key returns; nothing else in this class reads it.
    /// </summary>
    private const long uniqueKey = 639276723827956969L;

    /// <summary>
    /// MemberValidation sits in the initializer because only expressions are allowed there. It
    /// throws or returns true, so log always passes through unchanged.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    #region Constructors
    internal GPLogErrorsClause(Miberia.AnsiSql.AST.SqlKeyword log, Miberia.GP.Sql.Ast.GPKeyword errors) :
      this(MemberValidation(log, errors) ? log : null, errors, 0)
    {
    }

    /// <summary>
    /// Checks Log before Errors and reports only the first null, so with both missing the exception
    /// names "Log".
    /// </summary>
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword log, Miberia.GP.Sql.Ast.GPKeyword errors)
    {
      var nullMember = (log == null ? "Log" :
      (errors == null ? "Errors" :
      null));
      if (nullMember != null)
      {
        throw new System.ArgumentNullException(nullMember, "GPLogErrorsClause must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Assigns the members with no null check. The int parameter only tells this overload apart
    /// from the validating one, and the Serializer relies on it.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [SuppressMessage("Minor Code Smell", "S3442:\"abstract\" classes should not have \"public\" constructors", Justification =
        REQUIRED_FOR_NON_ABSTRACT_BASE_USED_ABSTRACTLY)]
    [ExcludeFromCodeCoverage]
    protected GPLogErrorsClause(Miberia.AnsiSql.AST.SqlKeyword log, Miberia.GP.Sql.Ast.GPKeyword errors, int __filler) :
      base(0)
    {
      this.Log = log;
      this.Errors = errors;
    }

    /// <summary>
    /// Validating overload that also records a source location.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    internal GPLogErrorsClause(Miberia.AnsiSql.AST.SqlKeyword log, Miberia.GP.Sql.Ast.GPKeyword errors, ref LocationInfo locationInfo) :
      this(ref locationInfo, MemberValidation(log, errors) ? log : null, errors)
    {
    }

    /// <summary>
    /// isError is false here, which marks the node as well formed.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [SuppressMessage("Minor Code Smell", "S3442:\"abstract\" classes should not have \"public\" constructors", Justification =
        REQUIRED_FOR_NON_ABSTRACT_BASE_USED_ABSTRACTLY)]
    [ExcludeFromCodeCoverage]
    protected GPLogErrorsClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword log, Miberia.GP.Sql.Ast.GPKeyword errors) :
      base(ref locationInfo, false)
    {
      this.Log = log;
      this.Errors = errors;
    }

    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [SuppressMessage("Minor Code Smell", "S3442:\"abstract\" classes should not have \"public\" constructors", Justification =
        REQUIRED_FOR_NON_ABSTRACT_BASE_USED_ABSTRACTLY)]
    [ExcludeFromCodeCoverage]
    protected GPLogErrorsClause(ref LocationInfo locationInfo, bool isError) :
      base(ref locationInfo, isError)
    {
    }

    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected internal GPLogErrorsClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) :
      base(text)
    {
    }

    /// <summary>
    /// Error node with a location only: isError is true and Log and Errors stay null.
    /// NodeFactory.CreateErrorNode(location) calls it.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected internal GPLogErrorsClause(ref LocationInfo locationInfo) :
      base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Builds the node from one plain atom through the base and sets no members.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [SuppressMessage("Minor Code Smell", "S3442:\"abstract\" classes should not have \"public\" constructors", Justification =
        REQUIRED_FOR_NON_ABSTRACT_BASE_USED_ABSTRACTLY)]
    [ExcludeFromCodeCoverage]
    protected GPLogErrorsClause(Zenletia.Common.AST.PlainAtom node) :
      base(node)
    {
    }
    #endregion Constructors

    #region Overridden Members
    /// <summary>
    /// Builder.TypeId reports the same GPConstants value, so the builder and its product agree on
    /// their type.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return GPConstants.LogErrorsClause; } }

    /// <summary>
    /// Slot 0 is Log and slot 1 is Errors. Any other index throws, so this must stay in step with
    /// SlotCount.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(Log);
      }
      if (index == 1)
      {
        return slot.Fill(Errors);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Must equal the count of indexes GetSlot accepts.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    #endregion Overridden Members

    #region Node Factories
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [SuppressMessage("Design", "CA1000:Do not declare static members on generic types", Justification =
        FACTORY_PATTERN)]
    [ExcludeFromCodeCoverage]
    public static Factory<GPLogErrorsClause, Builder> Factory
    {
      get
      {
        // Creates the factory on first access and keeps it in the static field for later calls.
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Takes no member arguments, so the copy always has the same Log and Errors as this node.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    public GPLogErrorsClause Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      GPLogErrorsClause copy = GPEmit.Instance.CreateLogErrorsClause(this.Log, this.Errors);

      // Records the link between this node and its copy through the optional token source.
      TrackCopy(copy, trackerTokenSource);

      return copy;
    }


    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Applies the context to both keywords and builds a new clause in slot order.
      return GPEmit.Instance.CreateLogErrorsClause(ctx.Apply(this.Log), ctx.Apply(this.Errors));
    }
    #endregion Node Factories

    #region Private Helpers
    /// <summary>
    /// Supplies error nodes and builders for the shared Factory.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<GPLogErrorsClause, Builder>
    {
      [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
          JUSTIFICATION_ONLY_USED_INTERNALLY)]
      [ExcludeFromCodeCoverage]
      protected override GPLogErrorsClause CreateErrorNode(ref LocationInfo location)
      {
        return new GPLogErrorsClause(ref location);
      }

      [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
          JUSTIFICATION_ONLY_USED_INTERNALLY)]
      [ExcludeFromCodeCoverage]
      protected override GPLogErrorsClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new GPLogErrorsClause(text);
      }

      /// <summary>
      /// The builder keeps the node as its Origin, which makes BuildImpl take the copy path.
      /// </summary>
      [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
          JUSTIFICATION_ONLY_USED_INTERNALLY)]
      [ExcludeFromCodeCoverage]
      public override GPLogErrorsClause.Builder CreateBuilder(GPLogErrorsClause node)
      {
        return new GPLogErrorsClause.Builder(node);
      }
    }
    #endregion Private Helpers

    #region Serialization
    /// <summary>
    /// Exported under ISerializerDelegate for discovery by composition.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<GPLogErrorsClause>
    {
      [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
          INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
      [ExcludeFromCodeCoverage]
      public override long Key { get { return GPLogErrorsClause.uniqueKey; } }

      /// <summary>
      /// Write order matters, because CreateObject reads the children back in exactly this order.
      /// </summary>
      protected override void WriteChildren(GPLogErrorsClause node, SerializerContext ctx)
      {
        ctx.Write(node.Log);
        ctx.Write(node.Errors);
      }

      protected override GPLogErrorsClause CreateObject(SerializerContext ctx)
      {
        // Reading Log first and Errors second matches WriteChildren; reordering either side breaks
        // the casts. The unvalidated constructor is used here, so a null read is kept.
        return new GPLogErrorsClause((SqlKeyword)ctx.Read(), (GPKeyword)ctx.Read(), 0);
      }
    }
    #endregion Serialization

    #region Builder
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    public class Builder :
      CompoundBuilder<GPLogErrorsClause>
    {
      /// <summary>
      /// There are no member fields to seed, so the origin only decides which path BuildImpl takes.
      /// </summary>
      public Builder(GPLogErrorsClause origin = null) :
          base(origin)
      {
      }

      public override int TypeId { get { return GPConstants.LogErrorsClause; } }

      /// <summary>
      /// With an origin, the result is a tracked copy of it. Otherwise GPEmit gets only the
      /// Comments, so the two keywords are not supplied by this builder.
      /// </summary>
      protected override GPLogErrorsClause BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(CopyTrackerToken);
        }
        try
        {
          return GPEmit.Instance.LogErrorsClause(this.Comments);
        }
        catch (System.ArgumentNullException ex)
        {
          // Rethrows an ArgumentNullException from emission as the builder's missing-member
          // exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
}
