/*
 * Defines an AST node made of three SqlKeyword members, Grant, Option_ and For, and usable
 * wherever an ISqlRevokeOption is expected. The internal constructors check all three for null
 * through MemberValidation and then chain to protected constructors that only assign the fields.
 * The error constructors leave the fields null. GetSlot and SlotCount expose the keywords as three
 * ordered child slots. Copy, Replace and the Serializer rebuild a node from the same three
 * members. The nested Builder either copies its origin node or calls
 * SqlEmit.Instance.GrantOptionFor with only the Comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
public class SqlGrantOptionFor: SqlCompound, ISqlRevokeOption
{
  public const string NodeName = "GrantOptionFor";
  /// <summary>
  /// MemberValidation runs inside the constructor initializer, so a null keyword is rejected before
  /// any field is assigned. It either throws or returns true, so the ternary always passes grant on
  /// and its default branch is never reached. The trailing 0 selects the protected overload that
  /// does the assignment.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal SqlGrantOptionFor(SqlKeyword grant, SqlKeyword option_, SqlKeyword @for): this(MemberValidation(grant, option_, @for)? grant : default, option_, @for, 0)
  {
  }
  
                                                                [ExcludeFromCodeCoverage]
                                                                private static bool MemberValidation(SqlKeyword grant, SqlKeyword option_, SqlKeyword @for) {
                                                                	 string fieldName = null;
                                                                 if(grant == null ) 
                                                                	 fieldName = nameof(Grant);
                                                                 else if(option_ == null ) 
                                                                	 fieldName = nameof(Option_);
                                                                 else if(@for == null ) 
                                                                	 fieldName = nameof(For);
                                                                 // One throw after the chain keeps the message the
                                                                 // same for every member; only the parameter name
                                                                 // differs.
                                                                 if(fieldName != null) 
                                                                	throw new ArgumentNullException(fieldName, "SqlGrantOptionFor must not contain null members.");
                                                                 return true;
                                                                }
                                                                		
                                                              /// <summary>
                                                              /// The int parameter only makes this signature differ
                                                              /// from the internal three-keyword constructor, and
                                                              /// its value is ignored. No null check runs here, so
                                                              /// Serializer.CreateObject stores whatever it read.
                                                              /// </summary>
                                                              [ExcludeFromCodeCoverage]
                                                              protected SqlGrantOptionFor(SqlKeyword grant, SqlKeyword option_, SqlKeyword @for, int __filler)
                                                              : base(0)
                                                              { 
                                                                 Grant = grant;
                                                                 Option_ = option_;
                                                                 For = @for;
                                                              }

                                                            /// <summary>
                                                            /// Uses the same validation-in-initializer pattern as
                                                            /// the plain constructor, then hands the location to
                                                            /// the protected overload that records it.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            internal SqlGrantOptionFor(SqlKeyword grant, SqlKeyword option_, SqlKeyword @for, ref LocationInfo locationInfo)
                                                            : 
                                                            this(ref locationInfo
                                                            , MemberValidation(grant, option_, @for)?grant:default
                                                            , option_
                                                            , @for
                                                            )
                                                            {
                                                            }

                                                            /// <summary>
                                                            /// The false argument matches the isError parameter
                                                            /// of the constructor below, so this builds a regular
                                                            /// node that has a location, after the base has taken
                                                            /// the location.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected SqlGrantOptionFor(ref LocationInfo locationInfo
                                                            , SqlKeyword grant
                                                            , SqlKeyword option_
                                                            , SqlKeyword @for
                                                            )
                                                            : base(ref locationInfo, false)
                                                            { 
                                                              Grant = grant;
                                                              Option_ = option_;
                                                              For = @for;
                                                            }

                                                            /// <summary>
                                                            /// Lets subclasses choose the error flag. No members
                                                            /// are assigned, so all three keywords stay null.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected SqlGrantOptionFor(ref LocationInfo locationInfo, bool isError)
                                                             : base(ref locationInfo, isError)
                                                            { }

                                                            /// <summary>
                                                            /// Builds an error node from raw text for
                                                            /// NodeFactory. The keywords remain null.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected internal SqlGrantOptionFor(Sequence<PlainAtom> text)
                                                             : base(text)
                                                            {
                                                            }

                                                            /// <summary>
                                                            /// Builds a location-only error node, with the flag
                                                            /// true and null keywords. NodeFactory's
                                                            /// CreateErrorNode(ref LocationInfo) uses it.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected internal SqlGrantOptionFor(ref LocationInfo locationInfo)
                                                             : base(ref locationInfo, true)
                                                            {
                                                            }

                                                            /// <summary>
                                                            /// Wraps a PlainAtom through the base constructor;
                                                            /// the keyword fields are not set.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected SqlGrantOptionFor(PlainAtom node)
                                                             : base(node)
                                                            { }


                  /// <summary>
                  /// Returns the same SqlConstants id that the Builder's TypeId reports.
                  /// </summary>
                  [ExcludeFromCodeCoverage]
                  protected override int AstType { get { return SqlConstants.GrantOptionFor; } }


      /// <summary>
      /// Maps child positions 0, 1 and 2 to Grant, Option_ and For. Each keyword is cast so Fill
      /// receives it as an Atom. Any other index, including a negative one, throws
      /// ArgumentException.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
        switch(index)
        {
          case 0: return slot.Fill((Atom)Grant);
          case 1: return slot.Fill((Atom)Option_);
          case 2: return slot.Fill((Atom)For);
          default: throw new ArgumentException("Index out of bounds");
        }
      }


            /// <summary>
            /// Must equal the number of cases in GetSlot, because every index from 3 upward throws
            /// there.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int SlotCount { 
               get 
               {
               return 3;
               } 
            }

/// <summary>
/// These fields are assigned only in constructors. They are null on error nodes, and they can be
/// null after deserialization because that path skips MemberValidation.
/// </summary>
public readonly SqlKeyword Grant;
public readonly SqlKeyword Option_;
public readonly SqlKeyword For;
    /// <summary>
    /// Backing cache for the Factory property.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlGrantOptionFor, Builder> Factory {
      get {
        // The ?? assignment creates the NodeFactory on first access and returns the stored
        // instance after that. No lock surrounds it.
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Builds a new node from the same keyword references through SqlEmit.Instance, then hands it
    /// and the optional tracker source to TrackCopy. Builder.BuildImpl uses this method when it has
    /// an Origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlGrantOptionFor Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = SqlEmit.Instance.CreateGrantOptionFor(Grant, Option_, For);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies ctx to each keyword in slot order and assembles the three results into a new node
      // through SqlEmit.Instance.
      return SqlEmit.Instance.CreateGrantOptionFor(ctx.Apply<SqlKeyword>(Grant), ctx.Apply<SqlKeyword>(Option_), ctx.Apply<SqlKeyword>(For));
    }
    
    // Inner Classes ----------------------------------------------------------  
    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory:Factory<SqlGrantOptionFor, Builder>
    {
      /// <summary>
      /// Both error hooks return nodes whose keywords are null, one built from a location and one
      /// from raw text.
      /// </summary>
      protected override SqlGrantOptionFor CreateErrorNode(ref LocationInfo location)
      {
        return new SqlGrantOptionFor(ref location);
      }
            
      protected override SqlGrantOptionFor CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlGrantOptionFor(text);
      }
      
      /// <summary>
      /// Gives the new Builder this node as its Origin, so building it yields a copy.
      /// </summary>
      public override Builder CreateBuilder(SqlGrantOptionFor node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF under the ISerializerDelegate contract so a composition container can
    /// discover it. Key reports the constant below, which differs from the keys of the other two
    /// serializers in this document.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal sealed class Serializer: Compound.CompoundSerializer<SqlGrantOptionFor>
    {
      const long uniqueKey = 639276723485517817L;
      
      public override long Key { get { return uniqueKey; } }
      
      /// <summary>
      /// Writes Grant, Option_ and For in this order. CreateObject reads them back in the same
      /// order, so the two methods must change together.
      /// </summary>
      protected override void WriteChildren(SqlGrantOptionFor node, SerializerContext ctx)
      {
            ctx.Write(node.Grant);
            ctx.Write(node.Option_);
            ctx.Write(node.For);
      }
      
      /// <summary>
      /// Each value read is cast to SqlKeyword, so a stored value of another type fails with
      /// InvalidCastException, while a null passes through. The filler constructor does not
      /// validate.
      /// </summary>
      protected override SqlGrantOptionFor CreateObject(SerializerContext ctx)
      {
            var Grant = (SqlKeyword) ctx.Read();
            var Option_ = (SqlKeyword) ctx.Read();
            var For = (SqlKeyword) ctx.Read();
            return new SqlGrantOptionFor(Grant, Option_, For, 0);
      }
    }
    
    /// <summary>
    /// Has no settable members of its own. Only Origin and the Comments affect what BuildImpl
    /// produces.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder:CompoundBuilder<SqlGrantOptionFor> 
    {

                                 public Builder(SqlGrantOptionFor origin = null):base(origin)
                                 {
                                 }

                                 public override int TypeId {
                                   get {
                                     return SqlConstants.GrantOptionFor;
                                   }
                                 }
            
                      protected override SqlGrantOptionFor BuildImpl()
                      {
                          // With an Origin, the result is Origin.Copy using this builder's
                          // CopyTrackerToken. The origin's keywords are reused as they are, and
                          // the Comments are not passed.
                          if(Origin != null)
                            return Origin.Copy(CopyTrackerToken);
                          
                          try 
                          {
                            return SqlEmit.Instance.GrantOptionFor(
                                             Comments);
                          }
                          catch(ArgumentNullException ex)
                          {
                            // Rethrows an ArgumentNullException from the SqlEmit call as the
                            // builder's missing-member exception.
                            throw this.GetMissingMemberException(ex);
                          }
                      }
    }
}
}
