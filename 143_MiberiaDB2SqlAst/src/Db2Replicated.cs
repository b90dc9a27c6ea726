/*
 * Defines an immutable syntax-tree node that holds a single REPLICATED keyword as a DB2
 * distribution-clause option. It also provides a factory created on first use, a serializer and a
 * builder. Validating constructors reject a null keyword, while error and partial-tree
 * constructors keep only a location or raw text. Copies and replacements are rebuilt through
 * Db2Emit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Ast
{
  public class Db2Replicated : Db2DistributionClauseOption
  {
    /// <summary>
    /// The node's only child: slot 0 in GetSlot and the one value the serializer writes. Validating
    /// constructors keep it non-null, but the int overload and the error constructors can leave it
    /// null.
    /// </summary>
    public readonly Db2Keyword REPLICATED;
    public const string NodeName = "Replicated";

    #region Factory
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

		/// <summary>
		/// Factory to create instances of Db2Replicated.
		/// </summary>
    public static new Factory<Db2Replicated, Db2Replicated.Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    private class NodeFactory : Factory<Db2Replicated, Db2Replicated.Builder>
    {      

      /// <summary>
      /// Error node from a location only: the constructor it calls passes isError true to the base
      /// and sets no keyword.
      /// </summary>
      protected override Db2Replicated CreateErrorNode(ref LocationInfo location)
      {
        return new Db2Replicated(ref location);
      }

      /// <summary>
      /// Error node that keeps the raw atoms and sets no keyword.
      /// </summary>
      protected override Db2Replicated CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new Db2Replicated(text);        
      }
      
      public override Db2Replicated.Builder CreateBuilder(Db2Replicated node)
      {
        return new Db2Replicated.Builder(node);
      }
    }
    #endregion

    #region Serialization

    /// <summary>
    /// Returned by Key so the serialization framework can match stored data to this serializer.
    /// </summary>
    private const long uniqueKey = 639276723740187913L;

		/// <summary>
		/// Serializer engine for Db2Replicated.
		/// </summary>
    [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<Db2Replicated>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(Db2Replicated node, SerializerContext ctx)
      {
        // Writes the one child. CreateObject must read it back in this same order.
        ctx.Write(node.REPLICATED);
      }

      protected override Db2Replicated CreateObject(SerializerContext ctx)
      {
        // Uses the int overload, so the keyword read back is not null-checked.
        return new Db2Replicated((Db2Keyword)ctx.Read(), 0);
      }
    }

    #endregion

    /// <summary>
    /// MemberValidation either throws or returns true. The ternary therefore always passes
    /// rEPLICATED through, and it does so only after the null check has run in the constructor
    /// initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2Replicated(Db2Keyword rEPLICATED)
      : this (MemberValidation(rEPLICATED) ?     rEPLICATED : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2Keyword rEPLICATED)
    {
      string nullName = null;
      // With one member, a null keyword is reported as "REPLICATED" through
      // ArgumentNullException.ParamName.
      if (rEPLICATED == null)
      {
        nullName = "REPLICATED";
      }

      if (nullName != null)
        throw new ArgumentNullException(nullName, "Db2Replicated must not contain null members.");

      return true;
    }

    /// <summary>
    /// The int argument only sets this overload apart from the one-argument validating constructor.
    /// Its value is ignored and no check runs here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2Replicated(Db2Keyword rEPLICATED, int __filler) : base(0)
    {
      this.REPLICATED = rEPLICATED;
    }

    [ExcludeFromCodeCoverage]
    internal Db2Replicated(Db2Keyword rEPLICATED, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(rEPLICATED) ?     rEPLICATED : null)
    {
    }

    /// <summary>
    /// Stores the keyword with a real location and isError false. Callers are expected to have
    /// validated it first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2Replicated(ref LocationInfo locationInfo, Db2Keyword rEPLICATED )
      : base (ref locationInfo, false)
    {
      this.REPLICATED = rEPLICATED;
    }

    [ExcludeFromCodeCoverage]
    protected Db2Replicated(ref LocationInfo locationInfo, bool isError)
      : base (ref locationInfo, isError)
    {
    }

    #region Partial Tree Constructors

    [ExcludeFromCodeCoverage]
    protected internal Db2Replicated(Sequence<PlainAtom> text) : base (text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2Replicated(ref LocationInfo locationInfo)
      : base (ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2Replicated(PlainAtom node)
      : base (node)
    {
    }    
    #endregion    

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      { return Db2Constants.Replicated; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the only valid slot, in line with SlotCount. Any other index throws.
      switch (index)
      {
        case 0:
          return slot.Fill(REPLICATED);
        default:
          throw new ArgumentException("Index out of bounds");
      }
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
		/// Creates a copy SourceAST instance identical to this one.
		/// </summary>
		/// <param name="trackerTokenSource">
		///   Optional token to track the copy progress.
		/// </param>
    [ExcludeFromCodeCoverage]
    public Db2Replicated Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Rebuilds the node from the same keyword through Db2Emit. TrackCopy then reports it to the
      // tracker, which may be null.
      Db2Replicated copy = Db2Emit.Instance.CreateReplicated(REPLICATED);
      TrackCopy(copy, trackerTokenSource);
      return copy;      
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Passes the child through the replacer and builds a new node from the result.
      return Db2Emit.Instance.CreateReplicated(ctx.Apply(this.REPLICATED));
    }
    
    #region Builder class

    /// <summary>
    /// Builder for creating new instances of Db2Replicated.
    /// </summary>
    ///
    /// From the Ast definition:
    ///
    /// partial group Replicated'Db2Replicated '(
    ///	  REPLICATED = SelfOrSqlKeyword
    ///)'PartialInit'
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2Replicated>
    {
      public Builder(Db2Replicated origin = null)
        : base (origin)
      {
      }

      public override int TypeId
      {
        get { return Db2Constants.Replicated; }
      }

      
      protected override Db2Replicated BuildImpl()
      {
        // A builder made from an existing node returns a copy of it.
        if (Origin != null)
        {
          return Origin.Copy(CopyTrackerToken);
        }

        try
        {
          // Passes no member values, only the collected comments.
          return Db2Emit.Instance.Replicated(
            comments: Comments);
        }
        catch(ArgumentNullException ex)
        {
          // Turns a null-argument failure into the builder's missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
} // namespace Miberia.DB2.Sql.Ast
