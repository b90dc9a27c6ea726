/*
 * Defines an ISqlDataControlStatementOption node made of two keywords, Granted and By, plus a
 * SqlGrantedByBody child, Grantor; the SqlGrantedByDefaultOption above is one such body. The
 * internal constructors validate all three members for null, the protected ones only assign, and
 * the error constructors leave all three null. GetSlot exposes the members in order, Copy can swap
 * in a new Grantor while keeping both keywords, and Replace applies the replacer context to each
 * member. The nested Builder edits only Grantor: with an origin it copies that origin with the
 * builder's Grantor, and otherwise it builds through SqlEmit.Instance from Grantor and the
 * Comments.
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
public class SqlGrantedByGrantor: SqlCompound, ISqlDataControlStatementOption
{
  public const string NodeName = "GrantedByGrantor";
  /// <summary>
  /// Validation runs in the initializer before any field is set. It throws or returns true, so the
  /// ternary always forwards granted, and the 0 selects the assigning overload.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal SqlGrantedByGrantor(SqlKeyword granted, SqlKeyword by, SqlGrantedByBody grantor): this(MemberValidation(granted, by, grantor)? granted : default, by, grantor, 0)
  {
  }
  
                                                                /// <summary>
                                                                /// Checks granted, by and grantor in order and
                                                                /// reports the first null only. For example, with
                                                                /// granted set, by null and grantor null, the
                                                                /// parameter name is "By". If only grantor is null,
                                                                /// it is "Grantor".
                                                                /// </summary>
                                                                [ExcludeFromCodeCoverage]
                                                                private static bool MemberValidation(SqlKeyword granted, SqlKeyword by, SqlGrantedByBody grantor) {
                                                                	 string fieldName = null;
                                                                 if(granted == null ) 
                                                                	 fieldName = nameof(Granted);
                                                                 else if(by == null ) 
                                                                	 fieldName = nameof(By);
                                                                 else if(grantor == null ) 
                                                                	 fieldName = nameof(Grantor);
                                                                 if(fieldName != null) 
                                                                	throw new ArgumentNullException(fieldName, "SqlGrantedByGrantor must not contain null members.");
                                                                 return true;
                                                                }
                                                                		
                                                              /// <summary>
                                                              /// Assigns without checks, and the int value is
                                                              /// ignored. Serializer.CreateObject relies on this
                                                              /// constructor, so the deserialized members are
                                                              /// stored exactly as read.
                                                              /// </summary>
                                                              [ExcludeFromCodeCoverage]
                                                              protected SqlGrantedByGrantor(SqlKeyword granted, SqlKeyword by, SqlGrantedByBody grantor, int __filler)
                                                              : base(0)
                                                              { 
                                                                 Granted = granted;
                                                                 By = by;
                                                                 Grantor = grantor;
                                                              }

                                                            /// <summary>
                                                            /// Same validation pattern as the plain constructor,
                                                            /// then forwards to the protected overload that
                                                            /// records the location.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            internal SqlGrantedByGrantor(SqlKeyword granted, SqlKeyword by, SqlGrantedByBody grantor, ref LocationInfo locationInfo)
                                                            : 
                                                            this(ref locationInfo
                                                            , MemberValidation(granted, by, grantor)?granted:default
                                                            , by
                                                            , grantor
                                                            )
                                                            {
                                                            }

                                                            /// <summary>
                                                            /// Passes false as the base's error flag, marking a
                                                            /// regular node with a location. The members are
                                                            /// assigned after the base has run.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected SqlGrantedByGrantor(ref LocationInfo locationInfo
                                                            , SqlKeyword granted
                                                            , SqlKeyword by
                                                            , SqlGrantedByBody grantor
                                                            )
                                                            : base(ref locationInfo, false)
                                                            { 
                                                              Granted = granted;
                                                              By = by;
                                                              Grantor = grantor;
                                                            }

                                                            /// <summary>
                                                            /// Subclass hook for choosing the error flag; all
                                                            /// three members stay null.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected SqlGrantedByGrantor(ref LocationInfo locationInfo, bool isError)
                                                             : base(ref locationInfo, isError)
                                                            { }

                                                            /// <summary>
                                                            /// Builds an error node from text for NodeFactory,
                                                            /// with every member null.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected internal SqlGrantedByGrantor(Sequence<PlainAtom> text)
                                                             : base(text)
                                                            {
                                                            }

                                                            /// <summary>
                                                            /// Builds a location-only error node, flag true and
                                                            /// all members null.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected internal SqlGrantedByGrantor(ref LocationInfo locationInfo)
                                                             : base(ref locationInfo, true)
                                                            {
                                                            }

                                                            /// <summary>
                                                            /// Wraps a PlainAtom through the base constructor
                                                            /// without setting any member.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected SqlGrantedByGrantor(PlainAtom node)
                                                             : base(node)
                                                            { }


                  /// <summary>
                  /// Matches the TypeId reported by the nested Builder.
                  /// </summary>
                  [ExcludeFromCodeCoverage]
                  protected override int AstType { get { return SqlConstants.GrantedByGrantor; } }


      /// <summary>
      /// Slots 0 and 1 hand the keywords to Fill cast as Atom, and slot 2 passes Grantor as its own
      /// type. Any other index throws ArgumentException.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
        switch(index)
        {
          case 0: return slot.Fill((Atom)Granted);
          case 1: return slot.Fill((Atom)By);
          case 2: return slot.Fill(Grantor);
          default: throw new ArgumentException("Index out of bounds");
        }
      }


            /// <summary>
            /// Must equal the three cases in GetSlot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int SlotCount { 
               get 
               {
               return 3;
               } 
            }

public readonly SqlKeyword Granted;
public readonly SqlKeyword By;
/// <summary>
/// Grantor accepts any SqlGrantedByBody subtype, which is the only one of the three members the
/// Builder can change.
/// </summary>
public readonly SqlGrantedByBody Grantor;
    /// <summary>
    /// Cache behind the Factory property, filled on first access by the ?? assignment and then
    /// reused.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlGrantedByGrantor, Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// A non-null grantor argument replaces the child, and null keeps the current one. For example,
    /// Copy(g2) on a node with Grantor g1 produces a node whose Granted and By are the same
    /// references and whose Grantor is g2. TrackCopy then receives the optional tracker source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlGrantedByGrantor Copy(SqlGrantedByBody grantor = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = SqlEmit.Instance.CreateGrantedByGrantor(Granted, By, grantor ?? Grantor);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Runs ctx.Apply on Granted, By and Grantor in slot order and builds a new node from the
      // three results.
      return SqlEmit.Instance.CreateGrantedByGrantor(ctx.Apply<SqlKeyword>(Granted), ctx.Apply<SqlKeyword>(By), ctx.Apply<SqlGrantedByBody>(Grantor));
    }
    
    // Inner Classes ----------------------------------------------------------  
    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory:Factory<SqlGrantedByGrantor, Builder>
    {
      /// <summary>
      /// Error hooks that return nodes with null members, built from a location or from text.
      /// </summary>
      protected override SqlGrantedByGrantor CreateErrorNode(ref LocationInfo location)
      {
        return new SqlGrantedByGrantor(ref location);
      }
            
      protected override SqlGrantedByGrantor CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlGrantedByGrantor(text);
      }
      
      /// <summary>
      /// Hands the node to the Builder, whose constructor copies its Grantor into the member.
      /// </summary>
      public override Builder CreateBuilder(SqlGrantedByGrantor node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. Its Key constant differs from the keys of
    /// the two serializers above.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal sealed class Serializer: Compound.CompoundSerializer<SqlGrantedByGrantor>
    {
      const long uniqueKey = 639276723485515712L;
      
      public override long Key { get { return uniqueKey; } }
      
      /// <summary>
      /// The write order Granted, By, Grantor must match the read order in CreateObject. Swapping
      /// either side would assign values to the wrong fields or fail a cast.
      /// </summary>
      protected override void WriteChildren(SqlGrantedByGrantor node, SerializerContext ctx)
      {
            ctx.Write(node.Granted);
            ctx.Write(node.By);
            ctx.Write(node.Grantor);
      }
      
      /// <summary>
      /// A value of the wrong type fails its cast with InvalidCastException. The filler constructor
      /// then skips MemberValidation.
      /// </summary>
      protected override SqlGrantedByGrantor CreateObject(SerializerContext ctx)
      {
            var Granted = (SqlKeyword) ctx.Read();
            var By = (SqlKeyword) ctx.Read();
            var Grantor = (SqlGrantedByBody) ctx.Read();
            return new SqlGrantedByGrantor(Granted, By, Grantor, 0);
      }
    }
    
    [ExcludeFromCodeCoverage]
    public class Builder:CompoundBuilder<SqlGrantedByGrantor> 
    {

            /// <summary>
            /// Not readonly, because GetBuilder takes it by ref and GetGrantorSlot returns it by
            /// ref.
            /// </summary>
            private Member<SqlGrantedByBody> grantor = new Member<SqlGrantedByBody>();
                                 
      public Builder(SqlGrantedByGrantor origin = null):base(origin)
      {
        // Seeds the member from the origin by writing Value directly, which bypasses the setter's
        // null check.
        if(origin != null)
        {
            this.grantor.Value = origin.Grantor; 
        }
      }

                                 public override int TypeId {
                                   get {
                                     return SqlConstants.GrantedByGrantor;
                                   }
                                 }
            
            public SqlGrantedByBody Grantor {
              get {
                return grantor.Value;
              }
              set {
                // The throw expression rejects null before SetValue runs, so Grantor cannot be
                // cleared through this property.
                grantor.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Grantor value can't be null."), this);
              }
            }

              /// <summary>
              /// Returns a child builder for the grantor from the factory. The member is passed by
              /// ref so GetBuilder can update the field in place.
              /// </summary>
              public TBuilder GetGrantorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlGrantedByBody
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
              {
                return GetBuilder(factory, ref grantor);
              }
              /// <summary>
              /// Lets a child builder supply Grantor in place of a fixed value.
              /// </summary>
              public void SetGrantorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlGrantedByBody
              {
                grantor.SetBuilder(builder, this);
              }
              /// <summary>
              /// The ref-returning lambda gives the proxy direct access to the grantor field of the
              /// Builder it receives.
              /// </summary>
              public MemberProxy<SqlGrantedByBody> GetGrantorSlot()
              {
                return CreateMemberProxy<Builder, SqlGrantedByBody>(this, (node) => ref node.grantor);
              }
                      protected override SqlGrantedByGrantor BuildImpl()
                      {
                          // With an Origin, the origin is copied with this builder's current
                          // Grantor, so Granted and By come from the origin. For example, a
                          // builder made from a node with Grantor g1 whose Grantor is then set to
                          // g2 builds Origin.Copy(g2, token). This branch runs outside the try, so
                          // its exceptions pass through unchanged.
                          if(Origin != null)
                            return Origin.Copy(this.grantor.GetValue(), CopyTrackerToken);
                          
                          try 
                          {
                            return SqlEmit.Instance.GrantedByGrantor(
                                           this.grantor.GetValue()
                                           , Comments);
                          }
                          catch(ArgumentNullException ex)
                          {
                            // An ArgumentNullException from GetValue or from
                            // SqlEmit.Instance.GrantedByGrantor is rethrown as the builder's
                            // missing-member exception.
                            throw this.GetMissingMemberException(ex);
                          }
                      }
    }
}
}
