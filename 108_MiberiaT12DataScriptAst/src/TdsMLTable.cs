namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using SnowFlake.Common.Script.Ast;
    using System;
    using System.CodeDom;
    using System.Diagnostics.CodeAnalysis;


    /// <summary>
    /// Represents a IMLoadAst type that defines a MultiLoad TABLE statement.
    /// </summary>
    [GrammarElement("TABLE"), Category("Multi Load")]
    public class TdsMLTable : TdsStatWithPoint, IMLoadAst, IAst, IVisitable<IAst>, ILocatable, ITdsScriptTopLevelStatement, IScriptTopLevelElement, ICompound, ITdsScriptStatement, IScriptStat, IScriptCompound, IStatement, ITdsCompound
    {
        /// <summary>
        /// The TABLE keyword.
        /// </summary>
        public readonly TdsKeyword Table;

        /// <summary>
        /// The table reference.
        /// </summary>
        public readonly TdsSingleAccess TableRef;

        /// <summary>
        /// The node name.
        /// </summary>
        public const string NodeName = "MLTable";

        /// <summary>
        /// The unique serialization key.
        /// </summary>
        private const long uniqueKey = 639276723739059437L;

        /// <summary>
        /// Gets the slot count.
        /// </summary>
        /// <value>The slot count.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Gets the member at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="slot">The slot containing the member.</param>
        /// <returns>
        /// The size of the slot returned.
        /// </returns>
        /// <exception cref="System.ArgumentException">Index out of bounds</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Point, Table, TableRef. It must match WriteChildren and CreateObject
            // so that slot walks and serialized data see the children in the same sequence.
            switch(index)
            {
                case 0:
                    // Point is an Option, so it fills the slot itself. Its returned size may
                    // differ from a plain child when the option is empty.
                    return this.Point.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Table);
                case 2:
                    return slot.Fill(this.TableRef);
                // Any index outside 0 to 2 throws, so callers must stay below SlotCount, which is
                // 3.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Member validation.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="tableRef">The table reference.</param>
        /// <returns>Wether the new node can be constructed.</returns>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword table, TdsSingleAccess tableRef)
        {
            // Only the first null member is reported. If both are null, the exception names
            // "Table".
            string name =
                table == null ? "Table" :
                tableRef == null ? "TableRef" :
                null;

            // A null member is rejected with ArgumentNullException, and the parameter name is the
            // member's name.
            if (name != null)
                throw new ArgumentNullException(name, "TdsMLTable must not contain null members.");

            // This method returns true only when both members are present. Otherwise it has
            // already thrown.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="TdsMLTable"/> class.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="table">The table.</param>
        /// <param name="tableRef">The table reference.</param>
        /// <param name="__filler">Argument filler.</param>
        [ExcludeFromCodeCoverage]
        internal TdsMLTable(Option<TdsOperator> point, TdsKeyword table, TdsSingleAccess tableRef) : this(MemberValidation(table, tableRef) ? point : default, table, tableRef, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsMLTable(Option<TdsOperator> point, TdsKeyword table, TdsSingleAccess tableRef, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(table, tableRef) ? point : default, table, tableRef) { }

        [ExcludeFromCodeCoverage]
        protected TdsMLTable(Option<TdsOperator> point, TdsKeyword table, TdsSingleAccess tableRef, int __filler)
            : base(point, 0)
        {
            // This constructor stores the members without validation. It is the path used by
            // deserialization, and the filler argument only sets it apart from the other
            // overloads.
            this.Table = table;
            this.TableRef = tableRef;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTable" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="point">The point.</param>
        /// <param name="table">The table.</param>
        /// <param name="tableRef">The table reference.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLTable(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword table, TdsSingleAccess tableRef)
            : base(ref locationInfo, point)
        {
            // Here too the members are stored as given, and no null check happens in this
            // constructor.
            this.Table = table;
            this.TableRef = tableRef;
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="TdsMLTable"/> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="isError">If set to <c>true</c> is a error node.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="TdsMLTable"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLTable(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="TdsMLTable"/> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLTable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="node">The node to copy.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLTable(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Gets the type of the ast.
        /// </summary>
        /// <value>The type of the ast.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.MLTable; } }

        /// <summary>
        /// The singleton factory instance.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Gets the factory.
        /// </summary>
        /// <value>The factory.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLTable, TdsMLTable.Builder> Factory
        {
            // The factory is created lazily on first access. Without a lock, concurrent first
            // calls can each build one, and the last assignment wins.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Copies the node on behalf of <see cref="TdsStatWithPoint"/>.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="trackerTokenSource">The tracker token source.</param>
        /// <returns>A new TdsStatWithPoint node.</returns>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            // A null tableRef is passed through, so the copy keeps this node's TableRef while
            // Point follows the given flag.
            return Copy(point, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Creates a new node with the same content of this node.
        /// </summary>
        /// <param name="point">when `null`, use the same value as the calling node.</param>
        /// <param name="tableRef">when `null`, use the same value as the calling node.</param>
        /// <param name="trackerTokenSource">The tracker token source.</param>
        /// <returns>The copy.</returns>
        [ExcludeFromCodeCoverage]
        public TdsMLTable Copy(bool? point = default(bool?), TdsSingleAccess tableRef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The flag maps to Point as follows. Null keeps the current Point, false gives
            // Option.Empty, and true gives Operator.Point. For example, Copy(false) on a node with
            // a point yields the same TABLE statement with no point. Table is always carried over
            // unchanged.
            var result = TdsEmit.Instance.CreateMLTable(point == null ? this.Point : point == false ? Option.Empty : Operator.Point, this.Table, tableRef ?? this.TableRef);
            // The copy is recorded against the tracker source so the new node can be related back
            // to this one.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replaces members immutably.
        /// </summary>
        /// <param name="ctx">The replacement context.</param>
        /// <returns>The replaced node, or when no replacements are made, the same node.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, including the Point option and the
            // Table keyword.
            return TdsEmit.Instance.CreateMLTable(ctx.Apply(this.Point), ctx.Apply(this.Table), ctx.Apply(this.TableRef));
        }

        /// <summary>
        /// A factory for TdsMLTable. Implements <see cref="Factory{TI, TB}"/> .
        /// </summary>
        /// <seealso cref="Factory{TI, TB}"/>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLTable, TdsMLTable.Builder>
        {
            /// <summary>
            /// Creates and error node.
            /// </summary>
            /// <param name="location">The location.</param>
            /// <returns>The created node.</returns>
            protected override TdsMLTable CreateErrorNode(ref LocationInfo location)
            {
                // This builds a location-only error node with no members.
                return new TdsMLTable(ref location);
            }

            /// <summary>
            /// Creates an error node.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <returns>The created node.</returns>
            protected override TdsMLTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                // This builds an error node that keeps only the raw text.
                return new TdsMLTable(text);
            }

            /// <summary>
            /// Creates a builder over the given node.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <returns>The builder.</returns>
            public override TdsMLTable.Builder CreateBuilder(TdsMLTable node)
            {
                // The builder is seeded from the given node, so an unchanged build copies it.
                return new TdsMLTable.Builder(node);
            }
        }

        /// <summary>
        /// Defines the <see cref="ISerializerDelegate"/> serializer for <see cref="TdsMLTable"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLTable>
        {
            /// <summary>
            /// The serialization key.
            /// </summary>
            public override long Key { get { return TdsMLTable.uniqueKey; } }

            /// <summary>
            /// Writes child members.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <param name="ctx">The context.</param>
            protected override void WriteChildren(TdsMLTable node, SerializerContext ctx)
            {
                // The write order Point, Table, TableRef must match the read order in
                // CreateObject. Any change breaks previously serialized data.
                node.Point.Serialize(ctx);
                ctx.Write(node.Table);
                ctx.Write(node.TableRef);
            }

            /// <summary>
            /// Constructs a new instance of TdsMLTable with the data read from the context.
            /// </summary>
            /// <param name="ctx">Describes the serialization context.</param>
            /// <returns>The new instance.</returns>
            protected override TdsMLTable CreateObject(SerializerContext ctx)
            {
                // The reads follow the same order as WriteChildren. The filler constructor skips
                // validation, so serialized data is trusted to hold both members.
                return new TdsMLTable(
                Option<TdsOperator>.Read(ctx), /*point*/
                (TdsKeyword)ctx.Read(), /*table*/
                (TdsSingleAccess)ctx.Read(), /*tableRef*/
                0);
            }
        }

        /// <summary>
        /// Defines a base class for the <see cref="TdsMLTable"/> mutable builder.
        ///  Implements <see cref="CompoundBuilder{TN}"/>.
        /// </summary>
        /// <seealso cref="CompoundBuilder{T}"/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLTable>
        {
            /// <summary>
            /// Initializes a new instance of the
            /// <see cref="Builder"/> class over a given builder and origin.
            /// </summary>
            /// <param name="origin">The origin.</param>
            public Builder(TdsMLTable origin = null)
                : base(origin)
            {
                // Without an origin, the builder starts empty, and TableRef must be set before
                // building.
                if (origin != null)
                {
                    // When the origin has no point, the builder's point stays null. BuildImpl then
                    // passes null to Copy, which keeps the origin's empty Point.
                    if (origin.Point.HasValue)
                        this.point = origin.Point.HasValue;
                    // Table is not held by the builder. It is always taken from the origin or
                    // supplied by the emitter.
                    this.tableRef.Value = origin.TableRef;
                }
            }

            /// <summary>
            /// Gets a unique type whose pourpose is to identify the implementation type.
            ///  Use instead of <see cref="IAst.Accept{TResult}(Zenletia.Common.Visitor.IVisitor{TResult})"/> .
            /// </summary>
            /// <value>The type identifier.</value>
            public override int TypeId { get { return TdsConstants.MLTable; } }

            /// <summary>
            /// Gets or sets the Point.
            /// </summary>
            /// <value>The Point.</value>
            public bool? Point
            {
                get { return this.point; }
                set
                {
                    this.point = value;
                    // Any assignment marks the builder modified, even one that repeats the current
                    // value.
                    this.SetModified();
                }
            }

            /// <summary>
            /// Null means "unchanged from origin" in a copy, not "no point".
            /// </summary>
            private bool? point;

            /// <summary>
            /// Gets or sets the TableRef.
            /// </summary>
            /// <value>The TableRef.</value>
            public TdsSingleAccess TableRef
            {
                get { return this.tableRef.Value; }
                // A null TableRef is rejected at assignment, so a built node cannot get a null
                // TableRef through this setter.
                set { this.tableRef.SetValue(value ?? throw new ArgumentNullException("value", "TableRef value can't be null."), this); }
            }
            /// <summary>
            /// A member holds either a value or a sub-builder, and GetValue resolves whichever is
            /// set.
            /// </summary>
            private Member<TdsSingleAccess> tableRef;


            /// <summary>
            /// Get the sub-builder for TdsSingleAccess element.
            /// </summary>
            /// <param name="factory">The builders factory.</param>
            /// <returns>The builder.</returns>
            public TBuilder GetTableRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsSingleAccess where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The sub-builder is created through the given factory and stored in the member
                // slot, so later builds use it.
                return this.GetBuilder(factory, ref this.tableRef);
            }

            /// <summary>
            /// Set the sub-builder for TdsSingleAccess element.
            /// </summary>
            /// <param name="builder">The builder.</param>
            public void SetTableRefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSingleAccess
            {
                // Assigning a sub-builder goes through the member with this builder as owner, so
                // changes reach this builder.
                this.tableRef.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get a proxy to the TdsSingleAccess child member.
            /// </summary>
            /// <returns>The member proxy.</returns>
            public MemberProxy<TdsSingleAccess> GetTableRefSlot()
            {
                // The proxy reads and writes the field by reference, so edits through it act on
                // this builder's member directly.
                return CreateMemberProxy(this, delegate
(Builder builder) { return ref builder.tableRef; });
            }

            /// <summary>
            /// Creates an immutable node resulting from the current state of the
            ///  builder.
            /// </summary>
            /// <returns>The new node.</returns>
            protected override TdsMLTable BuildImpl()
            {
                // With an origin, building is a copy. It keeps the origin's Table and location and
                // only overrides point and TableRef.
                if (this.Origin != null)
                    return this.Origin.Copy(this.point, this.tableRef.GetValue(), this.CopyTrackerToken);

                try
                {
                    // Without an origin, a fresh node is emitted with the builder's comments
                    // attached.
                    return TdsEmit.Instance.MLTable(this.tableRef.GetValue(), this.point, this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    // A missing required member surfaces as the builder's missing-member exception
                    // instead of a bare ArgumentNullException.
                    throw this.GetMissingMemberException(x);
                }
            }
        }
    }
}
