/*
 * Models one option of a table LIKE clause as an including-or-excluding keyword, passed to the
 * base class, plus an Identity keyword. The internal constructors run MemberValidation first and
 * then hand off to protected constructors that only store fields. Other constructors build error
 * nodes from a location or from raw text, and the nested factory uses them for that. The node
 * exposes two child slots, and copies and replacements are made through SqlEmit.Instance. The
 * serializer writes and reads the children in slot order, and the Builder exposes only Keyword for
 * editing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Zenletia.Common.Tools;



namespace Miberia.AnsiSql.AST
{
  // @@ Node declaration

  public class SqlLikeClauseIdentityOption : SqlTableLikeClauseOption
  {

    
    /// <summary>
    /// SqlLikeClauseIdentityOption node name.
    /// </summary>
    public new const string NodeName = "LikeClauseIdentityOption";// @@ Alias



    // @@ Node definition

    /// <summary>
    /// Choice a user whether to return later or retain identity information.
    /// </summary>
    public readonly SqlKeyword Identity;


    // @@ Node creation

    [ExcludeFromCodeCoverage]
    internal SqlLikeClauseIdentityOption(SqlIncludingOrExcludingKeyword keyword, SqlKeyword identity)
      : this(MemberValidation(keyword, identity) ? keyword : null, identity, 0)
    {
    }

    /// <summary>
    /// Checks keyword before identity, so when both are null the exception names "Keyword". It
    /// returns true only so that it can sit inside a constructor initializer's conditional. On a
    /// null member it throws, so the callers' ": null" branch is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlIncludingOrExcludingKeyword keyword, SqlKeyword identity)
    {
      var memberValidation =
        keyword == null ? "Keyword" :
        identity == null ? "Identity" :
        null;

      if (memberValidation != null)
      {
        throw new ArgumentNullException(memberValidation, "SqlLikeClauseIdentityOption must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Stores the fields without calling MemberValidation. The int argument only tells this
    /// overload apart from the internal one with the same two node parameters. The serializer's
    /// CreateObject uses it by passing 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlLikeClauseIdentityOption(SqlIncludingOrExcludingKeyword keyword, SqlKeyword identity, int __filler)
      : base(keyword, 0)
    {
      this.Identity = identity;
    }

    /// <summary>
    /// Same check-then-store path as the two-argument internal constructor, but it also passes the
    /// source location through to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlLikeClauseIdentityOption(SqlIncludingOrExcludingKeyword keyword, SqlKeyword identity, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(keyword, identity) ? keyword : null, identity)
    {
    }

    /// <summary>
    /// Stores Identity without validation; the keyword and location go to the base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlLikeClauseIdentityOption(ref LocationInfo locationInfo, SqlIncludingOrExcludingKeyword keyword, SqlKeyword identity)
      : base(ref locationInfo, keyword)
    {
      this.Identity = identity;
    }

    [ExcludeFromCodeCoverage]
    protected SqlLikeClauseIdentityOption(ref LocationInfo locationInfo, bool isError)
      : base (ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlLikeClauseIdentityOption(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Builds an error node from a location alone by passing isError: true, which leaves Identity
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlLikeClauseIdentityOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    {
    }

    /// <summary>
    /// Builds the node from a single PlainAtom, leaving Identity unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlLikeClauseIdentityOption(PlainAtom node)
      : base(node)
    {
    }


    //-@@ End of node declaration



    // @@ Factory

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlLikeClauseIdentityOption, SqlLikeClauseIdentityOption.Builder>
    {
      /// <summary>
      /// Factory hook for an error node at a location; it goes to the protected internal
      /// location-only constructor.
      /// </summary>
      protected override SqlLikeClauseIdentityOption CreateErrorNode(ref LocationInfo location)
      {
        return new SqlLikeClauseIdentityOption(ref location);
      }

      /// <summary>
      /// Factory hook for an error node made from raw text.
      /// </summary>
      protected override SqlLikeClauseIdentityOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlLikeClauseIdentityOption(text);
      }

      public override SqlLikeClauseIdentityOption.Builder CreateBuilder(SqlLikeClauseIdentityOption node)
      {
        return new SqlLikeClauseIdentityOption.Builder(node);
      }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlLikeClauseIdentityOption, SqlLikeClauseIdentityOption.Builder> Factory
    {
      // Creates the factory on first read, with no locking. Threads that read it for the first
      // time at the same moment may each create one, and the last assignment is the one kept.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    //-@@ End of factory


    // @@ Constants

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SqlConstants.LikeClauseIdentityOption; }
    }

    //-@@ End of constant

    // @@ Getters

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is the keyword and slot 1 is Identity. This order must match SlotCount, Replace and
      // the serializer, and any other index throws ArgumentException.
      switch (index)
      {
        case 0: return slot.Fill(Keyword);
        case 1: return slot.Fill(Identity);
        default: throw new ArgumentException("Index out of bounds");
      }
    }


    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    //-@@ End of getters

    // @@ Construction

    [ExcludeFromCodeCoverage]
    protected override SqlTableLikeClauseOption CopyTableLikeClauseOption(
      SqlIncludingOrExcludingKeyword keyword, ICopyTrackerTokenSource trackerTokenSource)
    {
      // Base-class copy hook that lets a generic copy change the keyword and still get back this
      // node type.
      return Copy(keyword, trackerTokenSource);
    }
    [ExcludeFromCodeCoverage]
    public SqlLikeClauseIdentityOption Copy(
      SqlIncludingOrExcludingKeyword keyword = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null keyword keeps the current one. Identity is always carried over, so Copy can never
      // change it.
      var node = SqlEmit.Instance.CreateLikeClauseIdentityOption(keyword ?? this.Keyword, this.Identity);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node with each child passed through ctx.Apply, in slot order.
      return SqlEmit.Instance.CreateLikeClauseIdentityOption(
        ctx.Apply(this.Keyword),
        ctx.Apply(this.Identity));
    }

    //-@@ End of construction

    // @@ Serialization

    private const long uniqueKey = 639276723485410561L;

    /// <summary>
    /// The Export attribute makes the serializer discoverable through composition as an
    /// ISerializerDelegate, and Key identifies this node type in the stream.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<SqlLikeClauseIdentityOption>
    {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// Write order must match the read order in CreateObject, or the two children come back
      /// swapped or cast to the wrong type.
      /// </summary>
      protected override void WriteChildren(SqlLikeClauseIdentityOption node, SerializerContext ctx)
      {
        ctx.Write(node.Keyword);
        ctx.Write(node.Identity);
      }

      protected override SqlLikeClauseIdentityOption CreateObject(SerializerContext ctx)
      {
        return new SqlLikeClauseIdentityOption(
          (SqlIncludingOrExcludingKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          0);
      }
    }
    //-@@ End of serialization
    
    // @@ Builder

    /// <summary>
    /// SqlLikeClauseIdentityOption builder class.    
    /// </summary>
    /// <remarks>
    /// Use instances of this class to represent SqlLikeClauseIdentityOption.<br />
    /// When a null value is assigned to a Sequence or a List the value is changed 
    /// to an empty sequence.<br />
    /// When a null value is assigned to a Compound parameter, the value is changed
    /// to an instance of a Missing node.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlLikeClauseIdentityOption>
    {
      /// <summary>
      /// The builder's own copy of the keyword. Identity is not held here, so the builder cannot
      /// change it.
      /// </summary>
      private SqlIncludingOrExcludingKeyword keyword;

      public Builder(SqlLikeClauseIdentityOption origin = null) : base(origin)
      {
        if (origin != null) {
          this.keyword = origin.Keyword;
        }
      }

      /// <summary>
      /// Type id.
      /// </summary>
      /// <value>Type id of SqlLikeClauseIdentityOption nodes</value>    
      public override int TypeId {
        get { return SqlConstants.LikeClauseIdentityOption; }
      }

      public SqlIncludingOrExcludingKeyword Keyword {
        get { return this.keyword; }
        set {
          // Null is rejected only when there is no origin. With an origin it is allowed, because
          // Copy then falls back to the origin's keyword.
          if (Origin == null && value == null) {
            throw new ArgumentNullException("value", "Keyword value can't be null.");
          }
          this.keyword = value;
          SetModified();
      }
      }

      protected override SqlLikeClauseIdentityOption BuildImpl()
      {
        if (Origin != null)
        {
          // Example: a builder made from a node whose Keyword was never set passes null, so the
          // copy keeps the origin's keyword.
          return Origin.Copy(keyword, CopyTrackerToken);
        }

        try
        {
          return SqlEmit.Instance.LikeClauseIdentityOption(keyword, Comments);
        }
        catch (ArgumentNullException ex)
        {
          // An ArgumentNullException raised during creation is turned into the builder's
          // missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
    //-@@ End of builder
  }
}
