/*
 * An ALTER TABLE action node for setting or unsetting table properties, with two children: a
 * set/unset keyword and a table-properties node. Public constructors check both children with
 * MemberValidation. The serializer writes the children and reads them back in the same order. The
 * nested Builder collects members and creates the node through HvEmit. Traversal reaches the
 * children through GetSlot, which uses indices 0 and 1 to match SlotCount. The fields are
 * readonly, so Copy and Replace build new nodes instead of changing this one. The error and text
 * constructors assign neither field, so both children stay null in those nodes.
 */
namespace Miberia.Hv.Sql.Ast
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    /// <summary>
    /// SetTableProperties.
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("SET TBLPROPERTIES", true, false)]
    public class HvSetTableProperties : SqlAlterTableAction, IHvAst
    {
        /// <summary>
        /// Name of this ast node. Useful for generating expression.
        /// </summary>
        public new const string NodeName = "SetTableProperties";

        /// <summary>
        /// Get the value for <see cref="SetUnsetKeyword"/>.
        /// </summary>
        public readonly HvSetUnsetKeyword SetUnsetKeyword;

        /// <summary>
        /// Get the value for <see cref="TableProperties"/>.
        /// </summary>
        public readonly HvTableProperties TableProperties;

        /// <summary>
        /// The static constructor reads HvLanguageServices.InitToken, so HvLanguageServices is set
        /// up before this type is first used. Each instance constructor then reads InitToken
        /// through a discard.
        /// </summary>
        private static readonly Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// This value is returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723729349540L;

        static HvSetTableProperties()
        {
            InitToken = HvLanguageServices.InitToken;
        }

        // <summary>
        // Constructor used to create a node instance.
        // <summary>
        [ExcludeFromCodeCoverage]
        internal HvSetTableProperties(HvSetUnsetKeyword setUnsetKeyword, HvTableProperties tableProperties)
            : this(MemberValidation(setUnsetKeyword, tableProperties) ? setUnsetKeyword : null, tableProperties, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checking SetUnsetKeyword
        /// before TableProperties. If both are null, the parameter name is "SetUnsetKeyword". It
        /// returns true so it can sit inside the conditional in the constructor chain, where the
        /// check runs before the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvSetUnsetKeyword setUnsetKeyword, HvTableProperties tableProperties)
        {
            string paramName = (setUnsetKeyword == null) ? "SetUnsetKeyword" : (tableProperties == null) ? "TableProperties" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "HvSetTableProperties must not contain null members.");
            }

            return true;
        }

        // <summary>
        // Constructor used by the serializer.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected HvSetTableProperties(HvSetUnsetKeyword setUnsetKeyword, HvTableProperties tableProperties, int __filler)
            : base(0)
        {
            // This constructor, used by the serializer, skips MemberValidation and stores the
            // children exactly as they were read.
            _ = InitToken;
            this.SetUnsetKeyword = setUnsetKeyword;
            this.TableProperties = tableProperties;
        }

        // <summary>
        // Constructor used to create a node instance.
        // <summary>
        [ExcludeFromCodeCoverage]
        internal HvSetTableProperties(HvSetUnsetKeyword setUnsetKeyword, HvTableProperties tableProperties, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(setUnsetKeyword, tableProperties) ? setUnsetKeyword : null, tableProperties)
        {
        }

        // <summary>
        // Constructor used by the serializer.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected HvSetTableProperties(ref LocationInfo locationInfo, HvSetUnsetKeyword setUnsetKeyword, HvTableProperties tableProperties)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.SetUnsetKeyword = setUnsetKeyword;
            this.TableProperties = tableProperties;
        }

        // <summary>
        // Constructor used by the serializer.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected HvSetTableProperties(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        // <summary>
        // Constructor used to wrap a text into a node.
        // <summary>
        [ExcludeFromCodeCoverage]
        protected internal HvSetTableProperties(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        // <summary>
        // Constructor used to create a node instance.
        // <summary>
        [ExcludeFromCodeCoverage]
        protected internal HvSetTableProperties(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        // <summary>
        // Constructor used to clone a node instance.
        // <summary>
        [ExcludeFromCodeCoverage]
        protected HvSetTableProperties(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        // <summary>
        // The type Id of the node.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.SetTableProperties;

        // <summary>
        // Get a slot child node.
        // </summary>
        // <param name="index">The child index.</param>
        // <param name="slot">The slot to be filled with the child node.</param>
        // <returns>The slot.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 maps to SetUnsetKeyword and index 1 to TableProperties. Any other index,
            // negative ones included, throws. This mapping must stay in step with SlotCount and
            // with the order WriteChildren writes.
            if (index == 0)
                return slot.Fill(this.SetUnsetKeyword);
            if (index == 1)
                return slot.Fill(this.TableProperties);
            throw new ArgumentException("Index out of bounds");
        }

        // <summary>
        // Returns the slot count for this tree node.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;


        /// <summary>
        /// The factory of this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<HvSetTableProperties, Builder> Factory
        {
            get
            {
                // The NodeFactory is created on first access and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates error nodes from a location or from raw text, with both children left null, and
        /// creates builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvSetTableProperties, Builder>
        {
            protected override HvSetTableProperties CreateErrorNode(ref LocationInfo location)
            {
                return new HvSetTableProperties(ref location);
            }

            protected override HvSetTableProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvSetTableProperties(text);
            }

            public override Builder CreateBuilder(HvSetTableProperties node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Copy this tree node using the given children nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvSetTableProperties Copy(HvSetUnsetKeyword setUnsetKeyword = null, HvTableProperties tableProperties = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child, because of the ??, so Copy cannot clear a
            // member. For example, Copy(tableProperties: p) keeps this SetUnsetKeyword and uses p.
            // TrackCopy then links the result to this node through trackerTokenSource.
            var result = HvEmit.Instance.CreateSetTableProperties(setUnsetKeyword ?? this.SetUnsetKeyword, tableProperties ?? this.TableProperties);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each child through ctx.Apply and builds a new node through HvEmit, in slot
            // order.
            return HvEmit.Instance.CreateSetTableProperties(ctx.Apply(this.SetUnsetKeyword), ctx.Apply(this.TableProperties));
        }

        /// <summary>
        /// Every instance reports HvLanguageServices.Instance as its language services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => HvLanguageServices.Instance;

        #region Serialization

        /// <summary>
        /// Serializer associated with this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvSetTableProperties>
        {
            /// <summary>
            /// See base class documentation.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// See base class documentation.
            /// </summary>
            protected override void WriteChildren(HvSetTableProperties node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: SetUnsetKeyword
                // first, then TableProperties.
                ctx.Write(node.SetUnsetKeyword);
                ctx.Write(node.TableProperties);
            }

            /// <summary>
            /// See base class documentation.
            /// </summary>
            protected override HvSetTableProperties CreateObject(SerializerContext ctx)
            {
                // Casts each read object to its member type. The __filler constructor skips
                // MemberValidation and calls base(0).
                return new HvSetTableProperties((HvSetUnsetKeyword)ctx.Read(), (HvTableProperties)ctx.Read(), __filler: 0);
            }
        }
        #endregion
        #region Builder

        /// <summary>
        /// Builder class for <see cref="HvSetTableProperties"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvSetTableProperties>
        {
            /// <summary>
            /// The keyword is kept as a plain value. TableProperties is a Member, which can hold
            /// either a finished node or a nested builder.
            /// </summary>
            private HvSetUnsetKeyword setUnsetKeyword;

            private Member<HvTableProperties> tableProperties;

            public Builder(HvSetTableProperties origin = null)
                : base(origin)
            {
                // When seeded from an origin, the builder copies both children so BuildImpl starts
                // from the origin's values.
                if (origin != null)
                {
                    setUnsetKeyword = origin.SetUnsetKeyword;
                    tableProperties.Value = origin.TableProperties;
                }
            }

            public override int TypeId => HvConstants.SetTableProperties;

            /// <summary>
            /// Gets or sets the value for <see cref="HvSetTableProperties.SetUnsetKeyword"/>.
            /// </summary>
            public HvSetUnsetKeyword SetUnsetKeyword
            {
                get
                {
                    return setUnsetKeyword;
                }
                set
                {
                    // A null value is accepted only when the builder has an Origin; on a fresh
                    // builder it throws at once. SetModified marks the builder as changed.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "SetUnsetKeyword value can't be null.");
                    }

                    setUnsetKeyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the value for <see cref="HvSetTableProperties.TableProperties"/>.
            /// </summary>
            public HvTableProperties TableProperties
            {
                get
                {
                    return tableProperties.Value;
                }
                set
                {
                    // Unlike SetUnsetKeyword, null is rejected here even when the builder has an
                    // Origin. SetValue stores the value in the Member along with this builder.
                    tableProperties.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "TableProperties value can't be null."), this);
                }
            }

            /// <summary>
            /// Passes tableProperties by ref, so GetBuilder can read or store the nested builder in
            /// the member. It uses the given factory to get a builder of the requested type.
            /// </summary>
            public TBuilder GetTablePropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : HvTableProperties
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref tableProperties);
            }

            /// <summary>
            /// This overload uses HvTableProperties.Factory and the base HvTableProperties builder
            /// types.
            /// </summary>
            public HvTableProperties.Builder GetTablePropertiesBuilder()
            {
                return GetTablePropertiesBuilder<HvTableProperties, HvTableProperties.Builder>(HvTableProperties.Factory);
            }

            /// <summary>
            /// Stores the given builder in the member. BuildImpl builds it later, and its result
            /// takes precedence over any stored value.
            /// </summary>
            public void SetTablePropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : HvTableProperties
            {
                tableProperties.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the tableProperties field by ref through the lambda, so changes
            /// through the proxy land in this builder's member.
            /// </summary>
            public MemberProxy<HvTableProperties> GetTablePropertiesSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.tableProperties);
            }

            /// <summary>
            /// With an Origin, a nested table-properties builder is built first; otherwise the
            /// stored value is used. A null setUnsetKeyword falls back to the origin's keyword
            /// inside Copy. Without an Origin, HvEmit creates the node. Any ArgumentNullException
            /// from that call is turned into the exception GetMissingMemberException returns, so an
            /// unset member is reported as missing.
            /// </summary>
            protected override HvSetTableProperties BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        setUnsetKeyword,
                        tableProperties.Builder?.Build() ?? tableProperties.Value,
                        CopyTrackerToken);
                }

                try
                {
                    return HvEmit.Instance.SetTableProperties(
                        setUnsetKeyword,
                        tableProperties.Builder?.Build() ?? tableProperties.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
