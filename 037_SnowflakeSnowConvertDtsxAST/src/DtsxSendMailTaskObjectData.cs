/*
 * Holds the settings of a send-mail task as an immutable AST node, with one required recipient
 * literal and ten optional literals for sender, copies, subject, message, priority, attachments,
 * server and body format. ReadFrom turns the attributes of an XML element into these literals
 * through DtsxEmit, and WriteTo emits them again as attributes of a SendMailTaskData element.
 * GetSlot, the constructors, the Serializer and the Builder all use one fixed order for the eleven
 * children, so a new member has to be added at the same position in every one of them. Copy,
 * Replace and the nested Builder each create a new node rather than changing this one, since every
 * member field is readonly.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// ToLine is the only required member; every other member is wrapped in Option and may be
    /// absent. Error nodes built by the error constructors assign no members, so their ToLine stays
    /// null and their options keep default values.
    /// </summary>
    public class DtsxSendMailTaskObjectData : DtsxBaseExecutableObjectData
    {
        /// <summary>
        /// Required recipient literal. The validating constructors reject null here, and ReadFrom
        /// substitutes an empty string when the To attribute is missing.
        /// </summary>
        public readonly DtsxLiteral ToLine;
        /// <summary>
        /// Optional sender literal. WriteTo writes this field and each Option field below it only
        /// when it holds a value.
        /// </summary>
        public readonly Option<DtsxLiteral> FromLine;
        public readonly Option<DtsxLiteral> CCLine;
        public readonly Option<DtsxLiteral> BCCLine;
        public readonly Option<DtsxLiteral> Subject;
        public readonly Option<DtsxLiteral> MessageSource;
        public readonly Option<DtsxLiteral> MessageSourceType;
        public readonly Option<DtsxLiteral> Priority;
        public readonly Option<DtsxLiteral> FileAttachments;
        /// <summary>
        /// Read from and written to the SMTPServer attribute, not an attribute named after the
        /// field.
        /// </summary>
        public readonly Option<DtsxLiteral> SmtpConnection;
        public readonly Option<DtsxLiteral> BodyFormat;
        public const string NodeName = "SendMailTaskObjectData";

        /// <summary>
        /// Shared NodeFactory, created on the first read of Factory and reused after that.
        /// </summary>
        private static DtsxSendMailTaskObjectData.NodeFactory factory;
        /// <summary>
        /// Identifier that Serializer.Key returns for this node type.
        /// </summary>
        private const long uniqueKey = 639276723910358686L;

        /// <summary>
        /// Builds a node from a send-mail task element and throws ArgumentNullException when
        /// element is null. Every attribute is read with the namespace chosen below.
        /// </summary>
        public static DtsxSendMailTaskObjectData ReadFrom(XElement element)
        {
            if (element == null)
            {
                throw new System.ArgumentNullException(nameof(element));
            }

            // Attributes are looked up in the namespace bound to the "SendMailTask" prefix. If
            // that prefix is not declared on the element, unprefixed attributes (no namespace) are used instead.
            XNamespace ns = element.GetNamespaceOfPrefix("SendMailTask") ?? XNamespace.None;

            // The node requires To, so a missing attribute becomes an empty string rather than
            // null. Each of the other ten attributes stays null when it is absent.
            string toValue = element.Attribute(ns + "To")?.Value ?? string.Empty;
            string fromValue = element.Attribute(ns + "From")?.Value;
            string ccValue = element.Attribute(ns + "CC")?.Value;
            string bccValue = element.Attribute(ns + "BCC")?.Value;
            string subjectValue = element.Attribute(ns + "Subject")?.Value;
            string messageSourceValue = element.Attribute(ns + "MessageSource")?.Value;
            string messageSourceTypeValue = element.Attribute(ns + "MessageSourceType")?.Value;
            string priorityValue = element.Attribute(ns + "Priority")?.Value;
            string fileAttachmentsValue = element.Attribute(ns + "FileAttachments")?.Value;
            // The SMTPServer attribute supplies the value for the SmtpConnection member.
            string smtpConnectionValue = element.Attribute(ns + "SMTPServer")?.Value;
            string bodyFormatValue = element.Attribute(ns + "BodyFormat")?.Value;

            // Only the recipient goes through LiteralString. Each optional value becomes a literal
            // through Literal only when its attribute was present; otherwise null is passed for
            // that member. For example, an element with just To and Subject produces literals for
            // toLine and subject and passes null for the nine other optional arguments.
            return DtsxEmit.Instance.SendMailTaskObjectData(
                toLine: DtsxEmit.Instance.LiteralString(toValue),
                fromLine: fromValue != null ? DtsxEmit.Instance.Literal(fromValue) : null,
                cCLine: ccValue != null ? DtsxEmit.Instance.Literal(ccValue) : null,
                bCCLine: bccValue != null ? DtsxEmit.Instance.Literal(bccValue) : null,
                subject: subjectValue != null ? DtsxEmit.Instance.Literal(subjectValue) : null,
                messageSource: messageSourceValue != null ? DtsxEmit.Instance.Literal(messageSourceValue) : null,
                messageSourceType: messageSourceTypeValue != null ? DtsxEmit.Instance.Literal(messageSourceTypeValue) : null,
                priority: priorityValue != null ? DtsxEmit.Instance.Literal(priorityValue) : null,
                fileAttachments: fileAttachmentsValue != null ? DtsxEmit.Instance.Literal(fileAttachmentsValue) : null,
                smtpConnection: smtpConnectionValue != null ? DtsxEmit.Instance.Literal(smtpConnectionValue) : null,
                bodyFormat: bodyFormatValue != null ? DtsxEmit.Instance.Literal(bodyFormatValue) : null);
        }

        /// <summary>
        /// Writes the node as one SendMailTaskData element in the send-mail task namespace, and
        /// throws ArgumentNullException when writer is null. The attribute names match the ones
        /// ReadFrom looks up, but they are written without a prefix.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new System.ArgumentNullException(nameof(writer));
            }

            writer.WriteStartElement("SendMailTaskData", "www.microsoft.com/sqlserver/dts/tasks/sendmailtask");
            // To is always written because ToLine is the required member.
            writer.WriteAttributeString("To", ToLine.Value.AsString());
            // Each optional attribute is written only when its Option holds a value, and in member
            // order. An absent member therefore leaves no attribute at all rather than an empty
            // one.
            FromLine.IfSome(attr => writer.WriteAttributeString("From", attr.Value.AsString()));
            CCLine.IfSome(attr => writer.WriteAttributeString("CC", attr.Value.AsString()));
            BCCLine.IfSome(attr => writer.WriteAttributeString("BCC", attr.Value.AsString()));
            Subject.IfSome(attr => writer.WriteAttributeString("Subject", attr.Value.AsString()));
            MessageSource.IfSome(attr => writer.WriteAttributeString("MessageSource", attr.Value.AsString()));
            MessageSourceType.IfSome(attr => writer.WriteAttributeString("MessageSourceType", attr.Value.AsString()));
            Priority.IfSome(attr => writer.WriteAttributeString("Priority", attr.Value.AsString()));
            FileAttachments.IfSome(attr => writer.WriteAttributeString("FileAttachments", attr.Value.AsString()));
            // SmtpConnection goes back out under the SMTPServer name that ReadFrom reads.
            SmtpConnection.IfSome(attr => writer.WriteAttributeString("SMTPServer", attr.Value.AsString()));
            BodyFormat.IfSome(attr => writer.WriteAttributeString("BodyFormat", attr.Value.AsString()));
            // Closes the element opened above, so the writer ends at the same depth it started at.
            writer.WriteEndElement();
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null toLine throws before
        /// any field is assigned. The trailing 0 selects the protected overload that stores the
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxSendMailTaskObjectData(DtsxLiteral toLine, Option<DtsxLiteral> fromLine, Option<DtsxLiteral> cCLine, Option<DtsxLiteral> bCCLine, Option<DtsxLiteral> subject, Option<DtsxLiteral> messageSource, Option<DtsxLiteral> messageSourceType, Option<DtsxLiteral> priority, Option<DtsxLiteral> fileAttachments, Option<DtsxLiteral> smtpConnection, Option<DtsxLiteral> bodyFormat)
            : this(MemberValidation(toLine) ? toLine : null, fromLine, cCLine, bCCLine, subject, messageSource, messageSourceType, priority, fileAttachments, smtpConnection, bodyFormat, 0)
        {
        }

        /// <summary>
        /// Returns true when toLine is non-null and otherwise throws ArgumentNullException with
        /// "ToLine" as the parameter name. It never returns false, so the ternary at each call site
        /// always passes toLine through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral toLine)
        {
            string text = default;
            text = (toLine == null) ? "ToLine" : null;
            if (text != null)
            {
                throw new System.ArgumentNullException(text, "DtsxSendMailTaskObjectData must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns all eleven members without checking them. The extra int parameter gives this
        /// overload a signature distinct from the internal constructor with the same eleven
        /// members. The Serializer calls this one directly, so deserialized nodes bypass
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxSendMailTaskObjectData(DtsxLiteral toLine, Option<DtsxLiteral> fromLine, Option<DtsxLiteral> cCLine, Option<DtsxLiteral> bCCLine, Option<DtsxLiteral> subject, Option<DtsxLiteral> messageSource, Option<DtsxLiteral> messageSourceType, Option<DtsxLiteral> priority, Option<DtsxLiteral> fileAttachments, Option<DtsxLiteral> smtpConnection, Option<DtsxLiteral> bodyFormat, int __filler)
            : base(0)
        {
            ToLine = toLine;
            FromLine = fromLine;
            CCLine = cCLine;
            BCCLine = bCCLine;
            Subject = subject;
            MessageSource = messageSource;
            MessageSourceType = messageSourceType;
            Priority = priority;
            FileAttachments = fileAttachments;
            SmtpConnection = smtpConnection;
            BodyFormat = bodyFormat;
        }

        /// <summary>
        /// Same as the eleven-member internal constructor, but it also records a source location.
        /// Validation again runs before the chained call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxSendMailTaskObjectData(DtsxLiteral toLine, Option<DtsxLiteral> fromLine, Option<DtsxLiteral> cCLine, Option<DtsxLiteral> bCCLine, Option<DtsxLiteral> subject, Option<DtsxLiteral> messageSource, Option<DtsxLiteral> messageSourceType, Option<DtsxLiteral> priority, Option<DtsxLiteral> fileAttachments, Option<DtsxLiteral> smtpConnection, Option<DtsxLiteral> bodyFormat, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(toLine) ? toLine : null, fromLine, cCLine, bCCLine, subject, messageSource, messageSourceType, priority, fileAttachments, smtpConnection, bodyFormat)
        {
        }

        /// <summary>
        /// Stores the members on a node that is marked as not being an error and carries the given
        /// location. It performs no null check itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxSendMailTaskObjectData(ref LocationInfo locationInfo, DtsxLiteral toLine, Option<DtsxLiteral> fromLine, Option<DtsxLiteral> cCLine, Option<DtsxLiteral> bCCLine, Option<DtsxLiteral> subject, Option<DtsxLiteral> messageSource, Option<DtsxLiteral> messageSourceType, Option<DtsxLiteral> priority, Option<DtsxLiteral> fileAttachments, Option<DtsxLiteral> smtpConnection, Option<DtsxLiteral> bodyFormat)
            : base(ref locationInfo, isError: false)
        {
            ToLine = toLine;
            FromLine = fromLine;
            CCLine = cCLine;
            BCCLine = bCCLine;
            Subject = subject;
            MessageSource = messageSource;
            MessageSourceType = messageSourceType;
            Priority = priority;
            FileAttachments = fileAttachments;
            SmtpConnection = smtpConnection;
            BodyFormat = bodyFormat;
        }

        /// <summary>
        /// Lets derived types pass an explicit error flag along with the location. No members are
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxSendMailTaskObjectData(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it for CreateErrorNode with a text
        /// sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxSendMailTaskObjectData(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, always flagged as an error; NodeFactory uses it for
        /// CreateErrorNode with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxSendMailTaskObjectData(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base constructor without assigning any members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxSendMailTaskObjectData(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Type tag for this node; it is the same constant the Builder reports as TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.SendMailTaskObjectData;

        /// <summary>
        /// Maps a child index to its member in the shared order. Index 0 is ToLine, filled directly
        /// into the slot; indexes 1 to 10 are the optional members, each filled through its own
        /// Option. For example, index 9 fills the slot from SmtpConnection. Any index outside 0 to
        /// 10, the range SlotCount reports, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(ToLine);
                case 1:
                    return FromLine.Fill(ref slot);
                case 2:
                    return CCLine.Fill(ref slot);
                case 3:
                    return BCCLine.Fill(ref slot);
                case 4:
                    return Subject.Fill(ref slot);
                case 5:
                    return MessageSource.Fill(ref slot);
                case 6:
                    return MessageSourceType.Fill(ref slot);
                case 7:
                    return Priority.Fill(ref slot);
                case 8:
                    return FileAttachments.Fill(ref slot);
                case 9:
                    return SmtpConnection.Fill(ref slot);
                case 10:
                    return BodyFormat.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Has to equal the number of member cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 11;

        /// <summary>
        /// Creates the shared NodeFactory the first time it is accessed and returns the same
        /// instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxSendMailTaskObjectData, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returns a new node that takes each supplied argument and keeps this node's value for
        /// each omitted one. A null toLine keeps ToLine. For the optional members, a null Option?
        /// keeps the current value, while any supplied Option, including an empty one, replaces it.
        /// For example, Copy(subject: s) changes only Subject. The new node is handed to TrackCopy
        /// together with the optional token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxSendMailTaskObjectData Copy(DtsxLiteral toLine = null, Option<DtsxLiteral>? fromLine = default, Option<DtsxLiteral>? cCLine = default, Option<DtsxLiteral>? bCCLine = default, Option<DtsxLiteral>? subject = default, Option<DtsxLiteral>? messageSource = default, Option<DtsxLiteral>? messageSourceType = default, Option<DtsxLiteral>? priority = default, Option<DtsxLiteral>? fileAttachments = default, Option<DtsxLiteral>? smtpConnection = default, Option<DtsxLiteral>? bodyFormat = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            DtsxSendMailTaskObjectData newComponent = DtsxEmit.Instance.CreateSendMailTaskObjectData(toLine: toLine ?? ToLine, fromLine: fromLine.HasValue ? fromLine.Value : FromLine, cCLine: cCLine.HasValue ? cCLine.Value : CCLine, bCCLine: bCCLine.HasValue ? bCCLine.Value : BCCLine, subject: subject.HasValue ? subject.Value : Subject, messageSource: messageSource.HasValue ? messageSource.Value : MessageSource, messageSourceType: messageSourceType.HasValue ? messageSourceType.Value : MessageSourceType, priority: priority.HasValue ? priority.Value : Priority, fileAttachments: fileAttachments.HasValue ? fileAttachments.Value : FileAttachments, smtpConnection: smtpConnection.HasValue ? smtpConnection.Value : SmtpConnection, bodyFormat: bodyFormat.HasValue ? bodyFormat.Value : BodyFormat);
            TrackCopy(newComponent, trackerTokenSource);
            return newComponent;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to every member in the shared order and builds a new node from the
            // results, leaving this node unchanged.
            return DtsxEmit.Instance.CreateSendMailTaskObjectData(toLine: ctx.Apply(ToLine), fromLine: ctx.Apply(FromLine), cCLine: ctx.Apply(CCLine), bCCLine: ctx.Apply(BCCLine), subject: ctx.Apply(Subject), messageSource: ctx.Apply(MessageSource), messageSourceType: ctx.Apply(MessageSourceType), priority: ctx.Apply(Priority), fileAttachments: ctx.Apply(FileAttachments), smtpConnection: ctx.Apply(SmtpConnection), bodyFormat: ctx.Apply(BodyFormat));
        }

        /// <summary>
        /// Factory returned by the static Factory property. It produces error nodes through the
        /// error constructors and produces builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxSendMailTaskObjectData, Builder>
        {
            protected override DtsxSendMailTaskObjectData CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxSendMailTaskObjectData(ref location);
            }

            protected override DtsxSendMailTaskObjectData CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxSendMailTaskObjectData(text);
            }

            public override Builder CreateBuilder(DtsxSendMailTaskObjectData node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can pick it
        /// up by that contract type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxSendMailTaskObjectData>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes ToLine as a plain child and each optional member through its own Option
            /// serialization. This order must match the reads in CreateObject exactly, or values
            /// end up in the wrong members.
            /// </summary>
            protected override void WriteChildren(DtsxSendMailTaskObjectData node, SerializerContext ctx)
            {
                ctx.Write(node.ToLine);
                node.FromLine.Serialize(ctx);
                node.CCLine.Serialize(ctx);
                node.BCCLine.Serialize(ctx);
                node.Subject.Serialize(ctx);
                node.MessageSource.Serialize(ctx);
                node.MessageSourceType.Serialize(ctx);
                node.Priority.Serialize(ctx);
                node.FileAttachments.Serialize(ctx);
                node.SmtpConnection.Serialize(ctx);
                node.BodyFormat.Serialize(ctx);
            }

            /// <summary>
            /// Reads ToLine first and then the ten options in member order. It then calls the
            /// protected constructor with filler 0, so no null check is applied to the ToLine that
            /// was read.
            /// </summary>
            protected override DtsxSendMailTaskObjectData CreateObject(SerializerContext ctx)
            {
                return new DtsxSendMailTaskObjectData(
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
                    Option<DtsxLiteral>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Each member can hold a value or a child builder, and
        /// BuildImpl turns the current state into a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxSendMailTaskObjectData>
        {
            /// <summary>
            /// One Member for each node member, declared in the shared order.
            /// </summary>
            private Member<DtsxLiteral> toLine;
            private Member<DtsxLiteral> fromLine;
            private Member<DtsxLiteral> cCLine;
            private Member<DtsxLiteral> bCCLine;
            private Member<DtsxLiteral> subject;
            private Member<DtsxLiteral> messageSource;
            private Member<DtsxLiteral> messageSourceType;
            private Member<DtsxLiteral> priority;
            private Member<DtsxLiteral> fileAttachments;
            private Member<DtsxLiteral> smtpConnection;
            private Member<DtsxLiteral> bodyFormat;

            /// <summary>
            /// Seeds the members from origin when one is given. ToLine is copied unconditionally,
            /// while each optional member is copied only when its Option has a value, so absent
            /// members stay unset. Without an origin, every member starts unset.
            /// </summary>
            public Builder(DtsxSendMailTaskObjectData origin = null) : base(origin)
            {
                if (origin != null)
                {
                    toLine.Value = origin.ToLine;
                    if (origin.FromLine.HasValue)
                    {
                        fromLine.Value = origin.FromLine.Value;
                    }

                    if (origin.CCLine.HasValue)
                    {
                        cCLine.Value = origin.CCLine.Value;
                    }

                    if (origin.BCCLine.HasValue)
                    {
                        bCCLine.Value = origin.BCCLine.Value;
                    }

                    if (origin.Subject.HasValue)
                    {
                        subject.Value = origin.Subject.Value;
                    }

                    if (origin.MessageSource.HasValue)
                    {
                        messageSource.Value = origin.MessageSource.Value;
                    }

                    if (origin.MessageSourceType.HasValue)
                    {
                        messageSourceType.Value = origin.MessageSourceType.Value;
                    }

                    if (origin.Priority.HasValue)
                    {
                        priority.Value = origin.Priority.Value;
                    }

                    if (origin.FileAttachments.HasValue)
                    {
                        fileAttachments.Value = origin.FileAttachments.Value;
                    }

                    if (origin.SmtpConnection.HasValue)
                    {
                        smtpConnection.Value = origin.SmtpConnection.Value;
                    }

                    if (origin.BodyFormat.HasValue)
                    {
                        bodyFormat.Value = origin.BodyFormat.Value;
                    }
                }
            }

            /// <summary>
            /// Reports the same type constant as the node's AstType.
            /// </summary>
            public override int TypeId => DtsxConstants.SendMailTaskObjectData;

            /// <summary>
            /// Required member: the setter rejects null with ArgumentNullException, whereas the
            /// optional members' setters accept null.
            /// </summary>
            public DtsxLiteral ToLine
            {
                get
                {
                    return toLine.Value;
                }

                set
                {
                    toLine.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ToLine value can't be null."), this);
                }
            }

            /// <summary>
            /// Obtains a child builder for ToLine from factory through the base GetBuilder, bound
            /// to the toLine member by reference.
            /// </summary>
            public TBuilder GetToLineBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref toLine);
            }

            public void SetToLineBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                toLine.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy for toLine. The ref-returning lambda lets the proxy reach this
            /// Builder's field itself rather than a copy of the Member.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetToLineSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.toLine);
            }

            /// <summary>
            /// Optional member: null is accepted here. FromLine and the optional properties after
            /// it follow the same value, child-builder and slot pattern as ToLine.
            /// </summary>
            public DtsxLiteral FromLine
            {
                get
                {
                    return fromLine.Value;
                }

                set
                {
                    fromLine.SetValue(value, this);
                }
            }

            public TBuilder GetFromLineBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref fromLine);
            }

            public void SetFromLineBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                fromLine.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetFromLineSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.fromLine);
            }

            /// <summary>
            /// Copy recipients; its value becomes the node's CCLine on build.
            /// </summary>
            public DtsxLiteral CCLine
            {
                get
                {
                    return cCLine.Value;
                }

                set
                {
                    cCLine.SetValue(value, this);
                }
            }

            public TBuilder GetCCLineBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref cCLine);
            }

            public void SetCCLineBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                cCLine.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetCCLineSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.cCLine);
            }

            /// <summary>
            /// Blind-copy recipients; its value becomes the node's BCCLine on build.
            /// </summary>
            public DtsxLiteral BCCLine
            {
                get
                {
                    return bCCLine.Value;
                }

                set
                {
                    bCCLine.SetValue(value, this);
                }
            }

            public TBuilder GetBCCLineBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref bCCLine);
            }

            public void SetBCCLineBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                bCCLine.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetBCCLineSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.bCCLine);
            }

            public DtsxLiteral Subject
            {
                get
                {
                    return subject.Value;
                }

                set
                {
                    subject.SetValue(value, this);
                }
            }

            public TBuilder GetSubjectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref subject);
            }

            public void SetSubjectBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                subject.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetSubjectSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.subject);
            }

            public DtsxLiteral MessageSource
            {
                get
                {
                    return messageSource.Value;
                }

                set
                {
                    messageSource.SetValue(value, this);
                }
            }

            public TBuilder GetMessageSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref messageSource);
            }

            public void SetMessageSourceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                messageSource.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetMessageSourceSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.messageSource);
            }

            /// <summary>
            /// Stored independently of MessageSource; the Builder does not check the two members
            /// against each other.
            /// </summary>
            public DtsxLiteral MessageSourceType
            {
                get
                {
                    return messageSourceType.Value;
                }

                set
                {
                    messageSourceType.SetValue(value, this);
                }
            }

            public TBuilder GetMessageSourceTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref messageSourceType);
            }

            public void SetMessageSourceTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                messageSourceType.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetMessageSourceTypeSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.messageSourceType);
            }

            public DtsxLiteral Priority
            {
                get
                {
                    return priority.Value;
                }

                set
                {
                    priority.SetValue(value, this);
                }
            }

            public TBuilder GetPriorityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref priority);
            }

            public void SetPriorityBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                priority.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetPrioritySlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.priority);
            }

            public DtsxLiteral FileAttachments
            {
                get
                {
                    return fileAttachments.Value;
                }

                set
                {
                    fileAttachments.SetValue(value, this);
                }
            }

            public TBuilder GetFileAttachmentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref fileAttachments);
            }

            public void SetFileAttachmentsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                fileAttachments.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetFileAttachmentsSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.fileAttachments);
            }

            /// <summary>
            /// Holds the value that WriteTo later emits as the SMTPServer attribute.
            /// </summary>
            public DtsxLiteral SmtpConnection
            {
                get
                {
                    return smtpConnection.Value;
                }

                set
                {
                    smtpConnection.SetValue(value, this);
                }
            }

            public TBuilder GetSmtpConnectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref smtpConnection);
            }

            public void SetSmtpConnectionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                smtpConnection.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetSmtpConnectionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.smtpConnection);
            }

            /// <summary>
            /// Last member in the shared order: index 10 in GetSlot and the final read in
            /// CreateObject.
            /// </summary>
            public DtsxLiteral BodyFormat
            {
                get
                {
                    return bodyFormat.Value;
                }

                set
                {
                    bodyFormat.SetValue(value, this);
                }
            }

            public TBuilder GetBodyFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref bodyFormat);
            }

            public void SetBodyFormatBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                bodyFormat.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetBodyFormatSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.bodyFormat);
            }

            /// <summary>
            /// Produces the node. When there is an Origin, it goes through Copy, so the result is
            /// tracked with CopyTrackerToken; without one, it creates a fresh node through
            /// DtsxEmit.
            /// </summary>
            protected override DtsxSendMailTaskObjectData BuildImpl()
            {
                if (base.Origin != null)
                {
                    // Each optional member prefers the built result of its child builder and falls
                    // back to the stored value. Because every optional argument is wrapped in
                    // Option.New, Copy sees a supplied Option for all ten members and takes the
                    // Builder's state rather than the origin's. Only ToLine falls back to the
                    // origin, and only when toLine.GetValue() returns null.
                    return base.Origin.Copy(
                         toLine: toLine.GetValue(), fromLine: Option.New((fromLine.Builder as IBuilder<DtsxLiteral>)?.Build() ?? fromLine.Value), cCLine: Option.New((cCLine.Builder as IBuilder<DtsxLiteral>)?.Build() ?? cCLine.Value), bCCLine: Option.New((bCCLine.Builder as IBuilder<DtsxLiteral>)?.Build() ?? bCCLine.Value), subject: Option.New((subject.Builder as IBuilder<DtsxLiteral>)?.Build() ?? subject.Value), messageSource: Option.New((messageSource.Builder as IBuilder<DtsxLiteral>)?.Build() ?? messageSource.Value), messageSourceType: Option.New((messageSourceType.Builder as IBuilder<DtsxLiteral>)?.Build() ?? messageSourceType.Value), priority: Option.New((priority.Builder as IBuilder<DtsxLiteral>)?.Build() ?? priority.Value), fileAttachments: Option.New((fileAttachments.Builder as IBuilder<DtsxLiteral>)?.Build() ?? fileAttachments.Value), smtpConnection: Option.New((smtpConnection.Builder as IBuilder<DtsxLiteral>)?.Build() ?? smtpConnection.Value), bodyFormat: Option.New((bodyFormat.Builder as IBuilder<DtsxLiteral>)?.Build() ?? bodyFormat.Value), trackerTokenSource: CopyTrackerToken);
                }

                // An ArgumentNullException raised while the node is created is replaced by the
                // exception that GetMissingMemberException builds from it.
                try
                {
                    // Uses the same choice for each member as the Origin path, built child first
                    // and stored value second, but passes the values without wrapping them in
                    // Option.
                    return DtsxEmit.Instance.SendMailTaskObjectData(toLine: toLine.GetValue(), fromLine: (fromLine.Builder as IBuilder<DtsxLiteral>)?.Build() ?? fromLine.Value, cCLine: (cCLine.Builder as IBuilder<DtsxLiteral>)?.Build() ?? cCLine.Value, bCCLine: (bCCLine.Builder as IBuilder<DtsxLiteral>)?.Build() ?? bCCLine.Value, subject: (subject.Builder as IBuilder<DtsxLiteral>)?.Build() ?? subject.Value, messageSource: (messageSource.Builder as IBuilder<DtsxLiteral>)?.Build() ?? messageSource.Value, messageSourceType: (messageSourceType.Builder as IBuilder<DtsxLiteral>)?.Build() ?? messageSourceType.Value, priority: (priority.Builder as IBuilder<DtsxLiteral>)?.Build() ?? priority.Value, fileAttachments: (fileAttachments.Builder as IBuilder<DtsxLiteral>)?.Build() ?? fileAttachments.Value, smtpConnection: (smtpConnection.Builder as IBuilder<DtsxLiteral>)?.Build() ?? smtpConnection.Value, bodyFormat: (bodyFormat.Builder as IBuilder<DtsxLiteral>)?.Build() ?? bodyFormat.Value);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
