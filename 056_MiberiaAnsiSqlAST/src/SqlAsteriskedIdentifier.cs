/*
 * Defines an immutable syntax-tree node that holds exactly one SqlIdent child, along with the
 * parts the tree framework expects of a node. These parts are null-checking constructors, a
 * one-slot child view, a lazily created factory for error nodes and builders, and copy and replace
 * paths through SqlEmit. A nested serializer is tied to a fixed key, and a nested mutable Builder
 * is provided. When the builder has an origin it produces a tracked copy of that node; otherwise
 * it asks SqlEmit for a fresh one.
 */
using Zenletia.Common.AST;
using System;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

#pragma warning disable 162

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  ///  Definition of SqlAsteriskedIdentifier : represents a single atom
  /// <code>
  /// Grammar:
  /// 
  /// asterisked_identifier:
  ///     identifier
  ///   ;
  /// </code>
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
  public class SqlAsteriskedIdentifier : SqlCompound 
  {
    /// <summary>
    /// The only child. The constructors that take an identifier set it once; the error-node
    /// constructors take none and leave it null.
    /// </summary>
    public readonly SqlIdent Ident;

    public const string NodeName = @"AsteriskedIdentifier";
    /// <summary>
    /// The Factory property creates this on first access and reuses it afterwards.
    /// </summary>
    static private SqlAsteriskedIdentifier.NodeFactory factory = null;
    /// <summary>
    /// The nested Serializer returns this as its Key, which ties serialized data to this node type.
    /// </summary>
    const long uniqueKey = 639276723486214042L;

    #region vanilla constructors

    /// <summary>
    /// MemberValidation either returns true or throws ArgumentNullException, so the ternary's null
    /// branch is never taken and the chained constructor only receives a non-null ident on this
    /// path.
    /// </summary>
    internal SqlAsteriskedIdentifier(SqlIdent ident)
      : this(MemberValidation(ident) ? ident : null, 0)
    {
    }

    /// <summary>
    /// Runs inside the constructor initializer, before the chained constructor runs. It never
    /// returns false: a null ident throws with "Ident" as the parameter name.
    /// </summary>
    static private bool MemberValidation(SqlIdent ident)
    {
      string name = null;
      if(ident == null) name = "Ident";
      if( name != null )
      {
          throw new System.ArgumentNullException(name, "SqlAsteriskedIdentifier must not contain null members.");
      }
      return true;
    }
    // special constructor to disambiguate from the LocationInfo one.
    protected SqlAsteriskedIdentifier(SqlIdent ident, int __filler)
      : base(0)
    {
        // Assigns without checking. The internal constructor validates first, while the
        // serializer's CreateObject calls this constructor directly with whatever it read.
        Ident = ident; 
    }

    #endregion vanilla constructors

    #region constructors with locationInfo

    /// <summary>
    /// Validates the same way as the vanilla constructor, then swaps the argument order so the call
    /// binds to the (ref LocationInfo, SqlIdent) overload.
    /// </summary>
    internal SqlAsteriskedIdentifier(SqlIdent ident, ref LocationInfo locationInfo) 
      : this(ref locationInfo, MemberValidation(ident) ? ident : null)
    {
    }
    
    /// <summary>
    /// Passes false as the error flag, so this is a well-formed node that carries a source
    /// location.
    /// </summary>
    protected SqlAsteriskedIdentifier(ref LocationInfo locationInfo, SqlIdent ident)
      : base(ref locationInfo, false)
    {
        Ident = ident; 
    }

    protected SqlAsteriskedIdentifier(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    protected internal SqlAsteriskedIdentifier(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always passes true as the error flag, so the resulting node is an error node with a null
    /// Ident.
    /// </summary>
    protected internal SqlAsteriskedIdentifier(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    protected SqlAsteriskedIdentifier(PlainAtom node)
      : base(node)
    {
    }

    #endregion constructors with locationInfo

    #region Node interface

    
    protected override int AstType
    {
      get { return SqlConstants.@AsteriskedIdentifier; }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the only valid slot, which matches SlotCount of 1. Any other index, including
        // a negative one, throws ArgumentException.
        if (index == 0)
            return slot.Fill(Ident);
      throw new ArgumentException("Index out of bounds");
    }

    protected override int SlotCount
    {
      get { return 1; }
    }

    /// <summary>
    /// Static factory for the Miberia.AnsiSql.AST.SqlAsteriskedIdentifier node class.
    /// </summary>
    /// <value>
    /// The factory instance used to create nodes of type Miberia.AnsiSql.AST.SqlAsteriskedIdentifier.
    /// </value>
    public static Factory<SqlAsteriskedIdentifier, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Copy factory method for Miberia.AnsiSql.AST.SqlAsteriskedIdentifier
    /// </summary>
    /// <param name="ident">The value to replace the child on the same position.</param>
    /// <param name="trackerTokenSource">The copy tracker token source.</param>
    /// <returns>A new Miberia.AnsiSql.AST.SqlAsteriskedIdentifier instance that is copy of this instance.</returns>
    public SqlAsteriskedIdentifier Copy(SqlIdent ident = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument means "keep the current child", so Copy() with no arguments gives a node
        // with the same Ident. Passing null therefore cannot clear the child.
        var copy = SqlEmit.Instance.CreateAsteriskedIdentifier(ident != null ? ident : this.Ident);
        // Records that copy derives from this node, using trackerTokenSource when one is given.
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Replace delegate that allow to replace itself for the node attached to the Miberia.AnsiSql.AST.SqlAsteriskedIdentifier
    /// </summary>
    /// <param name="ctx">Replace context that generate to do the replacement</param>
    protected override Compound Replace(ReplacerContext ctx)
    {
            // Builds a new node from the replaced child instead of changing this one, because
            // Ident is readonly.
            return SqlEmit.Instance.CreateAsteriskedIdentifier(ctx.Apply(Ident));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    class NodeFactory : Factory<SqlAsteriskedIdentifier, Builder>
    {
      /// <summary>
      /// Error nodes created here come from the location or text constructors and have a null
      /// Ident.
      /// </summary>
      protected override SqlAsteriskedIdentifier CreateErrorNode(ref LocationInfo location)
      {
        return new SqlAsteriskedIdentifier(ref location);
      }

      protected override SqlAsteriskedIdentifier CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlAsteriskedIdentifier(text);
      }

      public override Builder CreateBuilder(SqlAsteriskedIdentifier node) { return new Builder(node); }    

    }
    #endregion Node interface
  
    #region CompoundSerializer

    #endregion CompoundSerializer
    /// <summary>
    /// Serializer delegate for the AST node
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlAsteriskedIdentifier>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(SqlAsteriskedIdentifier node, SerializerContext ctx) 
      {
        // CreateObject must read back exactly what is written here: one child, in the same order.
        ctx.Write(node.Ident);
      }

      protected override SqlAsteriskedIdentifier CreateObject(SerializerContext ctx) 
      {
        // Calls the unchecked constructor directly, bypassing MemberValidation.
        return new SqlAsteriskedIdentifier((SqlIdent)ctx.Read(), 0);
      }
    }
    /// <summary>
    /// Builder for the AST node
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public new class Builder : CompoundBuilder<SqlAsteriskedIdentifier>
    {
      SqlIdent ident;

      public Builder(SqlAsteriskedIdentifier origin = null) : base(origin)
      {
        // Seeds the builder with the origin's child, so a build with no edits reproduces the
        // origin's Ident.
        if(origin != null) {
          this.ident = origin.Ident;
        }
      }

      #region CompoundBuilder

      public override int TypeId { get { return SqlConstants.@AsteriskedIdentifier; } }

      public SqlIdent Ident
      {
        get { return this.ident; }
        set { 
          // Null is refused only when the builder has no origin. With an origin, setting null is
          // accepted, and BuildImpl then passes null to Copy, which falls back to the origin's
          // Ident.
          if(Origin == null && value == null)
          {
            throw new ArgumentNullException("value", "Ident value can't be null.");
          }
          this.ident = value;
          this.SetModified();
        }
      }

      protected override SqlAsteriskedIdentifier BuildImpl()
      {
        // With an origin, the result is a copy of it, tracked through CopyTrackerToken.
        if (this.Origin != null)
          return this.Origin.Copy( 
            ident,
            CopyTrackerToken);
        try
        {
          return SqlEmit.Instance.AsteriskedIdentifier( 
            ident
            );
        }
        catch(ArgumentNullException ex)
        {
          // An ArgumentNullException from SqlEmit, for example when no ident was set, is rewrapped
          // by GetMissingMemberException.
          throw this.GetMissingMemberException(ex);
        }
      }
      #endregion CompoundBuilder
    
      
    }
  }
}


#pragma warning restore 162
#pragma warning restore 219
