/*
 * Represents the Oracle "ALL TRIGGERS" phrase as an immutable syntax-tree node with two keyword
 * children. The public constructors reject null children and then chain to protected overloads
 * that store the fields. Error nodes and deserialization use overloads that skip that check.
 * Generic tree code sees the children in a fixed order through GetSlot and SlotCount. Copies and
 * replacements are rebuilt through OraEmit, the nested Serializer writes and reads the children in
 * that same order, and a Builder comes from the lazily created Factory.
 */
namespace Miberia.Ora.Sql.Ast;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

/// <summary>
/// Implements the production 'AllTriggers' of the 'Oracle' grammar.
/// </summary>
///<remarks>
///Production: AllTriggers → ALL TRIGGERS
///</remarks>
public class OraAllTriggers : OraCompound {

    /// <summary>
    /// First child, at slot 0. It is null on error nodes, or when a null reached an unchecked
    /// constructor such as the one Serializer uses.
    /// </summary>
    public readonly SqlKeyword All;

    public readonly OraKeyword Triggers;

    /// <summary>
    /// The production's name.
    /// </summary>
    public const string NodeName = "AllTriggers";

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    static NodeFactory factory;

    /// <summary>
    /// Returned as Serializer.Key, which ties serialized data to this node type.
    /// </summary>
    const long uniqueKey = 639276723778202286L;

    /// <summary>
    /// Validation runs inside the argument of the chained call, so a null member throws before the
    /// base constructor runs. The ternary always yields all, because memberValidation either
    /// returns true or throws.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    [ExcludeFromCodeCoverage]
    internal OraAllTriggers(SqlKeyword all, OraKeyword triggers)
        : this(
        memberValidation(all, triggers) ? all : null, triggers, 0)
        {}
    /// <summary>
    /// All is checked before Triggers, so when both are null the exception names "All". The method
    /// returns true only so it can sit inside a constructor argument expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool memberValidation(SqlKeyword all, OraKeyword triggers) {
        string param = all == null ? "All" : triggers == null ? "Triggers" : null;
        if (param != null) {
            throw new System.ArgumentNullException(param, "OraAllTriggers must not contain null members.");
        }
        return true;
    }
    /// <summary>
    /// The unused int only sets this unchecked overload apart from the validating internal one with
    /// the same member types; Serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraAllTriggers(SqlKeyword all, OraKeyword triggers, int __filler) : base(0) {
        this.All = all;
        this.Triggers = triggers;
    }

    /// <summary>
    /// Does the same null check as the first constructor, but the base receives the given source
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAllTriggers(SqlKeyword all, OraKeyword triggers, ref LocationInfo locationInfo) 
    : this(ref locationInfo, memberValidation(all, triggers) ? all : null, triggers) 
    {}
    [ExcludeFromCodeCoverage]
    protected OraAllTriggers(ref LocationInfo locationInfo, SqlKeyword all, OraKeyword triggers) : base(ref locationInfo, false) {
        this.All = all;
        this.Triggers = triggers;
    }

    /// <summary>
    /// isError is passed straight to the base, and both members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraAllTriggers(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal OraAllTriggers(Sequence<PlainAtom> text) : base(text) {}
    /// <summary>
    /// Builds an error node for a location: the base is told isError is true, and both members
    /// remain null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraAllTriggers(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
    protected OraAllTriggers(PlainAtom node) : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.AllTriggers; } }

    /// <summary>
    /// Slot 0 is All and slot 1 is Triggers, the same order Serializer writes them in. Any other
    /// index throws, so callers must stay below SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) {
            return slot.Fill(this.All);
        }
        if (index == 1) {
            return slot.Fill(this.Triggers);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// Creates the NodeFactory on first access; later reads return the same instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraAllTriggers, Builder> Factory 
    { get {
        if(factory == null) {
            factory = new NodeFactory();
        }
        return factory;
    }}

    /// <summary>
    /// Rebuilds the node through OraEmit from the same two children, then TrackCopy links the copy
    /// to this node using the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAllTriggers Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        OraAllTriggers copy = OraEmit.Instance.CreateAllTriggers(this.All, this.Triggers);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Each child goes through the replacer context before the new node is built, so the result
    /// reflects whatever ctx substitutes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return OraEmit.Instance.CreateAllTriggers(ctx.Apply<SqlKeyword>(this.All), ctx.Apply<OraKeyword>(this.Triggers));
    }

    /// <summary>
    /// Gives the generic factory error nodes, built from a location or from raw atom text, and
    /// Builder instances seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraAllTriggers, Builder> {
        protected override OraAllTriggers CreateErrorNode(ref LocationInfo location) {
            return new OraAllTriggers(ref location);
        }

        protected override OraAllTriggers CreateErrorNode(Sequence<PlainAtom> text) {
            return new OraAllTriggers(text);
        }

        public override Builder CreateBuilder(OraAllTriggers node) {
            return new Builder(node); 
        }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so that composition can discover it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraAllTriggers> {
        public override long Key {  get { return uniqueKey; } }

        protected override void WriteChildren(OraAllTriggers node, SerializerContext ctx) {
            ctx.Write(node.All);
            ctx.Write(node.Triggers);
        }

        /// <summary>
        /// Reads the children in the order WriteChildren wrote them. It uses the unchecked
        /// constructor, so deserialized members are not null-checked.
        /// </summary>
        protected override OraAllTriggers CreateObject(SerializerContext ctx) {
            return new OraAllTriggers((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Builder for nodes of type AllTriggers. This node is part of the Oracle grammar.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraAllTriggers> {
        public Builder(OraAllTriggers origin = null) : base(origin) {
        }

        public override int TypeId {
            get {
                return OraConstants.AllTriggers;
            }
        }
        
        /// <summary>
        /// With an origin the builder just copies it. Otherwise it emits a fresh node from the
        /// builder's comments alone, and any ArgumentNullException becomes the builder's
        /// missing-member exception.
        /// </summary>
        protected override OraAllTriggers BuildImpl() {
            if(Origin != null)
                return Origin.Copy(this.CopyTrackerToken);

            try {
                return OraEmit.Instance.AllTriggers(this.Comments);
            } catch(System.ArgumentNullException e) {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
