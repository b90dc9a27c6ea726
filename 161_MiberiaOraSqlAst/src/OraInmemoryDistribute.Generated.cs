/*
 * An immutable syntax-tree node holding a required keyword and two optional parts, the auto-or-by
 * part and the for-service part. Its internal constructors check that the keyword is not null and
 * then hand off to protected constructors that store the members. The error-node constructors,
 * reached through NodeFactory, leave the members unset. GetSlot, Serializer.WriteChildren and
 * Serializer.CreateObject all handle the members in the same order (keyword, auto-or-by,
 * for-service), so that order must stay aligned. The nested Builder gathers the optional parts,
 * either as values or as nested builders, and produces a node through OraEmit or through Copy on
 * an origin node.
 */
namespace Miberia.Ora.Sql.Ast {
  using Zenletia.Common.AST;

  using System.Diagnostics.CodeAnalysis;

  using Zenletia.Common.Serialization;

  using System.ComponentModel.Composition;
  public class OraInmemoryDistribute : OraCompound {
    public readonly OraKeyword Distribute;
    public readonly Option< OraInmemoryDistributeAutoOrBy> DistributeAutoOrBy;
    public readonly Option< OraInmemoryDistributeForService> ForService;
    public const string NodeName = "InmemoryDistribute";
    /// <summary>
    /// Created on the first read of Factory and reused for every later read.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key so that serialized data can be matched back to this node type.
    /// </summary>
    private const long uniqueKey = 639276723778731792L;

     #region Generated members
     /// <summary>
     /// MemberValidation either throws or returns true, so the conditional always passes distribute
     /// through unchanged. The trailing 0 selects the protected overload that takes no location.
     /// </summary>
     [ExcludeFromCodeCoverage]
     internal OraInmemoryDistribute(OraKeyword distribute, Option< OraInmemoryDistributeAutoOrBy> distributeAutoOrBy, Option< OraInmemoryDistributeForService> forService)
            : this(MemberValidation(distribute)? distribute: null, distributeAutoOrBy, forService, 0) {
     }

     [ExcludeFromCodeCoverage]
     private static  bool MemberValidation(OraKeyword distribute) {
            // Only the keyword is checked here, because both optional parts are Option values that
            // may legitimately be empty.
            string missingParam = null;
            if(distribute == null) missingParam = "Distribute";
            if (missingParam != null) throw new System.ArgumentNullException(missingParam, "OraInmemoryDistribute must not contain null members.");
            return true;
     }
     /// <summary>
     /// Stores the members without any null check. Serializer.CreateObject reaches this constructor
     /// directly, so deserialized nodes skip validation.
     /// </summary>
     [ExcludeFromCodeCoverage]
     protected OraInmemoryDistribute(OraKeyword distribute, Option< OraInmemoryDistributeAutoOrBy> distributeAutoOrBy, Option< OraInmemoryDistributeForService> forService, int __filler): base(0) {
       Distribute = distribute;
       DistributeAutoOrBy = distributeAutoOrBy;
       ForService = forService;
     }

     /// <summary>
     /// Same as the first internal constructor, but the position comes from locationInfo and is
     /// passed to the base with isError false.
     /// </summary>
     [ExcludeFromCodeCoverage]
     internal OraInmemoryDistribute(OraKeyword distribute, Option< OraInmemoryDistributeAutoOrBy> distributeAutoOrBy, Option< OraInmemoryDistributeForService> forService, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(distribute)? distribute: null, distributeAutoOrBy, forService)
     {
     }


     [ExcludeFromCodeCoverage]
     protected OraInmemoryDistribute(ref LocationInfo locationInfo, OraKeyword distribute, Option< OraInmemoryDistributeAutoOrBy> distributeAutoOrBy, Option< OraInmemoryDistributeForService> forService)
            : base(ref locationInfo, false)
        {
          Distribute = distribute;
          DistributeAutoOrBy = distributeAutoOrBy;
          ForService = forService;
        }

        /// <summary>
        /// Passes the caller's error flag to the base and stores no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInmemoryDistribute(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


     [ExcludeFromCodeCoverage]
     protected internal OraInmemoryDistribute(Sequence<PlainAtom> text) : base(text) {
     }

     /// <summary>
     /// Builds an error node at a location: isError is passed as true and all members stay unset.
     /// </summary>
     [ExcludeFromCodeCoverage]
     protected internal OraInmemoryDistribute(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
     }

     [ExcludeFromCodeCoverage]
     protected OraInmemoryDistribute(PlainAtom node) :
       base(node) {
     }

     [ExcludeFromCodeCoverage]
     protected override int AstType { get { return OraConstants.InmemoryDistribute; } }

     /// <summary>
     /// Slot 0 is filled straight from the keyword, while slots 1 and 2 go through Option.Fill so
     /// that an absent part is handled by the Option. Any index other than 0 to 2 throws
     /// ArgumentException, which matches SlotCount of 3.
     /// </summary>
     [ExcludeFromCodeCoverage]
     protected override int GetSlot(int index, ref Slot slot) {
       switch (index) {
         case 0 : return slot.Fill(Distribute);
         case 1 : return DistributeAutoOrBy.Fill(ref slot);
         case 2 : return ForService.Fill(ref slot);
         default: throw new System.ArgumentException("Index out of bounds");
       }
     }

     [ExcludeFromCodeCoverage]
     protected override int SlotCount { get { return 3; } }

     [ExcludeFromCodeCoverage]
     public static Factory<OraInmemoryDistribute, Builder> Factory {
      get { return OraInmemoryDistribute.factory ?? (OraInmemoryDistribute.factory = new NodeFactory()); }
     }

     /// <summary>
     /// A null argument keeps the current part, while any supplied Option, even an empty one,
     /// replaces it. The keyword is always carried over. For example, Copy(forService: x) keeps
     /// DistributeAutoOrBy and swaps only ForService. TrackCopy then records the copy using the
     /// given token source.
     /// </summary>
     [ExcludeFromCodeCoverage]
     public OraInmemoryDistribute Copy(Option< OraInmemoryDistributeAutoOrBy>? distributeAutoOrBy = default(Option< OraInmemoryDistributeAutoOrBy>?), Option< OraInmemoryDistributeForService>? forService = default(Option< OraInmemoryDistributeForService>?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
       OraInmemoryDistribute result = OraEmit.Instance.CreateInmemoryDistribute(Distribute, distributeAutoOrBy == null ? DistributeAutoOrBy : distributeAutoOrBy.Value, forService == null ? ForService : forService.Value);
       TrackCopy(result, trackerTokenSource);
       return result;
     }

     /// <summary>
     /// Unlike Copy, this rewrites all three members, including the keyword, by applying the
     /// replacer context to each one.
     /// </summary>
     [ExcludeFromCodeCoverage]
     protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
      => OraEmit.Instance.CreateInmemoryDistribute(ctx.Apply(this.Distribute), ctx.Apply(this.DistributeAutoOrBy), ctx.Apply(this.ForService));

     #region Serialization
     [ExcludeFromCodeCoverage]
     private class NodeFactory :
         Factory<OraInmemoryDistribute, Builder>
     {
         protected override OraInmemoryDistribute CreateErrorNode(ref LocationInfo location) {
            return new OraInmemoryDistribute(ref location);
         }

         protected override OraInmemoryDistribute CreateErrorNode(Sequence< PlainAtom> text) {
            return new OraInmemoryDistribute(text);
         }

         public override Builder CreateBuilder(OraInmemoryDistribute node) => new Builder(node);
     }

     /// <summary>
     /// The Export attribute lets composition discover this class as an ISerializerDelegate.
     /// </summary>
     [ExcludeFromCodeCoverage]
     [Export(typeof(ISerializerDelegate))]
     internal class Serializer :
         CompoundSerializer<OraInmemoryDistribute>
     {
         public override long Key { get { return uniqueKey; } }
         protected override void WriteChildren( OraInmemoryDistribute node,  SerializerContext ctx) {
             ctx.Write(node.Distribute);
             node.DistributeAutoOrBy.Serialize(ctx);
             node.ForService.Serialize(ctx);
         }
         protected override OraInmemoryDistribute CreateObject(SerializerContext ctx) {
             // The keyword is read first and cast to OraKeyword, followed by the two Options,
             // mirroring the order used in WriteChildren.
             return new OraInmemoryDistribute((OraKeyword) ctx.Read(), Option<OraInmemoryDistributeAutoOrBy>.Read(ctx), Option<OraInmemoryDistributeForService>.Read(ctx), 0);
         }
     }
     #endregion Serialization

    #region Builder
     #region Builder

     /// <summary>
     /// The Builder has no member for the keyword. With an origin node the keyword comes from Copy;
     /// without one, only the two optional parts and Comments are passed to OraEmit.
     /// </summary>
     [ExcludeFromCodeCoverage]
     public class Builder : CompoundBuilder< OraInmemoryDistribute> {
       /// <summary>
       /// Each Member holds either a plain value or a nested builder; at build time the nested
       /// builder's result wins.
       /// </summary>
       private BaseBuilder.Member< OraInmemoryDistributeAutoOrBy> distributeAutoOrBy;
       private BaseBuilder.Member< OraInmemoryDistributeForService> forService;

    /// <summary>
    /// Only the parts the origin actually has are copied, so an absent part stays unset in the
    /// builder.
    /// </summary>
    public Builder(OraInmemoryDistribute origin = null) : base(origin) {
       if(origin != null) {
        if(origin.DistributeAutoOrBy.HasValue) this.distributeAutoOrBy.Value = origin.DistributeAutoOrBy.Value;
        if(origin.ForService.HasValue) this.forService.Value = origin.ForService.Value;
       }
      }
    public override int TypeId { get { return OraConstants.InmemoryDistribute; } }

    public  OraInmemoryDistributeAutoOrBy DistributeAutoOrBy {
      get { return distributeAutoOrBy.Value; }
      set { distributeAutoOrBy.SetValue(value, this); }
    }
     /// <summary>
     /// Gets a nested builder for the auto-or-by part through the given factory. Whatever it builds
     /// later replaces the plain value whenever the result is not null.
     /// </summary>
     public TBuilder GetDistributeAutoOrByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
           where TNode : OraInmemoryDistributeAutoOrBy
           where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder(factory, ref distributeAutoOrBy);
     }

     public OraInmemoryDistributeAutoOrBy.Builder GetDistributeAutoOrByBuilder() {
        return GetDistributeAutoOrByBuilder<OraInmemoryDistributeAutoOrBy, OraInmemoryDistributeAutoOrBy.Builder>(OraInmemoryDistributeAutoOrBy.Factory);
     }


     public void SetDistributeAutoOrByBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: OraInmemoryDistributeAutoOrBy {
        distributeAutoOrBy.SetBuilder(builder, this);
     }

     /// <summary>
     /// The ref-returning lambda hands the proxy the builder's own field, so changes made through
     /// the proxy land in this builder.
     /// </summary>
     public MemberProxy<OraInmemoryDistributeAutoOrBy> GetDistributeAutoOrBySlot() {
        return CreateMemberProxy<Builder, OraInmemoryDistributeAutoOrBy>(this, (Builder builder) => ref builder.distributeAutoOrBy);
     }

    public  OraInmemoryDistributeForService ForService {
      get { return forService.Value; }
      set { forService.SetValue(value, this); }
    }
     public TBuilder GetForServiceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
           where TNode : OraInmemoryDistributeForService
           where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder(factory, ref forService);
     }

     public OraInmemoryDistributeForService.Builder GetForServiceBuilder() {
        return GetForServiceBuilder<OraInmemoryDistributeForService, OraInmemoryDistributeForService.Builder>(OraInmemoryDistributeForService.Factory);
     }


     public void SetForServiceBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: OraInmemoryDistributeForService {
        forService.SetBuilder(builder, this);
     }

     public MemberProxy<OraInmemoryDistributeForService> GetForServiceSlot() {
        return CreateMemberProxy<Builder, OraInmemoryDistributeForService>(this, (Builder builder) => ref builder.forService);
     }
     /// <summary>
     /// Each part is taken from its nested builder's Build() when that builder exists and returns
     /// non-null, and otherwise from the stored value. With an origin node, these parts go to
     /// Origin.Copy together with CopyTrackerToken. Without one, OraEmit creates the node, and any
     /// ArgumentNullException it throws is turned into a missing-member exception.
     /// </summary>
     protected override  OraInmemoryDistribute BuildImpl() {
       if(Origin != null)
        return Origin.Copy(Option.New(((IBuilder<OraInmemoryDistributeAutoOrBy>)this.distributeAutoOrBy.Builder)?.Build() ?? this.distributeAutoOrBy.Value), Option.New(((IBuilder<OraInmemoryDistributeForService>)this.forService.Builder)?.Build() ?? this.forService.Value), CopyTrackerToken);
       try {
                        return OraEmit.Instance.InmemoryDistribute(((IBuilder<OraInmemoryDistributeAutoOrBy>)distributeAutoOrBy.Builder)?.Build() ?? distributeAutoOrBy.Value, ((IBuilder<OraInmemoryDistributeForService>)forService.Builder)?.Build() ?? forService.Value, Comments);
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
