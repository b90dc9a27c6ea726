using System;
using System.CodeDom.Compiler;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
namespace Miberia.DB2.Sql.Ast {
    ///<summary>
    ///Db2DateTimeDelimOption
    ///</summary>
    public class Db2DateTimeDelimOption : Db2ImportingOption {
        /// <summary>Name of Db2DateTimeDelimOption AST node.</summary>
        public const string NodeName = "DateTimeDelimOption";
        
        /// <summary>
        /// The DATETIMEDELIM keyword is fixed once the node is built: Copy passes it through
        /// unchanged and the builder has no slot for it.
        /// </summary>
        public readonly Db2Keyword DATETIMEDELIM;
        public readonly SqlExpr Name;
        
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        internal Db2DateTimeDelimOption(Db2Keyword dATETIMEDELIM, SqlExpr name) : this(
            MemberValidation(dATETIMEDELIM, name) ? dATETIMEDELIM : default,
            name,
            default
        ) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword dATETIMEDELIM, SqlExpr name) {
            // Members are checked in declaration order, so when both are null the exception names
            // DATETIMEDELIM, not Name.
            var message = dATETIMEDELIM == null? "DATETIMEDELIM" : name == null? "Name" : null;
            if (message != null) {
                throw new ArgumentNullException(message, "Db2DateTimeDelimOption must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Unchecked constructor: the serializer comes here directly, so members read from a stream
        /// are not null-checked. The int parameter only tells this overload apart from the checked
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DateTimeDelimOption(Db2Keyword dATETIMEDELIM, SqlExpr name, int __filler) : base(0) {
            DATETIMEDELIM = dATETIMEDELIM;
            Name = name;
        }
        /// <summary>
        /// Validation runs inside the argument list, before the chained constructor, so a null
        /// member throws before any base state is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2DateTimeDelimOption(Db2Keyword dATETIMEDELIM, SqlExpr name, ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(dATETIMEDELIM, name) ? dATETIMEDELIM : default,
            name
        ) { }
        
        [ExcludeFromCodeCoverage]
        protected Db2DateTimeDelimOption(
            ref LocationInfo locationInfo,
            Db2Keyword dATETIMEDELIM, SqlExpr name
        ) : base(ref locationInfo, false) {
                        DATETIMEDELIM = dATETIMEDELIM;
            Name = name;
        }
        
        /// <summary>
        /// Builds an error node with no members; DATETIMEDELIM and Name stay null, so code reading
        /// them must not assume a valid node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DateTimeDelimOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal Db2DateTimeDelimOption(Sequence text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal Db2DateTimeDelimOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected Db2DateTimeDelimOption(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.DateTimeDelimOption; } }
        
        /// <summary>
        /// Slot order must match the serializer order: keyword first, then Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(DATETIMEDELIM);
                case 1: return slot.Fill(Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DateTimeDelimOption, Builder> {
            protected override Db2DateTimeDelimOption CreateErrorNode(ref LocationInfo location) {
                return new Db2DateTimeDelimOption(ref location);
            }
            
            protected override Db2DateTimeDelimOption CreateErrorNode(Sequence text) {
                return new Db2DateTimeDelimOption(text);
            }
            
            public override Builder CreateBuilder(Db2DateTimeDelimOption node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DateTimeDelimOption> {
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// The write order must mirror the read order in CreateObject; swapping either side
            /// breaks the casts when reading.
            /// </summary>
            protected override void WriteChildren(Db2DateTimeDelimOption node, SerializerContext ctx) {
                ctx.Write(node.DATETIMEDELIM);
                ctx.Write(node.Name);
            }
            
            protected override Db2DateTimeDelimOption CreateObject(SerializerContext ctx) {
                return new Db2DateTimeDelimOption(
                    (Db2Keyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    0
                );
            }
        }
        
        [ExcludeFromCodeCoverage]
        ///<summary>Builder for Db2DateTimeDelimOption nodes.</summary>
        public class Builder : CompoundBuilder<Db2DateTimeDelimOption> {
            /// <summary>
            /// Only Name is editable here. A node from a fresh builder gets its keyword from
            /// Db2Emit, and a node from an origin keeps the origin keyword through Copy.
            /// </summary>
            Member<SqlExpr> name;
            /// <summary>Initializes a new instance of the <see cref="Builder" /> class.</summary>
            /// <param name="origin">The node to use as base for the initialization of the builder or null to create a new node.</param>
            public Builder(Db2DateTimeDelimOption origin = null) : base(origin) {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }
            /// <inheritdoc />
            public override int TypeId {
                get { return Db2Constants.DateTimeDelimOption; }
            }
            /// <summary>Gets or sets the value of the Name slot.</summary>
            /// <exception cref="ArgumentNullException">Thrown if null is assigned to this property.</exception>
            public SqlExpr Name {
                get { return name.Value; }
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }
            /// <summary>Gets a builder for the Name slot.</summary>
            /// <param name="factory">A Factory instance to be used to create the builder if needed.</param>
            /// <returns>A builder instance for the current value of the Name slot.</returns>
            /// <exception cref="InvalidCastException">Thrown if trying to assign a Builder of the wrong type.</exception>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref name);
            }
            /// <summary>Sets a builder for the Name slot.</summary>
            /// <exception cref="InvalidCastException">Thrown if trying to assign a Builder of the wrong type.</exception>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
                name.SetBuilder(builder, this);
            }
            /// <summary>Gets a proxy for the Name slot.</summary>
            /// <returns>A MemberProxy instance for the current value of the Name slot.</returns>
            /// <exception cref="ArgumentNullException">Thrown if null is assigned to this member.</exception>
            public MemberProxy<SqlExpr> GetNameSlot() {
                return CreateMemberProxy(this, (builder) => ref builder.name);
            }
            /// <summary>
            /// With an origin, the node is rebuilt through Copy, which keeps the origin's keyword
            /// and records the copy under CopyTrackerToken. Without one, a new node is emitted with
            /// the builder's comments attached.
            /// </summary>
            protected override Db2DateTimeDelimOption BuildImpl() {
                if(Origin != null) {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }
                try {
                    return Db2Emit.Instance.DateTimeDelimOption(
                        name.GetValue(),
                        Comments
                    );
                } catch(ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<Db2DateTimeDelimOption, Builder> Factory {
            // Lazy and not locked: two threads racing here may each create a NodeFactory, and one
            // is simply dropped.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        /// <summary>Creates a new Db2DateTimeDelimOption node that is the copy of the current one, with modifications.</summary>
        /// <remarks>All values passed are inserted as is, without copying them.</remarks>
        public Db2DateTimeDelimOption Copy(SqlExpr name = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument means keep the current Name, so Copy cannot be used to clear it.
            var copy = Db2Emit.Instance.CreateDateTimeDelimOption(DATETIMEDELIM, name ?? Name);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each member goes through the replacer context, so a replaced child gives a new node
            // while the keyword keeps its position.
            return Db2Emit.Instance.CreateDateTimeDelimOption(ctx.Apply(DATETIMEDELIM), ctx.Apply(Name));
        }
        
        /// <summary>
        /// Serializer key for this node type; changing it makes streams written earlier unreadable
        /// as this type.
        /// </summary>
        private const long uniqueKey = 639276723740349953L;
    }
}
