/*
 * Holds one dependency between an input field and an output field as an AST node with two literal
 * members, which are set only in constructors. ReadFrom turns the attributes of an XML element
 * into literals and passes them to InfPcEmit, and WriteTo writes the same two attributes back. The
 * internal constructors run MemberValidation before any field is set, while the protected ones
 * store whatever they get. GetSlot, the serializer, Replace, Copy and the Builder all handle
 * InputField before OutputField. The Builder keeps editable members and builds either a copy of
 * its origin or a new node.
 */
namespace Snowflake.SnowConvert.InfPc.AST;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Xml;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

/// <summary>
/// AST node representing <c>InfPcFieldDependency</c>.
/// </summary>
public class InfPcFieldDependency : InfPcCompound
{  
    /// <summary>
    /// Node name of type <c>InfPcFieldDependency</c>.
    /// </summary>
    public const string NodeName = "FieldDependency";

    /// <summary>
    /// Never null on a node from the internal constructors, which reject null before assigning.
    /// </summary>
    public readonly InfPcLiteral InputField;
    public readonly InfPcLiteral OutputField;

    /// <inheritdoc />
    public static InfPcFieldDependency ReadFrom(XmlReader reader)
    {
        // A missing INPUTFIELD or OUTPUTFIELD attribute leaves the matching local null when it
        // reaches InfPcEmit.
        InfPcLiteral inputField = null;
        InfPcLiteral outputField = null;

        for (int i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            // Each value is converted before its name is checked, so an unknown attribute is
            // converted and then rejected.
            InfPcLiteral value = InfPcEmit.Instance.LiteralFromString(reader.Value);
            switch (reader.Name)
            {
                case "INPUTFIELD":
                    inputField = value;
                    break;
                case "OUTPUTFIELD":
                    outputField = value;
                    break;
                // Any attribute other than these two stops parsing, for example a stray NAME
                // attribute.
                default:
                    throw new System.InvalidOperationException(
                        "Unexpected attribute " + reader.Name
                    );
            }
        }

        // ReadStartElement moves the reader from its last attribute back to the owning element and
        // consumes the start tag, so the caller resumes after it.
        reader.ReadStartElement();

        return InfPcEmit.Instance.FieldDependency(inputField, outputField);
    }

    /// <inheritdoc />
    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("FIELDDEPENDENCY");
        // Both members are dereferenced here, so the node must have both literals set.
        writer.WriteAttributeString("INPUTFIELD", InputField.Value.AsString());
        writer.WriteAttributeString("OUTPUTFIELD", OutputField.Value.AsString());
        writer.WriteEndElement();
    }

    /// <summary>
    /// Factory method for <see cref = "InfPcFieldDependency" />.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    internal InfPcFieldDependency(InfPcLiteral inputField, InfPcLiteral outputField) 
        : this(MemberValidation(inputField, outputField) ? inputField : default, outputField, __filler: 0)
    {
    }

    /// <summary>
    /// Validates the members values for the specified node type.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// One or more required members for a type have not been specified.
    /// </exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    private static bool MemberValidation(InfPcLiteral inputField, InfPcLiteral outputField)
    {
        // InputField is tested first, so when both are null the exception names InputField.
        string missingMember = 
          inputField == null ? "InputField" : 
          outputField == null ? "OutputField" : 
          null;

        if (missingMember != null)
        {
            throw new ArgumentNullException(
                paramName: missingMember,
                message: "InfPcFieldDependency must not contain null members.");
        }

        // Returning true lets constructor chains call this inside a conditional expression, so
        // validation runs before the base constructor.
        return true;
    }

    /// <summary>
    /// Constructor for <c>InfPcFieldDependency</c> node.
    /// </summary>
    /// <remarks>
    /// Note that the method does not check if the members are not null, because
    /// it can be used by the builder.
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected InfPcFieldDependency(InfPcLiteral inputField, InfPcLiteral outputField, int __filler) 
        : base(0)
    {
        // Stores the arguments unchecked, which lets the serializer and other callers pass members
        // that were not validated.
        InputField = inputField;
        OutputField = outputField;
    }

    /// <summary>
    /// Factory method for <see cref = "InfPcFieldDependency" />.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    internal InfPcFieldDependency(InfPcLiteral inputField, InfPcLiteral outputField, ref LocationInfo locationInfo) 
        : this(ref locationInfo, MemberValidation(inputField, outputField) ? inputField : default, outputField)
    {
    }

    /// <summary>
    /// Keeps the given source location and passes false to the base, so the node is not marked as
    /// an error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected InfPcFieldDependency(ref LocationInfo locationInfo, InfPcLiteral inputField, InfPcLiteral outputField) 
        : base(ref locationInfo, false)
    {
        InputField = inputField;
        OutputField = outputField;
    }

    /// <summary>
    /// Sets no members, so InputField and OutputField stay null whatever isError is.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected InfPcFieldDependency(ref LocationInfo locationInfo, bool isError) 
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Builds a node from raw text with both members left null; NodeFactory uses it for error
    /// nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected internal InfPcFieldDependency(Sequence<PlainAtom> text) 
        : base(text)
    {
    }

    /// <summary>
    /// Passes true to the base, so the node is marked as an error at the given location with no
    /// members set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected internal InfPcFieldDependency(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected InfPcFieldDependency(PlainAtom node) 
        : base(node)
    {
    }

    /// <inheritdoc />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected override int AstType
    {
        // Matches the Builder's TypeId, so the node and its builder report the same type constant.
        get { return InfPcConstants.FieldDependency; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order is fixed: 0 is InputField and 1 is OutputField, matching SlotCount.
        if (index == 0)
        {
            return slot.Fill(InputField);
        }

        if (index == 1)
        {
            return slot.Fill(OutputField);
        }

        // Any other index, for example 2 or -1, ends here.
        throw new ArgumentException("Index out of bounds");
    }

    /// <inheritdoc />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected override int SlotCount
    {
        get { return 2; }
    }

    #region Factory

    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    public static Factory<InfPcFieldDependency, Builder> Factory
    {
        get {
            // The factory is created on first access and then reused for every later call.
            return InfPcFieldDependency.factory ?? (InfPcFieldDependency.factory = new NodeFactory());
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    private class NodeFactory : Factory<InfPcFieldDependency, Builder>
    {
        /// <summary>
        /// NodeFactory supplies error nodes through the location and text constructors, which leave
        /// both members null.
        /// </summary>
        protected override InfPcFieldDependency CreateErrorNode(ref LocationInfo location)
        {
            return new InfPcFieldDependency(ref location);
        }

        protected override InfPcFieldDependency CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new InfPcFieldDependency(text);
        }

        public override Builder CreateBuilder(InfPcFieldDependency node)
        {
            return new Builder(node);
        }
    }

    #endregion

    /// <summary>
    /// Factory method for <see cref = "InfPcFieldDependency" />.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    public InfPcFieldDependency Copy(InfPcLiteral inputField = null, InfPcLiteral outputField = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current member, so Copy(outputField: x) keeps InputField and
        // replaces only OutputField; Copy cannot set a member to null.
        var retValue = InfPcEmit.Instance.CreateFieldDependency((inputField ?? InputField), (outputField ?? OutputField));
        // Hands the new node and the optional token source to TrackCopy before returning it.
        TrackCopy(retValue, trackerTokenSource);
        return retValue;
    }

    /// <inheritdoc />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the context to each child, InputField first, and builds a new node from the
        // results.
        return InfPcEmit.Instance.CreateFieldDependency(ctx.Apply(InputField), ctx.Apply(OutputField));
    }

    #region Serialization Logic

    /// <summary>
    /// Serializer for nodes of type <c>InfPcFieldDependency</c>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : 
        Compound.CompoundSerializer<InfPcFieldDependency>
    {
        public override long Key
        {
            // Returns the fixed uniqueKey, which this serializer supplies as its Key.
            get { return uniqueKey; }
        }

        protected override void WriteChildren(InfPcFieldDependency node, SerializerContext ctx)
        {
            // Write order must match the read order in CreateObject, or the two literals would be
            // swapped on reading.
            ctx.Write(node.InputField);
            ctx.Write(node.OutputField);
        }

        protected override InfPcFieldDependency CreateObject(SerializerContext ctx)
        {
            // Arguments are evaluated left to right, so the first Read yields InputField. The
            // trailing default binds to the int parameter, which selects the unvalidated protected
            // constructor.
            return new InfPcFieldDependency(
                (InfPcLiteral)ctx.Read(),
                (InfPcLiteral)ctx.Read(),
                default);
        }
    }

    /// <summary>
    /// The new modifier hides a base member of the same name.
    /// </summary>
    private new const long uniqueKey = 639276723730751493L;

    #endregion

    /// <summary>
    /// Builder class for nodes of type <c>InfPcFieldDependency</c>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    public class Builder : CompoundBuilder<InfPcFieldDependency>
    {
        public Builder(InfPcFieldDependency origin = null)
            : base(origin)
        {
            // With no origin, both members start empty and must be set before building a new node.
            if (origin != null)
            {
                this.inputField.Value = origin.InputField;
                this.outputField.Value = origin.OutputField;
            }
        }

        public override int TypeId
        {
            get
            {
                return InfPcConstants.FieldDependency;
            }
        }

        private Member<InfPcLiteral> inputField;

        /// <summary>
        /// Getter and setter for <c>InputField</c> property.
        /// </summary>
        public InfPcLiteral InputField
        {
            get
            {
                return inputField.Value;
            }

            set
            {
                inputField.SetValue(
                    value ?? throw new ArgumentNullException("value", "InputField value can't be null."),
                    this);
            }
        }

        /// <summary>
        /// Gets the builder for the property <c>InputField</c>.
        /// </summary>
        /// <param name="factory">The factory used to get the builder.</param>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        /// <typeparam name="TBuilder">The builder of the node.</typeparam>
        public TBuilder GetInputFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfPcLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Passes a reference to the field, so the builder returned by the base method is
            // attached to this member itself.
            return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref inputField);
        }

        /// <summary>
        /// Assigns a new builder for the property <c>InputField.</c>
        /// </summary>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        public void SetInputFieldBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : InfPcLiteral
        {
            // Attaches a child builder to this member through SetBuilder, passing this builder as
            // the owner.
            inputField.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the member entry for <c>InputField</c> property.
        /// </summary>
        public MemberProxy<InfPcLiteral> GetInputFieldSlot()
        {
            // The static lambda returns a reference to the field, so the proxy works on the
            // builder's own member rather than on a copy.
            return CreateMemberProxy(this!, static builder => ref builder.inputField);
        }

        private Member<InfPcLiteral> outputField;

        /// <summary>
        /// Getter and setter for <c>OutputField</c> property.
        /// </summary>
        public InfPcLiteral OutputField
        {
            get
            {
                return outputField.Value;
            }

            set
            {
                // Rejects null just like the InputField setter, so a set member is never cleared
                // through this property.
                outputField.SetValue(
                    value ?? throw new ArgumentNullException("value", "OutputField value can't be null."),
                    this);
            }
        }

        /// <summary>
        /// Gets the builder for the property <c>OutputField</c>.
        /// </summary>
        /// <param name="factory">The factory used to get the builder.</param>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        /// <typeparam name="TBuilder">The builder of the node.</typeparam>
        public TBuilder GetOutputFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfPcLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref outputField);
        }

        /// <summary>
        /// Assigns a new builder for the property <c>OutputField.</c>
        /// </summary>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        public void SetOutputFieldBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : InfPcLiteral
        {
            outputField.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the member entry for <c>OutputField</c> property.
        /// </summary>
        public MemberProxy<InfPcLiteral> GetOutputFieldSlot()
        {
            return CreateMemberProxy(this!, static builder => ref builder.outputField);
        }

        /// <inheritdoc />
        protected override InfPcFieldDependency BuildImpl()
        {
            // With an origin, values from GetValue go through Copy, where a null value keeps the
            // origin's member.
            if (Origin != null)
            {
                return Origin.Copy(
                    inputField.GetValue(),
                    outputField.GetValue(),
                    CopyTrackerToken);
            }
            else
            {
                try
                {
                    // Without an origin, the node comes from InfPcEmit using the current values of
                    // both members.
                    return InfPcEmit.Instance.FieldDependency(
                        inputField.GetValue(),
                        outputField.GetValue()
                    );
                }
                catch (ArgumentNullException argNullException)
                {
                    // An ArgumentNullException is replaced by the exception that
                    // GetMissingMemberException builds from it.
                    throw GetMissingMemberException(argNullException);
                }
            }
        }
    }
}
