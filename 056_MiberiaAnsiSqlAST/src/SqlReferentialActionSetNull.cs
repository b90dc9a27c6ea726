/*
                                 _\_\
                      して   ('(/_
                           (  /
                             )
     _ _
   (_)_)_              ,..ゝ.ゝ\            
                   ┗(◕ ◡ ◕)┛ 
════════════════════════════════════════════════
 Generator name: or-node-factory-generator      
 Sources:
    - SqlReferentialActionSetNull.spt
    
 Skeletons:
    - CompoundConstructors.skeleton
    - CompoundFactory.skeleton
    - CompoundProperties.skeleton
    - SerializableCompound.skeleton
    - SingleLineCompoundBuilders.skeleton
    - SingleLineNodeFields.skeleton
    - ToolCopy.skeleton
    - UsingsX.skeleton
 Node source files:
    - ReferentialActionSetDefault.cs
    - ReferentialActionSetNull.cs

 Generation date: 1/8/2026 17:32:18
════════════════════════════════════════════════

*/
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
  public class SqlReferentialActionSetNull : SqlReferentialAction
  {
    
    /// <summary>
    /// Set and Null are readonly and are assigned only in the constructors.
    /// </summary>
    public readonly SqlKeyword Set;
    
    public readonly SqlKeyword Null;
    /// <summary>Name of type according to the grammar.</summary>
    /// 
    public const string NodeName = "ReferentialActionSetNull";
    
    /// <summary>Actual constructor of SqlReferentialActionSetNull node.</summary>
    /// 
    [ExcludeFromCodeCoverage]
    internal SqlReferentialActionSetNull(SqlKeyword @set, SqlKeyword @null):this(MemberValidation(@set,@null)?@set:null,@null,0)
              {
              }
    /// <summary>
    /// Throws ArgumentNullException naming the first null member and otherwise returns true. The
    /// bool return only lets it appear in a constructor initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @set, SqlKeyword @null)
    {
      // Set is checked first, so when both are null the exception names "Set".
      String missing =
                        @set == null ? "Set" :
                        @null == null ? "Null" : null;
      if (missing != null) throw new ArgumentNullException(missing, "SqlReferentialActionSetNull must not contain null members.");
      return true;
    }
    /// <summary>Constructs a new node of type SqlReferentialActionSetNull.</summary>
    /// 
    [ExcludeFromCodeCoverage]
    protected SqlReferentialActionSetNull(SqlKeyword @set, SqlKeyword @null, int __filler):base(0)
              {
                        
                        // The filler overload skips the null check. The serializer's CreateObject
                        // uses it.
                        Set = @set;
                        
                        Null = @null;
              }

    // Locationed Constructor
    [ExcludeFromCodeCoverage]
    internal SqlReferentialActionSetNull(SqlKeyword @set, SqlKeyword @null, ref LocationInfo locationInfo):this(ref locationInfo, MemberValidation(@set,@null)?@set:null,@null)
              {
              }
              /// <summary>Constructs a new node of type SqlReferentialActionSetNull.</summary>
    [ExcludeFromCodeCoverage]
    protected SqlReferentialActionSetNull(ref LocationInfo locationInfo, SqlKeyword @set, SqlKeyword @null):base(ref locationInfo, false)
                {
                        
                        Set = @set;
                        
                        Null = @null;
                }

    /// <summary>Error constructor.</summary>
    [ExcludeFromCodeCoverage]
    protected SqlReferentialActionSetNull(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError)
              {}

    /// <summary>
        /// This constructor is meant to be used by node factories, it extracts the contents of a token sequence.
        /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlReferentialActionSetNull(Sequence<PlainAtom> text):base(text)
            {
            }
    /// <summary>
    /// Passes true to the base to mark an error node without keywords. The factory's
    /// CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlReferentialActionSetNull(ref LocationInfo  locationInfo):base(ref locationInfo, true)
            {
            }
    /// <summary>Terminal (token) constructor.</summary>
    [ExcludeFromCodeCoverage]
    protected SqlReferentialActionSetNull(PlainAtom node):base(node) {}
    
    /// <summary>Serialization ID, a global constant unique per serializable class.</summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.ReferentialActionSetNull; } }
    
    /// <summary>To get nodes and tokens in order.</summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Slots follow the source order, SET then NULL. This matches the serializer's write and read
      // order.
      switch (index) {
        case (0): return slot.Fill(Set);
        case (1): return slot.Fill(Null);
        // Only indices 0 and 1 are valid. Any other index throws ArgumentException.
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    /// <summary>
    /// This must equal the number of cases in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    
          private static NodeFactory factory;
          /// <summary>Interface to generic factory.</summary>
          [ExcludeFromCodeCoverage]
          public static Factory<SqlReferentialActionSetNull, Builder> Factory {
              get {
                  // The factory is created on first access and then reused.
                  return factory ?? (factory = new NodeFactory());
              }
          }
          
    /// <summary>
    /// Obtains a deep copy of the current node.
    /// </summary>
    /// <param name="trackerTokenSource">Source of copy tokens that allows correct copy tracking</param>
    /// <returns>The copy of the current node.</returns>
    [ExcludeFromCodeCoverage]
    public SqlReferentialActionSetNull Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
      // The new node shares the same keyword references. TrackCopy records it as a copy of this
      // node through the optional token source.
      var result = SqlEmit.Instance.CreateReferentialActionSetNull(Set, Null);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>Replace content of node for given one.</summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Each child passes through ctx.Apply and a new node is returned. The readonly fields of
      // this node stay unchanged.
      return SqlEmit.Instance.CreateReferentialActionSetNull(ctx.Apply(Set), ctx.Apply(Null));
    }
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlReferentialActionSetNull, Builder> {
      protected override SqlReferentialActionSetNull CreateErrorNode(
            ref LocationInfo location) {
        return new SqlReferentialActionSetNull(ref location);
      }

      protected override SqlReferentialActionSetNull CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlReferentialActionSetNull(text);
      }
      public override Builder CreateBuilder(SqlReferentialActionSetNull node) {
        return new Builder(node);
      }
    }
          
          /// <summary>
          /// The MEF Export makes this serializer discoverable as an ISerializerDelegate.
          /// </summary>
          [ExcludeFromCodeCoverage]
          [Export(typeof(ISerializerDelegate))]
          internal class Serializer : CompoundSerializer<SqlReferentialActionSetNull> {
            /// <summary>
            /// Key marks serialized records of this type. It must remain stable and distinct from
            /// every other serializer's key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlReferentialActionSetNull node, SerializerContext ctx) {
              // Set is written before Null. CreateObject reads them back in this order.
              ctx.Write(node.Set);
              ctx.Write(node.Null);
            }
            protected override SqlReferentialActionSetNull CreateObject(SerializerContext ctx) {
              // Arguments are evaluated left to right, so the first Read is Set and the second is
              // Null. The filler constructor skips the null check.
              return new SqlReferentialActionSetNull((SqlKeyword)ctx.Read(),
                            (SqlKeyword)ctx.Read(),0);
            }
          }
	  /// <summary>
	  /// Altering this value breaks reading data that was written with the previous key.
	  /// </summary>
	  const long uniqueKey = 639276723486483341L;
          /// <summary>
          /// Helper class to build arbitrary SqlReferentialActionSetNull nodes.
          /// </summary>
          [ExcludeFromCodeCoverage]
          public class Builder :  CompoundBuilder<SqlReferentialActionSetNull> {

            /// <summary>
            /// Helper class to build arbitrary SqlReferentialActionSetNull nodes.
            /// </summary>
            public Builder(SqlReferentialActionSetNull origin=null):base(origin) {
            }

            /// <summary>
            /// Gets the type id.
            /// </summary>
            public override int TypeId { get { return SqlConstants.ReferentialActionSetNull; } }

            /// <summary>
            /// Sets the members data and constructs a new node of type SqlReferentialActionSetNull.
            /// </summary>
            protected override SqlReferentialActionSetNull BuildImpl() {
              // When the builder has an origin, building returns a tracked deep copy of that node.
              if (Origin != null) return Origin.Copy(CopyTrackerToken);
              try {
                return SqlEmit.Instance.ReferentialActionSetNull(
                              Comments);
              } catch (ArgumentNullException exception) {
                // A null-member ArgumentNullException is turned into the builder's missing-member
                // exception.
                throw GetMissingMemberException(exception);
              }
            }
          }
  }
}
