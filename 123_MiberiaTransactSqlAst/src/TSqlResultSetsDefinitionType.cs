/*
 * Defines a T-SQL syntax-tree node made of an optional Aas keyword, a keyword held in Type, and a
 * SqlName, along with the code to walk, copy, rewrite, serialize and build it. Its internal
 * constructors validate Type and Name before storing anything, so a null member fails at
 * construction. GetSlot exposes the members as slots 0 to 2, and Copy and Replace create new nodes
 * through TSqlEmit.Instance. The Builder copies an origin or asks the emitter for a fresh node,
 * and the nested Serializer writes and reads the three members in slot order.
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

    public class TSqlResultSetsDefinitionType : TSqlResultSetsDefinitionItem
    {
        /// <summary>
        /// Marked as following Aas, which matches the order Aas, Type, Name used by GetSlot, Copy
        /// and the serializer.
        /// </summary>
        [After("Aas")]
        public readonly SqlKeyword Type;
        public readonly SqlName Name;
        public const string NodeName = "ResultSetsDefinitionType";
        //AutoGen
        #region Auto Generated Code

        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data; it differs
        /// from TSqlResultSetsDefinitionObject's key.
        /// </summary>
        private const long uniqueKey = 639276723842303307L;

        /// <summary>
        /// Checks Type before Name and throws ArgumentNullException naming the null member;
        /// otherwise it returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword type, SqlName name)
        {
            if (type == null) { throw new System.ArgumentNullException("Type", "TSqlResultSetsDefinitionType must not contain null members."); }
            if (name == null) { throw new System.ArgumentNullException("Name", "TSqlResultSetsDefinitionType must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Runs MemberValidation inside the constructor initializer, so a null Type or Name throws
        /// before chaining. The ternary always yields aas, because the check either returns true or
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlResultSetsDefinitionType(Option<SqlKeyword> aas, SqlKeyword type, SqlName name) : this(MemberValidation(type, name) ? aas : default, type, name, 0) { }

        /// <summary>
        /// Validates the same way, then moves the ref LocationInfo to the front to reach the
        /// location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlResultSetsDefinitionType(Option<SqlKeyword> aas, SqlKeyword type, SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(type, name) ? aas : default, type, name) { }

        /// <summary>
        /// The int parameter is never read; it keeps this overload apart from the error-node
        /// constructors. This path does not validate, so the serializer's reads go straight to
        /// storage.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlResultSetsDefinitionType(Option<SqlKeyword> aas, SqlKeyword type, SqlName name, int __filler)
            : base(aas, 0)
        {
            Type = type;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlResultSetsDefinitionType(ref LocationInfo locationInfo, Option<SqlKeyword> aas, SqlKeyword type, SqlName name)
            : base(ref locationInfo, aas)
        {
            Type = type;
            Name = name;
        }

        /// <summary>
        /// This error-node constructor and the ones below leave Type and Name null, so readers of
        /// those fields must allow for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlResultSetsDefinitionType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlResultSetsDefinitionType(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes true to the base, which marks the node as an error; NodeFactory uses it
        /// for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlResultSetsDefinitionType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlResultSetsDefinitionType(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.ResultSetsDefinitionType;
            }
        }

        /// <summary>
        /// Slot 0 is filled through the Aas option, slot 1 with Type as an Atom, and slot 2 with
        /// Name as a compound. Other indexes throw, so these cases must stay in step with
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: { return Aas.Fill(ref slot); }
                case 1: { return slot.Fill((Atom)Type); }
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
        public static Factory<TSqlResultSetsDefinitionType, TSqlResultSetsDefinitionType.Builder> Factory
        {
            get
            {
                return TSqlResultSetsDefinitionType.factory ?? (TSqlResultSetsDefinitionType.factory = new TSqlResultSetsDefinitionType.NodeFactory());
            }
        }

        /// <summary>
        /// Adapts the base item's copy call; the null name keeps the current Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlResultSetsDefinitionItem CopyResultSetsDefinitionItem(bool? aas, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(aas, null, trackerTokenSource);
        }

        /// <summary>
        /// A null aas keeps the current Aas, true sets the Aas keyword, and false removes it. For
        /// example, Copy(true) on a node without Aas adds Aas and keeps Type and Name. Type is
        /// never replaced, and a null name keeps this.Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlResultSetsDefinitionType Copy(
            bool? aas = default(bool?), 
            SqlName name = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateResultSetsDefinitionType(
                aas != null ? aas.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : Zenletia.Common.AST.Option.Empty : this.Aas, 
                this.Type, 
                name ?? this.Name);

            this.TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Passes each member through the replacer context in slot order and rebuilds the node with
        /// the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateResultSetsDefinitionType(
                ctx.Apply<SqlKeyword>(this.Aas), 
                ctx.Apply<SqlKeyword>(this.Type), 
                ctx.Apply<SqlName>(this.Name));
        }

        /// <summary>
        /// Creates error nodes from a location or raw text, and creates a Builder seeded with an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlResultSetsDefinitionType, TSqlResultSetsDefinitionType.Builder>
        {
            protected override TSqlResultSetsDefinitionType CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlResultSetsDefinitionType(ref location);
            }

            protected override TSqlResultSetsDefinitionType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlResultSetsDefinitionType(text);
            }

            public override TSqlResultSetsDefinitionType.Builder CreateBuilder(TSqlResultSetsDefinitionType node)
            {
                return new TSqlResultSetsDefinitionType.Builder(node);
            }
        }
        #endregion
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so it can be discovered by composition.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlResultSetsDefinitionType>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order Aas, Type, Name must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlResultSetsDefinitionType node, SerializerContext ctx)
            {
                node.Aas.Serialize(ctx);
                ctx.Write(node.Type);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Reads the members in write order and uses the filler constructor, so no location
            /// info is restored.
            /// </summary>
            protected override TSqlResultSetsDefinitionType CreateObject(SerializerContext ctx)
            {
                return new TSqlResultSetsDefinitionType(
                    Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlResultSetsDefinitionType>
        {
            /// <summary>
            /// Null leaves the Aas decision to the origin when BuildImpl copies it.
            /// </summary>
            bool? aas;

            BaseBuilder.Member<SqlName> name;

            //AutoGen
            public Builder(TSqlResultSetsDefinitionType origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // aas is set to true only when the origin has Aas; otherwise it stays null,
                    // which Copy treats as keeping the origin's empty Aas.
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
                    return TSqlConstants.ResultSetsDefinitionType;
                }
            }

            public bool? Aas
            {
                get
                {
                    return this.aas;
                }

                // Every assignment, null included, marks the builder as modified.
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
                    // A null value throws here; a Name that is never assigned surfaces at build
                    // time through GetMissingMemberException.
                    this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a child builder for Name from the factory, working on the name member by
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
            /// The static lambda returns a ref to the name field, so the proxy reaches the member
            /// without capturing the builder.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
            }
            //AutoGen
            protected override TSqlResultSetsDefinitionType BuildImpl()
            {
                // Copying the origin keeps its Type and applies the builder's aas and Name.
                // Without an origin, the emitter creates the node from Name, aas and the collected
                // comments.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.aas, this.name.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.ResultSetsDefinitionType(
                            this.name.GetValue(), 
                            this.aas, 
                            this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        // Turns an ArgumentNullException from the emitter into the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
