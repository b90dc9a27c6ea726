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
    - SqlReferentialActionSetDefault.spt
    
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
  public class SqlReferentialActionSetDefault : SqlReferentialAction
  {
    
    public readonly SqlKeyword Set;
    
    public readonly SqlKeyword Default;
    /// <summary>Name of type according to the grammar.</summary>
    /// 
    public const string NodeName = "ReferentialActionSetDefault";
    
    /// <summary>Actual constructor of SqlReferentialActionSetDefault node.</summary>
    /// 
    [ExcludeFromCodeCoverage]
    internal SqlReferentialActionSetDefault(SqlKeyword @set, SqlKeyword @default):this(MemberValidation(@set,@default)?@set:null,@default,0)
              {
              }
    /// <summary>
    /// Throws ArgumentNullException naming the first null member and otherwise returns true. The
    /// bool return only lets it sit inside a constructor initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @set, SqlKeyword @default)
    {
      // Set is checked before Default, so when both are null the exception names "Set".
      String missing =
                        @set == null ? "Set" :
                        @default == null ? "Default" : null;
      if (missing != null) throw new ArgumentNullException(missing, "SqlReferentialActionSetDefault must not contain null members.");
      return true;
    }
    /// <summary>Constructs a new node of type SqlReferentialActionSetDefault.</summary>
    /// 
    [ExcludeFromCodeCoverage]
    protected SqlReferentialActionSetDefault(SqlKeyword @set, SqlKeyword @default, int __filler):base(0)
              {
                        
                        // The int filler only picks this overload. It runs no null check, so the
                        // deserializer uses it for keywords it reads back.
                        Set = @set;
                        
                        Default = @default;
              }

    // Locationed Constructor
    [ExcludeFromCodeCoverage]
    internal SqlReferentialActionSetDefault(SqlKeyword @set, SqlKeyword @default, ref LocationInfo locationInfo):this(ref locationInfo, MemberValidation(@set,@default)?@set:null,@default)
              {
              }
              /// <summary>Constructs a new node of type SqlReferentialActionSetDefault.</summary>
    [ExcludeFromCodeCoverage]
    protected SqlReferentialActionSetDefault(ref LocationInfo locationInfo, SqlKeyword @set, SqlKeyword @default):base(ref locationInfo, false)
                {
                        
                        Set = @set;
                        
                        Default = @default;
                }

    /// <summary>Error constructor.</summary>
    [ExcludeFromCodeCoverage]
    protected SqlReferentialActionSetDefault(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError)
              {}

    /// <summary>
        /// This constructor is meant to be used by node factories, it extracts the contents of a token sequence.
        /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlReferentialActionSetDefault(Sequence<PlainAtom> text):base(text)
            {
            }
    /// <summary>
    /// Passes true to the base, so this node is marked as an error node. It has no keywords and is
    /// used by the factory's CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlReferentialActionSetDefault(ref LocationInfo  locationInfo):base(ref locationInfo, true)
            {
            }
    /// <summary>Terminal (token) constructor.</summary>
    [ExcludeFromCodeCoverage]
    protected SqlReferentialActionSetDefault(PlainAtom node):base(node) {}
    
    /// <summary>Serialization ID, a global constant unique per serializable class.</summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.ReferentialActionSetDefault; } }
    
    /// <summary>To get nodes and tokens in order.</summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Slot order follows the source text, SET then DEFAULT. WriteChildren and CreateObject use
      // the same order.
      switch (index) {
        case (0): return slot.Fill(Set);
        case (1): return slot.Fill(Default);
        // Only indices 0 and 1 exist. Any other index throws.
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    /// <summary>
    /// This must equal the number of cases GetSlot handles.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    
          private static NodeFactory factory;
          /// <summary>Interface to generic factory.</summary>
          [ExcludeFromCodeCoverage]
          public static Factory<SqlReferentialActionSetDefault, Builder> Factory {
              get {
                  // The factory is created lazily on first access and then reused.
                  return factory ?? (factory = new NodeFactory());
              }
          }
          
    /// <summary>
    /// Obtains a deep copy of the current node.
    /// </summary>
    /// <param name="trackerTokenSource">Source of copy tokens that allows correct copy tracking</param>
    /// <returns>The copy of the current node.</returns>
    [ExcludeFromCodeCoverage]
    public SqlReferentialActionSetDefault Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
      // The copy is built from the same keyword references. TrackCopy then links the result to
      // this node through the optional token source.
      var result = SqlEmit.Instance.CreateReferentialActionSetDefault(Set, Default);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>Replace content of node for given one.</summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // The fields are readonly, so replacement builds a new node from each child after ctx.Apply
      // instead of changing this one.
      return SqlEmit.Instance.CreateReferentialActionSetDefault(ctx.Apply(Set), ctx.Apply(Default));
    }
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlReferentialActionSetDefault, Builder> {
      protected override SqlReferentialActionSetDefault CreateErrorNode(
            ref LocationInfo location) {
        return new SqlReferentialActionSetDefault(ref location);
      }

      protected override SqlReferentialActionSetDefault CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlReferentialActionSetDefault(text);
      }
      public override Builder CreateBuilder(SqlReferentialActionSetDefault node) {
        return new Builder(node);
      }
    }
          
          /// <summary>
          /// The MEF Export lets the serialization layer discover this delegate as an
          /// ISerializerDelegate without explicit registration.
          /// </summary>
          [ExcludeFromCodeCoverage]
          [Export(typeof(ISerializerDelegate))]
          internal class Serializer : CompoundSerializer<SqlReferentialActionSetDefault> {
            /// <summary>
            /// Key identifies records of this node type in serialized data. It must stay the same
            /// between writing and reading, and no other serializer may use it.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlReferentialActionSetDefault node, SerializerContext ctx) {
              // Write order must match the read order in CreateObject: Set first, then Default.
              ctx.Write(node.Set);
              ctx.Write(node.Default);
            }
            protected override SqlReferentialActionSetDefault CreateObject(SerializerContext ctx) {
              // C# evaluates arguments left to right, so the first Read becomes Set. The filler
              // overload is used, so nothing is null-checked here.
              return new SqlReferentialActionSetDefault((SqlKeyword)ctx.Read(),
                            (SqlKeyword)ctx.Read(),0);
            }
          }
	  /// <summary>
	  /// Changing this value makes data written with the old key unreadable as this type.
	  /// </summary>
	  const long uniqueKey = 639276723486482258L;
          /// <summary>
          /// Helper class to build arbitrary SqlReferentialActionSetDefault nodes.
          /// </summary>
          [ExcludeFromCodeCoverage]
          public class Builder :  CompoundBuilder<SqlReferentialActionSetDefault> {

            /// <summary>
            /// Helper class to build arbitrary SqlReferentialActionSetDefault nodes.
            /// </summary>
            public Builder(SqlReferentialActionSetDefault origin=null):base(origin) {
            }

            /// <summary>
            /// Gets the type id.
            /// </summary>
            public override int TypeId { get { return SqlConstants.ReferentialActionSetDefault; } }

            /// <summary>
            /// Sets the members data and constructs a new node of type SqlReferentialActionSetDefault.
            /// </summary>
            protected override SqlReferentialActionSetDefault BuildImpl() {
              // A builder made from an existing node returns a deep copy of it, tracked with
              // CopyTrackerToken. It does not build a fresh node.
              if (Origin != null) return Origin.Copy(CopyTrackerToken);
              try {
                return SqlEmit.Instance.ReferentialActionSetDefault(
                              Comments);
              } catch (ArgumentNullException exception) {
                // An ArgumentNullException from node creation is reported as a missing-member
                // exception from the builder.
                throw GetMissingMemberException(exception);
              }
            }
          }
  }
}
