/*
 * Represents a node made of an operator keyword, a name or operator, then Lpar, two entries that
 * are each a data type or a keyword separated by Comma, and Rpar, which gives seven child slots in
 * that fixed order. Internal constructors reject null members before the object is built.
 * Protected constructors store members as given, and others create error nodes from a location,
 * raw text or an atom. The nested Builder edits the three Choice members and rebuilds either by
 * copying an origin node or through PgEmit. The Serializer writes and reads the seven members in
 * the same order that GetSlot exposes them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
  /// <summary>
  /// The Operator keyword is held by the base class, which receives it through each constructor;
  /// only the six remaining members are declared here.
  /// </summary>
  public class PgCommentOnOperatorFunction : PgCommentOnOperator
  {
    /// <summary>
    /// Either a SqlName or a PgOperator; null checks on this and the other Choice members look at
    /// their Value, not at the Choice itself.
    /// </summary>
    public readonly Choice<SqlName, PgOperator> ObjectName;
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// First entry after Lpar, either a data type or a keyword; TypeOrNone2 follows Comma and has
    /// the same shape.
    /// </summary>
    public readonly Choice<SqlDataType, SqlKeyword> TypeOrNone;
    public readonly SqlPunctuator Comma;
    public readonly Choice<SqlDataType, SqlKeyword> TypeOrNone2;
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "CommentOnOperatorFunction";

    /// <summary>
    /// Cached factory instance, created on the first read of the Factory property and reused
    /// afterwards.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
              Justification = "Called by the generated code.")]
    internal PgCommentOnOperatorFunction(PgKeyword @operator, Choice<SqlName, PgOperator> objectName, SqlPunctuator lpar, Choice<SqlDataType, SqlKeyword> typeOrNone, SqlPunctuator comma, Choice<SqlDataType, SqlKeyword> typeOrNone2, SqlPunctuator rpar)
      :this(MemberValidation( @operator, objectName, lpar, typeOrNone, comma, typeOrNone2, rpar ) ? @operator : null, objectName, lpar, typeOrNone, comma, typeOrNone2, rpar, 0)
    {
    }

    /// <summary>
    /// Returns true or throws, which lets the constructors call it inside a conditional expression
    /// in their initializers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
              Justification = "Assertions are only used in the debug build.")]
    static private bool MemberValidation(PgKeyword @operator, Choice<SqlName, PgOperator> objectName, SqlPunctuator lpar, Choice<SqlDataType, SqlKeyword> typeOrNone, SqlPunctuator comma, Choice<SqlDataType, SqlKeyword> typeOrNone2, SqlPunctuator rpar)
    {
 // Members are checked in slot order and the first null one is named: a null lpar with operator
 // and objectName set throws ArgumentNullException with parameter name "Lpar", even if later
 // members are null too.
 string nullMember = @operator == null ? "Operator" : objectName.Value == null ? "ObjectName" : lpar == null ? "Lpar" : typeOrNone.Value == null ? "TypeOrNone" : comma == null ? "Comma" : typeOrNone2.Value == null ? "TypeOrNone2" : rpar == null ? "Rpar" : null; if (nullMember != null) { throw new System.ArgumentNullException( nullMember, "PgCommentOnOperatorFunction must not contain null members." ); }
      return true;
    }

    /// <summary>
    /// Stores members without any null checks; this is also the constructor the Serializer calls
    /// when reading a node back, so deserialized nodes skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
          Justification = "Called by the generated code.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Part of a compiler-generated hierarchy.")]
    protected PgCommentOnOperatorFunction(PgKeyword @operator, Choice<SqlName, PgOperator> objectName, SqlPunctuator lpar, Choice<SqlDataType, SqlKeyword> typeOrNone, SqlPunctuator comma, Choice<SqlDataType, SqlKeyword> typeOrNone2, SqlPunctuator rpar, int __filler)
      : base( @operator, 0 )
    {
      this.ObjectName = objectName;
      this.Lpar = lpar;
      this.TypeOrNone = typeOrNone;
      this.Comma = comma;
      this.TypeOrNone2 = typeOrNone2;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Same validation as the first constructor, but it forwards the location by reference to the
    /// location-aware protected constructor instead of using the filler overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
          Justification = "Called by the generated code.")]
    internal PgCommentOnOperatorFunction(PgKeyword @operator, Choice<SqlName, PgOperator> objectName, SqlPunctuator lpar, Choice<SqlDataType, SqlKeyword> typeOrNone, SqlPunctuator comma, Choice<SqlDataType, SqlKeyword> typeOrNone2, SqlPunctuator rpar, ref LocationInfo locationInfo)
      : this( ref locationInfo, MemberValidation( @operator, objectName, lpar, typeOrNone, comma, typeOrNone2, rpar ) ? @operator : null, objectName, lpar, typeOrNone, comma, typeOrNone2, rpar )
    {
    }

    /// <summary>
    /// Non-validating counterpart that passes the location and the operator keyword to the base,
    /// then stores the remaining members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
                    Justification = "Called by the generated code.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Part of a compiler-generated hierarchy.")]
    protected PgCommentOnOperatorFunction(ref LocationInfo locationInfo, PgKeyword @operator, Choice<SqlName, PgOperator> objectName, SqlPunctuator lpar, Choice<SqlDataType, SqlKeyword> typeOrNone, SqlPunctuator comma, Choice<SqlDataType, SqlKeyword> typeOrNone2, SqlPunctuator rpar)
      : base( ref locationInfo, @operator )
    {
      this.ObjectName = objectName;
      this.Lpar = lpar;
      this.TypeOrNone = typeOrNone;
      this.Comma = comma;
      this.TypeOrNone2 = typeOrNone2;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Passes the error flag straight to the base; the six member fields keep their default values
    /// here, as in the constructors below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
                    Justification = "Called by the generated code.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Part of a compiler-generated hierarchy.")]
    protected PgCommentOnOperatorFunction(ref LocationInfo locationInfo, bool isError)
      : base( ref locationInfo, isError )
    {
    }

    /// <summary>
    /// Error node built from a text sequence; NodeFactory.CreateErrorNode uses it for that case.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
              Justification = "Called by the generated code.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Part of a compiler-generated hierarchy.")]
    protected internal PgCommentOnOperatorFunction(Sequence<PlainAtom> text)
      : base( text )
    {
    }

    /// <summary>
    /// Error node at a location: it always passes true as the error flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Called by the generated code.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Part of a compiler-generated hierarchy.")]
    protected internal PgCommentOnOperatorFunction(ref LocationInfo locationInfo)
      : base( ref locationInfo, true )
    {
    }

    /// <summary>
    /// Builds the node from a single PlainAtom handed to the base; the members declared here stay
    /// unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
                  Justification = "Called by the generated code.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Part of a compiler-generated hierarchy.")]
    protected PgCommentOnOperatorFunction(PlainAtom node)
      : base( node )
    {
    }

    /// <summary>
    /// Type identifier for this node kind; Builder.TypeId returns the same constant, so the two
    /// must be changed together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Part of a compiler-generated hierarchy.")]
    protected override int AstType
    {
      get { return PgConstants.CommentOnOperatorFunction; }
    }

    /// <summary>
    /// Maps slot indexes 0 to 6 to the members in slot order; Choice members fill the slot through
    /// their own Fill, plain tokens through slot.Fill. Any other index throws ArgumentException,
    /// and SlotCount must stay equal to the number of cases.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Part of a compiler-generated hierarchy.")]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.Operator);
        case 1: return this.ObjectName.Fill(ref slot);
        case 2: return slot.Fill(this.Lpar);
        case 3: return this.TypeOrNone.Fill(ref slot);
        case 4: return slot.Fill(this.Comma);
        case 5: return this.TypeOrNone2.Fill(ref slot);
        case 6: return slot.Fill(this.Rpar);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Seven slots: the base Operator plus the six members declared here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 7;
      }
    }

    // factory and builder

    [ExcludeFromCodeCoverage]
    public new static Factory<PgCommentOnOperatorFunction,Builder> Factory
    {
      // Hides the base Factory with one specific to this node type; the null-coalescing assignment
      // creates the NodeFactory once and returns the cached instance after that.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Supplies error nodes for a location or a text sequence and wraps an existing node in a
    /// Builder for editing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgCommentOnOperatorFunction,Builder>
    {
      protected override PgCommentOnOperatorFunction CreateErrorNode(ref LocationInfo location)
      {
        return new PgCommentOnOperatorFunction( ref location );
      }

      protected override PgCommentOnOperatorFunction CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgCommentOnOperatorFunction( text );
      }

      public override Builder CreateBuilder(PgCommentOnOperatorFunction node)
      {
        return new Builder( node );
      }
    }

    /// <summary>
    /// Exported as ISerializerDelegate so a composition container can discover it; it handles the
    /// node as a compound of its seven children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Part of a compiler-generated hierarchy.")]
    [Export (typeof ( ISerializerDelegate ))]
    internal class Serializer : CompoundSerializer<PgCommentOnOperatorFunction>
    {
      /// <summary>
      /// Identifies this serializer through the constant uniqueKey declared below.
      /// </summary>
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Write order must match the read order in CreateObject: Operator, ObjectName, Lpar,
      /// TypeOrNone, Comma, TypeOrNone2, Rpar; reordering only one side would misread every later
      /// child.
      /// </summary>
      protected override void WriteChildren(PgCommentOnOperatorFunction node, SerializerContext ctx)
      {
        ctx.Write(node.Operator);
        node.ObjectName.Serialize(ctx);
        ctx.Write(node.Lpar);
        node.TypeOrNone.Serialize(ctx);
        ctx.Write(node.Comma);
        node.TypeOrNone2.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      /// <summary>
      /// Reads each child in write order, casting plain tokens and using Choice.Read for the choice
      /// members, then calls the filler constructor.
      /// </summary>
      protected override PgCommentOnOperatorFunction CreateObject(SerializerContext ctx)
      {
        return new PgCommentOnOperatorFunction((PgKeyword)ctx.Read(), Choice<SqlName, PgOperator>.Read(ctx), (SqlPunctuator)ctx.Read(), Choice<SqlDataType, SqlKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), Choice<SqlDataType, SqlKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
      }
    }

    /// <summary>
    /// Returned by Serializer.Key; no other code here reads it.
    /// </summary>
    private const long uniqueKey = 639276723731585920L;

    /// <summary>
    /// Mutable editor for the three Choice members only; the keyword and punctuation come from the
    /// origin node or from PgEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Part of a compiler-generated hierarchy.")]
    public new class Builder : CompoundBuilder<PgCommentOnOperatorFunction>
    {
      /// <summary>
      /// Each member keeps a plain value and an optional ChoiceBuilder; when the builder exists,
      /// BuildImpl takes its output instead of the plain value.
      /// </summary>
      Choice<SqlName, PgOperator> objectName;
      ChoiceBuilder<SqlName, PgOperator> objectNameBuilder;
      Choice<SqlDataType, SqlKeyword> typeOrNone;
      ChoiceBuilder<SqlDataType, SqlKeyword> typeOrNoneBuilder;
      Choice<SqlDataType, SqlKeyword> typeOrNone2;
      ChoiceBuilder<SqlDataType, SqlKeyword> typeOrNone2Builder;

      /// <summary>
      /// With an origin, the three members start from the origin's values; without one they start
      /// as default Choices.
      /// </summary>
      [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Part of a compiler-generated hierarchy.")]
      public Builder( PgCommentOnOperatorFunction origin = null )
        : base( origin )
      {
        if (origin != null)
        {
          objectName = origin.ObjectName;
          typeOrNone = origin.TypeOrNone;
          typeOrNone2 = origin.TypeOrNone2;
        }
      }

      public override int TypeId
      {
        get { return PgConstants.CommentOnOperatorFunction; }
      }

      public ChoiceBuilder<SqlName, PgOperator> ObjectNameBuilder
      {
        // Created lazily from the current value; setting ObjectName later discards it, so the next
        // read starts again from the new value.
        get { return objectNameBuilder ?? ( objectNameBuilder = CreateChoiceBuilder( objectName ) ); }
      }

      public Choice<SqlName, PgOperator> ObjectName
      {
        get { return objectName; }
        // A null Value is rejected only when there is no origin; with an origin it is accepted and
        // reaches Copy, which keeps the origin's member whenever the Choice's Kind equals the
        // default Kind. Every set marks the builder modified.
        set { if ( Origin == null && value.Value == null ) { throw new System.ArgumentNullException( "value", "ObjectName value can't be null." ); } objectName = value; SetModified(); objectNameBuilder = null; }
      }

      public ChoiceBuilder<SqlDataType, SqlKeyword> TypeOrNoneBuilder
      {
        get { return typeOrNoneBuilder ?? ( typeOrNoneBuilder = CreateChoiceBuilder( typeOrNone ) ); }
      }

      public Choice<SqlDataType, SqlKeyword> TypeOrNone
      {
        get { return typeOrNone; }
        set { if ( Origin == null && value.Value == null ) { throw new System.ArgumentNullException( "value", "TypeOrNone value can't be null." ); } typeOrNone = value; SetModified(); typeOrNoneBuilder = null; }
      }

      public ChoiceBuilder<SqlDataType, SqlKeyword> TypeOrNone2Builder
      {
        get { return typeOrNone2Builder ?? ( typeOrNone2Builder = CreateChoiceBuilder( typeOrNone2 ) ); }
      }

      public Choice<SqlDataType, SqlKeyword> TypeOrNone2
      {
        get { return typeOrNone2; }
        set { if ( Origin == null && value.Value == null ) { throw new System.ArgumentNullException( "value", "TypeOrNone2 value can't be null." ); } typeOrNone2 = value; SetModified(); typeOrNone2Builder = null; }
      }

      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Part of a compiler-generated hierarchy.")]
      protected override PgCommentOnOperatorFunction BuildImpl()
      {
        // Editing path: each member is resolved, with any built result written back into its
        // field, and Origin.Copy reuses the origin's Operator, Lpar, Comma and Rpar while
        // CopyTrackerToken lets the copy be tracked.
        if ( Origin != null )
        {
          var level1 = Origin;
          var level3 = objectNameBuilder != null ? objectName = objectNameBuilder.Build() : objectName;
          var level4 = typeOrNoneBuilder != null ? typeOrNone = typeOrNoneBuilder.Build() : typeOrNone;
          var level5 = typeOrNone2Builder != null ? typeOrNone2 = typeOrNone2Builder.Build() : typeOrNone2;
          return level1.Copy(level3, level4, level5, CopyTrackerToken);
        }
        // Fresh path: only the three Choice members and Comments go to PgEmit; an
        // ArgumentNullException from that call is turned into the builder's missing-member
        // exception.
        try
        {
          var factory = PgEmit.Instance;
          var level1 = objectNameBuilder != null ? objectName = objectNameBuilder.Build() : objectName;
          var level2 = typeOrNoneBuilder != null ? typeOrNone = typeOrNoneBuilder.Build() : typeOrNone;
          var level3 = typeOrNone2Builder != null ? typeOrNone2 = typeOrNone2Builder.Build() : typeOrNone2;
          return factory.CommentOnOperatorFunction(level1, level2, level3, Comments);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException( e );
        }
      }
    }

    // Copy

    [ExcludeFromCodeCoverage]
    protected override PgCommentOnOperator CopyCommentOnOperator(ICopyTrackerTokenSource trackerTokenSource)
    {
      // Passing default for all three Choices makes Copy keep every member, so this yields a full
      // copy returned as the base PgCommentOnOperator.
      var tokenSource = trackerTokenSource;
      return Copy(default( Choice<SqlName, PgOperator> ), default( Choice<SqlDataType, SqlKeyword> ), default( Choice<SqlDataType, SqlKeyword> ), tokenSource);
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId="options", Justification="Part of a compiler-generated hierarchy.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Part of a compiler-generated hierarchy.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Part of a compiler-generated hierarchy.")]
    public PgCommentOnOperatorFunction Copy(Choice<SqlName, PgOperator> objectName = default( Choice<SqlName, PgOperator> ), Choice<SqlDataType, SqlKeyword> typeOrNone = default( Choice<SqlDataType, SqlKeyword> ), Choice<SqlDataType, SqlKeyword> typeOrNone2 = default( Choice<SqlDataType, SqlKeyword> ), ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // For each Choice argument, a Kind equal to the default's Kind means keep this node's value.
      // For example, Copy(typeOrNone: t) gives a node with the same Operator, ObjectName, Lpar,
      // Comma, TypeOrNone2 and Rpar but with TypeOrNone set to t.
      var r0 = PgEmit.Instance.CreateCommentOnOperatorFunction( this.Operator, objectName.Kind == default( Choice<SqlName, PgOperator> ).Kind ? ObjectName : objectName, Lpar, typeOrNone.Kind == default( Choice<SqlDataType, SqlKeyword> ).Kind ? TypeOrNone : typeOrNone, Comma, typeOrNone2.Kind == default( Choice<SqlDataType, SqlKeyword> ).Kind ? TypeOrNone2 : typeOrNone2, Rpar );
      // Records the new node as a copy of this one with the given token source, which defaults to
      // null.
      this.TrackCopy(r0, trackerTokenSource);
      return r0;
    }

    /// <summary>
    /// Applies the replacer context to all seven members in slot order and builds a new node from
    /// the results; this node's fields are readonly and are not changed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return PgEmit.Instance.CreateCommentOnOperatorFunction( ctx.Apply( this.Operator ), ctx.Apply(this.ObjectName), ctx.Apply(this.Lpar), ctx.Apply(this.TypeOrNone), ctx.Apply(this.Comma), ctx.Apply(this.TypeOrNone2), ctx.Apply(this.Rpar) );
    }
  }
}
