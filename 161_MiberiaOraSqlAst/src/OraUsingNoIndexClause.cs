using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast {
/// <summary>
/// AST Node OraUsingNoIndexClause.
/// </summary>
public class OraUsingNoIndexClause : OraCompound {
    /// <summary>
    /// Slot order 0..2 matches GetSlot, WriteChildren and CreateObject; all three must change
    /// together.
    /// </summary>
    public readonly SqlKeyword Using;
    public readonly SqlKeyword No;
    public readonly SqlKeyword Index;

    public const string NodeName = "UsingNoIndexClause";

    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type; it must stay stable and differ from every other
    /// serializer's key.
    /// </summary>
    private const long uniqueKey = 639276723778472414L;

    /// <summary>
    /// Creates a new OraUsingNoIndexClause instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraUsingNoIndexClause(SqlKeyword @using, SqlKeyword no, SqlKeyword index)
        :this(MemberValidation(@using, no, index) ? @using : null, no, index, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @using, SqlKeyword no, SqlKeyword index) {
        // Checks members in declaration order, so only the first null one is reported by name.
        string argName = @using == null ? "Using" : no == null ? "No" : index == null ? "Index" : null;
        if(argName != null) {
            throw new ArgumentNullException(argName, "OraUsingNoIndexClause must not contain null members.");
        }
        // Always true when it returns; the call exists only to throw before any field is set.
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected OraUsingNoIndexClause(SqlKeyword @using, SqlKeyword no, SqlKeyword index, int __filler) : base(0)  {
        this.Using = @using;
        this.No = no;
        this.Index = index;
    }

    [ExcludeFromCodeCoverage]
    internal OraUsingNoIndexClause(SqlKeyword @using, SqlKeyword no, SqlKeyword index, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(@using, no, index) ? @using : null, no, index) {
    }

    [ExcludeFromCodeCoverage]
    protected OraUsingNoIndexClause(ref LocationInfo locationInfo, SqlKeyword @using, SqlKeyword no, SqlKeyword index) : base(ref locationInfo, false) {
        this.Using = @using;
        this.No = no;
        this.Index = index;
    }

    [ExcludeFromCodeCoverage]
    protected OraUsingNoIndexClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraUsingNoIndexClause(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Creates an error node.<para/>
    /// WARNING: Can only be used as an argument to 'Add' methods and other error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraUsingNoIndexClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
    }

    /// <summary>
    /// WARNING: DO NOT USE. This constructor may be deleted in future versions. Only used for serialization.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraUsingNoIndexClause(PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.UsingNoIndexClause; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch(index) {
        // Slot indexes follow source order: USING, NO, INDEX.
        case 0: return slot.Fill(this.Using);
        case 1: return slot.Fill(this.No);
        case 2: return slot.Fill(this.Index);
        // Valid indexes are 0 to SlotCount - 1; anything else throws.
        default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [ExcludeFromCodeCoverage]
    public static Factory<OraUsingNoIndexClause, Builder> Factory {
        // Lazily created and not locked; concurrent first calls may create more than one factory.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public OraUsingNoIndexClause Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        // No member can be overridden, since all three are fixed keywords; the copy differs only
        // in identity and tracking.
        var copy = OraEmit.Instance.CreateUsingNoIndexClause(this.Using, this.No, this.Index);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Rebuilds through the emitter with each member passed through the replacer.
        return OraEmit.Instance.CreateUsingNoIndexClause(ctx.Apply(this.Using), ctx.Apply(this.No), ctx.Apply(this.Index));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraUsingNoIndexClause, Builder> {
        protected override OraUsingNoIndexClause CreateErrorNode(ref LocationInfo location) {
            return new OraUsingNoIndexClause(ref location);
        }

        protected override OraUsingNoIndexClause CreateErrorNode(Sequence<PlainAtom> text) {
            return new OraUsingNoIndexClause(text);
        }

        public override Builder CreateBuilder(OraUsingNoIndexClause node) {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraUsingNoIndexClause>
    {
        public override long Key {
            get { return OraUsingNoIndexClause.uniqueKey; }
        }
        
        protected override void WriteChildren(OraUsingNoIndexClause node, SerializerContext ctx) {
            // Write order must match the Read order in CreateObject.
            ctx.Write(node.Using);
            ctx.Write(node.No);
            ctx.Write(node.Index);
        }

        protected override OraUsingNoIndexClause CreateObject(SerializerContext ctx) {
            // Arguments are evaluated left to right, so the three reads follow write order; the
            // filler overload skips null validation.
            return new OraUsingNoIndexClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
        
    }

    /// <summary>
    /// Builder for OraUsingNoIndexClause.<para/>
    /// Each time Build is called a new object is created. If Origin is not a null (empty) builder
    /// the new object is a memberwise copy of the original with the properties that had been set to
    /// new values.<para/>
    /// Default values for all properties are the values of origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraUsingNoIndexClause> {

        /// <summary>
        /// Creates a new builder for OraUsingNoIndexClause, given an origin node (can be null).
        /// </summary>
        /// <param name="origin">Origin node</param>
        public Builder(OraUsingNoIndexClause origin = null) : base(origin) {
        }

        public override int TypeId {
            get {
                return OraConstants.UsingNoIndexClause;
            }
        }

        protected override OraUsingNoIndexClause BuildImpl() {
            if(this.Origin != null) {
                // The builder has no settable members, so building from an origin is always a
                // plain copy.
                return this.Origin.Copy(this.CopyTrackerToken);
            } else {
                try {
                    // Without an origin the emitter supplies all three keywords; only comments
                    // come from the builder.
                    return OraEmit.Instance.UsingNoIndexClause(this.Comments);
                } catch(ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

} // Miberia.Ora.Sql.Ast
