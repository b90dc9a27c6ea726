/*
 * Represents one DTSX Variable element as an AST node with readonly fields, and moves it between
 * XML, the node tree and a binary serializer. ReadFrom takes the dts-namespaced attributes and
 * nested VariableValue elements from an XElement and hands them to DtsxEmit. WriteTo emits the
 * same attributes and children back through an XmlWriter. The node keeps twelve children in a
 * fixed order, and GetSlot, SlotCount, Replace, the Serializer's write and read methods and the
 * constructors all depend on that order. CreationName, Namespace and VariableValue are required
 * and the other nine members are optional. The nested Builder holds editable member slots and
 * produces a node through Copy when it started from an existing node, or through DtsxEmit
 * otherwise.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;
using BaseBuilderMember = Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>;

namespace Snowflake.SnowConvert.Dtsx.AST;

/// <summary>
/// Error nodes made through the location-only, text or atom constructors set none of the member
/// fields, so their required members stay null.
/// </summary>
public class DtsxVariable : DtsxCompound
{
    /// <summary>
    /// Required: the internal constructors reject null through MemberValidation, and WriteTo reads
    /// it without a check.
    /// </summary>
    public readonly DtsxLiteral CreationName;
    public readonly DtsxLiteral Namespace;
    /// <summary>
    /// Optional members are Option wrappers, so absence is explicit, and WriteTo omits the
    /// attribute entirely when one is empty.
    /// </summary>
    public readonly Option<DtsxLiteral> DataType;
    public readonly Option<DtsxLiteral> Expression;
    public readonly Option<DtsxLiteral> EvaluateAsExpression;
    public readonly Option<DtsxLiteral> ReadOnly;
    public readonly Option<DtsxLiteral> RaiseChangedEvent;
    public readonly Option<DtsxLiteral> IncludeInDebugDump;
    public readonly Option<DtsxLiteral> Description;
    public readonly Option<DtsxLiteral> DTSID;
    public readonly Option<DtsxLiteral> ObjectName;
    /// <summary>
    /// Ordered VariableValue child elements; the reference is required, but the sequence may hold
    /// no items, and then WriteTo writes no child elements.
    /// </summary>
    public readonly Sequence<DtsxVariableValue> VariableValue;

    /// <summary>
    /// Local name of the element, written by WriteTo in the dts namespace.
    /// </summary>
    public const string NodeName = "Variable";

    /// <summary>
    /// Created and cached the first time Factory is read.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Type key returned by Serializer.Key to identify this node type to the serialization
    /// framework.
    /// </summary>
    private const long uniqueKey = 639276723910353460L;

    /// <summary>
    /// Reads only attributes and children in the Utils.Dts namespace; an attribute with the same
    /// local name in another namespace, or in none, is not seen.
    /// </summary>
    public static DtsxVariable ReadFrom(XElement element)
    {
        // Yields null when the attribute is absent, because the null-conditional skips Let; a
        // present attribute, even an empty one, becomes a string literal of its raw value.
        DtsxLiteral ReadAttribute(string name) =>
            element.Attribute(Utils.Dts + name)?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));

        // Required attributes are read the same way as optional ones, so a missing CreationName or
        // Namespace reaches DtsxEmit as null and is not rejected here.
        DtsxLiteral creationName = ReadAttribute("CreationName");
        DtsxLiteral @namespace = ReadAttribute("Namespace");
        DtsxLiteral dataType = ReadAttribute("DataType");
        DtsxLiteral expression = ReadAttribute("Expression");
        DtsxLiteral evaluateAsExpression = ReadAttribute("EvaluateAsExpression");
        DtsxLiteral readOnly = ReadAttribute("ReadOnly");
        DtsxLiteral raiseChangedEvent = ReadAttribute("RaiseChangedEvent");
        DtsxLiteral includeInDebugDump = ReadAttribute("IncludeInDebugDump");
        DtsxLiteral description = ReadAttribute("Description");
        DtsxLiteral dtsId = ReadAttribute("DTSID");
        DtsxLiteral objectName = ReadAttribute("ObjectName");
        // Only direct children named VariableValue are read, in document order; an element with
        // none gives an empty array, not null.
        DtsxVariableValue[] variableValues = element.Elements(Utils.Dts + "VariableValue")
            .Select(e => DtsxVariableValue.ReadFrom(e))
            .ToArray();

        // Arguments follow the field order, and the array becomes a Sequence through an explicit
        // conversion.
        return DtsxEmit.Instance.Variable(
            creationName,
            @namespace,
            dataType,
            expression,
            evaluateAsExpression,
            readOnly,
            raiseChangedEvent,
            includeInDebugDump,
            description,
            dtsId,
            objectName,
            (Sequence<DtsxVariableValue>)variableValues);
    }

    /// <summary>
    /// Writes the element in the dts namespace with its attributes in field order, each qualified
    /// with that namespace.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
        string ns = Utils.Dts.NamespaceName;
        writer.WriteStartElement(NodeName, ns);
        // Written unconditionally; these calls dereference CreationName and Namespace, so a node
        // without them cannot be written.
        writer.WriteAttributeString("CreationName", ns, CreationName.Value.AsString());
        writer.WriteAttributeString("Namespace", ns, Namespace.Value.AsString());
        // Each optional attribute is written only when its Option holds a value, so an attribute
        // that was absent on read stays absent on write.
        DataType.IfSome(v => writer.WriteAttributeString("DataType", ns, v.Value.AsString()));
        Expression.IfSome(v => writer.WriteAttributeString("Expression", ns, v.Value.AsString()));
        EvaluateAsExpression.IfSome(v => writer.WriteAttributeString("EvaluateAsExpression", ns, v.Value.AsString()));
        ReadOnly.IfSome(v => writer.WriteAttributeString("ReadOnly", ns, v.Value.AsString()));
        RaiseChangedEvent.IfSome(v => writer.WriteAttributeString("RaiseChangedEvent", ns, v.Value.AsString()));
        IncludeInDebugDump.IfSome(v => writer.WriteAttributeString("IncludeInDebugDump", ns, v.Value.AsString()));
        Description.IfSome(v => writer.WriteAttributeString("Description", ns, v.Value.AsString()));
        DTSID.IfSome(v => writer.WriteAttributeString("DTSID", ns, v.Value.AsString()));
        ObjectName.IfSome(v => writer.WriteAttributeString("ObjectName", ns, v.Value.AsString()));
        // Children come after every attribute because XmlWriter does not accept attributes once
        // child content has been written.
        foreach (DtsxVariableValue value in VariableValue)
        {
            value.WriteTo(writer);
        }
        writer.WriteEndElement();
    }

    /// <summary>
    /// Validating entry point. The validation call sits inside the constructor initializer because
    /// no statement can run before a chained this(...) call. MemberValidation either throws or
    /// returns true, so the conditional always passes creationName through. The trailing 0 selects
    /// the assigning overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DtsxVariable(DtsxLiteral creationName, DtsxLiteral @namespace, Option<DtsxLiteral> dataType, Option<DtsxLiteral> expression, Option<DtsxLiteral> evaluateAsExpression, Option<DtsxLiteral> readOnly, Option<DtsxLiteral> raiseChangedEvent, Option<DtsxLiteral> includeInDebugDump, Option<DtsxLiteral> description, Option<DtsxLiteral> dTSID, Option<DtsxLiteral> objectName, Sequence<DtsxVariableValue> variableValue)
        : this(MemberValidation(creationName, @namespace, variableValue) ? creationName : null, @namespace, dataType, expression, evaluateAsExpression, readOnly, raiseChangedEvent, includeInDebugDump, description, dTSID, objectName, variableValue, 0)
    {
    }

    /// <summary>
    /// Checks the required members in the order CreationName, Namespace, VariableValue and reports
    /// only the first null one; for example, with both CreationName and Namespace null, ParamName
    /// is CreationName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(DtsxLiteral creationName, DtsxLiteral @namespace, Sequence<DtsxVariableValue> variableValue)
    {
        string missing = creationName is null ? "CreationName"
            : @namespace is null ? "Namespace"
            : variableValue is null ? "VariableValue"
            : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "DtsxVariable must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns the fields without any check. The int parameter is never read; it only gives this
    /// overload a signature distinct from the validating internal one. Serializer.CreateObject
    /// calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxVariable(DtsxLiteral creationName, DtsxLiteral @namespace, Option<DtsxLiteral> dataType, Option<DtsxLiteral> expression, Option<DtsxLiteral> evaluateAsExpression, Option<DtsxLiteral> readOnly, Option<DtsxLiteral> raiseChangedEvent, Option<DtsxLiteral> includeInDebugDump, Option<DtsxLiteral> description, Option<DtsxLiteral> dTSID, Option<DtsxLiteral> objectName, Sequence<DtsxVariableValue> variableValue, int __filler)
        : base(0)
    {
        CreationName = creationName;
        Namespace = @namespace;
        DataType = dataType;
        Expression = expression;
        EvaluateAsExpression = evaluateAsExpression;
        ReadOnly = readOnly;
        RaiseChangedEvent = raiseChangedEvent;
        IncludeInDebugDump = includeInDebugDump;
        Description = description;
        DTSID = dTSID;
        ObjectName = objectName;
        VariableValue = variableValue;
    }

    /// <summary>
    /// Uses the same validation trick as the other internal constructor, but also records source
    /// location and tells base the node is not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DtsxVariable(DtsxLiteral creationName, DtsxLiteral @namespace, Option<DtsxLiteral> dataType, Option<DtsxLiteral> expression, Option<DtsxLiteral> evaluateAsExpression, Option<DtsxLiteral> readOnly, Option<DtsxLiteral> raiseChangedEvent, Option<DtsxLiteral> includeInDebugDump, Option<DtsxLiteral> description, Option<DtsxLiteral> dTSID, Option<DtsxLiteral> objectName, Sequence<DtsxVariableValue> variableValue, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(creationName, @namespace, variableValue) ? creationName : null, @namespace, dataType, expression, evaluateAsExpression, readOnly, raiseChangedEvent, includeInDebugDump, description, dTSID, objectName, variableValue)
    {
    }

    [ExcludeFromCodeCoverage]
    protected DtsxVariable(ref LocationInfo locationInfo, DtsxLiteral creationName, DtsxLiteral @namespace, Option<DtsxLiteral> dataType, Option<DtsxLiteral> expression, Option<DtsxLiteral> evaluateAsExpression, Option<DtsxLiteral> readOnly, Option<DtsxLiteral> raiseChangedEvent, Option<DtsxLiteral> includeInDebugDump, Option<DtsxLiteral> description, Option<DtsxLiteral> dTSID, Option<DtsxLiteral> objectName, Sequence<DtsxVariableValue> variableValue)
        : base(ref locationInfo, false)
    {
        CreationName = creationName;
        Namespace = @namespace;
        DataType = dataType;
        Expression = expression;
        EvaluateAsExpression = evaluateAsExpression;
        ReadOnly = readOnly;
        RaiseChangedEvent = raiseChangedEvent;
        IncludeInDebugDump = includeInDebugDump;
        Description = description;
        DTSID = dTSID;
        ObjectName = objectName;
        VariableValue = variableValue;
    }

    /// <summary>
    /// Leaves every member at its default and forwards isError, so the caller decides whether base
    /// treats the node as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxVariable(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text; NodeFactory uses it, and no member is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DtsxVariable(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Always an error node, because it passes true to base; NodeFactory uses it for error nodes
    /// built from a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DtsxVariable(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Wraps a single PlainAtom; the members stay at their defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxVariable(PlainAtom node)
        : base(node)
    {
    }

    /// <summary>
    /// Numeric node-type id; Builder.TypeId returns the same constant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => DtsxConstants.Variable;

    /// <summary>
    /// Exposes the children by index for generic traversal, and the index order must match Replace,
    /// the Serializer and SlotCount. Any index outside 0 to 11 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            // The required literals fill the slot directly as compounds, while each optional one
            // lets its Option fill the slot, which also covers the empty case.
            case 0:
                return slot.Fill((ICompound)CreationName);
            case 1:
                return slot.Fill((ICompound)Namespace);
            case 2:
                return DataType.Fill(ref slot);
            case 3:
                return Expression.Fill(ref slot);
            case 4:
                return EvaluateAsExpression.Fill(ref slot);
            case 5:
                return ReadOnly.Fill(ref slot);
            case 6:
                return RaiseChangedEvent.Fill(ref slot);
            case 7:
                return IncludeInDebugDump.Fill(ref slot);
            case 8:
                return Description.Fill(ref slot);
            case 9:
                return DTSID.Fill(ref slot);
            case 10:
                return ObjectName.Fill(ref slot);
            case 11:
                return VariableValue.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 12;

    /// <summary>
    /// Created lazily and cached in the static field on first use.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<DtsxVariable, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Returns a new node in which each argument left at its default keeps this node's value and
    /// each non-null argument replaces it. For example, Copy(description: d) yields a node equal to
    /// this one except for Description. Because null means keep, CreationName, Namespace and
    /// VariableValue cannot be set to null through this method.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DtsxVariable Copy(DtsxLiteral creationName = null, DtsxLiteral @namespace = null, Option<DtsxLiteral>? dataType = default, Option<DtsxLiteral>? expression = default, Option<DtsxLiteral>? evaluateAsExpression = default, Option<DtsxLiteral>? readOnly = default, Option<DtsxLiteral>? raiseChangedEvent = default, Option<DtsxLiteral>? includeInDebugDump = default, Option<DtsxLiteral>? description = default, Option<DtsxLiteral>? dTSID = default, Option<DtsxLiteral>? objectName = default, Sequence<DtsxVariableValue> variableValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // CreateVariable receives the Option values directly, unlike ReadFrom, which passes plain
        // literals to Variable.
        DtsxVariable copy = DtsxEmit.Instance.CreateVariable(
            creationName ?? CreationName,
            @namespace ?? Namespace,
            dataType ?? DataType,
            expression ?? Expression,
            evaluateAsExpression ?? EvaluateAsExpression,
            readOnly ?? ReadOnly,
            raiseChangedEvent ?? RaiseChangedEvent,
            includeInDebugDump ?? IncludeInDebugDump,
            description ?? Description,
            dTSID ?? DTSID,
            objectName ?? ObjectName,
            variableValue ?? VariableValue);
        // Copy tracking runs only once the new node exists, and it gets the caller's token source,
        // which is null when omitted.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node with ctx applied to every child in slot order; the result is a new node,
    /// since every field here is readonly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return DtsxEmit.Instance.CreateVariable(
            ctx.Apply<DtsxLiteral>(CreationName),
            ctx.Apply<DtsxLiteral>(Namespace),
            ctx.Apply<DtsxLiteral>(DataType),
            ctx.Apply<DtsxLiteral>(Expression),
            ctx.Apply<DtsxLiteral>(EvaluateAsExpression),
            ctx.Apply<DtsxLiteral>(ReadOnly),
            ctx.Apply<DtsxLiteral>(RaiseChangedEvent),
            ctx.Apply<DtsxLiteral>(IncludeInDebugDump),
            ctx.Apply<DtsxLiteral>(Description),
            ctx.Apply<DtsxLiteral>(DTSID),
            ctx.Apply<DtsxLiteral>(ObjectName),
            ctx.Apply<DtsxVariableValue>(VariableValue));
    }

    /// <summary>
    /// Supplies error nodes and builders for Factory; both error paths use constructors that set no
    /// members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<DtsxVariable, Builder>
    {
        protected override DtsxVariable CreateErrorNode(ref LocationInfo location)
        {
            return new DtsxVariable(ref location);
        }

        protected override DtsxVariable CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new DtsxVariable(text);
        }

        /// <summary>
        /// The builder starts from node's values when node is not null, and starts empty otherwise.
        /// </summary>
        public override Builder CreateBuilder(DtsxVariable node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so the serialization framework can discover
    /// it, and Key ties it to this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<DtsxVariable>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes the children in slot order. CreateObject reads them back in exactly this order,
        /// so reordering or adding a member means changing both methods.
        /// </summary>
        protected override void WriteChildren(DtsxVariable node, SerializerContext ctx)
        {
            ctx.Write<DtsxLiteral>(node.CreationName);
            ctx.Write<DtsxLiteral>(node.Namespace);
            node.DataType.Serialize(ctx);
            node.Expression.Serialize(ctx);
            node.EvaluateAsExpression.Serialize(ctx);
            node.ReadOnly.Serialize(ctx);
            node.RaiseChangedEvent.Serialize(ctx);
            node.IncludeInDebugDump.Serialize(ctx);
            node.Description.Serialize(ctx);
            node.DTSID.Serialize(ctx);
            node.ObjectName.Serialize(ctx);
            node.VariableValue.Serialize(ctx);
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the twelve reads happen in the order
        /// WriteChildren wrote them. Because the assigning constructor is used, no null check runs
        /// on read.
        /// </summary>
        protected override DtsxVariable CreateObject(SerializerContext ctx)
        {
            return new DtsxVariable(
                (DtsxLiteral)ctx.Read(),
                (DtsxLiteral)ctx.Read(),
                Option<DtsxLiteral>.Read(ctx),
                Option<DtsxLiteral>.Read(ctx),
                Option<DtsxLiteral>.Read(ctx),
                Option<DtsxLiteral>.Read(ctx),
                Option<DtsxLiteral>.Read(ctx),
                Option<DtsxLiteral>.Read(ctx),
                Option<DtsxLiteral>.Read(ctx),
                Option<DtsxLiteral>.Read(ctx),
                Option<DtsxLiteral>.Read(ctx),
                Sequence<DtsxVariableValue>.Read(ctx),
                0);
        }
    }

    /// <summary>
    /// Mutable counterpart of the node. Each literal member lives in a slot that holds either a
    /// value or a nested builder. VariableValue is held either as a Sequence or as a sequence
    /// builder created on demand.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DtsxVariable>
    {
        private BaseBuilderMember creationName;
        private BaseBuilderMember @namespace;
        private BaseBuilderMember dataType;
        private BaseBuilderMember expression;
        private BaseBuilderMember evaluateAsExpression;
        private BaseBuilderMember readOnly;
        private BaseBuilderMember raiseChangedEvent;
        private BaseBuilderMember includeInDebugDump;
        private BaseBuilderMember description;
        private BaseBuilderMember dTSID;
        private BaseBuilderMember objectName;
        private Sequence<DtsxVariableValue> variableValue;
        /// <summary>
        /// Created on first use of VariableValueBuilder from the current sequence, and reset to
        /// null whenever VariableValue is assigned.
        /// </summary>
        private SequenceBuilder<DtsxVariableValue> variableValueBuilder;

        /// <summary>
        /// With an origin, the builder copies its current values; optional members that are empty
        /// in origin are left unset rather than assigned.
        /// </summary>
        public Builder(DtsxVariable origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                creationName.Value = origin.CreationName;
                @namespace.Value = origin.Namespace;
                if (origin.DataType.HasValue)
                {
                    dataType.Value = origin.DataType.Value;
                }
                if (origin.Expression.HasValue)
                {
                    expression.Value = origin.Expression.Value;
                }
                if (origin.EvaluateAsExpression.HasValue)
                {
                    evaluateAsExpression.Value = origin.EvaluateAsExpression.Value;
                }
                if (origin.ReadOnly.HasValue)
                {
                    readOnly.Value = origin.ReadOnly.Value;
                }
                if (origin.RaiseChangedEvent.HasValue)
                {
                    raiseChangedEvent.Value = origin.RaiseChangedEvent.Value;
                }
                if (origin.IncludeInDebugDump.HasValue)
                {
                    includeInDebugDump.Value = origin.IncludeInDebugDump.Value;
                }
                if (origin.Description.HasValue)
                {
                    description.Value = origin.Description.Value;
                }
                if (origin.DTSID.HasValue)
                {
                    dTSID.Value = origin.DTSID.Value;
                }
                if (origin.ObjectName.HasValue)
                {
                    objectName.Value = origin.ObjectName.Value;
                }
                // No sequence builder is made here; one is created only when VariableValueBuilder
                // is read.
                variableValue = origin.VariableValue;
            }
        }

        /// <summary>
        /// Must match AstType on the node.
        /// </summary>
        public override int TypeId => DtsxConstants.Variable;

        public DtsxLiteral CreationName
        {
            get => creationName.Value;
            // Required member: assigning null throws immediately rather than at build time.
            set => creationName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CreationName value can't be null."), this);
        }

        /// <summary>
        /// Passes the slot by reference so the nested builder obtained from factory is kept in it,
        /// and BuildMember later prefers that builder's result over the plain value.
        /// </summary>
        public TBuilder GetCreationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref creationName);
        }

        /// <summary>
        /// The cast is needed because the slot stores builders of the base DtsxLiteral type.
        /// </summary>
        public void SetCreationNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            creationName.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
        }

        /// <summary>
        /// The proxy reaches the slot through a ref-returning accessor, so writes land in this
        /// builder's field itself.
        /// </summary>
        public MemberProxy<DtsxLiteral> GetCreationNameSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.creationName);
        }

        public DtsxLiteral Namespace
        {
            get => @namespace.Value;
            // Required member, checked the same way as CreationName.
            set => @namespace.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Namespace value can't be null."), this);
        }

        public TBuilder GetNamespaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref @namespace);
        }

        public void SetNamespaceBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            @namespace.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
        }

        public MemberProxy<DtsxLiteral> GetNamespaceSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.@namespace);
        }

        public DtsxLiteral DataType
        {
            get => dataType.Value;
            // Unlike the two required setters, the optional setters accept null.
            set => dataType.SetValue(value, this);
        }

        public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dataType);
        }

        public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            dataType.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
        }

        public MemberProxy<DtsxLiteral> GetDataTypeSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.dataType);
        }

        public DtsxLiteral Expression
        {
            get => expression.Value;
            set => expression.SetValue(value, this);
        }

        public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref expression);
        }

        public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            expression.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
        }

        public MemberProxy<DtsxLiteral> GetExpressionSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.expression);
        }

        public DtsxLiteral EvaluateAsExpression
        {
            get => evaluateAsExpression.Value;
            set => evaluateAsExpression.SetValue(value, this);
        }

        public TBuilder GetEvaluateAsExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref evaluateAsExpression);
        }

        public void SetEvaluateAsExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            evaluateAsExpression.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
        }

        public MemberProxy<DtsxLiteral> GetEvaluateAsExpressionSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.evaluateAsExpression);
        }

        public DtsxLiteral ReadOnly
        {
            get => readOnly.Value;
            set => readOnly.SetValue(value, this);
        }

        public TBuilder GetReadOnlyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref readOnly);
        }

        public void SetReadOnlyBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            readOnly.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
        }

        public MemberProxy<DtsxLiteral> GetReadOnlySlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.readOnly);
        }

        public DtsxLiteral RaiseChangedEvent
        {
            get => raiseChangedEvent.Value;
            set => raiseChangedEvent.SetValue(value, this);
        }

        public TBuilder GetRaiseChangedEventBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref raiseChangedEvent);
        }

        public void SetRaiseChangedEventBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            raiseChangedEvent.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
        }

        public MemberProxy<DtsxLiteral> GetRaiseChangedEventSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.raiseChangedEvent);
        }

        public DtsxLiteral IncludeInDebugDump
        {
            get => includeInDebugDump.Value;
            set => includeInDebugDump.SetValue(value, this);
        }

        public TBuilder GetIncludeInDebugDumpBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref includeInDebugDump);
        }

        public void SetIncludeInDebugDumpBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            includeInDebugDump.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
        }

        public MemberProxy<DtsxLiteral> GetIncludeInDebugDumpSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.includeInDebugDump);
        }

        public DtsxLiteral Description
        {
            get => description.Value;
            set => description.SetValue(value, this);
        }

        public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref description);
        }

        public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            description.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
        }

        public MemberProxy<DtsxLiteral> GetDescriptionSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.description);
        }

        public DtsxLiteral DTSID
        {
            get => dTSID.Value;
            set => dTSID.SetValue(value, this);
        }

        public TBuilder GetDTSIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dTSID);
        }

        public void SetDTSIDBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            dTSID.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
        }

        public MemberProxy<DtsxLiteral> GetDTSIDSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.dTSID);
        }

        public DtsxLiteral ObjectName
        {
            get => objectName.Value;
            set => objectName.SetValue(value, this);
        }

        public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref objectName);
        }

        public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            objectName.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
        }

        public MemberProxy<DtsxLiteral> GetObjectNameSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.objectName);
        }

        /// <summary>
        /// Wraps the current sequence on first read; once it exists, BuildVariableValue prefers its
        /// result over variableValue.
        /// </summary>
        public SequenceBuilder<DtsxVariableValue> VariableValueBuilder =>
            variableValueBuilder ??= CreateSequenceBuilder<DtsxVariableValue>(variableValue);

        public Sequence<DtsxVariableValue> VariableValue
        {
            get => variableValue;
            // Dropping the sequence builder keeps BuildVariableValue from returning edits made
            // against the old sequence, and SetModified marks the builder as changed.
            set
            {
                variableValue = value;
                SetModified();
                variableValueBuilder = null;
            }
        }

        /// <summary>
        /// Uses the nested builder's result when a builder is attached, and falls back to the
        /// stored value when there is none or when building yields null.
        /// </summary>
        private static DtsxLiteral BuildMember(ref BaseBuilderMember member)
        {
            return ((IBuilder<DtsxLiteral>)member.Builder)?.Build() ?? member.Value;
        }

        /// <summary>
        /// Same fallback for the child sequence: the builder result first, then the plain sequence,
        /// which is still null in a builder without an origin that was never assigned one.
        /// </summary>
        private Sequence<DtsxVariableValue> BuildVariableValue()
        {
            return ((BaseBuilder<Sequence<DtsxVariableValue>>)variableValueBuilder)?.Build() ?? variableValue;
        }

        /// <summary>
        /// Takes one of two paths. With an origin, the node is produced through Copy, so copy
        /// tracking receives CopyTrackerToken. Without one, DtsxEmit.Variable builds a new node.
        /// </summary>
        protected override DtsxVariable BuildImpl()
        {
            if (Origin is not null)
            {
                // The optional members are rewrapped with Option.New because Copy takes Option
                // values, not plain literals.
                return Origin.Copy(
                    creationName.GetValue(),
                    @namespace.GetValue(),
                    Option.New(BuildMember(ref dataType)),
                    Option.New(BuildMember(ref expression)),
                    Option.New(BuildMember(ref evaluateAsExpression)),
                    Option.New(BuildMember(ref readOnly)),
                    Option.New(BuildMember(ref raiseChangedEvent)),
                    Option.New(BuildMember(ref includeInDebugDump)),
                    Option.New(BuildMember(ref description)),
                    Option.New(BuildMember(ref dTSID)),
                    Option.New(BuildMember(ref objectName)),
                    BuildVariableValue(),
                    CopyTrackerToken);
            }
            // Only the path without an origin is inside this try, so only its
            // ArgumentNullException is converted into the builder's missing-member exception.
            try
            {
                return DtsxEmit.Instance.Variable(
                    creationName.GetValue(),
                    @namespace.GetValue(),
                    BuildMember(ref dataType),
                    BuildMember(ref expression),
                    BuildMember(ref evaluateAsExpression),
                    BuildMember(ref readOnly),
                    BuildMember(ref raiseChangedEvent),
                    BuildMember(ref includeInDebugDump),
                    BuildMember(ref description),
                    BuildMember(ref dTSID),
                    BuildMember(ref objectName),
                    BuildVariableValue());
            }
            catch (ArgumentNullException ex)
            {
                // The factory's exception is converted and thrown, not rethrown unchanged.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
