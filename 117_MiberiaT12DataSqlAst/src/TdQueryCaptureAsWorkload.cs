/*
 * Represents a syntax node made of an Aas keyword, a Workload keyword and a SqlName, with support
 * for creating, copying, rewriting, serializing and building it. The internal constructors reject
 * any null member before chaining to the protected ones. The serializer reads the three children
 * back in write order and calls the unvalidated filler constructor. Copy, Replace and
 * Builder.BuildImpl create nodes through TdEmit.Instance. Only Name can be changed through Copy or
 * the Builder.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;


namespace Miberia.T12Data.Sql.Ast
{
    public class TdQueryCaptureAsWorkload
         : TdCompound
    {
        public readonly SqlKeyword Aas;
        public readonly TdKeyword Workload;
        public readonly SqlName Name;
        public const string NodeName = "QueryCaptureAsWorkload";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623795701L;
        /// <summary>
        /// MemberValidation throws on the first null member or returns true, so the conditional
        /// always forwards aas. It only makes the check run before the chained constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdQueryCaptureAsWorkload ( SqlKeyword aas, TdKeyword workload, SqlName name)
            : this(MemberValidation(aas, workload, name) ? aas : null, workload, name, default(int)) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlKeyword aas, TdKeyword workload, SqlName name)
        {
            // The local is named name_ because the parameter name already takes that identifier.
            // The test order Aas, Workload, Name decides which member the exception names when
            // several are null.
            string name_ =
                aas == null ? "Aas" :
                workload == null ? "Workload" :
                name == null ? "Name" :
                null;

            if (name_ != null)
            {
                throw new ArgumentNullException(name_, "TdQueryCaptureAsWorkload must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// This constructor does not validate. The unused int only sets its signature apart from
        /// the internal three-member overload, and CreateObject relies on it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureAsWorkload ( SqlKeyword aas, TdKeyword workload, SqlName name, int __filler)
             : base(default(int))
        {
            Aas = aas;
            Workload = workload;
            Name = name;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdQueryCaptureAsWorkload ( SqlKeyword aas, TdKeyword workload, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(aas, workload, name) ? aas : null, workload, name) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureAsWorkload ( ref LocationInfo locationInfo,  SqlKeyword aas, TdKeyword workload, SqlName name)
             : base(ref locationInfo)
        {
            Aas = aas;
            Workload = workload;
            Name = name;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureAsWorkload(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError){}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdQueryCaptureAsWorkload(Sequence<PlainAtom> text)
            : base(text){}

        /// <summary>
        /// Builds an error node with no members set and isError always true.
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdQueryCaptureAsWorkload(ref LocationInfo locationInfo)
            : base(ref locationInfo, true){}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureAsWorkload(PlainAtom node)
            : base(node){}

        ///<summary>
        ///AST node type identifier. Defined for faster comparison than using an explicit type check.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.QueryCaptureAsWorkload; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Valid indexes are 0 to 2 in member order, matching SlotCount; any other index throws
            // ArgumentException.
            switch(index)
            {
                case 0: return slot.Fill(Aas);
                case 1: return slot.Fill(Workload);
                case 2: return slot.Fill(Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        ///<summary>
        ///Factory object for TdQueryCaptureAsWorkload.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdQueryCaptureAsWorkload, TdQueryCaptureAsWorkload.Builder> Factory
        {
            // The factory is created lazily on first access and kept in the static field for later
            // calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        ///Creates a copy of this node, using the provided optional replacement values (same than constructor).
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdQueryCaptureAsWorkload Copy(SqlName name = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only Name is replaceable. Aas and Workload always come from this node, and a null
            // name keeps the current one.
            var copy = TdEmit.Instance.CreateQueryCaptureAsWorkload(
                this.Aas,
                this.Workload,
                name ?? this.Name
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member passes through ctx.Apply, so the context can substitute any of the
            // three before the node is rebuilt.
            return TdEmit.Instance.CreateQueryCaptureAsWorkload(
                ctx.Apply<SqlKeyword>(this.Aas),
                ctx.Apply<TdKeyword>(this.Workload),
                ctx.Apply<SqlName>(this.Name)
            );
        }

        /// <summary>
        ///Factory class for TdQueryCaptureAsWorkload.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdQueryCaptureAsWorkload, TdQueryCaptureAsWorkload.Builder>
        {
            protected override TdQueryCaptureAsWorkload CreateErrorNode(ref LocationInfo location)
            {
                return new TdQueryCaptureAsWorkload(ref location);
            }
            
            protected override TdQueryCaptureAsWorkload CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdQueryCaptureAsWorkload(text);
            }

            public override TdQueryCaptureAsWorkload.Builder CreateBuilder(TdQueryCaptureAsWorkload node)
            {
                return new TdQueryCaptureAsWorkload.Builder(node);
            }
        }

        /// <summary>
        ///Serializer class for TdQueryCaptureAsWorkload.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdQueryCaptureAsWorkload>
        {
            /// <summary>
            /// Export registers this class as an ISerializerDelegate for MEF composition. Key
            /// returns the class constant uniqueKey.
            /// </summary>
            public override long Key{get { return uniqueKey; }}

            protected override void WriteChildren( TdQueryCaptureAsWorkload node, SerializerContext ctx)
            {
                // The write order Aas, Workload, Name must match the casts and read order in
                // CreateObject, or each read would receive the wrong child.
                ctx.Write(node.Aas);
                ctx.Write(node.Workload);
                ctx.Write(node.Name);
            }

            protected override TdQueryCaptureAsWorkload CreateObject(SerializerContext ctx)
            {
                // Deserialization goes through the filler constructor, so the values read are not
                // checked by MemberValidation.
                return new TdQueryCaptureAsWorkload(
                    (SqlKeyword)ctx.Read(),
                    (TdKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    default(int));
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdQueryCaptureAsWorkload>
        {
            /// <summary>
            /// Name is the only member this builder holds; the two keywords are not stored here.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;

            public Builder(TdQueryCaptureAsWorkload origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    // Seeds the builder with the origin's name, so a build with no changes copies
                    // it.
                    name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.QueryCaptureAsWorkload; }
            }

            public SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // A null value is rejected at once with ArgumentNullException instead of
                    // failing later in BuildImpl. SetValue also receives this builder.
                    name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Obtains a builder for Name through GetBuilder, using the given factory and the name
            /// member, typed to the requested builder type.
            /// </summary>
            public TBuilder GetNameBuilder< TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                // Stores a child builder in the name member instead of a finished SqlName.
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The lambda returns the name field by reference, so the proxy acts on this
                // builder's own member and not on a copy of it.
                return CreateMemberProxy(this, b => ref b.name);
            }

            protected override TdQueryCaptureAsWorkload BuildImpl()
            {
                // With an origin, the result is its copy carrying the current name. Otherwise
                // TdEmit creates the node from name.GetValue() and the builder's Comments.
                if(Origin != null)
                {
                    return Origin.Copy(
                        name.GetValue(),
                        CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.QueryCaptureAsWorkload(
                        name.GetValue(),
                        Comments);
                }
                catch(ArgumentNullException e)
                {
                    // An ArgumentNullException raised during creation is rethrown as the base
                    // builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
