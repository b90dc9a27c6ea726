/*
 * Represents the ROLLBACK DATABASE grant as a syntax node with two SqlKeyword children, Rollback
 * and Database. Because both children share a type, every constructor, TdEmit call and serializer
 * step depends on argument order rather than on type. Swapping the order would compile and
 * silently exchange the children. Validating constructors reject a missing child. The unchecked
 * constructors back deserialization and error nodes.
 */
namespace Miberia.T12Data.Sql.Ast {
  using Miberia.AnsiSql.AST;
  using System;
  using System.ComponentModel.Composition;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Represents the Rollback right on any Database as of yet not implemented in Artinsoft.Common DCL
  /// model, and hence required in T12 DCL, of the form: ROLLBACK DATABASE
  /// </summary>
  public class TdRollbackDatabaseGrant: TdCompound, ISqlGrant {
    /// <summary>
    /// Gets the rollback keyword.
    /// </summary>
    public readonly SqlKeyword Rollback;
    
    /// <summary>
    /// Gets the Database keyword.
    /// </summary>
    public readonly SqlKeyword Database;
    /// <summary>
    /// The name of the syntax node.
    /// </summary>
    public const string NodeName = @"RollbackDatabaseGrant";
    /// <summary>
    /// Set by the static constructor from TdLanguageServices.InitToken.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "generated code")]
    static readonly Nil InitToken;
    /// <summary>
    /// Lazily assigned by the Factory getter.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Validates both keywords in the argument list before chaining. Rollback comes first and
    /// Database second, and since both are SqlKeyword nothing stops a caller from passing them
    /// swapped.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal TdRollbackDatabaseGrant(SqlKeyword rollback, SqlKeyword database)
        : this(MemberValidation(rollback, database) ? rollback : default(SqlKeyword), database, 0) { }
    /// <summary>
    /// Checks Rollback before Database. For example, a present Rollback with a default Database
    /// throws ArgumentNullException naming Database, and if both are default only Rollback is
    /// named.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(SqlKeyword rollback, SqlKeyword database) {
        var invalidMember = rollback == default(SqlKeyword) ? "Rollback" : 
                            database == default(SqlKeyword) ? "Database" : null;
        if (invalidMember != null) throw new ArgumentNullException(invalidMember, "TdRollbackDatabaseGrant must not contain null members.");
	    return true;
    }
    /// <summary>
    /// Unvalidated store used by Serializer.CreateObject; the int argument has no effect beyond
    /// overload selection.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdRollbackDatabaseGrant(SqlKeyword rollback, SqlKeyword database, int __filler) : base(0) {
	    Rollback = rollback;
	    Database = database;

    }

    /// <summary>
    /// Same checks as the two-argument constructor, plus the given location, with the error flag
    /// cleared.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal TdRollbackDatabaseGrant(SqlKeyword rollback, SqlKeyword database, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(rollback, database) ? rollback : default(SqlKeyword), database) { }
    [ExcludeFromCodeCoverage()]
    protected TdRollbackDatabaseGrant(ref LocationInfo locationInfo, SqlKeyword rollback, SqlKeyword database)
      : base(ref locationInfo, false) {
	    Rollback = rollback;
	    Database = database;
    }
    /// <summary>
    /// Leaves both children unassigned and records only location and error state.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdRollbackDatabaseGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Error-node constructors reached through NodeFactory have no Rollback or Database children.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal TdRollbackDatabaseGrant(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage()]
    protected internal TdRollbackDatabaseGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage()]
    protected TdRollbackDatabaseGrant(PlainAtom node) : base(node) { }
    
    [ExcludeFromCodeCoverage()]
    protected override int AstType { get { return TdConstants.RollbackDatabaseGrant; } }
    /// <summary>
    /// Slot 0 is Rollback and slot 1 is Database; other indexes throw, matching SlotCount of 2.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) return slot.Fill(Rollback);
        if (index == 1) return slot.Fill(Database);
        throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount { get { return 2; } }
    [ExcludeFromCodeCoverage()]
    public static new Factory<TdRollbackDatabaseGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<TdRollbackDatabaseGrant, Builder> {
        protected override TdRollbackDatabaseGrant CreateErrorNode(ref LocationInfo location) { return new TdRollbackDatabaseGrant(ref location); }
        protected override TdRollbackDatabaseGrant CreateErrorNode(Sequence<PlainAtom> text) { return new TdRollbackDatabaseGrant(text); }
        public override TdRollbackDatabaseGrant.Builder CreateBuilder(TdRollbackDatabaseGrant node) { return new Builder(node); }
    }
    
    /// <summary>
    /// Emits a new node from the same Rollback and Database, in that order, then registers it
    /// through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public new TdRollbackDatabaseGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        TdRollbackDatabaseGrant copyNode = TdEmit.Instance.CreateRollbackDatabaseGrant(Rollback, Database);
        TrackCopy(copyNode, trackerTokenSource);
        return copyNode;
    }
    /// <summary>
    /// Applies the replacer to Rollback, then Database, and emits a fresh node from both results.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
        return TdEmit.Instance.CreateRollbackDatabaseGrant(
            ctx.Apply(Rollback),
            ctx.Apply(Database));
    }
    [ExcludeFromCodeCoverage()]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    static TdRollbackDatabaseGrant() {
        InitToken = TdLanguageServices.InitToken;
    }
    /// <summary>
    /// Serializer key for this node type; it differs from the keys of the other two grants.
    /// </summary>
    private const Int64 uniqueKey = 639276723623706327;
    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<TdRollbackDatabaseGrant> {
        public override Int64 Key { get { return TdRollbackDatabaseGrant.uniqueKey; } }
        /// <summary>
        /// Rollback is written before Database, and CreateObject relies on that order since both
        /// reads cast to SqlKeyword.
        /// </summary>
        protected override void WriteChildren(TdRollbackDatabaseGrant node, SerializerContext ctx) {
	        ctx.Write(node.Rollback);
	        ctx.Write(node.Database);
        }
        /// <summary>
        /// Both values go straight to the unvalidated constructor, so a default child is accepted
        /// here.
        /// </summary>
        protected override TdRollbackDatabaseGrant CreateObject(SerializerContext ctx) {
     	    return new TdRollbackDatabaseGrant(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(), 0);
        }
    }
    [ExcludeFromCodeCoverage()]
    public new class Builder : CompoundBuilder<TdRollbackDatabaseGrant> {
        public Builder(TdRollbackDatabaseGrant origin = null) : base(origin) { }
        public override int TypeId { get { return TdConstants.RollbackDatabaseGrant; } }
        /// <summary>
        /// Returns a tracked copy of Origin if present. Otherwise it emits from Comments, and an
        /// ArgumentNullException becomes the exception built by GetMissingMemberException.
        /// </summary>
        protected override TdRollbackDatabaseGrant BuildImpl() {
            if (Origin != null) return Origin.Copy(CopyTrackerToken);
            try {
                return TdEmit.Instance.RollbackDatabaseGrant(
                Comments);
            } catch (ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
  }
}
