/*
 * Defines a T-SQL syntax-tree node made of an optional Aas keyword, a keyword held in Object, and
 * a SqlName, along with the code to walk, copy, rewrite, serialize and build it. Readers walk the
 * node through GetSlot, which exposes the three members as slots 0 to 2 in the order Aas, Object,
 * Name. Copies and rewrites create new nodes through TSqlEmit.Instance instead of calling a
 * constructor. The Builder either copies an existing origin or asks the emitter for a fresh node,
 * and the nested Serializer writes and reads the members in slot order.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;

    public class TSqlResultSetsDefinitionObject : TSqlResultSetsDefinitionItem
    {
        /// <summary>
        /// Marked as following Aas, matching the member order used by GetSlot, Copy and the
        /// serializer: Aas, then Object, then Name.
        /// </summary>
        [After("Aas")]
        public readonly SqlKeyword Object;
        public readonly SqlName Name;
        public const string NodeName = "ResultSetsDefinitionObject";
        //AutoGen
        #region Auto Generated Code

        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data; it differs
        /// from the key used by TSqlResultSetsDefinitionType.
        /// </summary>
        private const long uniqueKey = 639276723842302112L;

        /// <summary>
        /// Checks Object before Name and throws ArgumentNullException naming the first null member;
        /// returns true only when both are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @object, SqlName name)
        {
            if (@object == null) { throw new System.ArgumentNullException("Object", "TSqlResultSetsDefinitionObject must not contain null members."); }
            if (name == null) { throw new System.ArgumentNullException("Name", "TSqlResultSetsDefinitionObject must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Passing 0 selects the filler overload, which stores the members without location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlResultSetsDefinitionObject(Option<SqlKeyword> aas, SqlKeyword @object, SqlName name) : this(aas, @object, name, 0) { }

        /// <summary>
        /// Moves the ref LocationInfo to the front of the argument list to reach the location-aware
        /// protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlResultSetsDefinitionObject(Option<SqlKeyword> aas, SqlKeyword @object, SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo, aas, @object, name) { }

        /// <summary>
        /// The int parameter is never read in the body; it keeps this overload apart from the
        /// error-node constructors. The base receives aas and 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlResultSetsDefinitionObject(Option<SqlKeyword> aas, SqlKeyword @object, SqlName name, int __filler)
            : base(aas, 0)
        {
            Object = @object;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlResultSetsDefinitionObject(ref LocationInfo locationInfo, Option<SqlKeyword> aas, SqlKeyword @object, SqlName name)
            : base(ref locationInfo, aas)
        {
            Object = @object;
            Name = name;
        }

        /// <summary>
        /// This error-node constructor and the ones below it only call the base and leave Object
        /// and Name null, so code that reads those fields must allow for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlResultSetsDefinitionObject(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlResultSetsDefinitionObject(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes true to the base, so the node is marked as an error; NodeFactory uses this
        /// for error nodes built from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlResultSetsDefinitionObject(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlResultSetsDefinitionObject(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.ResultSetsDefinitionObject;
            }
        }

        /// <summary>
        /// Index 0 fills the slot through the Aas option, 1 fills it with Object as an Atom, and 2
        /// fills it with Name as a compound. Any other index throws, so these cases must stay in
        /// step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: { return Aas.Fill(ref slot); }
                case 1: { return slot.Fill((Atom)Object); }
                case 2: { return slot.Fill((ICompound)Name); }
                default: { throw new System.ArgumentException("Index out of bounds"); }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlResultSetsDefinitionObject, TSqlResultSetsDefinitionObject.Builder> Factory
        {
            get
            {
                return TSqlResultSetsDefinitionObject.factory ?? (TSqlResultSetsDefinitionObject.factory = new TSqlResultSetsDefinitionObject.NodeFactory());
            }
        }

        /// <summary>
        /// Adapts the base item's copy signature; the null name keeps the current Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlResultSetsDefinitionItem CopyResultSetsDefinitionItem(bool? aas, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(aas, null, trackerTokenSource);
        }

        /// <summary>
        /// aas has three states: null keeps the current Aas, true sets it to the Aas keyword, and
        /// false empties it. For example, Copy(false) on a node with Aas yields the same Object and
        /// Name without Aas. Object is always carried over, and a null name keeps this.Name.
        /// TrackCopy then records the copy with the given tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlResultSetsDefinitionObject Copy(
            bool? aas = default(bool?), 
            SqlName name = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateResultSetsDefinitionObject(
                aas != null ? aas.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : Zenletia.Common.AST.Option.Empty : this.Aas, 
                this.Object, 
                name ?? this.Name);

            this.TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each member in slot order and rebuilds the node through
        /// the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateResultSetsDefinitionObject(
                ctx.Apply<SqlKeyword>(this.Aas), 
                ctx.Apply<SqlKeyword>(this.Object), 
                ctx.Apply<SqlName>(this.Name));
        }

        /// <summary>
        /// Creates error nodes from a location or from raw text, and creates a Builder seeded with
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlResultSetsDefinitionObject, TSqlResultSetsDefinitionObject.Builder>
        {
            protected override TSqlResultSetsDefinitionObject CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlResultSetsDefinitionObject(ref location);
            }

            protected override TSqlResultSetsDefinitionObject CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlResultSetsDefinitionObject(text);
            }

            public override TSqlResultSetsDefinitionObject.Builder CreateBuilder(TSqlResultSetsDefinitionObject node)
            {
                return new TSqlResultSetsDefinitionObject.Builder(node);
            }
        }
        #endregion
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlResultSetsDefinitionObject>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes Aas, Object and Name in that order. CreateObject reads them back in the same
            /// order, so these two methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlResultSetsDefinitionObject node, SerializerContext ctx)
            {
                node.Aas.Serialize(ctx);
                ctx.Write(node.Object);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Uses the filler constructor, so the rebuilt node gets its members but no location
            /// info.
            /// </summary>
            protected override TSqlResultSetsDefinitionObject CreateObject(SerializerContext ctx)
            {
                return new TSqlResultSetsDefinitionObject(
                    Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlResultSetsDefinitionObject>
        {
            /// <summary>
            /// Null means no Aas choice was made; BuildImpl passes it to Copy, which then keeps the
            /// origin's Aas.
            /// </summary>
            bool? aas;

            BaseBuilder.Member<SqlName> name;

            //AutoGen
            public Builder(TSqlResultSetsDefinitionObject origin = null)
                : base(origin)
            {
                // If the origin has Aas, aas becomes true. If it does not, aas stays null, and
                // Copy reads null as keeping the origin's empty Aas, so both cases round-trip.
                if (origin != null)
                {
                    if (origin.Aas.HasValue)
                    {
                        aas = origin.Aas.HasValue;
                    }

                    name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.ResultSetsDefinitionObject;
                }
            }

            public bool? Aas
            {
                get
                {
                    return this.aas;
                }

                // Any assignment, including null, marks the builder as modified.
                set
                {
                    this.aas = value;
                    this.SetModified();
                }
            }

            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }

                set
                {
                    // Rejects a null value immediately. A Name that is never set is reported at
                    // build time instead, through GetMissingMemberException.
                    this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a child builder for Name from the factory, passing the name member by
            /// reference.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a ref to the name field, so the proxy can reach the member
            /// without capturing this builder.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
            }
            //AutoGen
            protected override TSqlResultSetsDefinitionObject BuildImpl()
            {
                // With an origin, the node is built by copying it with the builder's aas and Name,
                // and Object is always taken from the origin. Without an origin, the emitter
                // builds the node from Name, aas and the builder's comments.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.aas, this.name.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.ResultSetsDefinitionObject(
                            this.name.GetValue(), 
                            this.aas, 
                            this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        // An ArgumentNullException from the emitter is rethrown as the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
