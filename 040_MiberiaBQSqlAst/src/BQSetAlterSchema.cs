/*
 * Represents the SET action of an ALTER SCHEMA statement: a Set keyword followed by exactly one
 * property, either a default collation or an options list. It follows the same node pattern as
 * BQAlterSchema: validated internal constructors, field-only protected constructors, two ordered
 * slots, Copy, Replace and a serializer. Its Builder keeps the chosen property and can lazily
 * create a ChoiceBuilder for it. When that choice builder exists, BuildImpl builds from it and
 * writes the result back into the stored property.
 */
namespace Miberia.BQ.Sql.Ast;

/// <summary>
/// Implementing IBQAlterSchemaAction lets this node be used as the Action of BQAlterSchema.
/// </summary>
public class BQSetAlterSchema : BQCompound, IBQAlterSchemaAction
{
    public readonly Miberia.AnsiSql.AST.SqlKeyword Set;
    /// <summary>
    /// Holds one of two alternative node types. Validation requires that its Value is not null.
    /// </summary>
    public readonly Zenletia.Common.AST.Choice<BQDefaultCollate, BQOptions> Property;

    public const string NodeName = "SetAlterSchema";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal BQSetAlterSchema(Miberia.AnsiSql.AST.SqlKeyword @set, Zenletia.Common.AST.Choice<BQDefaultCollate, BQOptions> property) : this(MemberValidation(@set, property) ? @set : null, property, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @set, Zenletia.Common.AST.Choice<BQDefaultCollate, BQOptions> property)
    {
        // Set is checked before Property, and only the first null member is named in the
        // exception.
        var memberName = @set is null ? "Set" : property.Value is null ? "Property" : null;
        if (memberName is not null)
        {
            throw new System.ArgumentNullException(memberName, "BQSetAlterSchema must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The int parameter only distinguishes this overload. The serializer's CreateObject calls it,
    /// which bypasses MemberValidation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQSetAlterSchema(Miberia.AnsiSql.AST.SqlKeyword @set, Zenletia.Common.AST.Choice<BQDefaultCollate, BQOptions> property, int __filler) : base(0)
    {
        Set = @set;
        Property = property;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal BQSetAlterSchema(Miberia.AnsiSql.AST.SqlKeyword @set, Zenletia.Common.AST.Choice<BQDefaultCollate, BQOptions> property, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@set, property) ? @set : null, property)
    {
    }

    /// <summary>
    /// Passes false as isError, so this is a normal node with a source location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQSetAlterSchema(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @set, Zenletia.Common.AST.Choice<BQDefaultCollate, BQOptions> property) : base(ref locationInfo, false)
    {
        Set = @set;
        Property = property;
    }

    /// <summary>
    /// Builds a node with no members, carrying only location and error state.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQSetAlterSchema(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// NodeFactory uses this for error nodes made from raw text, and leaves Set and Property
    /// unassigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal BQSetAlterSchema(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Passes true as isError. NodeFactory uses this for error nodes at a location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal BQSetAlterSchema(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQSetAlterSchema(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => BQConstants.SetAlterSchema;

    /// <summary>
    /// Slot 0 is the keyword and slot 1 is the choice, which fills the slot itself. Any other index
    /// throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Set);
            case 1: return Property.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<BQSetAlterSchema, Builder>
    {
        protected override BQSetAlterSchema CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new(ref location);
        protected override BQSetAlterSchema CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new(text);
        public override Builder CreateBuilder(BQSetAlterSchema node) => new(node);
    }

    private static NodeFactory factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<BQSetAlterSchema, Builder> Factory => factory ??= new NodeFactory();
    /// <summary>
    /// When property.Kind is 0 the current Property is kept, otherwise the given choice replaces
    /// it. The Set keyword is always carried over.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public BQSetAlterSchema Copy(Zenletia.Common.AST.Choice<BQDefaultCollate, BQOptions> property = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = BQEmit.Instance.CreateSetAlterSchema(
            Set,
            property.Kind == 0 ? Property : property);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Applies the replacer to the keyword and to whichever alternative the choice holds, then
    /// rebuilds through BQEmit.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => BQEmit.Instance.CreateSetAlterSchema(
        ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Set),
        ctx.Apply<BQDefaultCollate, BQOptions>(Property));

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<BQSetAlterSchema>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// The keyword is written before the choice, which is the order CreateObject reads them
        /// back.
        /// </summary>
        protected override void WriteChildren(BQSetAlterSchema node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Set);
            node.Property.Serialize(ctx);
        }

        protected override BQSetAlterSchema CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Choice<BQDefaultCollate, BQOptions>.Read(ctx), 0);
    }

    private const long uniqueKey = 639276723729908160L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<BQSetAlterSchema>
    {
        public override int TypeId => BQConstants.SetAlterSchema;

        /// <summary>
        /// The stored choice and its lazily created builder. BuildImpl uses the builder's result
        /// whenever a builder exists.
        /// </summary>
        private Zenletia.Common.AST.Choice<BQDefaultCollate, BQOptions> property;
        private Zenletia.Common.AST.ChoiceBuilder<BQDefaultCollate, BQOptions> propertyBuilder;
        public Zenletia.Common.AST.ChoiceBuilder<BQDefaultCollate, BQOptions> PropertyBuilder => propertyBuilder ??= CreateChoiceBuilder(property);
        public Zenletia.Common.AST.Choice<BQDefaultCollate, BQOptions> Property
        {
            get => property;
            set
            {
                // A null Value is rejected only when there is no Origin. A builder made from an
                // existing node accepts it and passes it on to Copy.
                if (Origin is null && value.Value is null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Property value can't be null.");
                }
                property = value;
                SetModified();
                // Drops any earlier choice builder so that BuildImpl uses the value just set
                // instead of rebuilding the old one.
                propertyBuilder = null;
            }
        }
        public Builder(BQSetAlterSchema origin = null) : base(origin)
        {
            if (origin is not null)
            {
                property = origin.Property;
            }
        }

        /// <summary>
        /// The choice builder's result is assigned back to property, so later reads of Property see
        /// the built choice.
        /// </summary>
        protected override BQSetAlterSchema BuildImpl()
        {
            if (Origin is not null)
            {
                var copyOrigin = Origin;
                return copyOrigin.Copy(
                    property: propertyBuilder is null ? property : (property = propertyBuilder.Build()),
                    trackerTokenSource: CopyTrackerToken);
            }
            try
            {
                // With no Origin the node is created through BQEmit.SetAlterSchema, and a missing
                // property becomes the builder's missing-member exception.
                return BQEmit.Instance.SetAlterSchema(
                    property: propertyBuilder is null ? property : (property = propertyBuilder.Build()),
                    comments: Comments);
            }
            catch (System.ArgumentNullException e)
            { throw GetMissingMemberException(e); }
        }
    }
}
