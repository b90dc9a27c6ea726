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
/// AST node representing <c>InfPcFilter</c>.
/// </summary>
public partial class InfPcFilter : InfPcCompound
{  
    /// <summary>
    /// Node name of type <c>InfPcFilter</c>.
    /// </summary>
    public const string NodeName = "Filter";

    /// <summary>
    /// All three members are optional. Empty means the attribute was absent.
    /// </summary>
    public readonly Option<InfPcLiteral> DayOfMonth;
    public readonly Option<InfPcLiteral> Day;
    public readonly Option<InfPcLiteral> Occurrence;

    /// <inheritdoc />
    public static InfPcFilter ReadFrom(XmlReader reader)
    {
        // An attribute absent from the XML leaves its member Empty; it is not an error.
        Option<InfPcLiteral> dayOfMonth = Option<InfPcLiteral>.Empty;
        Option<InfPcLiteral> day = Option<InfPcLiteral>.Empty;
        Option<InfPcLiteral> occurrence = Option<InfPcLiteral>.Empty;

        for (int i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            InfPcLiteral value = InfPcEmit.Instance.LiteralFromString(reader.Value);
            switch (reader.Name)
            {
                case "DAYOFMONTH":
                    // The literal is stored as a present Option.
                    dayOfMonth = value;
                    break;
                case "DAY":
                    day = value;
                    break;
                case "OCCURRENCE":
                    occurrence = value;
                    break;
                default:
                    // Any attribute name other than the three known ones aborts the read.
                    throw new System.InvalidOperationException(
                        "Unexpected attribute " + reader.Name
                    );
            }
        }

        // After the attribute loop the reader sits on the last attribute. IsEmptyElement is only
        // meaningful on the element itself, so the reader must move back first.
        reader.MoveToElement();
        // A FILTER element with content is rejected, so the data is only ever taken from
        // attributes.
        if (!reader.IsEmptyElement)
        {
            throw new System.InvalidOperationException(
                "Filter element must be empty"
            );
        }

        // We read the empty element
        reader.Read();

        // The Options are cast back to InfPcLiteral because the factory takes plain literals.
        return InfPcEmit.Instance.Filter((InfPcLiteral)dayOfMonth, (InfPcLiteral)day, (InfPcLiteral)occurrence);
    }

    /// <inheritdoc />
    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("FILTER");
        // Only present members are written. With none present, an empty FILTER element is still
        // written, which ReadFrom accepts.
        DayOfMonth.IfSome(value => 
            writer.WriteAttributeString("DAYOFMONTH", value.Value.AsString())
        );
        Day.IfSome(value => 
            writer.WriteAttributeString("DAY", value.Value.AsString())
        );
        Occurrence.IfSome(value => 
            writer.WriteAttributeString("OCCURRENCE", value.Value.AsString())
        );
        writer.WriteEndElement();
    }

    /// <summary>
    /// Validates the members values for the specified node type.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// One or more required members for a type have not been specified.
    /// </exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    private static bool MemberValidation()
    {
        // There are no required members, so missingMember is always null and validation always
        // returns true.
        string missingMember = 
          null;

        if (missingMember != null)
        {
            throw new ArgumentNullException(
                paramName: missingMember,
                message: "InfPcFilter must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Constructor for <c>InfPcFilter</c> node.
    /// </summary>
    /// <remarks>
    /// Note that the method does not check if the members are not null, because
    /// it can be used by the builder.
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    // Added: the forms InfPcEmit creates this node with (not in the first commit).
    internal InfPcFilter(Option<InfPcLiteral> dayOfMonth, Option<InfPcLiteral> day, Option<InfPcLiteral> occurrence) : this(dayOfMonth, day, occurrence, 0) { }
    internal InfPcFilter(Option<InfPcLiteral> dayOfMonth, Option<InfPcLiteral> day, Option<InfPcLiteral> occurrence, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, dayOfMonth, day, occurrence) { }

    protected InfPcFilter(Option<InfPcLiteral> dayOfMonth, Option<InfPcLiteral> day, Option<InfPcLiteral> occurrence, int __filler) 
        : base(0)
    {
        DayOfMonth = dayOfMonth;
        Day = day;
        Occurrence = occurrence;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected InfPcFilter(ref LocationInfo locationInfo, Option<InfPcLiteral> dayOfMonth, Option<InfPcLiteral> day, Option<InfPcLiteral> occurrence) 
        : base(ref locationInfo, false)
    {
        DayOfMonth = dayOfMonth;
        Day = day;
        Occurrence = occurrence;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected InfPcFilter(ref LocationInfo locationInfo, bool isError) 
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error-node constructors leave all three members at their default.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected internal InfPcFilter(Sequence<PlainAtom> text) 
        : base(text)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected internal InfPcFilter(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected InfPcFilter(PlainAtom node) 
        : base(node)
    {
    }

    /// <inheritdoc />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected override int AstType
    {
        get { return InfPcConstants.Filter; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            // Slot order is DayOfMonth, Day, Occurrence. It matches WriteChildren, CreateObject
            // and Replace, and it must stay in step with SlotCount.
            return DayOfMonth.Fill(ref slot);
        }

        if (index == 1)
        {
            return Day.Fill(ref slot);
        }

        if (index == 2)
        {
            return Occurrence.Fill(ref slot);
        }

        // Any index outside 0 to 2 throws.
        throw new ArgumentException("Index out of bounds");
    }

    /// <inheritdoc />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected override int SlotCount
    {
        get { return 3; }
    }

    #region Factory

    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    public static Factory<InfPcFilter, Builder> Factory
    {
        get {
            // The factory is created on the first access and reused after that.
            return InfPcFilter.factory ?? (InfPcFilter.factory = new NodeFactory());
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    private class NodeFactory : Factory<InfPcFilter, Builder>
    {
        protected override InfPcFilter CreateErrorNode(ref LocationInfo location)
        {
            return new InfPcFilter(ref location);
        }

        protected override InfPcFilter CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new InfPcFilter(text);
        }

        public override Builder CreateBuilder(InfPcFilter node)
        {
            return new Builder(node);
        }
    }

    #endregion

    /// <summary>
    /// Factory method for <see cref = "InfPcFilter" />.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    public InfPcFilter Copy(Option<InfPcLiteral>? dayOfMonth = default, Option<InfPcLiteral>? day = default, Option<InfPcLiteral>? occurrence = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The parameters are nullable Options. Null keeps the current member, while a supplied
        // Empty clears it. This differs from the FieldDependency Copy, which cannot clear a
        // member.
        var retValue = InfPcEmit.Instance.CreateFilter((dayOfMonth.HasValue ? dayOfMonth.Value : DayOfMonth), (day.HasValue ? day.Value : Day), (occurrence.HasValue ? occurrence.Value : Occurrence));
        TrackCopy(retValue, trackerTokenSource);
        return retValue;
    }

    /// <inheritdoc />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each optional member is passed through the replacer context, and a new node is always
        // built.
        return InfPcEmit.Instance.CreateFilter(ctx.Apply(DayOfMonth), ctx.Apply(Day), ctx.Apply(Occurrence));
    }

    #region Serialization Logic

    /// <summary>
    /// Serializer for nodes of type <c>InfPcFilter</c>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : 
        Compound.CompoundSerializer<InfPcFilter>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(InfPcFilter node, SerializerContext ctx)
        {
            // Each Option writes its own presence along with its value. The order must match the
            // three reads in CreateObject.
            node.DayOfMonth.Serialize(ctx);
            node.Day.Serialize(ctx);
            node.Occurrence.Serialize(ctx);
        }

        protected override InfPcFilter CreateObject(SerializerContext ctx)
        {
            // Reads in the same order the members were written. The unchecked constructor is used.
            return new InfPcFilter(
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                0);
        }
    }

    /// <summary>
    /// Returned as the serializer Key. It must stay constant so that data written under this key is
    /// read back as this type.
    /// </summary>
    private new const long uniqueKey = 639276723730753481L;

    #endregion

    /// <summary>
    /// Builder class for nodes of type <c>InfPcFilter</c>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(
        Justification = "Generated Code")]
    public class Builder : CompoundBuilder<InfPcFilter>
    {
        public Builder(InfPcFilter origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // Only members present on the origin are copied into the builder; absent members
                // stay unset.
                if (origin.DayOfMonth.HasValue)
                {
                    this.dayOfMonth.Value = origin.DayOfMonth.Value;
                }

                if (origin.Day.HasValue)
                {
                    this.day.Value = origin.Day.Value;
                }

                if (origin.Occurrence.HasValue)
                {
                    this.occurrence.Value = origin.Occurrence.Value;
                }
            }
        }

        public override int TypeId
        {
            get
            {
                return InfPcConstants.Filter;
            }
        }

        private Member<InfPcLiteral> dayOfMonth;

        /// <summary>
        /// Getter and setter for <c>DayOfMonth</c> property.
        /// </summary>
        public InfPcLiteral DayOfMonth
        {
            get
            {
                return dayOfMonth.Value;
            }

            set
            {
                // Unlike the FieldDependency builder, null is accepted here, because every member
                // is optional.
                dayOfMonth.SetValue(value, this);
            }
        }

        /// <summary>
        /// Gets the builder for the property <c>DayOfMonth</c>.
        /// </summary>
        /// <param name="factory">The factory used to get the builder.</param>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        /// <typeparam name="TBuilder">The builder of the node.</typeparam>
        public TBuilder GetDayOfMonthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfPcLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref dayOfMonth);
        }

        /// <summary>
        /// Assigns a new builder for the property <c>DayOfMonth.</c>
        /// </summary>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        public void SetDayOfMonthBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : InfPcLiteral
        {
            dayOfMonth.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the member entry for <c>DayOfMonth</c> property.
        /// </summary>
        public MemberProxy<InfPcLiteral> GetDayOfMonthSlot()
        {
            return CreateMemberProxy(this!, static builder => ref builder.dayOfMonth);
        }

        private Member<InfPcLiteral> day;

        /// <summary>
        /// Getter and setter for <c>Day</c> property.
        /// </summary>
        public InfPcLiteral Day
        {
            get
            {
                return day.Value;
            }

            set
            {
                day.SetValue(value, this);
            }
        }

        /// <summary>
        /// Gets the builder for the property <c>Day</c>.
        /// </summary>
        /// <param name="factory">The factory used to get the builder.</param>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        /// <typeparam name="TBuilder">The builder of the node.</typeparam>
        public TBuilder GetDayBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfPcLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref day);
        }

        /// <summary>
        /// Assigns a new builder for the property <c>Day.</c>
        /// </summary>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        public void SetDayBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : InfPcLiteral
        {
            day.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the member entry for <c>Day</c> property.
        /// </summary>
        public MemberProxy<InfPcLiteral> GetDaySlot()
        {
            return CreateMemberProxy(this!, static builder => ref builder.day);
        }

        private Member<InfPcLiteral> occurrence;

        /// <summary>
        /// Getter and setter for <c>Occurrence</c> property.
        /// </summary>
        public InfPcLiteral Occurrence
        {
            get
            {
                return occurrence.Value;
            }

            set
            {
                occurrence.SetValue(value, this);
            }
        }

        /// <summary>
        /// Gets the builder for the property <c>Occurrence</c>.
        /// </summary>
        /// <param name="factory">The factory used to get the builder.</param>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        /// <typeparam name="TBuilder">The builder of the node.</typeparam>
        public TBuilder GetOccurrenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfPcLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref occurrence);
        }

        /// <summary>
        /// Assigns a new builder for the property <c>Occurrence.</c>
        /// </summary>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        public void SetOccurrenceBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : InfPcLiteral
        {
            occurrence.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the member entry for <c>Occurrence</c> property.
        /// </summary>
        public MemberProxy<InfPcLiteral> GetOccurrenceSlot()
        {
            return CreateMemberProxy(this!, static builder => ref builder.occurrence);
        }

        /// <inheritdoc />
        protected override InfPcFilter BuildImpl()
        {
            if (Origin != null)
            {
                // A nested builder, when present, takes priority over the stored value. Each
                // member is always passed as a supplied Option, so the builder's state replaces
                // every member of the origin rather than falling back to it.
                return Origin.Copy(
                    Option.New(dayOfMonth.Builder?.Build() ?? dayOfMonth.Value),
                    Option.New(day.Builder?.Build() ?? day.Value),
                    Option.New(occurrence.Builder?.Build() ?? occurrence.Value),
                    CopyTrackerToken);
            }
            else
            {
                try
                {
                    // Without an origin, unset members reach the factory as null literals.
                    return InfPcEmit.Instance.Filter(
                        dayOfMonth.Builder?.Build() ?? dayOfMonth.Value,
                        day.Builder?.Build() ?? day.Value,
                        occurrence.Builder?.Build() ?? occurrence.Value
                    );
                }
                catch (ArgumentNullException argNullException)
                {
                    // Rewraps a null-argument error from the factory as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(argNullException);
                }
            }
        }
    }
}
