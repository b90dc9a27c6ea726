/*
 * Represents one immutable syntax-tree node made of four keyword tokens (For, Exchange, With,
 * Table) followed by a SqlName. The node exposes these members as five ordered slots for generic
 * traversal. The same order is used by the nested Serializer to write and read the node. Copy and
 * Replace produce new nodes through OraEmit.Instance rather than mutating this one. The nested
 * Builder holds only Name as editable state and turns into a node either by copying its Origin or
 * by calling the emitter.
 */
namespace Miberia.Ora.Sql.Ast
{
#pragma warning disable CS1591
#pragma warning disable CS1574
#pragma warning disable CS8019
#nullable enable
    using global::System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using global::Miberia.AnsiSql.AST;

    public class OraForExchange : OraCompound
    {
        /// <summary>
        /// Declaration order matters here: GetSlot indexes 0 to 4, Serializer.WriteChildren and
        /// CreateObject all follow For, Exchange, With, Table, Name.
        /// </summary>
        public readonly SqlKeyword              For;
        public readonly OraKeyword              Exchange;
        public readonly SqlKeyword              With;
        public readonly SqlKeyword              Table;
        public readonly SqlName                 Name;
        public const string NodeName = "ForExchange";





        [ExcludeFromCodeCoverage]
        internal OraForExchange(SqlKeyword @for, OraKeyword exchange, SqlKeyword @with, SqlKeyword table, SqlName name) :
                this(MemberValidation(@for, exchange, @with, table, name) ? @for : default, exchange, @with, table, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @for, OraKeyword exchange, SqlKeyword @with, SqlKeyword table, SqlName name)
        {
            // Only the first null member in declaration order is reported; for example, if both
            // exchange and name are null, the exception names "Exchange".
            var __paramName = @for is null ? "For" : exchange is null ? "Exchange" : @with is null ? "With" : table is null ? "Table" : name is null ? "Name" : null;
            if (__paramName != null) 
                throw new ArgumentNullException(__paramName, "OraForExchange must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unvalidated overload from the validating
        /// one; Serializer.CreateObject calls it, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraForExchange(SqlKeyword @for, OraKeyword exchange, SqlKeyword @with, SqlKeyword table, SqlName name, int __filler) : base(0)
        {
            For = @for;
            Exchange = exchange;
            With = @with;
            Table = table;
            Name = name;
        }


        /// <summary>
        /// Same validate-then-delegate pattern as the first internal constructor, but the node also
        /// records the supplied source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraForExchange(SqlKeyword @for, OraKeyword exchange, SqlKeyword @with, SqlKeyword table, SqlName name, ref LocationInfo locationInfo) :
                this(ref locationInfo, 
                        MemberValidation(@for, exchange, @with, table, name) ? @for : default, 
                        exchange, @with, table, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraForExchange(ref LocationInfo locationInfo, SqlKeyword @for, OraKeyword exchange, SqlKeyword @with, SqlKeyword table, SqlName name) : base(ref locationInfo, false)
        {
            For = @for;
            Exchange = exchange;
            With = @with;
            Table = table;
            Name = name;
        }

        /// <summary>
        /// Error-node path: none of the five member fields is assigned, so they stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraForExchange(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw text atoms without setting any member field; NodeFactory uses it
        /// for error nodes created from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraForExchange(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Reached from NodeFactory.CreateErrorNode(ref LocationInfo), so every node created that
        /// way is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraForExchange(ref LocationInfo locationInfo) : this(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// For Monads, use the Option Constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraForExchange(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ForExchange;

        /// <summary>
        /// Maps slot indexes to members in declaration order; any index outside 0..4, including 5,
        /// throws ArgumentException, matching SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(For);
                case 1:
                    return slot.Fill(Exchange);
                case 2:
                    return slot.Fill(With);
                case 3:
                    return slot.Fill(Table);
                case 4:
                    return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// OraForExchange Type parameterless Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraForExchange, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies error nodes and builders to code that works through the shared Factory property
        /// instead of this type's constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraForExchange, Builder>
        {
            /// <summary>
            /// Used to create an error node when parsing
            /// </summary>
            protected override OraForExchange CreateErrorNode(ref LocationInfo location)
            {
                return new OraForExchange(ref location);
            }

            /// <summary>
            /// Used to create an error node when parsing
            /// </summary>
            protected override OraForExchange CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraForExchange(text);
            }

            /// <summary>
            /// Used to create a builder from a node.
            /// </summary>
            /// <param name="node">Node to add to the builder</param>
            public override Builder CreateBuilder(OraForExchange node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory? factory;

        /// <summary>
        /// Creates a new version of this node. Note: Nodes are considered immutable so if the paramaters are not different return the same node
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraForExchange Copy(
                    SqlName? name = null,
                    ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Only Name can be replaced; the four keyword tokens are always carried over from this
            // node, and a null argument keeps the current Name.
            var __node = OraEmit.Instance.CreateForExchange(For, Exchange, With, Table, name ?? Name);
            TrackCopy(__node, trackerTokenSource);
            return __node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every member, including the keywords, goes through the replacer context
            // before the emitter rebuilds the node.
            return OraEmit.Instance.CreateForExchange(ctx.Apply(For), ctx.Apply(Exchange), ctx.Apply(With), ctx.Apply(Table), ctx.Apply(Name));
        }

        /// <summary>
        /// Exposed as Serializer.Key to identify this node type to the serializer.
        /// </summary>
        private const long uniqueKey = 639276723778640029;

        /// <summary>
        /// The Export attribute publishes the serializer as an ISerializerDelegate for
        /// composition-based discovery.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraForExchange>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraForExchange node, SerializerContext ctx)
            {
                // The write order must stay identical to the read order in CreateObject.
                ctx.Write(node.For);
                ctx.Write(node.Exchange);
                ctx.Write(node.With);
                ctx.Write(node.Table);
                ctx.Write(node.Name);
            }

            protected override OraForExchange CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the five reads consume values in the
                // order WriteChildren wrote them; each cast fails if the stream order differs.
                return new OraForExchange((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraForExchange>
        {
            /// <summary>
            /// Only Name is seeded from the origin; the keyword tokens have no builder members and
            /// are taken from the origin or the emitter at build time.
            /// </summary>
            public Builder(OraForExchange? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId => OraConstants.ForExchange;

            /// <summary>
            /// The Name SqlName is a required member. 
            /// To get this member use Name.
            /// To obtain the node builder use GetNameBuilder
            /// To obtain a node builder proxy that can replace the slot use GetNameSlot
            /// </summary>
            public SqlName Name
            {
                get => name.Value;
                // Name is required, so assigning null throws immediately instead of failing later
                // in BuildImpl.
                set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }
            private BaseBuilder.Member<SqlName> name;

            /// <summary>
            /// Returns the node builder for SqlName
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            /// <summary>
            /// Sets the Name Builder as the value for this builder.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the MemberProxy yields the SqlName of this OraForExchange
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                // The static lambda returns the field by reference, so the proxy can read and
                // replace the builder's own name member.
                return CreateMemberProxy<Builder, SqlName>(this, static node => ref node.name);
            }

            /// <summary>
            /// With an Origin, the node is rebuilt through Copy with the builder's current name;
            /// otherwise the emitter receives the name and the collected Comments.
            /// </summary>
            protected override OraForExchange BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.ForExchange(name.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from the emitter, for example when Name was never
                    // set, is converted into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
