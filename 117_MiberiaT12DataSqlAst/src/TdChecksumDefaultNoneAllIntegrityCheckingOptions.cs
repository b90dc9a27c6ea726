/*
 * Defines three abstract-syntax-tree node classes for checksum integrity-checking options, each a
 * one-child node holding a single SqlKeyword under its own type constant, node name and serializer
 * key. Validated construction rejects a null keyword, while the filler constructor used by
 * deserialization stores whatever it is given. Generic tree walking reads the keyword as slot 0.
 * Copy and Replace rebuild nodes through TdEmit.Instance, the Serializer writes and reads that one
 * child, and each Builder either copies an origin node or asks TdEmit to build from comments.
 * Error nodes come from the nested NodeFactory, reached through the lazily created static Factory
 * property.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast {
/// <summary>
/// Node for the DEFAULT checksum option; its only child is the keyword, so SlotCount, GetSlot,
/// WriteChildren and CreateObject all deal with exactly one value.
/// </summary>
public class TdChecksumDefaultIntegrityCheckingOption : TdChecksumIntegrityCheckingOption {
    /// <summary>
    /// The keyword token itself, exposed as slot 0; public and settable, so code outside the
    /// constructors can replace it without validation.
    /// </summary>
    public Miberia.AnsiSql.AST.SqlKeyword Default;

    public const string  NodeName = "ChecksumDefaultIntegrityCheckingOption";
      [ExcludeFromCodeCoverage()]
    internal TdChecksumDefaultIntegrityCheckingOption(Miberia.AnsiSql.AST.SqlKeyword @default) : this(
        MemberValidation(@default) ? @default : null,
         0 ) {}
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @default) {
        if (@default == null) throw new ArgumentNullException("Default" , "TdChecksumDefaultIntegrityCheckingOption must not contain null members.");
        return true;
    }
              /// <summary>
              /// The unused int parameter only gives this overload a distinct signature from the
              /// internal single-keyword constructor, so callers such as the Serializer can build a
              /// node without running MemberValidation.
              /// </summary>
              [ExcludeFromCodeCoverage()]
    protected TdChecksumDefaultIntegrityCheckingOption(Miberia.AnsiSql.AST.SqlKeyword @default, int __filler) : base(0) {
            Default = @default;
                                          
    }
    /// <summary>
    /// Same null check as the single-keyword overload, but the node also records a source location
    /// and is marked as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal TdChecksumDefaultIntegrityCheckingOption(Miberia.AnsiSql.AST.SqlKeyword @default, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@default) ? @default : null) {
    }
    [ExcludeFromCodeCoverage()]
    protected TdChecksumDefaultIntegrityCheckingOption(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @default) : base(ref locationInfo, false) {
        this.Default = @default;
    }
    /// <summary>
    /// Lets derived classes choose the error flag themselves; no keyword is set, so Default stays
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
      protected TdChecksumDefaultIntegrityCheckingOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo,isError) {
    }
    [ExcludeFromCodeCoverage()]
    protected internal TdChecksumDefaultIntegrityCheckingOption(Sequence<PlainAtom> text) : base(text) {
    }
    /// <summary>
    /// Error-node form: isError is true and Default is left null, so slot 0 of such a node holds
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal TdChecksumDefaultIntegrityCheckingOption(ref LocationInfo locationInfo) : base(ref locationInfo,true) {
    }
    [ExcludeFromCodeCoverage()]
    protected TdChecksumDefaultIntegrityCheckingOption(PlainAtom node) : base(node) {
    }
  [ExcludeFromCodeCoverage()]
    protected override  int  AstType {
        get {
           return TdConstants.ChecksumDefaultIntegrityCheckingOption ;
        }
    }
    /// <summary>
    /// Index 0 is the only valid slot; since SlotCount is 1, a walker looping from 0 to SlotCount
    /// minus 1 never reaches the throw.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
         if(index == 0 ) return slot.Fill(Default);
        
        throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount {
        get {
         return 1;
        }
    }

    /// <summary>
    /// Supplies the two error-node shapes the generic factory needs (one from a location, one from
    /// raw text) and builders seeded with an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    class NodeFactory : Factory<TdChecksumDefaultIntegrityCheckingOption, TdChecksumDefaultIntegrityCheckingOption.Builder> {
  protected override TdChecksumDefaultIntegrityCheckingOption CreateErrorNode(ref LocationInfo location) {
                return new TdChecksumDefaultIntegrityCheckingOption(ref location);
            }
            protected override TdChecksumDefaultIntegrityCheckingOption CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdChecksumDefaultIntegrityCheckingOption(text);
            }
  public override Builder CreateBuilder(TdChecksumDefaultIntegrityCheckingOption node) {
            return new Builder(node);
            }
    }
    /// <summary>
    /// Created on first access and then reused from the static field below.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public static Factory<TdChecksumDefaultIntegrityCheckingOption, Builder> Factory {
        get {
            return factory ?? (factory = new NodeFactory());
        }
    }
    private static NodeFactory factory;
    /// <summary>
    /// Rebuilds through TdEmit with the same keyword reference, then records the original-to-copy
    /// link through TrackCopy; the token source may be left null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public TdChecksumDefaultIntegrityCheckingOption Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        TdChecksumDefaultIntegrityCheckingOption copy = TdEmit.Instance.CreateChecksumDefaultIntegrityCheckingOption(this.Default);
          
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    /// <summary>
    /// ctx.Apply transforms the child first, and a new node is emitted around the result, so the
    /// original node is left as it was.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
        return TdEmit.Instance.CreateChecksumDefaultIntegrityCheckingOption(ctx.Apply(this.Default));
    }

    /// <summary>
    /// Returned as the Serializer's Key; each of the three classes uses a different value.
    /// </summary>
    private const long uniqueKey = 639276723624169697L ;

    /// <summary>
    /// The MEF Export attribute publishes this serializer as an ISerializerDelegate so a
    /// composition container can discover it without an explicit registration.
    /// </summary>
    [ExcludeFromCodeCoverage(), Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdChecksumDefaultIntegrityCheckingOption> {

        public override long Key {
            get {
                return uniqueKey;
            }
        }

        protected override void WriteChildren(TdChecksumDefaultIntegrityCheckingOption node, SerializerContext ctx) {
					ctx.Write(node.Default);
        }

        /// <summary>
        /// Reads back the single child written by WriteChildren, in the same order, and uses the
        /// filler constructor, so a null read is stored rather than rejected.
        /// </summary>
        protected override TdChecksumDefaultIntegrityCheckingOption CreateObject(SerializerContext ctx) {
            return new TdChecksumDefaultIntegrityCheckingOption((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<TdChecksumDefaultIntegrityCheckingOption> {
        public Builder(TdChecksumDefaultIntegrityCheckingOption origin = null) : base(origin) {
        }
        public override int TypeId {
          get{ return TdConstants.ChecksumDefaultIntegrityCheckingOption;}
        }
        /// <summary>
        /// An existing origin takes priority: the builder returns its copy, tracked with the
        /// builder's token, and the emit call is skipped.
        /// </summary>
        protected override TdChecksumDefaultIntegrityCheckingOption BuildImpl() {
            if (base.Origin != null) return base.Origin.Copy(this.CopyTrackerToken);
            try {
                // Only the comments are passed here; a missing keyword surfaces as
                // ArgumentNullException, which is rethrown in the builder's missing-member form.
                return TdEmit.Instance.ChecksumDefaultIntegrityCheckingOption(base.Comments);
            } catch (ArgumentNullException e) {
                throw base.GetMissingMemberException(e);
            }
        }
    }
}

/// <summary>
/// Same shape as the DEFAULT node, with the keyword held in None and its own type constant, node
/// name and key.
/// </summary>
public class TdChecksumNoneIntegrityCheckingOption : TdChecksumIntegrityCheckingOption {
    public Miberia.AnsiSql.AST.SqlKeyword None;

    public const string  NodeName = "ChecksumNoneIntegrityCheckingOption";
      [ExcludeFromCodeCoverage()]
    internal TdChecksumNoneIntegrityCheckingOption(Miberia.AnsiSql.AST.SqlKeyword none) : this(
        MemberValidation(none) ? none : null,
         0 ) {}
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword none) {
        // The message names "None", matching the field, so a builder reporting the missing member
        // points at the right child.
        if (none == null) throw new ArgumentNullException("None" , "TdChecksumNoneIntegrityCheckingOption must not contain null members.");
        return true;
    }
              /// <summary>
              /// Skips validation; reached from Serializer.CreateObject with a filler value of 0.
              /// </summary>
              [ExcludeFromCodeCoverage()]
    protected TdChecksumNoneIntegrityCheckingOption(Miberia.AnsiSql.AST.SqlKeyword none, int __filler) : base(0) {
            None = none;
                                          
    }
    [ExcludeFromCodeCoverage()]
    internal TdChecksumNoneIntegrityCheckingOption(Miberia.AnsiSql.AST.SqlKeyword none, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(none) ? none : null) {
    }
    [ExcludeFromCodeCoverage()]
    protected TdChecksumNoneIntegrityCheckingOption(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword none) : base(ref locationInfo, false) {
        this.None = none;
    }
    [ExcludeFromCodeCoverage()]
      protected TdChecksumNoneIntegrityCheckingOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo,isError) {
    }
    [ExcludeFromCodeCoverage()]
    protected internal TdChecksumNoneIntegrityCheckingOption(Sequence<PlainAtom> text) : base(text) {
    }
    [ExcludeFromCodeCoverage()]
    protected internal TdChecksumNoneIntegrityCheckingOption(ref LocationInfo locationInfo) : base(ref locationInfo,true) {
    }
    [ExcludeFromCodeCoverage()]
    protected TdChecksumNoneIntegrityCheckingOption(PlainAtom node) : base(node) {
    }
  [ExcludeFromCodeCoverage()]
    protected override  int  AstType {
        get {
           return TdConstants.ChecksumNoneIntegrityCheckingOption ;
        }
    }
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
         // Any index other than 0, including negative values, throws ArgumentException.
         if(index == 0 ) return slot.Fill(None);
        
        throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount {
        get {
         return 1;
        }
    }

    [ExcludeFromCodeCoverage()]
    class NodeFactory : Factory<TdChecksumNoneIntegrityCheckingOption, TdChecksumNoneIntegrityCheckingOption.Builder> {
  protected override TdChecksumNoneIntegrityCheckingOption CreateErrorNode(ref LocationInfo location) {
                return new TdChecksumNoneIntegrityCheckingOption(ref location);
            }
            protected override TdChecksumNoneIntegrityCheckingOption CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdChecksumNoneIntegrityCheckingOption(text);
            }
  public override Builder CreateBuilder(TdChecksumNoneIntegrityCheckingOption node) {
            return new Builder(node);
            }
    }
    [ExcludeFromCodeCoverage()]
    public static Factory<TdChecksumNoneIntegrityCheckingOption, Builder> Factory {
        get {
            // The null-coalescing assignment keeps the first NodeFactory and hands it out on later
            // calls.
            return factory ?? (factory = new NodeFactory());
        }
    }
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage()]
    public TdChecksumNoneIntegrityCheckingOption Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        // The copy goes through TdEmit.Instance rather than a constructor here, so any
        // construction logic in the emitter also applies to copies.
        TdChecksumNoneIntegrityCheckingOption copy = TdEmit.Instance.CreateChecksumNoneIntegrityCheckingOption(this.None);
          
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
        // The replaced child must still be a SqlKeyword for this emit call to accept it.
        return TdEmit.Instance.CreateChecksumNoneIntegrityCheckingOption(ctx.Apply(this.None));
    }

    private const long uniqueKey = 639276723624170566L ;

    [ExcludeFromCodeCoverage(), Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdChecksumNoneIntegrityCheckingOption> {

        public override long Key {
            get {
                return uniqueKey;
            }
        }

        protected override void WriteChildren(TdChecksumNoneIntegrityCheckingOption node, SerializerContext ctx) {
					ctx.Write(node.None);
        }

        protected override TdChecksumNoneIntegrityCheckingOption CreateObject(SerializerContext ctx) {
            // The cast assumes the stream holds a SqlKeyword at this position; anything else
            // raises InvalidCastException.
            return new TdChecksumNoneIntegrityCheckingOption((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<TdChecksumNoneIntegrityCheckingOption> {
        public Builder(TdChecksumNoneIntegrityCheckingOption origin = null) : base(origin) {
        }
        public override int TypeId {
          get{ return TdConstants.ChecksumNoneIntegrityCheckingOption;}
        }
        protected override TdChecksumNoneIntegrityCheckingOption BuildImpl() {
            // With an origin set, base.Comments is not consulted at all.
            if (base.Origin != null) return base.Origin.Copy(this.CopyTrackerToken);
            try {
                // An ArgumentNullException from a null member is caught and rethrown as the
                // builder's missing-member exception; other exception types propagate unchanged.
                return TdEmit.Instance.ChecksumNoneIntegrityCheckingOption(base.Comments);
            } catch (ArgumentNullException e) {
                throw base.GetMissingMemberException(e);
            }
        }
    }
}

/// <summary>
/// Node for the ALL checksum option, built and walked exactly like the other two; only the field
/// name All, the constants and the key differ.
/// </summary>
public class TdChecksumAllIntegrityCheckingOption : TdChecksumIntegrityCheckingOption {
    public Miberia.AnsiSql.AST.SqlKeyword All;

    public const string  NodeName = "ChecksumAllIntegrityCheckingOption";
      /// <summary>
      /// Validation happens before chaining to the filler constructor, so a null argument never
      /// produces a half-built node.
      /// </summary>
      [ExcludeFromCodeCoverage()]
    internal TdChecksumAllIntegrityCheckingOption(Miberia.AnsiSql.AST.SqlKeyword all) : this(
        MemberValidation(all) ? all : null,
         0 ) {}
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword all) {
        if (all == null) throw new ArgumentNullException("All" , "TdChecksumAllIntegrityCheckingOption must not contain null members.");
        return true;
    }
              [ExcludeFromCodeCoverage()]
    protected TdChecksumAllIntegrityCheckingOption(Miberia.AnsiSql.AST.SqlKeyword all, int __filler) : base(0) {
            All = all;
                                          
    }
    [ExcludeFromCodeCoverage()]
    internal TdChecksumAllIntegrityCheckingOption(Miberia.AnsiSql.AST.SqlKeyword all, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(all) ? all : null) {
    }
    [ExcludeFromCodeCoverage()]
    protected TdChecksumAllIntegrityCheckingOption(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword all) : base(ref locationInfo, false) {
        // Location-aware construction stores the keyword after the base records the location with
        // isError false.
        this.All = all;
    }
    [ExcludeFromCodeCoverage()]
      protected TdChecksumAllIntegrityCheckingOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo,isError) {
    }
    [ExcludeFromCodeCoverage()]
    protected internal TdChecksumAllIntegrityCheckingOption(Sequence<PlainAtom> text) : base(text) {
    }
    /// <summary>
    /// Used by NodeFactory for error recovery; All remains null on these nodes.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal TdChecksumAllIntegrityCheckingOption(ref LocationInfo locationInfo) : base(ref locationInfo,true) {
    }
    [ExcludeFromCodeCoverage()]
    protected TdChecksumAllIntegrityCheckingOption(PlainAtom node) : base(node) {
    }
  [ExcludeFromCodeCoverage()]
    protected override  int  AstType {
        get {
           return TdConstants.ChecksumAllIntegrityCheckingOption ;
        }
    }
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
         // slot.Fill's return value is passed back to the caller unchanged.
         if(index == 0 ) return slot.Fill(All);
        
        throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount {
        get {
         return 1;
        }
    }

    [ExcludeFromCodeCoverage()]
    class NodeFactory : Factory<TdChecksumAllIntegrityCheckingOption, TdChecksumAllIntegrityCheckingOption.Builder> {
  protected override TdChecksumAllIntegrityCheckingOption CreateErrorNode(ref LocationInfo location) {
                return new TdChecksumAllIntegrityCheckingOption(ref location);
            }
            protected override TdChecksumAllIntegrityCheckingOption CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdChecksumAllIntegrityCheckingOption(text);
            }
  public override Builder CreateBuilder(TdChecksumAllIntegrityCheckingOption node) {
            return new Builder(node);
            }
    }
    [ExcludeFromCodeCoverage()]
    public static Factory<TdChecksumAllIntegrityCheckingOption, Builder> Factory {
        get {
            // Each of the three classes keeps its own static factory, so the types never share
            // one.
            return factory ?? (factory = new NodeFactory());
        }
    }
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage()]
    public TdChecksumAllIntegrityCheckingOption Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        // TrackCopy links this node to the new one using the optional token source.
        TdChecksumAllIntegrityCheckingOption copy = TdEmit.Instance.CreateChecksumAllIntegrityCheckingOption(this.All);
          
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
        // Replacement builds a fresh ALL node around whatever ctx.Apply returns for the keyword.
        return TdEmit.Instance.CreateChecksumAllIntegrityCheckingOption(ctx.Apply(this.All));
    }

    /// <summary>
    /// Differs from the DEFAULT and NONE keys, so a reader keyed on Key can tell the three node
    /// types apart.
    /// </summary>
    private const long uniqueKey = 639276723624171827L ;

    [ExcludeFromCodeCoverage(), Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdChecksumAllIntegrityCheckingOption> {

        public override long Key {
            get {
                return uniqueKey;
            }
        }

        protected override void WriteChildren(TdChecksumAllIntegrityCheckingOption node, SerializerContext ctx) {
					ctx.Write(node.All);
        }

        protected override TdChecksumAllIntegrityCheckingOption CreateObject(SerializerContext ctx) {
            // Mirrors WriteChildren: one Read for the one Write, in the same position.
            return new TdChecksumAllIntegrityCheckingOption((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<TdChecksumAllIntegrityCheckingOption> {
        public Builder(TdChecksumAllIntegrityCheckingOption origin = null) : base(origin) {
        }
        public override int TypeId {
          get{ return TdConstants.ChecksumAllIntegrityCheckingOption;}
        }
        protected override TdChecksumAllIntegrityCheckingOption BuildImpl() {
            // Copying the origin takes precedence over building from comments.
            if (base.Origin != null) return base.Origin.Copy(this.CopyTrackerToken);
            try {
                return TdEmit.Instance.ChecksumAllIntegrityCheckingOption(base.Comments);
            } catch (ArgumentNullException e) {
                // Wraps the original exception so the caller sees which member was missing.
                throw base.GetMissingMemberException(e);
            }
        }
    }
}
}
