/*
 * An immutable syntax-tree node with exactly one member, a Choice between a keyword and an
 * OraInmemoryDistributeBy node. It uses the same construction, slot, copy, replace and
 * serialization pattern as its sibling node types. The nested Builder keeps the Choice value and
 * can lazily create a ChoiceBuilder. When a ChoiceBuilder exists, it is built at BuildImpl time
 * and its result overrides the stored value.
 */
namespace Miberia.Ora.Sql.Ast {
  using Zenletia.Common.AST;

  using System.Diagnostics.CodeAnalysis;

  using Zenletia.Common.Serialization;

  using System.ComponentModel.Composition;
  /// <summary>
  /// A single-slot node whose only child is one of two alternatives.
  /// </summary>
  public class OraInmemoryDistributeAutoOrBy : OraCompound {
    public readonly Choice<OraKeyword, OraInmemoryDistributeBy>
         AutoOrBy;

    public const string NodeName = "InmemoryDistributeAutoOrBy";
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key so that serialized data can be matched back to this node type.
    /// </summary>
    private const long uniqueKey = 639276723778733697L;

     #region Generated members
     [ExcludeFromCodeCoverage]
     private static  bool MemberValidation(Choice<OraKeyword, OraInmemoryDistributeBy> autoOrBy) {
            string missingParam = null;
            if(autoOrBy.Value == null) missingParam = "AutoOrBy";
            if (missingParam != null) throw new System.ArgumentNullException(missingParam, "OraInmemoryDistributeAutoOrBy must not contain null members.");
            return true;
     }

     /// <summary>
     /// Hands off to the filler constructor, which stores the choice as given.
     /// </summary>
     [ExcludeFromCodeCoverage]
     internal OraInmemoryDistributeAutoOrBy(Choice<OraKeyword, OraInmemoryDistributeBy>
         autoOrBy) : this(autoOrBy, 0) { }

     /// <summary>
     /// Keeps the choice and records the source location, with isError false in the base.
     /// </summary>
     [ExcludeFromCodeCoverage]
     internal OraInmemoryDistributeAutoOrBy(Choice<OraKeyword, OraInmemoryDistributeBy>
         autoOrBy, ref LocationInfo locationInfo) : this(ref locationInfo, autoOrBy) { }

     [ExcludeFromCodeCoverage]
     protected OraInmemoryDistributeAutoOrBy(Choice<OraKeyword, OraInmemoryDistributeBy>
         autoOrBy, int __filler): base(0) {
       AutoOrBy = autoOrBy;
     }

     [ExcludeFromCodeCoverage]
     protected OraInmemoryDistributeAutoOrBy(ref LocationInfo locationInfo, Choice<OraKeyword, OraInmemoryDistributeBy>
         autoOrBy)
            : base(ref locationInfo, false)
        {
          AutoOrBy = autoOrBy;
        }

        /// <summary>
        /// Passes the caller's error flag to the base and leaves AutoOrBy at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInmemoryDistributeAutoOrBy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


     [ExcludeFromCodeCoverage]
     protected internal OraInmemoryDistributeAutoOrBy(Sequence<PlainAtom> text) : base(text) {
     }

     /// <summary>
     /// Builds an error node at a location with AutoOrBy left unset.
     /// </summary>
     [ExcludeFromCodeCoverage]
     protected internal OraInmemoryDistributeAutoOrBy(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
     }

     [ExcludeFromCodeCoverage]
     protected OraInmemoryDistributeAutoOrBy(PlainAtom node) :
       base(node) {
     }

     [ExcludeFromCodeCoverage]
     protected override int AstType { get { return OraConstants.InmemoryDistributeAutoOrBy; } }

     /// <summary>
     /// Index 0 is the only valid slot and is filled by the Choice itself. Every other index
     /// throws, which matches SlotCount of 1.
     /// </summary>
     [ExcludeFromCodeCoverage]
     protected override int GetSlot(int index, ref Slot slot) {
       switch (index) {
         case 0 : return AutoOrBy.Fill(ref slot);
         default: throw new System.ArgumentException("Index out of bounds");
       }
     }

     [ExcludeFromCodeCoverage]
     protected override int SlotCount { get { return 1; } }

     [ExcludeFromCodeCoverage]
     public static Factory<OraInmemoryDistributeAutoOrBy, Builder> Factory {
      get { return OraInmemoryDistributeAutoOrBy.factory ?? (OraInmemoryDistributeAutoOrBy.factory = new NodeFactory()); }
     }

     /// <summary>
     /// The default Choice has Kind 0, which is treated as "not supplied". So Copy() keeps the
     /// current AutoOrBy, while a Choice with any other Kind replaces it. TrackCopy then records
     /// the copy.
     /// </summary>
     [ExcludeFromCodeCoverage]
     public OraInmemoryDistributeAutoOrBy Copy(Choice<OraKeyword, OraInmemoryDistributeBy> autoOrBy = default(Choice<OraKeyword, OraInmemoryDistributeBy>
         ), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
       OraInmemoryDistributeAutoOrBy result = OraEmit.Instance.CreateInmemoryDistributeAutoOrBy(autoOrBy.Kind == 0 ? AutoOrBy : autoOrBy);
       TrackCopy(result, trackerTokenSource);
       return result;
     }

     /// <summary>
     /// Rebuilds the node from the replacer context's result for the choice.
     /// </summary>
     [ExcludeFromCodeCoverage]
     protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
      => OraEmit.Instance.CreateInmemoryDistributeAutoOrBy(ctx.Apply(this.AutoOrBy));

     #region Serialization
     [ExcludeFromCodeCoverage]
     private class NodeFactory :
         Factory<OraInmemoryDistributeAutoOrBy, Builder>
     {
         protected override OraInmemoryDistributeAutoOrBy CreateErrorNode(ref LocationInfo location) {
            return new OraInmemoryDistributeAutoOrBy(ref location);
         }

         protected override OraInmemoryDistributeAutoOrBy CreateErrorNode(Sequence< PlainAtom> text) {
            return new OraInmemoryDistributeAutoOrBy(text);
         }

         public override Builder CreateBuilder(OraInmemoryDistributeAutoOrBy node) => new Builder(node);
     }

     /// <summary>
     /// The Export attribute lets composition discover this class as an ISerializerDelegate. The
     /// single choice is written and read back in the same position.
     /// </summary>
     [ExcludeFromCodeCoverage]
     [Export(typeof(ISerializerDelegate))]
     internal class Serializer :
         CompoundSerializer<OraInmemoryDistributeAutoOrBy>
     {
         public override long Key { get { return uniqueKey; } }
         protected override void WriteChildren( OraInmemoryDistributeAutoOrBy node,  SerializerContext ctx) {
             node.AutoOrBy.Serialize(ctx);
         }
         protected override OraInmemoryDistributeAutoOrBy CreateObject(SerializerContext ctx) {
             return new OraInmemoryDistributeAutoOrBy(Choice<OraKeyword, OraInmemoryDistributeBy>.Read(ctx), 0);
         }
     }
     #endregion Serialization

    #region Builder
     #region Builder

     /// <summary>
     /// autoOrBy holds the plain choice, and autoOrByBuilder is created only when AutoOrByBuilder
     /// is first read.
     /// </summary>
     [ExcludeFromCodeCoverage]
     public class Builder : CompoundBuilder< OraInmemoryDistributeAutoOrBy> {
       private Choice<OraKeyword, OraInmemoryDistributeBy>
         autoOrBy;
       private ChoiceBuilder<OraKeyword, OraInmemoryDistributeBy>
         autoOrByBuilder;

    public Builder(OraInmemoryDistributeAutoOrBy origin = null) : base(origin) {
       if(origin != null) {
        this.autoOrBy = origin.AutoOrBy;
       }
      }
    public override int TypeId { get { return OraConstants.InmemoryDistributeAutoOrBy; } }

     /// <summary>
     /// On its first read, this creates a ChoiceBuilder seeded from the current choice. Later reads
     /// return that same instance until the AutoOrBy setter clears it.
     /// </summary>
     public ChoiceBuilder<OraKeyword, OraInmemoryDistributeBy> AutoOrByBuilder {
      get { return this.autoOrByBuilder != null ? autoOrByBuilder : (this.autoOrByBuilder = CreateChoiceBuilder(this.autoOrBy)); }
     }


    public  Choice<OraKeyword, OraInmemoryDistributeBy>
         AutoOrBy {
      get { return autoOrBy; }
      // A null choice is rejected only when there is no origin node. Clearing autoOrByBuilder
      // stops an older ChoiceBuilder from overriding the newly set value at build time.
      set {
          if(this.Origin == null && value.Value == null) throw new System.ArgumentNullException("value", "AutoOrBy value can't be null.");
          autoOrBy = value;
          SetModified();
            autoOrByBuilder = null;
      }
    }

     /// <summary>
     /// If a ChoiceBuilder exists, its result is first written back into autoOrBy and then used.
     /// With an origin node, a built choice of Kind 0 makes Copy keep the origin's value. Without
     /// an origin, OraEmit creates the node, and any ArgumentNullException is turned into a
     /// missing-member exception.
     /// </summary>
     protected override  OraInmemoryDistributeAutoOrBy BuildImpl() {
       if(Origin != null)
        return Origin.Copy((this.autoOrByBuilder != null ? (this.autoOrBy = this.autoOrByBuilder.Build()) : this.autoOrBy), CopyTrackerToken);
       try {
                        return OraEmit.Instance.InmemoryDistributeAutoOrBy((this.autoOrByBuilder != null ? (this.autoOrBy = this.autoOrByBuilder.Build()) : this.autoOrBy));
       } catch(System.ArgumentNullException e) {
         throw GetMissingMemberException(e);
       }
     }
  }
     #endregion Builder
     #endregion

    #endregion Generated members
  }
}
