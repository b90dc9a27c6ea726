/*
 * Models an alter-table action made of a set/unset keyword, a keyword node stored as
 * Serdeproperties, and a parenthesized expression holding the properties. Internal constructors
 * reject null members, and protected ones only assign fields. The serializer writes and reads the
 * children in SetUnset, Serdeproperties, Properties order. Copy, Replace and the Builder create
 * new nodes through HvEmit.Instance. The Builder tracks only SetUnset and Properties; Properties
 * can be held either as a finished expression or as a nested builder.
 */
namespace Miberia.Hv.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using SnowflakeScript = SnowFlake.Common.Script.Ast;
using AnsiSql = Miberia.AnsiSql.AST;

/// <summary>
/// Represents set and unset serde properties statements of the alter commands
/// </summary>
public class HvSetUnsetSerdeProperties : AnsiSql.SqlAlterTableAction, IHvAst
{
    #region Metadata
    /// <summary>
    /// Name.
    /// </summary>
    public const string NodeName = "SetUnsetSerdeProperties";
    /// <summary>
    /// Every constructor reads this field, so this type's static initialization has run before any
    /// node exists.
    /// </summary>
    private static readonly Nil InitToken = HvLanguageServices.InitToken;
    #endregion
    /// <summary>
    /// Member
    /// </summary>
    public readonly HvSetUnsetKeyword SetUnset;

    /// <summary>
    /// Member
    /// </summary>
    public readonly HvKeyword Serdeproperties;

    /// <summary>
    /// Member
    /// </summary>
    public readonly AnsiSql.SqlParenthesizedExpr Properties;

    /// <summary>
    /// MemberValidation throws or returns true inside the initializer, so setUnset is always
    /// forwarded. The trailing 0 picks the field-assigning overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvSetUnsetSerdeProperties(
HvSetUnsetKeyword setUnset,
HvKeyword serdeproperties,
AnsiSql.SqlParenthesizedExpr properties) : this(
MemberValidation(setUnset, serdeproperties, properties) ? setUnset : null,
serdeproperties,
properties,
0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
HvSetUnsetKeyword setUnset,
HvKeyword serdeproperties,
AnsiSql.SqlParenthesizedExpr properties)
    {
        // Reports the first null member in declaration order. For example, with setUnset present
        // and serdeproperties null, the exception names Serdeproperties even when properties is
        // also null.
        var name =
    setUnset is null ? "SetUnset" :
    serdeproperties is null ? "Serdeproperties" :
    properties is null ? "Properties" :
        null;
        if(name != null)
        {
            throw new global::System.ArgumentNullException(name, $"HvSetUnsetSerdeProperties must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Assigns without validation; the int parameter only separates this overload from the internal
    /// one. CreateObject in the serializer calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvSetUnsetSerdeProperties(
HvSetUnsetKeyword setUnset,
HvKeyword serdeproperties,
AnsiSql.SqlParenthesizedExpr properties,
int __filler) : base(0)
    {
        _ = InitToken;
        SetUnset = setUnset;
        Serdeproperties = serdeproperties;
        Properties = properties;

    }

    /// <summary>
    /// Validates like the other internal constructor, then also records the location with isError
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvSetUnsetSerdeProperties(
HvSetUnsetKeyword setUnset,
HvKeyword serdeproperties,
AnsiSql.SqlParenthesizedExpr properties,
ref LocationInfo locationInfo) : this(
ref locationInfo,
MemberValidation(setUnset, serdeproperties, properties) ? setUnset : null,
serdeproperties,
properties)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvSetUnsetSerdeProperties(
ref LocationInfo locationInfo,
HvSetUnsetKeyword setUnset,
HvKeyword serdeproperties,
AnsiSql.SqlParenthesizedExpr properties) : base(ref locationInfo, false)
    {
        _ = InitToken;
        SetUnset = setUnset;
        Serdeproperties = serdeproperties;
        Properties = properties;

    }

    /// <summary>
    /// Sets no member; the caller chooses the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvSetUnsetSerdeProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal HvSetUnsetSerdeProperties(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Located error form with isError always true and all members null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal HvSetUnsetSerdeProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected HvSetUnsetSerdeProperties(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => HvConstants.SetUnsetSerdeProperties;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Positions 0, 1 and 2 map to SetUnset, Serdeproperties and Properties, and any other
        // index throws. This must stay in step with SlotCount.
        switch(index)
        {
            case 0:
                return slot.Fill(SetUnset);
            case 1:
                return slot.Fill(Serdeproperties);

            case 2:
                return slot.Fill(Properties);

            default:
                throw new global::System.ArgumentException("Index out of bounds");
        }

    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    #region Factory
    /// <summary>
    /// Created on the first read of Factory and then reused.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Gets an instance of <see cref="Factory{TNode, TBuilder}"/> that works with <see cref="HvSetUnsetSerdeProperties"/>.
    /// It can be used to create <see cref="HvSetUnsetSerdeProperties.Builder"/> objects or
    /// to create parsing errors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<HvSetUnsetSerdeProperties, HvSetUnsetSerdeProperties.Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<HvSetUnsetSerdeProperties, HvSetUnsetSerdeProperties.Builder>
    {
        protected override HvSetUnsetSerdeProperties CreateErrorNode(ref LocationInfo location)
        {
            return new HvSetUnsetSerdeProperties(ref location);
        }

        protected override HvSetUnsetSerdeProperties CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new HvSetUnsetSerdeProperties(text);
        }

        public override Builder CreateBuilder(HvSetUnsetSerdeProperties node)
        {
            return new Builder(node);
        }
    }
    #endregion
    #region Copy

    /// <summary>
    /// Creates a copy of the current 'SetUnsetSerdeProperties' object.
    /// Any non-null parameters will be used on the copy, while the original's values will be used for any null values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public HvSetUnsetSerdeProperties Copy(
HvSetUnsetKeyword setUnset = null,
AnsiSql.SqlParenthesizedExpr properties = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Serdeproperties is always taken from this node. SetUnset and Properties are replaced
        // only when a non-null argument is given, so Copy() with no arguments repeats all three
        // children.
        var result = HvEmit.Instance.CreateSetUnsetSerdeProperties(
            setUnset ?? this.SetUnset, 
            
            this.Serdeproperties, 
            properties ?? this.Properties);
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    #endregion
    #region Replace
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Each child goes through the replacer context in slot order before the emitter builds the
        // new node.
        return HvEmit.Instance.CreateSetUnsetSerdeProperties(
        ctx.Apply(SetUnset),
        ctx.Apply(Serdeproperties),
        ctx.Apply(Properties));
    }
    #endregion
    #region Misc
    /// <summary>
    /// Gets the <see cref="LanguageServices"/> instance related to the language for this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => HvLanguageServices.Instance;
    #endregion
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<HvSetUnsetSerdeProperties>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(HvSetUnsetSerdeProperties node, SerializerContext ctx)
        {
            
            
            // Write order must match the cast-and-read order in CreateObject.
            ctx.Write(node.SetUnset);
            ctx.Write(node.Serdeproperties);
            ctx.Write(node.Properties);
        }

        protected override HvSetUnsetSerdeProperties CreateObject(SerializerContext ctx)
        {
            // Arguments are evaluated left to right, so the reads follow the write order. The
            // filler constructor bypasses null checks.
            return new HvSetUnsetSerdeProperties((HvSetUnsetKeyword)ctx.Read(), (HvKeyword)ctx.Read(), (AnsiSql.SqlParenthesizedExpr)ctx.Read() ,0);
        }
    }
    private const long uniqueKey = 639276723729548284L;

    /// <summary>
    /// Represents a builder for objects of the <see cref="HvSetUnsetSerdeProperties"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<HvSetUnsetSerdeProperties>
    {

        /// <summary>
        /// A plain value with no nested builder. When an origin exists, null here makes Copy fall
        /// back to the origin's keyword.
        /// </summary>
        private HvSetUnsetKeyword setUnset;

        /// <summary>
        /// Holds either a finished expression or a nested builder; BuildImpl prefers the builder's
        /// output when one is present.
        /// </summary>
        private BaseBuilder.Member<AnsiSql.SqlParenthesizedExpr> properties;

        public Builder(
HvSetUnsetSerdeProperties origin = null) : base(origin)
        {
            // Seeds both tracked members from the origin. Serdeproperties is never stored because
            // Copy always reuses the origin's value.
            if(origin != null)
            {
                setUnset = origin.SetUnset;
                properties.Value = origin.Properties;
            }
        }

        public override int TypeId => HvConstants.SetUnsetSerdeProperties;

        public HvSetUnsetKeyword SetUnset
        {
            get
            {
                return setUnset;
            }
            set
            {

                // Null is refused only for a builder without an origin; with an origin, null flows
                // into Copy, which keeps the origin's SetUnset.
                if(Origin == null && value == null)
                {
                    throw new global::System.ArgumentNullException(nameof(value), "SetUnset value can't be null.");
                }

                setUnset = value;
                SetModified();
            }
        }

        public AnsiSql.SqlParenthesizedExpr Properties
        {
            get
            {
                return properties.Value;
            }
            set
            {
                // Unlike SetUnset, null is refused whether or not there is an origin.
                properties.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Properties value can't be null."), this);
            }
        }

        public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.SqlParenthesizedExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            // Passes the member by reference so GetBuilder can attach the nested builder that
            // BuildImpl later builds from.
            return GetBuilder(factory, ref properties);
        }

         public AnsiSql.SqlParenthesizedExpr.Builder GetPropertiesBuilder()
        {
            // Uses the default SqlParenthesizedExpr factory.
            return GetPropertiesBuilder(AnsiSql.SqlParenthesizedExpr.Factory);
        }

        public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:AnsiSql.SqlParenthesizedExpr
        {
            // After this call, BuildImpl builds Properties from the attached builder instead of
            // the stored value.
            properties.SetBuilder(builder, this);
        }

        public MemberProxy<AnsiSql.SqlParenthesizedExpr> GetPropertiesSlot()
        {
            // The static lambda returns a reference to the properties field of whatever builder it
            // receives, so the proxy reaches that member without capturing this.
            return CreateMemberProxy(this, static builder=>ref builder.properties);
        }


        /// <summary>
        /// Builds a new <see cref="HvSetUnsetSerdeProperties"/> instance with the values stored in this object.
        /// It may throw exceptions, so you may prefer to use <see cref="HvSetUnsetSerdeProperties.Builder.TryBuild"/>.
        /// </summary>
        protected override HvSetUnsetSerdeProperties BuildImpl()
        {

            // With an origin, the result is a copy in which Serdeproperties always comes from the
            // origin and SetUnset may be null to keep the origin's value.
            if(Origin != null)
            {

                return
Origin.Copy(
setUnset,

properties.Builder?.Build() ??properties.Value,

CopyTrackerToken);

            }

            // Without an origin, the emitter receives only setUnset, the properties and the
            // comments. An ArgumentNullException from a missing member is rethrown as the
            // builder's missing-member exception.
            try
            {
                return HvEmit.Instance.SetUnsetSerdeProperties
                (
setUnset, 
 
properties.Builder?.Build() ??properties.Value , Comments);
            }
            catch(ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }


}
