/*
 * Models a three-child syntax node (privilege list, ON keyword, object name) and gives the tree
 * framework what it needs to use it: validating constructors, slot access for traversal, copying
 * and rewriting, serialization and a mutable builder. The validating internal constructors throw
 * ArgumentNullException naming the first null child, then hand over to protected constructors that
 * assign the readonly fields. Error nodes made by the factory bypass both and leave the children
 * null. Copy, Replace and the builder never alter a node; they produce a new one through
 * SqlEmit.Instance. The serializer writes and reads the children in the same order that GetSlot
 * exposes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using System.Runtime;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// An <see cref="AST.ISqlPrivilegesBody"/> based on the following syntax:
    /// <code>PrivilegesNode On ObjectName</code>
    /// </summary>
    public class SqlPrivileges : SqlCompound, ISqlPrivilegesBody
    {
        /// <summary>
        /// <see cref="SqlPrivilegesNode"/> node.
        /// </summary>
        public readonly ISqlObjectPrivileges PrivilegesNode;
        /// <summary>
        /// <see cref="Artinsoft.Common.CoreAST.SqlKeyword"/> node.
        /// </summary>
        public readonly SqlKeyword On;
        /// <summary>
        /// SqlObjectNamePrivilegesNode Node
        /// </summary>
        public readonly ISqlObjectNamePrivileges ObjectName;

        /// <summary>
        /// <see cref="Privileges"/> node name.
        /// </summary>
        public const string NodeName = "Privileges";

        #region dummy
        /// <summary>
        /// Validation runs inside the argument to this(...), so a null child throws before the base
        /// constructor executes. The ternary always yields privilegesNode because MemberValidation
        /// either returns true or throws. The literal 0 only selects the unvalidated overload
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPrivileges(ISqlObjectPrivileges privilegesNode, SqlKeyword on, ISqlObjectNamePrivileges objectName) : this(MemberValidation(privilegesNode, on, objectName) ? privilegesNode : default(ISqlObjectPrivileges), on, objectName, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlObjectPrivileges privilegesNode, SqlKeyword on, ISqlObjectNamePrivileges objectName)
        {
            // Checks members in declaration order and reports only the first null one: with
            // PrivilegesNode present and both On and ObjectName null, the exception names "On".
            var parameterName = privilegesNode is null ? "PrivilegesNode"
                : on is null ? "On"
                : objectName is null ? "ObjectName"
                : default(string);
            if(parameterName is not null) { throw new ArgumentNullException(parameterName, $"SqlPrivileges must not contain null members."); }
            return true;
        }
        /// <summary>
        /// Assigns the children without any null check; the int parameter only keeps this signature
        /// apart from the three-argument internal one, and the deserializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPrivileges(ISqlObjectPrivileges privilegesNode, SqlKeyword on, ISqlObjectNamePrivileges objectName, int __filler) : base(0)
        {
            PrivilegesNode = privilegesNode;
            On = on;
            ObjectName = objectName;
        }

        /// <summary>
        /// Same validate-then-delegate pattern as the plain constructor, but it carries a source
        /// location and reaches the base with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPrivileges(ISqlObjectPrivileges privilegesNode, SqlKeyword on, ISqlObjectNamePrivileges objectName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(privilegesNode, on, objectName) ? privilegesNode : default(ISqlObjectPrivileges), on, objectName) { }
        [ExcludeFromCodeCoverage]
        protected SqlPrivileges(ref LocationInfo locationInfo, ISqlObjectPrivileges privilegesNode, SqlKeyword on, ISqlObjectNamePrivileges objectName) : base(ref locationInfo,false)
        {
            PrivilegesNode = privilegesNode;
            On = on;
            ObjectName = objectName;
        }

        [ExcludeFromCodeCoverage]
        protected SqlPrivileges(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlPrivileges(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructor used by the factory: it passes true as the error flag and leaves
        /// all three children null, so code reading the fields of an error node must expect null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPrivileges(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        #endregion

        /// <summary>
        /// <see cref="Privileges"/> class <see cref="TypeInfo{T}.AstType"/> value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Privileges;
        #region ICompound Support
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the syntax order: 0 for the privileges, 1 for ON, 2 for the
            // object name. Any other index throws ArgumentException, so callers must stay below
            // SlotCount.
            switch(index)
            {
                case 0: return slot.Fill(PrivilegesNode);
                case 1: return slot.Fill(On);
                case 2: return slot.Fill(ObjectName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion

        [ExcludeFromCodeCoverage]
        protected SqlPrivileges(PlainAtom node) : base(node) { }

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPrivileges, Builder>
        {
            protected override SqlPrivileges CreateErrorNode(ref LocationInfo location) => new SqlPrivileges(ref location);
            protected override SqlPrivileges CreateErrorNode(Sequence<PlainAtom> text) => new SqlPrivileges(text);
            public override Builder CreateBuilder(SqlPrivileges node) => new Builder(node);
        }

        /// <summary>
        /// Creates new <see cref="SqlPrivileges"/>, 
        /// or accesses the existing ones via the tree-like syntax: Factory.X.Y.Z...
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlPrivileges, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Filled by the Factory property on its first read and returned on every later read.
        /// </summary>
        static NodeFactory factory;
        #endregion

        #region Equality
        #endregion

        #region Copy
        /// <summary>
        /// A null argument keeps the current child, so Copy() with no arguments reproduces the same
        /// children. The ON keyword cannot be overridden and is always reused, and no child can be
        /// cleared to null through this method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPrivileges Copy(ISqlObjectPrivileges privilegesNode = default(ISqlObjectPrivileges), ISqlObjectNamePrivileges objectName = default(ISqlObjectNamePrivileges), ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SqlEmit.Instance.CreatePrivileges(
                privilegesNode ?? this.PrivilegesNode,
                this.On,
                objectName ?? this.ObjectName
            );
            // Registers the new node with the optional tracker source before it is returned.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Lets the replacer context substitute each of the three children, including ON, and
            // builds a fresh node from the results.
            return SqlEmit.Instance.CreatePrivileges(
                ctx.Apply(this.PrivilegesNode),
                ctx.Apply(this.On),
                ctx.Apply(this.ObjectName)
            );
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Returned as the serializer's Key; it is a fixed literal that ties this node type to its
        /// serialized form.
        /// </summary>
        private const long uniqueKey = 639276723485531354L;

        /// <summary>
        /// The MEF Export attribute publishes this serializer as an ISerializerDelegate so
        /// composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPrivileges>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlPrivileges node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: privileges, ON, object
                // name.
                ctx.Write(node.PrivilegesNode);
                ctx.Write(node.On);
                ctx.Write(node.ObjectName);
            }
            protected override SqlPrivileges CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls consume the
                // children in the order WriteChildren wrote them. The filler constructor is used,
                // so deserialized children get no null check.
                return new SqlPrivileges((ISqlObjectPrivileges)ctx.Read(), (SqlKeyword)ctx.Read(), (ISqlObjectNamePrivileges)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPrivileges>
        {
            /// <summary>
            /// Starting from an existing node preloads its two replaceable children; the ON keyword
            /// has no builder member at all.
            /// </summary>
            public Builder(SqlPrivileges origin = null) : base(origin)
            {
                if (origin != null)
                {
                    privilegesNode.Value = origin.PrivilegesNode;
                    objectName.Value = origin.ObjectName;
                }
            }
            public override int TypeId => SqlConstants.Privileges;

            public ISqlObjectPrivileges PrivilegesNode
            {
                get => privilegesNode.Value;
                // Null is rejected before it reaches the member, and the builder itself is passed
                // along with the value.
                set => privilegesNode.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(PrivilegesNode)} value can't be null."),this);
            }
            Member<ISqlObjectPrivileges> privilegesNode;
            /// <summary> Gets or creates an existing Builder for the <see cref="ISqlObjectPrivileges"/> node. </summary>
            public TBuilder GetPrivilegesNodeBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : class, ISqlObjectPrivileges where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref privilegesNode);
            /// <summary> Sets a user-defined <see cref="ISqlObjectPrivileges"/> builder. </summary>
            public void SetPrivilegesNodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlObjectPrivileges
                => privilegesNode.SetBuilder(builder, this);
            /// <summary> Builder <see cref="ISqlObjectPrivileges"/> node member, supporting SnapshotMode. </summary>
            public MemberProxy<ISqlObjectPrivileges> GetPrivilegesNodeSlot()
                => CreateMemberProxy<Builder, ISqlObjectPrivileges>(this, builder => ref builder.privilegesNode);

            public ISqlObjectNamePrivileges ObjectName
            {
                get => objectName.Value;
                set => objectName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ObjectName)} value can't be null."),this);
            }
            Member<ISqlObjectNamePrivileges> objectName;
            /// <summary> Gets or creates an existing Builder for the <see cref="ISqlObjectNamePrivileges"/> node. </summary>
            public TBuilder GetObjectNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : class, ISqlObjectNamePrivileges where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref objectName);
            /// <summary> Sets a user-defined <see cref="ISqlObjectNamePrivileges"/> builder. </summary>
            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlObjectNamePrivileges
                => objectName.SetBuilder(builder, this);
            /// <summary> Builder <see cref="ISqlObjectNamePrivileges"/> node member, supporting SnapshotMode. </summary>
            public MemberProxy<ISqlObjectNamePrivileges> GetObjectNameSlot()
                => CreateMemberProxy<Builder, ISqlObjectNamePrivileges>(this, builder => ref builder.objectName);

            protected override SqlPrivileges BuildImpl()
            {
                // With an origin, the result is a tracked Copy of it, so ON comes from the origin.
                // Without one, the emitter receives only the two children and the comments, and an
                // ArgumentNullException it raises is rethrown as the builder's missing-member
                // exception.
                if (Origin is not null) return Origin.Copy(privilegesNode.GetValue(), objectName.GetValue(), CopyTrackerToken);
                try { return SqlEmit.Instance.Privileges(privilegesNode.GetValue(), objectName.GetValue(), Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
        #endregion Builder
    }
}
