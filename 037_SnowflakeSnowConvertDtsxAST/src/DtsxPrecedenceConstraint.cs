#pragma warning disable 108
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// An immutable node whose From and To literals let the orchestration layer read it as a link
    /// between two tasks, through IEtlOrchestratorTaskLink.
    /// </summary>
    public class DtsxPrecedenceConstraint : DtsxCompound, IEtlOrchestratorTaskLink
    {
        /// <summary>
        /// The element name that WriteTo emits for this node.
        /// </summary>
        public const string NodeName = "PrecedenceConstraint";
        /// <summary>
        /// Returned by Serializer.Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723910327271L;
        /// <summary>
        /// Holds the child PropertyExpression nodes; it is empty, not null, when the element has no
        /// such children.
        /// </summary>
        public readonly Sequence<DtsxPropertyExpression> PropertyExpression;
        /// <summary>
        /// This and the other Option members are the optional attributes, and each is empty when
        /// its attribute was absent.
        /// </summary>
        public readonly Option<DtsxLiteral> Description;
        /// <summary>
        /// DTSID, CreationName, From, To and RefId are required: MemberValidation and the Builder
        /// setters reject null for them.
        /// </summary>
        public readonly DtsxLiteral DTSID;
        public readonly DtsxLiteral CreationName;
        public readonly Option<DtsxLiteral> ObjectName;
        public readonly Option<DtsxLiteral> Value;
        public readonly Option<DtsxLiteral> EvalOp;
        public readonly Option<DtsxLiteral> LogicalAnd;
        public readonly Option<DtsxLiteral> Expression;
        /// <summary>
        /// From is read by GetInitialTaskName and To by GetFinalTaskName.
        /// </summary>
        public readonly DtsxLiteral From;
        public readonly DtsxLiteral To;
        public readonly DtsxLiteral RefId;
        /// <summary>
        /// Runs MemberValidation inside the constructor-initializer argument, so the null check
        /// happens before the base constructor runs. MemberValidation either throws or returns
        /// true, so the conditional always forwards propertyExpression. The trailing 0 selects the
        /// __filler overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal DtsxPrecedenceConstraint(Sequence<DtsxPropertyExpression> propertyExpression, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> value, Option<DtsxLiteral> evalOp, Option<DtsxLiteral> logicalAnd, Option<DtsxLiteral> expression, DtsxLiteral from, DtsxLiteral to, DtsxLiteral refId)
          : this(MemberValidation(propertyExpression, dTSID, creationName, from, to, refId)
                ? propertyExpression
                : null
            , description
            , dTSID
            , creationName
            , objectName
            , value
            , evalOp
            , logicalAnd
            , expression
            , from
            , to
            , refId
            , 0)
        {
        }

        /// <summary>
        /// Reports only the first null required member, checking them in declaration order. For
        /// example, if both dTSID and to are null, the exception names "DTSID". The Option members
        /// are not checked, since an absent optional is represented by the Option itself.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(Sequence<DtsxPropertyExpression> propertyExpression, DtsxLiteral dTSID, DtsxLiteral creationName, DtsxLiteral from, DtsxLiteral to, DtsxLiteral refId)
        {
            string fieldName = null;
            if (propertyExpression == null) fieldName = "PropertyExpression";
            else if (dTSID == null) fieldName = "DTSID";
            else if (creationName == null) fieldName = "CreationName";
            else if (from == null) fieldName = "From";
            else if (to == null) fieldName = "To";
            else if (refId == null) fieldName = "RefId";

            // ArgumentNullException takes the member name as its parameter name, which tells the
            // caller which member was missing.
            if (fieldName != null)
                throw new ArgumentNullException(fieldName, "DtsxPrecedenceConstraint must not contain null members.");

            // Returns a bool only so that the check can sit inside a conditional expression in a
            // constructor initializer.
            return true;
        }

        /// <summary>
        /// The int parameter exists only to give this overload a distinct signature from the
        /// validating one. It assigns the members without any null check, and
        /// Serializer.CreateObject reaches the node through this path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected DtsxPrecedenceConstraint(Sequence<DtsxPropertyExpression> propertyExpression, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> value, Option<DtsxLiteral> evalOp, Option<DtsxLiteral> logicalAnd, Option<DtsxLiteral> expression, DtsxLiteral from, DtsxLiteral to, DtsxLiteral refId, int __filler)
          : base(0)
        {
            this.PropertyExpression = propertyExpression;
            this.Description = description;
            this.DTSID = dTSID;
            this.CreationName = creationName;
            this.ObjectName = objectName;
            this.Value = value;
            this.EvalOp = evalOp;
            this.LogicalAnd = logicalAnd;
            this.Expression = expression;
            this.From = from;
            this.To = to;
            this.RefId = refId;
        }

        /// <summary>
        /// Does the same validation as the first constructor, but also passes source-location
        /// information down to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal DtsxPrecedenceConstraint(Sequence<DtsxPropertyExpression> propertyExpression, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> value, Option<DtsxLiteral> evalOp, Option<DtsxLiteral> logicalAnd, Option<DtsxLiteral> expression, DtsxLiteral from, DtsxLiteral to, DtsxLiteral refId, ref LocationInfo locationInfo)
          : this(
                ref locationInfo
                , MemberValidation(propertyExpression, dTSID, creationName, from, to, refId)
                    ? propertyExpression
                    : null
                , description
                , dTSID
                , creationName
                , objectName
                , value
                , evalOp
                , logicalAnd
                , expression
                , from
                , to
                , refId
            )
        {
        }

        /// <summary>
        /// Passes false as the base's flag; the error-node constructors below pass true, so this
        /// overload builds a normal, non-error node that carries location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected DtsxPrecedenceConstraint(ref LocationInfo locationInfo, Sequence<DtsxPropertyExpression> propertyExpression, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> value, Option<DtsxLiteral> evalOp, Option<DtsxLiteral> logicalAnd, Option<DtsxLiteral> expression, DtsxLiteral from, DtsxLiteral to, DtsxLiteral refId)
          : base(ref locationInfo, false)
        {
            this.PropertyExpression = propertyExpression;
            this.Description = description;
            this.DTSID = dTSID;
            this.CreationName = creationName;
            this.ObjectName = objectName;
            this.Value = value;
            this.EvalOp = evalOp;
            this.LogicalAnd = logicalAnd;
            this.Expression = expression;
            this.From = from;
            this.To = to;
            this.RefId = refId;
        }

        /// <summary>
        /// Assigns no members, so every member field of a node built here stays at its default of
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected DtsxPrecedenceConstraint(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; the member fields stay
        /// unassigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal DtsxPrecedenceConstraint(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node that carries only a location; it passes true
        /// as the base's flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal DtsxPrecedenceConstraint(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom and leaves the member fields unassigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected DtsxPrecedenceConstraint(PlainAtom node)
          : base(node)
        {
        }

        /// <summary>
        /// Identifies the node kind; Builder.TypeId returns the same constant, which keeps built
        /// nodes and builders in agreement.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.PrecedenceConstraint;
            }
        }

        /// <summary>
        /// Maps a slot index to a member, in the same order as the constructors and the Serializer.
        /// Option members fill the slot through their own Fill, and required literals go through
        /// slot.Fill. For example, index 9 gives From and index 11 gives RefId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return PropertyExpression.Fill(ref slot);
                case 1:
                    return Description.Fill(ref slot);
                case 2:
                    return slot.Fill(DTSID);
                case 3:
                    return slot.Fill(CreationName);
                case 4:
                    return ObjectName.Fill(ref slot);
                case 5:
                    return Value.Fill(ref slot);
                case 6:
                    return EvalOp.Fill(ref slot);
                case 7:
                    return LogicalAnd.Fill(ref slot);
                case 8:
                    return Expression.Fill(ref slot);
                case 9:
                    return slot.Fill(From);
                case 10:
                    return slot.Fill(To);
                case 11:
                    return slot.Fill(RefId);
                default:
                    // Any index outside 0 to 11 is rejected, which matches SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 12; }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Factory<DtsxPrecedenceConstraint, Builder> Factory
        {
            get
            {
                if (factory == null)
                {
                    factory
                        = new NodeFactory();
                }

                return factory;
            }
        }

        /// <summary>
        /// An argument left null keeps this node's current member. For the Option parameters, a
        /// supplied value's Value replaces the current Option. For example, Copy(to: x) yields a
        /// node that is equal except for To. TrackCopy then records the new node as a copy of this
        /// one, using the given token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public DtsxPrecedenceConstraint Copy(Sequence<DtsxPropertyExpression> propertyExpression = null, Option<DtsxLiteral>? description = null, DtsxLiteral dTSID = null, DtsxLiteral creationName = null, Option<DtsxLiteral>? objectName = null, Option<DtsxLiteral>? value = null, Option<DtsxLiteral>? evalOp = null, Option<DtsxLiteral>? logicalAnd = null, Option<DtsxLiteral>? expression = null, DtsxLiteral from = null, DtsxLiteral to = null, DtsxLiteral refId = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Goes through DtsxEmit.Instance.CreatePrecedenceConstraint rather than a constructor,
            // so the node is created the same way as elsewhere in this file.
            DtsxPrecedenceConstraint node1 = DtsxEmit.Instance.CreatePrecedenceConstraint(propertyExpression ?? this.PropertyExpression, description != null ? description.Value : this.Description, dTSID ?? this.DTSID, creationName ?? this.CreationName, objectName != null ? objectName.Value : this.ObjectName, value != null ? value.Value : this.Value, evalOp != null ? evalOp.Value : this.EvalOp, logicalAnd != null ? logicalAnd.Value : this.LogicalAnd, expression != null ? expression.Value : this.Expression, from ?? this.From, to ?? this.To, refId ?? this.RefId);
            // Called only after the new node exists, so that the tracker links this node to the
            // finished copy.
            this.TrackCopy(node1, trackerTokenSource);
            return node1;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to every member, in slot order, and rebuilds the node from the
            // results; members the context leaves alone carry over.
            return DtsxEmit.Instance.CreatePrecedenceConstraint(ctx.Apply(this.PropertyExpression), ctx.Apply(this.Description), ctx.Apply(this.DTSID), ctx.Apply(this.CreationName), ctx.Apply(this.ObjectName), ctx.Apply(this.Value), ctx.Apply(this.EvalOp), ctx.Apply(this.LogicalAnd), ctx.Apply(this.Expression), ctx.Apply(this.From), ctx.Apply(this.To), ctx.Apply(this.RefId));
        }

        /// <summary>
        /// Builds a node from a DTSX element. A missing required attribute throws ArgumentException
        /// naming it, and they are checked in the order DTSID, CreationName, From, To, refId. A
        /// missing optional attribute leaves that member null. An attribute that is present but
        /// empty still yields a literal.
        /// </summary>
        public static DtsxPrecedenceConstraint ReadFrom(XElement element)
        {
            // Child PropertyExpression elements are looked up in the Utils.Dts namespace, as the
            // attributes are. An element with no such children gives an empty array.
            var propertyExpression = element.Elements(Utils.Dts + "PropertyExpression")
                .Select(DtsxPropertyExpression.ReadFrom)
                .ToArray();

            // The type pattern fails when the attribute is absent, which gives null instead of a
            // literal; the other optional attributes follow the same pattern.
            var description = element.Attribute(Utils.Dts + "Description") is XAttribute descriptionAttr
                ? descriptionAttr.Let(a =>
                    DtsxEmit.Instance.LiteralString(a.Value)
                )
                : null;

            // The null-conditional yields null for a missing attribute, and the ?? then throws, so
            // a required attribute can never reach the node as null.
            var dTSID = element.Attribute(Utils.Dts + "DTSID")?.Let
            (a =>
                DtsxEmit.Instance.LiteralString(a.Value)
            ) ?? throw new ArgumentException("DTSID attribute is required");

            var creationName = element.Attribute(Utils.Dts + "CreationName")?.Let
            (a =>
                DtsxEmit.Instance.LiteralString(a.Value)
            ) ?? throw new ArgumentException("CreationName attribute is required");

            var objectName = element.Attribute(Utils.Dts + "ObjectName") is XAttribute objectNameAttr
                ? objectNameAttr.Let(a =>
                    DtsxEmit.Instance.LiteralString(a.Value)
                )
                : null;

            var value = element.Attribute(Utils.Dts + "Value") is XAttribute valueAttr
                ? valueAttr.Let(a =>
                    DtsxEmit.Instance.LiteralString(a.Value)
                )
                : null;

            var evalOp = element.Attribute(Utils.Dts + "EvalOp") is XAttribute evalOpAttr
                ? evalOpAttr.Let(a =>
                    DtsxEmit.Instance.LiteralString(a.Value)
                )
                : null;

            var logicalAnd = element.Attribute(Utils.Dts + "LogicalAnd") is XAttribute logicalAndAttr
                ? logicalAndAttr.Let(a =>
                    DtsxEmit.Instance.LiteralString(a.Value)
                )
                : null;

            var expression = element.Attribute(Utils.Dts + "Expression") is XAttribute expressionAttr
                ? expressionAttr.Let(a =>
                    DtsxEmit.Instance.LiteralString(a.Value)
                )
                : null;

            var from = element.Attribute(Utils.Dts + "From")?.Let
            (a =>
                DtsxEmit.Instance.LiteralString(a.Value)
            ) ?? throw new ArgumentException("From attribute is required");

            var to = element.Attribute(Utils.Dts + "To")?.Let
            (a =>
                DtsxEmit.Instance.LiteralString(a.Value)
            ) ?? throw new ArgumentException("To attribute is required");

            // The attribute is spelled "refId" with a lower-case r, the same spelling WriteTo
            // uses.
            var refId = element.Attribute(Utils.Dts + "refId")?.Let
            (a =>
                DtsxEmit.Instance.LiteralString(a.Value)
            ) ?? throw new ArgumentException("refId attribute is required");

            // This factory takes the required members first, then the child sequence, then the
            // optionals, which is a different order from the constructors and slots.
            return DtsxEmit.Instance.PrecedenceConstraint(dTSID, creationName, from, to, refId, propertyExpression, description, objectName, value, evalOp, logicalAnd, expression);
        }

        /// <summary>
        /// Writes the element with its attributes in a fixed order, leaving out any optional
        /// attribute that has no value, and then writes the PropertyExpression children. Names are
        /// written without a namespace prefix.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement(NodeName);
            // IfSome runs the lambda only when the Option has a value, so absent optional members
            // produce no attribute at all.
            this.Description.IfSome(desc => writer.WriteAttributeString("Description", desc.Value.AsString()));
            // Required members are written without a check, because validated construction
            // guarantees that they are not null.
            writer.WriteAttributeString("DTSID", this.DTSID.Value.AsString());
            writer.WriteAttributeString("CreationName", this.CreationName.Value.AsString());
            this.ObjectName.IfSome(name => writer.WriteAttributeString("ObjectName", name.Value.AsString()));
            this.Value.IfSome(val => writer.WriteAttributeString("Value", val.Value.AsString()));
            this.EvalOp.IfSome(evalOp => writer.WriteAttributeString("EvalOp", evalOp.Value.AsString()));
            this.LogicalAnd.IfSome(logicalAnd => writer.WriteAttributeString("LogicalAnd", logicalAnd.Value.AsString()));
            this.Expression.IfSome(expr => writer.WriteAttributeString("Expression", expr.Value.AsString()));
            writer.WriteAttributeString("From", this.From.Value.AsString());
            writer.WriteAttributeString("To", this.To.Value.AsString());
            writer.WriteAttributeString("refId", this.RefId.Value.AsString());
            // The children must come after every attribute, because XmlWriter cannot add
            // attributes to an element once its content has started.
            foreach (var child in this.PropertyExpression)
            {
                child.WriteTo(writer);
            }
            // Closes the element opened by WriteStartElement and completes this node's output.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the From literal's text, with null mapped to an empty string, so callers always
        /// get a string.
        /// </summary>
        public string GetInitialTaskName()
        {
            return this.From.Value.AsString() ?? string.Empty;
        }

        /// <summary>
        /// Returns the To literal's text, with null mapped to an empty string in the same way.
        /// </summary>
        public string GetFinalTaskName()
        {
            return this.To.Value.AsString() ?? string.Empty;
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, which lets the serialization framework
        /// find it. It writes the members in slot order and reads them back in that same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxPrecedenceConstraint>
        {
            public override long Key
            {
                // Gives the framework this node type's key, so that it can pick this serializer.
                get { return uniqueKey; }
            }

            /// <summary>
            /// The order of the writes here must match the order of the reads in CreateObject
            /// exactly; otherwise each value would be read into the wrong member.
            /// </summary>
            protected override void WriteChildren(DtsxPrecedenceConstraint node, SerializerContext ctx)
            {
                node.PropertyExpression.Serialize(ctx);
                node.Description.Serialize(ctx);
                ctx.Write(node.DTSID);
                ctx.Write(node.CreationName);
                node.ObjectName.Serialize(ctx);
                node.Value.Serialize(ctx);
                node.EvalOp.Serialize(ctx);
                node.LogicalAnd.Serialize(ctx);
                node.Expression.Serialize(ctx);
                ctx.Write(node.From);
                ctx.Write(node.To);
                ctx.Write(node.RefId);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the Read calls consume values in the order
            /// WriteChildren wrote them. The final 0 selects the constructor that does not
            /// validate.
            /// </summary>
            protected override DtsxPrecedenceConstraint CreateObject(SerializerContext ctx)
            {
                return new DtsxPrecedenceConstraint(Sequence<DtsxPropertyExpression>.Read(ctx), Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Supplies error nodes and builders for this node type, and is reached through the static
        /// Factory property.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Factory<DtsxPrecedenceConstraint, Builder>
        {
            protected override DtsxPrecedenceConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxPrecedenceConstraint(ref location);
            }

            protected override DtsxPrecedenceConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxPrecedenceConstraint(text);
            }

            /// <summary>
            /// Starts a builder from an existing node, so that BuildImpl later produces a copy of
            /// it.
            /// </summary>
            public override Builder CreateBuilder(DtsxPrecedenceConstraint node) => new Builder(node);
        }

        /// <summary>
        /// An editable form of the node. Each member is held either as a value or as a nested
        /// builder, and BuildImpl combines them into a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : CompoundBuilder<DtsxPrecedenceConstraint>
        {
            /// <summary>
            /// Holds the sequence that was set directly; the builder field below it, once created,
            /// takes priority in BuildImpl.
            /// </summary>
            Sequence<DtsxPropertyExpression> propertyExpression;
            SequenceBuilder<DtsxPropertyExpression> propertyExpressionBuilder;
            /// <summary>
            /// Each Member field can hold either a value or a nested builder for one member.
            /// </summary>
            BaseBuilder.Member<DtsxLiteral> description;
            BaseBuilder.Member<DtsxLiteral> dTSID;
            BaseBuilder.Member<DtsxLiteral> creationName;
            BaseBuilder.Member<DtsxLiteral> objectName;
            BaseBuilder.Member<DtsxLiteral> value;
            BaseBuilder.Member<DtsxLiteral> evalOp;
            BaseBuilder.Member<DtsxLiteral> logicalAnd;
            BaseBuilder.Member<DtsxLiteral> expression;
            BaseBuilder.Member<DtsxLiteral> from;
            BaseBuilder.Member<DtsxLiteral> to;
            BaseBuilder.Member<DtsxLiteral> refId;
            public Builder(DtsxPrecedenceConstraint origin = null)
              : base(origin)
            {
                // Optional members are copied only when the origin has a value, so absent ones
                // stay at their defaults; required members are always copied.
                if (origin != null)
                {
                    this.propertyExpression = origin.PropertyExpression;
                    if (origin.Description.HasValue)
                        this.description.Value = origin.Description.Value;
                    this.dTSID.Value = origin.DTSID;
                    this.creationName.Value = origin.CreationName;
                    if (origin.ObjectName.HasValue)
                        this.objectName.Value = origin.ObjectName.Value;
                    if (origin.Value.HasValue)
                        this.value.Value = origin.Value.Value;
                    if (origin.EvalOp.HasValue)
                        this.evalOp.Value = origin.EvalOp.Value;
                    if (origin.LogicalAnd.HasValue)
                        this.logicalAnd.Value = origin.LogicalAnd.Value;
                    if (origin.Expression.HasValue)
                        this.expression.Value = origin.Expression.Value;
                    this.from.Value = origin.From;
                    this.to.Value = origin.To;
                    this.refId.Value = origin.RefId;
                }
            }

            public override int TypeId
            {
                get
                {
                    // Uses the same constant as the node's AstType.
                    return DtsxConstants.PrecedenceConstraint;
                }
            }

            /// <summary>
            /// Created on first use from the current sequence and cached after that; BuildImpl uses
            /// its result in place of the raw sequence.
            /// </summary>
            public SequenceBuilder<DtsxPropertyExpression> PropertyExpressionBuilder
            {
                get
                {
                    return propertyExpressionBuilder ?? (propertyExpressionBuilder = (SequenceBuilder<DtsxPropertyExpression>)base.CreateSequenceBuilder(this.propertyExpression));
                }
            }

            public Sequence<DtsxPropertyExpression> PropertyExpression
            {
                get
                {
                    return this.propertyExpression;
                }

                // Clearing the cached builder makes the next build use the newly set sequence, not
                // a builder made from the old one.
                set
                {
                    this.propertyExpression = value;
                    // Marks the builder as changed, in the same way the member setters do through
                    // SetValue.
                    this.SetModified();
                    this.propertyExpressionBuilder = null;
                }
            }

            public DtsxLiteral Description
            {
                get
                {
                    return this.description.Value;
                }

                // Accepts null because Description is optional; the setters for the required
                // members reject null.
                set
                {
                    this.description.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets or creates a nested builder for this member through the given factory;
            /// BuildImpl builds that builder in place of the stored value.
            /// </summary>
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.description);
            }

            /// <summary>
            /// Installs an outside builder for the member, and BuildImpl prefers it over the stored
            /// value.
            /// </summary>
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.description.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound by reference to the description field, so that edits made
            /// through it change this builder.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy(this, b => ref b.description);
            }

            public DtsxLiteral DTSID
            {
                get
                {
                    return this.dTSID.Value;
                }

                // Rejects null at once, rather than waiting for BuildImpl to find the missing
                // member.
                set
                {
                    this.dTSID.SetValue(value ?? throw new System.ArgumentNullException("value", "DTSID value can't be null."), this);
                }
            }

            /// <summary>
            /// Works like GetDescriptionBuilder, but for the required DTSID member.
            /// </summary>
            public TBuilder GetDTSIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.dTSID);
            }

            public void SetDTSIDBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.dTSID.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDTSIDSlot()
            {
                return CreateMemberProxy(this, b => ref b.dTSID);
            }

            public DtsxLiteral CreationName
            {
                get
                {
                    return this.creationName.Value;
                }

                // CreationName is required, so its setter also throws on null.
                set
                {
                    this.creationName.SetValue(value ?? throw new System.ArgumentNullException("value", "CreationName value can't be null."), this);
                }
            }

            public TBuilder GetCreationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.creationName);
            }

            public void SetCreationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.creationName.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetCreationNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.creationName);
            }

            public DtsxLiteral ObjectName
            {
                get
                {
                    return this.objectName.Value;
                }

                // ObjectName is optional, so null is accepted here.
                set
                {
                    this.objectName.SetValue(value, this);
                }
            }

            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.objectName);
            }

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.objectName.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetObjectNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.objectName);
            }

            public DtsxLiteral Value
            {
                get
                {
                    return this.value.Value;
                }

                // The parameter named value is the setter's implicit one; this.value is the
                // builder's field for the Value attribute.
                set
                {
                    this.value.SetValue(value, this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.value.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetValueSlot()
            {
                return CreateMemberProxy(this, b => ref b.value);
            }

            public DtsxLiteral EvalOp
            {
                get
                {
                    return this.evalOp.Value;
                }

                // EvalOp is optional, so null is accepted here.
                set
                {
                    this.evalOp.SetValue(value, this);
                }
            }

            public TBuilder GetEvalOpBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.evalOp);
            }

            public void SetEvalOpBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.evalOp.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetEvalOpSlot()
            {
                return CreateMemberProxy(this, b => ref b.evalOp);
            }

            public DtsxLiteral LogicalAnd
            {
                get
                {
                    return this.logicalAnd.Value;
                }

                // LogicalAnd is optional, so null is accepted here.
                set
                {
                    this.logicalAnd.SetValue(value, this);
                }
            }

            public TBuilder GetLogicalAndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.logicalAnd);
            }

            public void SetLogicalAndBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.logicalAnd.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetLogicalAndSlot()
            {
                return CreateMemberProxy(this, b => ref b.logicalAnd);
            }

            public DtsxLiteral Expression
            {
                get
                {
                    return this.expression.Value;
                }

                // Expression is optional, so null is accepted here.
                set
                {
                    this.expression.SetValue(value, this);
                }
            }

            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.expression.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetExpressionSlot()
            {
                return CreateMemberProxy(this, b => ref b.expression);
            }

            public DtsxLiteral From
            {
                get
                {
                    return this.from.Value;
                }

                // From is required, so its setter throws on null; it is the value
                // GetInitialTaskName later reads.
                set
                {
                    this.from.SetValue(value ?? throw new System.ArgumentNullException("value", "From value can't be null."), this);
                }
            }

            public TBuilder GetFromBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.from);
            }

            public void SetFromBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.from.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetFromSlot()
            {
                return CreateMemberProxy(this, b => ref b.from);
            }

            public DtsxLiteral To
            {
                get
                {
                    return this.to.Value;
                }

                // To is required, so its setter throws on null; it is the value GetFinalTaskName
                // later reads.
                set
                {
                    this.to.SetValue(value ?? throw new System.ArgumentNullException("value", "To value can't be null."), this);
                }
            }

            public TBuilder GetToBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.to);
            }

            public void SetToBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.to.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetToSlot()
            {
                return CreateMemberProxy(this, b => ref b.to);
            }

            public DtsxLiteral RefId
            {
                get
                {
                    return this.refId.Value;
                }

                // RefId is required, so its setter throws on null.
                set
                {
                    this.refId.SetValue(value ?? throw new System.ArgumentNullException("value", "RefId value can't be null."), this);
                }
            }

            public TBuilder GetRefIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.refId);
            }

            public void SetRefIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.refId.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetRefIdSlot()
            {
                return CreateMemberProxy(this, b => ref b.refId);
            }

            /// <summary>
            /// For each member, a nested builder's output takes priority over the stored value.
            /// With an origin, the node is rebuilt through Copy together with the copy-tracker
            /// token. Without one, a new node is created through DtsxEmit.
            /// </summary>
            protected override DtsxPrecedenceConstraint BuildImpl()
            {
                if (base.Origin != null)
                {
                    // The optional results are wrapped with Option.New to fit Copy's Option
                    // parameters. Passing CopyTrackerToken lets Copy record that the result
                    // derives from the origin.
                    return base.Origin.Copy((propertyExpressionBuilder?.Build() ?? this.propertyExpression), Option.New(description.Builder?.Build() ?? description.Value), dTSID.GetValue(), creationName.GetValue(), Option.New(objectName.Builder?.Build() ?? objectName.Value), Option.New(value.Builder?.Build() ?? value.Value), Option.New(evalOp.Builder?.Build() ?? evalOp.Value), Option.New(logicalAnd.Builder?.Build() ?? logicalAnd.Value), Option.New(expression.Builder?.Build() ?? expression.Value), from.GetValue(), to.GetValue(), refId.GetValue(), base.CopyTrackerToken);
                }

                // Without an origin, the required members may never have been set, so their
                // absence has to be caught here.
                try
                {
                    return DtsxEmit.Instance.PrecedenceConstraint(dTSID.GetValue(), creationName.GetValue(), from.GetValue(), to.GetValue(), refId.GetValue(), (propertyExpressionBuilder?.Build() ?? this.propertyExpression), description.Builder?.Build() ?? description.Value, objectName.Builder?.Build() ?? objectName.Value, value.Builder?.Build() ?? value.Value, evalOp.Builder?.Build() ?? evalOp.Value, logicalAnd.Builder?.Build() ?? logicalAnd.Value, expression.Builder?.Build() ?? expression.Value);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns a null-argument failure into the builder's own missing-member
                    // exception, which is raised in place of the raw ArgumentNullException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
