/*
 * Models one record-format clause as a syntax-tree node: a keyword, a required choice among
 * fixed/variable, delimited-by and XML-tag forms, and optional spec options before and after that
 * choice. It serves as one entry in an opaque-format list. Construction rejects a null keyword or
 * an empty choice, but the two options may be absent. The nested Builder keeps each option as a
 * member that holds either a finished node or a nested builder. The choice is kept either as a
 * value or as a ChoiceBuilder. BuildImpl turns these into either a Copy of the origin or a new
 * node made by OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Grammar:
    /// RECORD &lt;re_spec&gt;? &lt;re_type&gt; &lt;re_spec&gt;?
    /// 
    /// It represents record format info https://docs.oracle.com/en/database/oracle/oracle-database/21/sutil/oracle-sql-loader.html#GUID-8D37E1F0-9AD3-474F-9EC2-A71B36FEC8B5.
    /// </summary>
    public class OraRecordFormatInfo : OraCompound, IOraOpaqueFormat
    {
        /// <summary>
        /// Children in slot order: keyword, leading option, choice, trailing option. GetSlot,
        /// WriteChildren, CreateObject and Replace all follow this order.
        /// </summary>
        public readonly OraKeyword Records;
        public readonly Option<OraRecordSpecOption> LeadingSpecOption;
        public readonly Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> RecordOption;
        public readonly Option<OraRecordSpecOption> SpecOption;

        public const string NodeName = "RecordFormatInfo";

        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778578713L;

        /// <summary>
        /// The null check runs in the initializer before any field is set. The options are not
        /// checked, because an empty Option is valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRecordFormatInfo(OraKeyword  records , Option<OraRecordSpecOption>  leadingSpecOption , Choice<OraVariableFixed , OraDelimitedBy , OraXmlTag>  recordOption , Option<OraRecordSpecOption>  specOption)
            : this(MemberValidation(records, recordOption) ? records : default, leadingSpecOption, recordOption , specOption, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword records, Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> recordOption)
        {
            // Choice is checked through its Value, since the choice wrapper itself is not tested
            // against null. If records is null, "Records" is reported even when the choice is also
            // empty.
            string missingMember = records is null ? "Records"
                : recordOption.Value is null ? "RecordOption"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraRecordFormatInfo must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int only keeps this signature apart from the internal four-argument one. It
        /// skips validation and is the constructor that Serializer.CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRecordFormatInfo(OraKeyword records, Option<OraRecordSpecOption> leadingSpecOption, Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> recordOption, Option<OraRecordSpecOption> specOption, int __filler)
            : base(0)
        {
            Records = records;
            LeadingSpecOption = leadingSpecOption;
            RecordOption = recordOption;
            SpecOption = specOption;
        }

        /// <summary>
        /// Validates like the four-argument constructor, then records the source location through
        /// the base without marking the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRecordFormatInfo(OraKeyword records, Option<OraRecordSpecOption> leadingSpecOption, Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> recordOption, Option<OraRecordSpecOption> specOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(records, recordOption) ? records : null, leadingSpecOption, recordOption, specOption)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraRecordFormatInfo(ref LocationInfo locationInfo, OraKeyword records, Option<OraRecordSpecOption> leadingSpecOption, Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> recordOption, Option<OraRecordSpecOption> specOption)
            : base(ref locationInfo, false)
        {
            Records = records;
            LeadingSpecOption = leadingSpecOption;
            RecordOption = recordOption;
            SpecOption = specOption;
        }

        [ExcludeFromCodeCoverage]
        protected OraRecordFormatInfo(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraRecordFormatInfo(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true and the child fields stay at their defaults.
        /// NodeFactory.CreateErrorNode calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRecordFormatInfo(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraRecordFormatInfo(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.RecordFormatInfo;

        /// <summary>
        /// Slots 0 to 3 follow the field order, matching SlotCount of 4. The options and the choice
        /// fill the slot through their own Fill, so an absent option is handled there. Other
        /// indexes throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Records);
                case 1:
                    return LeadingSpecOption.Fill(ref slot);
                case 2:
                    return RecordOption.Fill(ref slot);
                case 3:
                    return SpecOption.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<OraRecordFormatInfo, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The options are nullable so that "not given" differs from "given but empty": a supplied
        /// empty Option clears that option in the copy, while null keeps the current one. For the
        /// choice, a default Kind means "keep RecordOption". Records is always kept from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRecordFormatInfo Copy(
            Option<OraRecordSpecOption>? leadingSpecOption = default,
            Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> recordOption = default,
            Option<OraRecordSpecOption>? specOption = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // OraEmit takes the choice in third position here, after the two keyword and
            // leading-option arguments, in constructor order.
            OraRecordFormatInfo copy = OraEmit.Instance.CreateRecordFormatInfo(
                Records,
                leadingSpecOption.HasValue ? leadingSpecOption.Value : LeadingSpecOption,
                recordOption.Kind == default ? RecordOption : recordOption,
                specOption.HasValue ? specOption.Value : SpecOption);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including each option and the three-way choice, goes through the
            // replacer context before the node is rebuilt.
            return OraEmit.Instance.CreateRecordFormatInfo(
                ctx.Apply<OraKeyword>(Records),
                ctx.Apply<OraRecordSpecOption>(LeadingSpecOption),
                ctx.Apply<OraVariableFixed, OraDelimitedBy, OraXmlTag>(RecordOption),
                ctx.Apply<OraRecordSpecOption>(SpecOption));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRecordFormatInfo, Builder>
        {
            protected override OraRecordFormatInfo CreateErrorNode(ref LocationInfo location)
            {
                return new OraRecordFormatInfo(ref location);
            }

            protected override OraRecordFormatInfo CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRecordFormatInfo(text);
            }

            public override Builder CreateBuilder(OraRecordFormatInfo node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so that a composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraRecordFormatInfo>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Each Option and the Choice serializes itself, so the read side must use the matching
            /// static Read calls in the same four-child order.
            /// </summary>
            protected override void WriteChildren(OraRecordFormatInfo node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Records);
                node.LeadingSpecOption.Serialize(ctx);
                node.RecordOption.Serialize(ctx);
                node.SpecOption.Serialize(ctx);
            }

            protected override OraRecordFormatInfo CreateObject(SerializerContext ctx)
            {
                return new OraRecordFormatInfo(
                    (OraKeyword)ctx.Read(),
                    Option<OraRecordSpecOption>.Read(ctx),
                    Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag>.Read(ctx),
                    Option<OraRecordSpecOption>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRecordFormatInfo>
        {
            /// <summary>
            /// Each option member holds either a finished node or a nested builder. Only present
            /// options are copied in from the origin, so an absent option leaves its member empty.
            /// </summary>
            private BaseBuilder.Member<OraRecordSpecOption> leadingSpecOption;
            private Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> recordOption;
            /// <summary>
            /// Created from recordOption on first access. When present, BuildImpl builds it and
            /// writes the result back into recordOption.
            /// </summary>
            private ChoiceBuilder<OraVariableFixed, OraDelimitedBy, OraXmlTag> recordOptionBuilder;
            private BaseBuilder.Member<OraRecordSpecOption> specOption;

            public Builder(OraRecordFormatInfo origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.LeadingSpecOption.HasValue)
                    {
                        leadingSpecOption.Value = origin.LeadingSpecOption.Value;
                    }
                    recordOption = origin.RecordOption;
                    if (origin.SpecOption.HasValue)
                    {
                        specOption.Value = origin.SpecOption.Value;
                    }
                }
            }

            public override int TypeId => OraConstants.RecordFormatInfo;

            public OraRecordSpecOption LeadingSpecOption
            {
                get => leadingSpecOption.Value;
                set => leadingSpecOption.SetValue(value, this);
            }

            /// <summary>
            /// Returns the nested builder stored in the leading member, creating it through the
            /// given factory when there is none. The parameterless overload below uses
            /// OraRecordSpecOption.Factory.
            /// </summary>
            public TBuilder GetLeadingSpecOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraRecordSpecOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraRecordSpecOption, TNode, TBuilder>(factory, ref leadingSpecOption);
            }

            public OraRecordSpecOption.Builder GetLeadingSpecOptionBuilder()
            {
                return GetLeadingSpecOptionBuilder<OraRecordSpecOption, OraRecordSpecOption.Builder>(OraRecordSpecOption.Factory);
            }

            /// <summary>
            /// Attaches an outside builder as the leading option. The cast widens it to the base
            /// option type that the member stores.
            /// </summary>
            public void SetLeadingSpecOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraRecordSpecOption
            {
                leadingSpecOption.SetBuilder((IAstBuilder<OraRecordSpecOption>)builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy works on this builder's own
            /// member rather than a detached copy.
            /// </summary>
            public MemberProxy<OraRecordSpecOption> GetLeadingSpecOptionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, OraRecordSpecOption>(this, builder => ref builder.leadingSpecOption);
            }

            public ChoiceBuilder<OraVariableFixed, OraDelimitedBy, OraXmlTag> RecordOptionBuilder =>
                recordOptionBuilder ?? (recordOptionBuilder = CreateChoiceBuilder<OraVariableFixed, OraDelimitedBy, OraXmlTag>(recordOption));

            public Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> RecordOption
            {
                get => recordOption;
                set
                {
                    // Without an origin, an empty choice would fail MemberValidation at build
                    // time, so it is rejected here. With an origin the value goes to Copy, where a
                    // choice whose Kind is default keeps the origin's RecordOption.
                    if (Origin is null && value.Value is null)
                    {
                        throw new ArgumentNullException("value", "RecordOption value can't be null.");
                    }
                    recordOption = value;
                    SetModified();
                    // Dropping the ChoiceBuilder makes the assigned value win over earlier builder
                    // edits.
                    recordOptionBuilder = null;
                }
            }

            public OraRecordSpecOption SpecOption
            {
                get => specOption.Value;
                set => specOption.SetValue(value, this);
            }

            public TBuilder GetSpecOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraRecordSpecOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraRecordSpecOption, TNode, TBuilder>(factory, ref specOption);
            }

            public OraRecordSpecOption.Builder GetSpecOptionBuilder()
            {
                return GetSpecOptionBuilder<OraRecordSpecOption, OraRecordSpecOption.Builder>(OraRecordSpecOption.Factory);
            }

            public void SetSpecOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraRecordSpecOption
            {
                specOption.SetBuilder((IAstBuilder<OraRecordSpecOption>)builder, this);
            }

            public MemberProxy<OraRecordSpecOption> GetSpecOptionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, OraRecordSpecOption>(this, builder => ref builder.specOption);
            }

            /// <summary>
            /// Nested builders take precedence over stored values for every member. For example, if
            /// the trailing member has a builder, its Build result is used even when a value was
            /// also set.
            /// </summary>
            protected override OraRecordFormatInfo BuildImpl()
            {
                if (Origin is not null)
                {
                    OraRecordFormatInfo origin = Origin;
                    // Wrapping in a nullable Option always supplies a value to Copy. The copy
                    // therefore takes each option's current builder state instead of falling back
                    // to the origin's.
                    Option<OraRecordSpecOption>? leading = Option.New<OraRecordSpecOption>(leadingSpecOption.Builder?.Build() ?? leadingSpecOption.Value);
                    Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> record = recordOptionBuilder is not null
                        ? (recordOption = recordOptionBuilder.Build())
                        : recordOption;
                    Option<OraRecordSpecOption>? trailing = Option.New<OraRecordSpecOption>(specOption.Builder?.Build() ?? specOption.Value);
                    return origin.Copy(leading, record, trailing, CopyTrackerToken);
                }
                try
                {
                    OraEmit emit = OraEmit.Instance;
                    // When there is no origin, OraEmit.RecordFormatInfo takes the choice first,
                    // then the leading and trailing options and the Comments. A null keyword or
                    // empty choice surfaces as the builder's missing-member exception.
                    Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag> record = recordOptionBuilder is not null
                        ? (recordOption = recordOptionBuilder.Build())
                        : recordOption;
                    return emit.RecordFormatInfo(
                        record,
                        leadingSpecOption.Builder?.Build() ?? leadingSpecOption.Value,
                        specOption.Builder?.Build() ?? specOption.Value,
                        Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
