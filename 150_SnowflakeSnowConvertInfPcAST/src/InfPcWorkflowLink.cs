/*
 * An immutable syntax-tree node for a link between two workflow tasks. It holds a source and a
 * target task literal, an optional condition literal and a sequence of named dependency elements.
 * ReadFrom parses the node from an XML element's attributes and children and builds it through
 * InfPcEmit, and WriteTo writes the same shape back. The internal constructors check members for
 * null and then hand off to protected ones that only assign fields. GetSlot and the Serializer
 * both expose the four members in one fixed order, and the nested Builder turns mutable member
 * state into a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Xml;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Members are readonly and are assigned only in constructors, so Copy, Replace and Builder
    /// always produce a new node rather than changing this one.
    /// </summary>
    public class InfPcWorkflowLink: InfPcCompound, IEtlOrchestratorTaskLink
    {
        /// <summary>
        /// The <c>FromTask</c> member.
        /// </summary>
        public readonly InfPcLiteral FromTask;

        /// <summary>
        /// The <c>ToTask</c> member.
        /// </summary>
        public readonly InfPcLiteral ToTask;

        /// <summary>
        /// The <c>Condition</c> member.
        /// </summary>
        public readonly Option<InfPcLiteral> Condition;

        /// <summary>
        /// The <c>ExprMacroDependencies</c> member.
        /// </summary>
        public readonly Sequence<InfPcNamedElement> ExprMacroDependencies;

        public const string NodeName = "WorkflowLink";
        
        /// <summary>
        /// A null string form is turned into an empty string, so these accessors return text even
        /// when the literal's value has no string form.
        /// </summary>
        public string GetInitialTaskName() => FromTask.Value.AsString() ?? string.Empty;
        public string GetFinalTaskName() =>   ToTask.Value.AsString() ?? string.Empty;
        
        /// <summary>
        /// Reads a new instance from the specified reader.
        /// </summary>
        public static InfPcWorkflowLink ReadFrom(XmlReader reader)
        {
            // Each local stays null when its attribute is absent. A null condition is later mapped
            // to an empty option rather than treated as an error.
            InfPcLiteral fromTask = null;
            InfPcLiteral toTask = null;
            InfPcLiteral condition = null;

            // Attributes are visited by index. Each value is turned into a literal before its name
            // is checked, so any name other than the three accepted ones throws. For example,
            // FROMTASK="a" TOTASK="b" gives fromTask a, toTask b and no condition.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "FROMTASK": fromTask = value; break;
                    case "TOTASK": toTask = value; break;
                    case "CONDITION": condition = value; break;
                    default: throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }

            // Moves from the last attribute back to the element node, so that IsEmptyElement and
            // the Read calls below apply to the element itself.
            reader.MoveToElement();

            var exprMacroDependencies = new List<InfPcNamedElement>();

            // A self-closing element has no children and no end tag, so only the single Read after
            // this block runs.
            if (!reader.IsEmptyElement)
            {
                // Steps from the start tag onto the first child node.
                reader.Read();

                // Element children are left to InfPcNamedElement.ReadFrom. This loop advances the
                // reader itself only over non-element nodes such as whitespace, until the parent's
                // end tag is reached.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "EXPRMACRODEPENDENCY") exprMacroDependencies.Add(InfPcNamedElement.ReadFrom(reader));
                        else throw new InvalidOperationException("Unexpected element " + reader.Name);
                    }
                    else
                    {
                        reader.Read();
                    }
                }
            }

            // Consumes either the self-closing element or its end tag, so the reader moves past
            // this node for the caller.
            reader.Read();

            // A missing condition becomes the empty option before it reaches the emitter, and the
            // collected dependencies are passed as an array converted to a Sequence.
            return InfPcEmit.Instance.WorkflowLink(fromTask, toTask, (InfPcLiteral)(condition != null ? (Option<InfPcLiteral>)condition : Option<InfPcLiteral>.Empty), (Sequence<InfPcNamedElement>)exprMacroDependencies.ToArray());

        }
        
        /// <summary>
        /// Writes the node to the specified writer.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            // Attributes are written straight after the start element because XmlWriter accepts
            // attributes only before any child content.
            writer.WriteStartElement("WORKFLOWLINK");
            writer.WriteAttributeString("FROMTASK", FromTask.Value.AsString());
            writer.WriteAttributeString("TOTASK", ToTask.Value.AsString());

            // CONDITION is written only when a condition is present, so reading the output back
            // yields an empty option again.
            this.Condition.IfSome(val => writer.WriteAttributeString("CONDITION", val.Value.AsString()));
            
            foreach (var _value in ExprMacroDependencies)
            {
                // Each dependency is written under the one child name that ReadFrom accepts, so
                // the output parses back into the same members.
                _value.WriteAs(writer, "EXPRMACRODEPENDENCY");
            }
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// MemberValidation runs inside the argument list, before the chained constructor. It
        /// either throws or returns true, so fromTask passes through unchanged. The trailing 0
        /// selects the protected overload that assigns fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcWorkflowLink(InfPcLiteral fromTask, InfPcLiteral toTask, Option<InfPcLiteral> condition, Sequence<InfPcNamedElement> exprMacroDependencies)
            : this(MemberValidation(fromTask, toTask, exprMacroDependencies) ? fromTask : null, toTask, condition, exprMacroDependencies, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(InfPcLiteral fromTask, InfPcLiteral toTask, Sequence<InfPcNamedElement> exprMacroDependencies)
        {
            // Checks FromTask, then ToTask, then ExprMacroDependencies, and reports only the first
            // null it finds. Condition is an option and is not checked here.
            var paramName = fromTask == null ? "FromTask" : toTask == null ? "ToTask" : exprMacroDependencies == null ? "ExprMacroDependencies" : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "InfPcWorkflowLink must not contain null members.");
            return true;
        }
            
        /// <summary>
        /// Assigns fields without any null check. Serializer.CreateObject calls this overload
        /// directly, so deserialized nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowLink(InfPcLiteral fromTask, InfPcLiteral toTask, Option<InfPcLiteral> condition, Sequence<InfPcNamedElement> exprMacroDependencies, int __filler)
            : base(0)
        {
            this.FromTask = fromTask;
            this.ToTask = toTask;
            this.Condition = condition;
            this.ExprMacroDependencies = exprMacroDependencies;
        }
            
        /// <summary>
        /// Applies the same null validation as the overload above, but keeps the caller's location
        /// info for the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcWorkflowLink(InfPcLiteral fromTask, InfPcLiteral toTask, Option<InfPcLiteral> condition, Sequence<InfPcNamedElement> exprMacroDependencies, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fromTask, toTask, exprMacroDependencies) ? fromTask : null, toTask, condition, exprMacroDependencies)
        {
        }
            
        /// <summary>
        /// Passes false to the base for the flag that the overload below names isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowLink(ref LocationInfo locationInfo, InfPcLiteral fromTask, InfPcLiteral toTask, Option<InfPcLiteral> condition, Sequence<InfPcNamedElement> exprMacroDependencies)
            : base(ref locationInfo, false)
        {
            this.FromTask = fromTask;
            this.ToTask = toTask;
            this.Condition = condition;
            this.ExprMacroDependencies = exprMacroDependencies;
        }
            
        /// <summary>
        /// Leaves every member at its default value and passes the caller's error flag through to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowLink(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
            
        /// <summary>
        /// Builds an error node from raw text, leaving all four members at their default values.
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcWorkflowLink(Sequence<PlainAtom> text)
            : base(text)
        {
        }
            
        /// <summary>
        /// Builds an error node at a location, with isError true and all members left at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcWorkflowLink(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
            
        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowLink(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// The AST node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return InfPcConstants.WorkflowLink; } }

        /// <summary>
        /// Indexes 0 to 3 map to FromTask, ToTask, Condition and ExprMacroDependencies, matching
        /// SlotCount of 4. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.FromTask);
                case 1: return slot.Fill(this.ToTask);
                case 2: return this.Condition.Fill(ref slot);
                case 3: return this.ExprMacroDependencies.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Gets the factory that can be used to create instances of the <see cref="InfPcWorkflowLink"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<InfPcWorkflowLink, InfPcWorkflowLink.Builder> Factory { get { return factory ??= new NodeFactory(); } }

        /// <summary>
        /// Created on first access to Factory through the null-coalescing assignment and reused
        /// afterwards.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Creates a copy of the node, replacing the specified members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcWorkflowLink Copy(InfPcLiteral fromTask = null, InfPcLiteral toTask = null, Option<InfPcLiteral>? condition = default, Sequence<InfPcNamedElement> exprMacroDependencies = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's member. Condition is a nullable Option so that
            // passing Option.Empty explicitly clears the condition, while leaving it at default
            // keeps the current one.
            var copy = InfPcEmit.Instance.CreateWorkflowLink(fromTask ?? this.FromTask, toTask ?? this.ToTask, condition.HasValue ? condition.Value : this.Condition, exprMacroDependencies ?? this.ExprMacroDependencies);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each member through the replacer context and builds a fresh node from the
            // results, in the same member order as GetSlot.
            return InfPcEmit.Instance.CreateWorkflowLink(ctx.Apply<InfPcLiteral>(this.FromTask), ctx.Apply<InfPcLiteral>(this.ToTask), ctx.Apply<InfPcLiteral>(this.Condition), ctx.Apply<InfPcNamedElement>(this.ExprMacroDependencies));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcWorkflowLink, InfPcWorkflowLink.Builder>
        {
            protected override InfPcWorkflowLink CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcWorkflowLink(ref location);
            }
            
            protected override InfPcWorkflowLink CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcWorkflowLink(text);
            }
            
            public override InfPcWorkflowLink.Builder CreateBuilder(InfPcWorkflowLink node)
            {
                return new InfPcWorkflowLink.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcWorkflowLink>
        {
            /// <summary>
            /// Ties this serializer to the node's fixed key constant.
            /// </summary>
            public override long Key { get { return InfPcWorkflowLink.uniqueKey; } }

            protected override void WriteChildren(InfPcWorkflowLink node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject: FromTask, ToTask,
                // Condition, then dependencies.
                ctx.Write(node.FromTask);
                ctx.Write(node.ToTask);
                node.Condition.Serialize(ctx);
                node.ExprMacroDependencies.Serialize(ctx);
            }

            protected override InfPcWorkflowLink CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two ctx.Read calls and the Read
                // calls on Option and Sequence consume values in the order WriteChildren wrote
                // them.
                return new InfPcWorkflowLink((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Sequence<InfPcNamedElement>.Read(ctx), 0);
            }
        }

        const long uniqueKey = 639276723730930425L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcWorkflowLink>
        {
            /// <summary>
            /// Seeds the builder from an existing node. The condition member is set only when the
            /// origin has one, and is otherwise left unset.
            /// </summary>
            public Builder(InfPcWorkflowLink origin = null) : base(origin)
            {
                if (origin != null)
                {
                    fromTask.Value = origin.FromTask;
                    toTask.Value = origin.ToTask;
                    if (origin.Condition.HasValue)
                        condition.Value = origin.Condition.Value;
                    exprMacroDependencies = origin.ExprMacroDependencies;
                }
            }

            public override int TypeId { get { return InfPcConstants.WorkflowLink; } }
            private BaseBuilder.Member<InfPcLiteral> fromTask;
            /// <summary>
            /// Required members reject null through their setters. The Condition setter below
            /// accepts null because that member is optional.
            /// </summary>
            public InfPcLiteral FromTask { get { return this.fromTask.Value; } set { fromTask.SetValue(value ?? throw new ArgumentNullException("value", "FromTask value can't be null."), this); } }

            public TBuilder GetFromTaskBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref fromTask);

            public void SetFromTaskBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral => this.fromTask.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetFromTaskSlot() => BaseBuilder.CreateMemberProxy<InfPcWorkflowLink.Builder, InfPcLiteral>(this, (InfPcWorkflowLink.Builder builder) => ref builder.fromTask);

            private BaseBuilder.Member<InfPcLiteral> toTask;
            public InfPcLiteral ToTask { get { return this.toTask.Value; } set { toTask.SetValue(value ?? throw new ArgumentNullException("value", "ToTask value can't be null."), this); } }

            public TBuilder GetToTaskBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref toTask);

            public void SetToTaskBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral => this.toTask.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetToTaskSlot() => BaseBuilder.CreateMemberProxy<InfPcWorkflowLink.Builder, InfPcLiteral>(this, (InfPcWorkflowLink.Builder builder) => ref builder.toTask);

            private BaseBuilder.Member<InfPcLiteral> condition;
            public InfPcLiteral Condition { get { return this.condition.Value; } set { condition.SetValue(value, this); } }

            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref condition);

            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral => this.condition.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetConditionSlot() => BaseBuilder.CreateMemberProxy<InfPcWorkflowLink.Builder, InfPcLiteral>(this, (InfPcWorkflowLink.Builder builder) => ref builder.condition);

            private SequenceBuilder<InfPcNamedElement> exprMacroDependenciesBuilder;
            private Sequence<InfPcNamedElement> exprMacroDependencies;

            /// <summary>
            /// The sequence builder is created from the current sequence on first use. Setting
            /// ExprMacroDependencies discards it, so a stale builder cannot override the new value
            /// in BuildImpl.
            /// </summary>
            public SequenceBuilder<InfPcNamedElement> ExprMacroDependenciesBuilder { get { return exprMacroDependenciesBuilder ?? (exprMacroDependenciesBuilder = CreateSequenceBuilder(this.exprMacroDependencies)); } }
            public Sequence<InfPcNamedElement> ExprMacroDependencies
            {
                get { return this.exprMacroDependencies; }
                set
                {
                    this.exprMacroDependencies = value;
                    SetModified();
                    this.exprMacroDependenciesBuilder = null;
                }
            }

            protected override InfPcWorkflowLink BuildImpl()
            {
                // With an origin, the node is built through Copy. Member values still null fall
                // back to the origin's members. The condition is wrapped in a non-null nullable,
                // so Copy always takes the builder's condition rather than the origin's.
                if (((object) this.Origin) != null)
                {
                    return this.Origin.Copy(fromTask.GetValue(), toTask.GetValue(), Option.New(condition.Builder?.Build() ?? condition.Value), ((BaseBuilder<Sequence<InfPcNamedElement>>)exprMacroDependenciesBuilder)?.Build() ?? this.exprMacroDependencies, trackerTokenSource: this.CopyTrackerToken);
                }
                // Without an origin, the node is built through the emitter. A required member that
                // was never set surfaces there as an ArgumentNullException.
                try
                {
                    return InfPcEmit.Instance.WorkflowLink(fromTask.GetValue(), toTask.GetValue(), condition.Builder?.Build() ?? condition.Value, ((BaseBuilder<Sequence<InfPcNamedElement>>)exprMacroDependenciesBuilder)?.Build() ?? this.exprMacroDependencies);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts the null-argument failure into the builder's missing-member
                    // exception, for example when FromTask was never assigned.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
