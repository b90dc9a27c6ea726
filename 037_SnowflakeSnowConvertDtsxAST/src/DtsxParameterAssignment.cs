/*
 * Models a parameter assignment as an immutable tree node with two literal children, the parameter
 * name and the bound variable or parameter name. ReadFrom takes both from same-named child
 * elements of an XML element, and WriteTo writes them back in that shape under a
 * ParameterAssignment element, so the two round-trip. The validating constructors reject a null
 * child, while the serializer and error-node paths build nodes without that check. The nested
 * Builder, when started from an existing node, builds through Copy, where a null member falls back
 * to that node's value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using System.ComponentModel.Composition;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Dtsx.AST {
    /// <summary>
    /// Both fields are readonly, and Copy passes them on as they are rather than copying them, so
    /// nodes derived from this one can share the same literal instances.
    /// </summary>
    public class DtsxParameterAssignment : DtsxCompound
    {
        public readonly DtsxLiteral ParameterName;
        public readonly DtsxLiteral BindedVariableOrParameterName;
        public const string NodeName = "ParameterAssignment";
        private static DtsxParameterAssignment.NodeFactory factory;
        private const long uniqueKey = 639276723910185049L;
        public static DtsxParameterAssignment ReadFrom(XElement element)
        {
            // XElement.Element returns null for a missing child, so an absent ParameterName or
            // BindedVariableOrParameterName element makes .Value throw NullReferenceException; an
            // empty element yields an empty literal.
            var elementParameterName = DtsxEmit.Instance.Literal(element.Element("ParameterName").Value);
            var elementBindedVariableOrParameterName = DtsxEmit.Instance.Literal(element.Element("BindedVariableOrParameterName").Value);
            return DtsxEmit.Instance.ParameterAssignment(elementParameterName,
                           elementBindedVariableOrParameterName);
        }
        public override void WriteTo(XmlWriter writer)
        {
            // ReadFrom looks both children up by name, so it reads this output back regardless of
            // child order.
            writer.WriteStartElement(DtsxParameterAssignment.NodeName);
            writer.WriteStartElement("ParameterName");
            writer.WriteValue(this.ParameterName.Value.AsString());
            writer.WriteEndElement();
            writer.WriteStartElement("BindedVariableOrParameterName");
            writer.WriteValue(this.BindedVariableOrParameterName.Value.AsString());
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        /// <summary>
        /// Validation runs in the initializer so that a null member throws before the chained
        /// constructor stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal DtsxParameterAssignment(DtsxLiteral parameterName, DtsxLiteral bindedVariableOrParameterName) : 
                this(MemberValidation(parameterName, bindedVariableOrParameterName) ? parameterName : default(DtsxLiteral), bindedVariableOrParameterName, 0)
        {
        }
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(DtsxLiteral parameterName, DtsxLiteral bindedVariableOrParameterName)
        {
            // ParameterName is checked first, so when both are null the exception names
            // ParameterName.
            string paramName = (parameterName is null)? "ParameterName" : (bindedVariableOrParameterName is null)? "BindedVariableOrParameterName" : null;
            if ((!(paramName is null)))
            {
                throw new ArgumentNullException(paramName, "DtsxParameterAssignment must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int only selects this overload; it stores both members unchecked and is the
        /// constructor the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected DtsxParameterAssignment(DtsxLiteral parameterName, DtsxLiteral bindedVariableOrParameterName, int __filler) : 
                base(0)
        {
            this.ParameterName = parameterName;
            this.BindedVariableOrParameterName = bindedVariableOrParameterName;
        }
        /// <summary>
        /// Same checks as the two-argument constructor, with the source location kept and the node
        /// marked as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal DtsxParameterAssignment(DtsxLiteral parameterName, DtsxLiteral bindedVariableOrParameterName, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(parameterName, bindedVariableOrParameterName) ? parameterName : default(DtsxLiteral), bindedVariableOrParameterName)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected DtsxParameterAssignment(ref LocationInfo locationInfo, DtsxLiteral parameterName, DtsxLiteral bindedVariableOrParameterName) : 
                base(ref locationInfo, false)
        {
            this.ParameterName = parameterName;
            this.BindedVariableOrParameterName = bindedVariableOrParameterName;
        }
        /// <summary>
        /// The error constructors leave both members null; NodeFactory creates its error nodes with
        /// the location-only and text-only forms.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected DtsxParameterAssignment(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected internal DtsxParameterAssignment(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected internal DtsxParameterAssignment(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected DtsxParameterAssignment(PlainAtom node) : 
                base(node)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.ParameterAssignment;
            }
        }
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is ParameterName and slot 1 is BindedVariableOrParameterName, in line with
            // SlotCount of 2; any other index throws ArgumentException.
            if ((index == 0))
            {
                return slot.Fill(this.ParameterName);
            }
            if ((index == 1))
            {
                return slot.Fill(this.BindedVariableOrParameterName);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        [ExcludeFromCodeCoverage()]
        public static Factory<DtsxParameterAssignment, DtsxParameterAssignment.Builder> Factory
        {
            get
            {
                // The factory is created on first access and the same instance is returned
                // afterwards.
                return factory ?? (factory = new DtsxParameterAssignment.NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage()]
        public DtsxParameterAssignment Copy(DtsxLiteral parameterName = default(DtsxLiteral), DtsxLiteral bindedVariableOrParameterName = default(DtsxLiteral), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // A null argument keeps this node's member, so Copy(parameterName: x) gives a node
            // with x and the same bound-name literal instance as before; Copy therefore cannot
            // clear a member.
            DtsxParameterAssignment result = DtsxEmit.Instance.CreateParameterAssignment(parameterName ?? this.ParameterName, bindedVariableOrParameterName ?? this.BindedVariableOrParameterName);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to each child in slot order, and a new node is built from
            // both results.
            return DtsxEmit.Instance.CreateParameterAssignment(ctx.Apply(this.ParameterName), ctx.Apply(this.BindedVariableOrParameterName));
        }
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<DtsxParameterAssignment, DtsxParameterAssignment.Builder>
        {
            protected override DtsxParameterAssignment CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxParameterAssignment(ref location);
            }
            protected override DtsxParameterAssignment CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxParameterAssignment(text);
            }
            public override DtsxParameterAssignment.Builder CreateBuilder(DtsxParameterAssignment node)
            {
                return new DtsxParameterAssignment.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxParameterAssignment>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(DtsxParameterAssignment node, SerializerContext ctx)
            {
                // This write order is the contract that CreateObject depends on when reading back.
                ctx.Write(node.ParameterName);
                ctx.Write(node.BindedVariableOrParameterName);
            }
            protected override DtsxParameterAssignment CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read fills ParameterName and
                // the second fills BindedVariableOrParameterName, matching WriteChildren.
                return new DtsxParameterAssignment(((DtsxLiteral)(ctx.Read())), ((DtsxLiteral)(ctx.Read())), 0);
            }
        }
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<DtsxParameterAssignment>
        {
            private BaseBuilder.Member<DtsxLiteral> parameterName;
            private BaseBuilder.Member<DtsxLiteral> bindedVariableOrParameterName;
            public Builder(DtsxParameterAssignment origin = default(DtsxParameterAssignment)) : 
                    base(origin)
            {
                // With an origin both members are seeded from it, and BuildImpl later sees that
                // origin and takes the copy path.
                if ((!(origin is null)))
                {
                    this.parameterName.Value = origin.ParameterName;
                    this.bindedVariableOrParameterName.Value = origin.BindedVariableOrParameterName;
                }
            }
            public override int TypeId
            {
                get
                {
                    return DtsxConstants.ParameterAssignment;
                }
            }
            public DtsxLiteral ParameterName
            {
                get
                {
                    return this.parameterName.Value;
                }
                set
                {
                    // Assigning null throws at once instead of surfacing later at build time.
                    this.parameterName.SetValue(value ?? throw new System.ArgumentNullException("value", "ParameterName value can't be null."), this);
                }
            }
            public TBuilder GetParameterNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : DtsxLiteral
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.parameterName);
            }
            public void SetParameterNameBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : DtsxLiteral
            {
                this.parameterName.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetParameterNameSlot()
            {
                // The lambda returns the member field by reference, so the proxy works on this
                // builder's own storage rather than on a snapshot.
                return BaseBuilder.CreateMemberProxy(this, m => ref m.parameterName);
            }
            public DtsxLiteral BindedVariableOrParameterName
            {
                get
                {
                    return this.bindedVariableOrParameterName.Value;
                }
                set
                {
                    // Assigning null throws at once, the same rule as for ParameterName.
                    this.bindedVariableOrParameterName.SetValue(value ?? throw new System.ArgumentNullException("value", "BindedVariableOrParameterName value can't be null."), this);
                }
            }
            public TBuilder GetBindedVariableOrParameterNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : DtsxLiteral
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.bindedVariableOrParameterName);
            }
            public void SetBindedVariableOrParameterNameBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : DtsxLiteral
            {
                this.bindedVariableOrParameterName.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetBindedVariableOrParameterNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, m => ref m.bindedVariableOrParameterName);
            }
            protected override DtsxParameterAssignment BuildImpl()
            {
                // With an origin, building goes through Copy, so a member value that comes back
                // null keeps the origin's literal, and the copy is recorded with this builder's
                // tracker token; this path lies outside the try below.
                if ((!(this.Origin is null)))
                {
                    return this.Origin.Copy(this.parameterName.GetValue(), this.bindedVariableOrParameterName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin both members must be present; the ArgumentNullException
                    // for a missing one is rethrown as the builder's missing-member exception.
                    return DtsxEmit.Instance.ParameterAssignment(this.parameterName.GetValue(), this.bindedVariableOrParameterName.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
