/*
 * Defines a SqlGrantedByBody node that holds a single SqlSingleNameExpr, Grantor. The internal
 * constructors reject a null grantor through MemberValidation before assigning it. The filler
 * constructor assigns without that check, and the error constructors leave Grantor null. GetSlot
 * exposes Grantor as the only child slot, and Copy and Replace rebuild the node through
 * SqlEmit.Instance, with Copy also copying the grantor itself. The nested Builder keeps Grantor in
 * a Member field that can be given a value or a child builder, and it always builds a fresh node
 * through SqlEmit.Instance.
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
public class SqlGrantedByDefaultOption: SqlGrantedByBody
{
  public const string NodeName = "GrantedByDefaultOption";
  /// <summary>
  /// Validation runs in the initializer, so a null grantor throws ArgumentNullException named
  /// "Grantor" before the field is set. The 0 selects the protected assigning overload.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal SqlGrantedByDefaultOption(SqlSingleNameExpr grantor): this(MemberValidation(grantor)? grantor : default, 0)
  {
  }
  
                                                                /// <summary>
                                                                /// Has a single check, so the parameter name reported
                                                                /// is always "Grantor" whenever it throws. The method
                                                                /// returns true only so it can sit inside the ternary
                                                                /// of a constructor initializer.
                                                                /// </summary>
                                                                [ExcludeFromCodeCoverage]
                                                                private static bool MemberValidation(SqlSingleNameExpr grantor) {
                                                                	 string fieldName = null;
                                                                 if(grantor == null ) 
                                                                	 fieldName = nameof(Grantor);
                                                                 if(fieldName != null) 
                                                                	throw new ArgumentNullException(fieldName, "SqlGrantedByDefaultOption must not contain null members.");
                                                                 return true;
                                                                }
                                                                		
                                                              /// <summary>
                                                              /// Assigns without checking, and the int value is
                                                              /// ignored. Serializer.CreateObject uses this
                                                              /// constructor, so a null read from the stream would
                                                              /// be stored as is.
                                                              /// </summary>
                                                              [ExcludeFromCodeCoverage]
                                                              protected SqlGrantedByDefaultOption(SqlSingleNameExpr grantor, int __filler)
                                                              : base(0)
                                                              { 
                                                                 Grantor = grantor;
                                                              }

                                                            /// <summary>
                                                            /// Validates first, then forwards to the protected
                                                            /// overload that records the location and assigns
                                                            /// Grantor.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            internal SqlGrantedByDefaultOption(SqlSingleNameExpr grantor, ref LocationInfo locationInfo)
                                                            : 
                                                            this(ref locationInfo
                                                            , MemberValidation(grantor)?grantor:default)
                                                            {
                                                            }

                                                            /// <summary>
                                                            /// Passes false as the base's error flag, marking a
                                                            /// regular node that carries a location.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected SqlGrantedByDefaultOption(ref LocationInfo locationInfo
                                                            , SqlSingleNameExpr grantor
                                                            )
                                                            : base(ref locationInfo, false)
                                                            { 
                                                              Grantor = grantor;
                                                            }

                                                            /// <summary>
                                                            /// Lets subclasses choose the error flag; Grantor
                                                            /// stays null.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected SqlGrantedByDefaultOption(ref LocationInfo locationInfo, bool isError)
                                                             : base(ref locationInfo, isError)
                                                            { }

                                                            /// <summary>
                                                            /// Builds an error node from text for NodeFactory,
                                                            /// with Grantor left null.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected internal SqlGrantedByDefaultOption(Sequence<PlainAtom> text)
                                                             : base(text)
                                                            {
                                                            }

                                                            /// <summary>
                                                            /// Builds a location-only error node, flag true and
                                                            /// Grantor null.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected internal SqlGrantedByDefaultOption(ref LocationInfo locationInfo)
                                                             : base(ref locationInfo, true)
                                                            {
                                                            }

                                                            /// <summary>
                                                            /// Wraps a PlainAtom through the base constructor
                                                            /// without setting Grantor.
                                                            /// </summary>
                                                            [ExcludeFromCodeCoverage]
                                                            protected SqlGrantedByDefaultOption(PlainAtom node)
                                                             : base(node)
                                                            { }


                  /// <summary>
                  /// Matches the TypeId that the nested Builder reports.
                  /// </summary>
                  [ExcludeFromCodeCoverage]
                  protected override int AstType { get { return SqlConstants.GrantedByDefaultOption; } }


      /// <summary>
      /// Only index 0 is valid, and it yields Grantor passed to Fill without a cast. Every other
      /// index throws ArgumentException, consistent with a SlotCount of 1.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
        switch(index)
        {
          case 0: return slot.Fill(Grantor);
          default: throw new ArgumentException("Index out of bounds");
        }
      }


            /// <summary>
            /// Must stay in step with the single case in GetSlot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int SlotCount { 
               get 
               {
               return 1;
               } 
            }

/// <summary>
/// Non-null on nodes made by the validating constructors; null on error nodes.
/// </summary>
public readonly SqlSingleNameExpr Grantor;
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlGrantedByDefaultOption, Builder> Factory {
      get {
        // Creates the NodeFactory on first access and then returns the cached one. No lock is
        // taken.
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Unlike a plain reference copy, this copies the child. Grantor.Copy receives the optional
    /// name and the same tracker source, and TrackCopy then records the outer copy with that
    /// source. On an error node Grantor is null, so the call throws NullReferenceException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlGrantedByDefaultOption Copy(SqlIdent name = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = SqlEmit.Instance.CreateGrantedByDefaultOption(Grantor.Copy(name, trackerTokenSource));
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Passes Grantor through ctx.Apply and builds a new node from the result.
      return SqlEmit.Instance.CreateGrantedByDefaultOption(ctx.Apply<SqlSingleNameExpr>(Grantor));
    }
    
    // Inner Classes ----------------------------------------------------------  
    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory:Factory<SqlGrantedByDefaultOption, Builder>
    {
      /// <summary>
      /// Error hooks returning nodes with a null Grantor, built either from a location or from
      /// text.
      /// </summary>
      protected override SqlGrantedByDefaultOption CreateErrorNode(ref LocationInfo location)
      {
        return new SqlGrantedByDefaultOption(ref location);
      }
            
      protected override SqlGrantedByDefaultOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlGrantedByDefaultOption(text);
      }
      
      /// <summary>
      /// Hands the node to the Builder, which seeds its grantor member from it.
      /// </summary>
      public override Builder CreateBuilder(SqlGrantedByDefaultOption node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Exported under the MEF ISerializerDelegate contract. The Key constant differs from those of
    /// the other serializers shown here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal sealed class Serializer: Compound.CompoundSerializer<SqlGrantedByDefaultOption>
    {
      const long uniqueKey = 639276723485513397L;
      
      public override long Key { get { return uniqueKey; } }
      
      /// <summary>
      /// Writes only the single child. Its order must match the single Read in CreateObject.
      /// </summary>
      protected override void WriteChildren(SqlGrantedByDefaultOption node, SerializerContext ctx)
      {
            ctx.Write(node.Grantor);
      }
      
      protected override SqlGrantedByDefaultOption CreateObject(SerializerContext ctx)
      {
            // The cast throws InvalidCastException for a value of another type. The filler
            // constructor then skips the null check.
            var Grantor = (SqlSingleNameExpr) ctx.Read();
            return new SqlGrantedByDefaultOption(Grantor, 0);
      }
    }
    
    /// <summary>
    /// Unlike the other builders shown, this one does not shortcut through Origin.Copy, so building
    /// always goes through SqlEmit.Instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder:CompoundBuilder<SqlGrantedByDefaultOption> 
    {

            /// <summary>
            /// Kept as a non-readonly field because GetBuilder takes it by ref and GetGrantorSlot
            /// returns it by ref, and C# does not allow a writable ref to a readonly field.
            /// </summary>
            private Member<SqlSingleNameExpr> grantor = new Member<SqlSingleNameExpr>();
                                 
      public Builder(SqlGrantedByDefaultOption origin = null):base(origin)
      {
        // Seeds the member with the origin's Grantor. It assigns Value directly, so it bypasses
        // the setter's null check and copies a null Grantor from an error node unchanged.
        if(origin != null)
        {
            this.grantor.Value = origin.Grantor; 
        }
      }

                                 public override int TypeId {
                                   get {
                                     return SqlConstants.GrantedByDefaultOption;
                                   }
                                 }
            
            public SqlSingleNameExpr Grantor {
              get {
                return grantor.Value;
              }
              set {
                // The throw expression rejects null before SetValue runs, so Grantor cannot be
                // cleared through this property. SetValue is also given this builder.
                grantor.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Grantor value can't be null."), this);
              }
            }

              public TBuilder GetGrantorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlSingleNameExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
              {
                // Returns a child builder for the grantor from the given factory. The member is
                // passed by ref so GetBuilder can update the Member stored in this builder.
                return GetBuilder(factory, ref grantor);
              }
              public void SetGrantorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlSingleNameExpr
              {
                // Puts a child builder in the grantor member in place of a fixed value.
                grantor.SetBuilder(builder, this);
              }
              public MemberProxy<SqlSingleNameExpr> GetGrantorSlot()
              {
                // The ref-returning lambda lets the proxy reach the grantor field of whichever
                // Builder it receives.
                return CreateMemberProxy<Builder, SqlSingleNameExpr>(this, (node) => ref node.grantor);
              }
                      /// <summary>
                      /// Even a builder made from an existing node produces a new node from
                      /// grantor.GetValue() through SqlEmit.Instance.GrantedByDefaultOption. The
                      /// Comments are not passed. Any ArgumentNullException raised while getting
                      /// the value or building is rethrown as the missing-member exception.
                      /// </summary>
                      protected override SqlGrantedByDefaultOption BuildImpl()
                      {
                          try 
                          {
                            return SqlEmit.Instance.GrantedByDefaultOption(
                                           this.grantor.GetValue()
                                           );
                          }
                          catch(ArgumentNullException ex)
                          {
                            throw this.GetMissingMemberException(ex);
                          }
                      }
    }
}
}
