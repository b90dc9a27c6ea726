using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast {
  public class OraFalseBehavior : SqlJsonTableBehaviorStart {
    public readonly SqlKeyword False;
    public const string NodeName = "FalseBehavior";
    private static readonly Nil InitToken;
    [ExcludeFromCodeCoverage]
    internal OraFalseBehavior(SqlKeyword @false) : this((MemberValidation(@false) ? @false : null), 0) { }
    #pragma warning disable
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword @false)
    {
      if ((object)@false == null) throw new System.ArgumentNullException("False", 
					"OraFalseBehavior must not contain null members.");
      return true;
    }
    #pragma warning restore
    [ExcludeFromCodeCoverage]
    protected OraFalseBehavior(SqlKeyword @false, int _filler_): base(0)
    {
      if (InitToken == null) GC.KeepAlive(InitToken);
      this.False = @false;
    }
    [ExcludeFromCodeCoverage]
    internal OraFalseBehavior(SqlKeyword @false, ref LocationInfo locationInfo): this(ref locationInfo, (MemberValidation(@false) ? @false : null)) { }
    [ExcludeFromCodeCoverage]
    protected OraFalseBehavior(ref LocationInfo locationInfo, SqlKeyword @false): base(ref locationInfo, false) {
      if (InitToken == null) GC.KeepAlive(InitToken);
      this.False = @false;
    }
    [ExcludeFromCodeCoverage]
    protected OraFalseBehavior(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
      if (InitToken == null) GC.KeepAlive(InitToken);
    }/// <summary>
    /// ATTENTION: This constructor is intended for internal use by the
    /// CreateErrorNode factory. It should NOT be called from custom code.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraFalseBehavior(Sequence<PlainAtom> text) : base(text) {
      if (InitToken == null) GC.KeepAlive(InitToken);
    }
    [ExcludeFromCodeCoverage]
    protected internal OraFalseBehavior(ref LocationInfo locationInfo) : base(ref locationInfo, true) { if (InitToken == null) GC.KeepAlive(InitToken); }
    [ExcludeFromCodeCoverage]
    protected OraFalseBehavior(PlainAtom node):base(node) { if (InitToken == null) GC.KeepAlive(InitToken); }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.FalseBehavior; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch(index) {
        case 0: return slot.Fill((Atom) this.False);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    /// <summary>
    /// The default factory for the OraFalseBehavior node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraFalseBehavior, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    [ExcludeFromCodeCoverage]
    public OraFalseBehavior Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
      OraFalseBehavior _copy_ = OraEmit.Instance.CreateFalseBehavior(this.False);
      TrackCopy(_copy_, trackerTokenSource);
      return _copy_;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) { return OraEmit.Instance.CreateFalseBehavior(ctx.Apply<SqlKeyword>(False)); }
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
    static OraFalseBehavior() {
      InitToken = OraLanguageServices.InitToken;
    }
    const long uniqueKey = 639276723780759457L;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraFalseBehavior, Builder> {
      protected override OraFalseBehavior CreateErrorNode(ref LocationInfo location) {
        return new OraFalseBehavior(ref location);
      }
      protected override OraFalseBehavior CreateErrorNode(Sequence<PlainAtom> text) {
        return new OraFalseBehavior(text);
      }
      public override Builder CreateBuilder(OraFalseBehavior node) {
        return new Builder(node);
      }
    }
    static NodeFactory factory;
    /// <summary>The types handler</summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraFalseBehavior> {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(OraFalseBehavior node, SerializerContext ctx) {
        ctx.Write(node.False);
      }
      protected override OraFalseBehavior CreateObject(SerializerContext ctx) {
        return new OraFalseBehavior((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),0);
      }
    }
    /// <summary>
    /// This class is used to build OraFalseBehavior by parts basically is used
    /// to do the copies and by emitters class to construct all the kind of
    /// OraFalseBehavior
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OraFalseBehavior> {
      public Builder(OraFalseBehavior origin = null): base(origin) { }
      public override int TypeId { get { return OraConstants.FalseBehavior; } }
      protected override OraFalseBehavior BuildImpl() {
        if ((object)Origin != null) return Origin.Copy(CopyTrackerToken);
        try { return OraEmit.Instance.FalseBehavior(Comments); }
        catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
    }
  }
}
