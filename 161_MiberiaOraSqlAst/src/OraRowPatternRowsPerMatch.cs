using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    ///Represents a OraRowPatternRowsPerMatchNode in the AST.
    ///</summary>
    public class OraRowPatternRowsPerMatch : OraCompound
    {
        /// <summary>
        /// All data member.
        /// </summary>
        [First]
        public readonly SqlKeyword All;

        /// <summary>
        /// Rows data member.
        /// </summary>
        [After("All")]
        public readonly SqlKeyword Rows;

        /// <summary>
        /// Per data member.
        /// </summary>
        [After("Rows")]
        public readonly SqlName Per;

        /// <summary>
        /// Match data member.
        /// </summary>
        [After("Per")]
        public readonly SqlKeyword Match;

        /// <summary>
        /// The Node Type Name defined in the view.
        /// </summary>
        public new const string NodeName = "RowPatternRowsPerMatch";

        /// <summary>
        /// Factory data member.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as the id of this node's serializer delegate. Changing it
        /// stops data written under the old key from finding this serializer.
        /// </summary>
        private const long uniqueKey = 639276723780820364;

        /// <summary>
        /// Creates a new OraRowPatternRowsPerMatch node.
        /// </summary>
        /// <param name="all">
        /// data member of the node.
        /// </param>
        /// <param name="rows">
        /// data member of the node.
        /// </param>
        /// <param name="per">
        /// data member of the node.
        /// </param>
        /// <param name="match">
        /// data member of the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraRowPatternRowsPerMatch(SqlKeyword all, SqlKeyword rows, 
                    SqlName per, SqlKeyword match) :
            this(
                MemberValidation(all, rows, 
                    per, match) 
                    ?
                all
                    :
                null, 
                
                rows, 
                per, 
                match, 
                0)
        {
        }

        /// <summary>
        ///Validate not null members.
        /// </summary>
        /// <param name="all">/param>
        /// <param name="rows">/param>
        /// <param name="per">/param>
        /// <param name="match">/param>
        /// <exception cref="ArgumentNullException">No members can be null</exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword all, SqlKeyword rows, 
                    SqlName per, SqlKeyword match)
        {
            // Names the first null member in declaration order. For example, if both Rows and
            // Match are null, the exception reports "Rows".
            var memberName = 
                    all == null
                    ? "All"
                    :
                rows == null
                    ? "Rows"
                    :
                per == null
                    ? "Per"
                    :
                match == null
                    ? "Match"
                    :
                null;
            // A non-null name means at least one child is missing, so construction stops before
            // any field is assigned.
            if (memberName != null)
            {
                throw new ArgumentNullException(
                    memberName, "OraRowPatternRowsPerMatch must not contain null members.");
            }
            // Always returns true when it returns at all. Callers use it inside a conditional so
            // the check runs before the chained constructor, which cannot contain statements.
            return true;
        }

        /// <summary>
        /// Creates a new OraRowPatternRowsPerMatch node.
        /// </summary>
        /// <param name="all">
        /// data member of the node.
        /// </param>
        /// <param name="rows">
        /// data member of the node.
        /// </param>
        /// <param name="per">
        /// data member of the node.
        /// </param>
        /// <param name="match">
        /// data member of the node.
        /// </param>
        /// <param name="__filler">
        /// Dummy parameter used to differentiate this constructor from
        /// the basic one with the same number of arguments.
        /// </param>
        /// <exception cref="ArgumentNullException">No member can be null</exception>
        [ExcludeFromCodeCoverage]
        protected OraRowPatternRowsPerMatch(SqlKeyword all, SqlKeyword rows, 
                    SqlName per, SqlKeyword match, int __filler) : base(0)
        {
            // This path does no null checks of its own. Public creation paths reach it only after
            // MemberValidation has passed.
            this.All = all;
            this.Rows = rows;
            this.Per = per;
            this.Match = match;
        }

        /// <summary>
        /// Creates a new OraRowPatternRowsPerMatch node from 
        /// external parser.
        /// </summary>
        /// <param name="all">
        /// data member of the node.
        /// </param>
        /// <param name="rows">
        /// data member of the node.
        /// </param>
        /// <param name="per">
        /// data member of the node.
        /// </param>
        /// <param name="match">
        /// data member of the node.
        /// </param>
        /// <param name="locationInfo">
        /// Location interval in the source text.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraRowPatternRowsPerMatch(SqlKeyword all, SqlKeyword rows, 
                    SqlName per, SqlKeyword match,
                    ref LocationInfo locationInfo)
                    : this(ref locationInfo, 
                    MemberValidation(all, rows, 
                        per, match)
                     ?
                    all
                      : 
                    null,
                    rows, 
                    per, 
                    match) 
        { }


        /// <summary>
        /// Creates a new OraRowPatternRowsPerMatch node.
        /// </summary>
        /// <param name="locationInfo">
        /// Location interval in the source text.
        /// </param>
        /// <param name="all">
        /// data member of the node.
        /// </param>
        /// <param name="rows">
        /// data member of the node.
        /// </param>
        /// <param name="per">
        /// data member of the node.
        /// </param>
        /// <param name="match">
        /// data member of the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected OraRowPatternRowsPerMatch(ref LocationInfo locationInfo, SqlKeyword all, SqlKeyword rows, 
                    SqlName per, SqlKeyword match) : base(ref locationInfo, false)
        {
            // Reached only through the location-aware internal constructor, after MemberValidation
            // has run, so all four children are non-null here.
            this.All = all;
            this.Rows = rows;
            this.Per = per;
            this.Match = match;
        }

        /// <summary>
        /// Creates a new OraRowPatternRowsPerMatch error node.
        /// </summary>
        /// <param name="locationInfo">
        /// Location interval in the source text.
        /// </param>
        /// <param name="isError">
        /// Dummy parameter used to differentiate this constructor from the basic one.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected OraRowPatternRowsPerMatch(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Creates a new OraRowPatternRowsPerMatch for parser error recovery
        /// by using a coverage score.
        /// </summary>
        /// <param name="text">
        /// Sequence representing the source to cover.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal OraRowPatternRowsPerMatch(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Creates a new OraRowPatternRowsPerMatch for parser error recovery
        /// when due to indentation constraints this would cause an error.
        /// </summary>
        /// <param name="locationInfo">
        /// Empty coverage information to inform that this node represents an error.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal OraRowPatternRowsPerMatch(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// Creates a new OraRowPatternRowsPerMatch for parser error recovery.
        /// </summary>
        /// <param name="node">
        /// Base node giving the coordinates.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected OraRowPatternRowsPerMatch(PlainAtom node) : base(node) { }


        /// <summary>
        /// Gets the type associated with the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Type id shared with Builder.TypeId. The two must stay equal.
            get { return OraConstants.RowPatternRowsPerMatch; }
        }

        /// <summary>
        /// Retrieves a Slot containing the information of the
        /// child of the node specified by the index parameter.
        /// </summary>
        /// <param name="index">
        /// Index of the child to retrieve.
        /// </param>
        /// <param name="slot">
        /// Receives the information of the child node.
        /// </param>
        /// <returns>
        /// One if a valid child node, zero otherwise.
        /// </returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the declaration order set by [First] and [After]: 0 All, 1 Rows,
            // 2 Per, 3 Match. This order must match SlotCount and the serializer order.
            switch (index)
            {
                case 0:
                    return slot.Fill(All);
                case 1:
                    return slot.Fill(Rows);
                case 2:
                    return slot.Fill(Per);
                case 3:
                    return slot.Fill(Match);
                default:
                    // Any index outside 0 to 3 is a caller error rather than an empty slot.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of children which this compound
        /// node supports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot.
            get { return 4; }
        }

        /// <summary>
        /// Gets the node's factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraRowPatternRowsPerMatch, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused for every later call.
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// Copies the node by replacing per child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowPatternRowsPerMatch Copy(SqlName per = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null per keeps the current Per. All, Rows and Match are always carried over
            // unchanged, so Per is the only child that can be replaced here.
            var copy = OraEmit.Instance.CreateRowPatternRowsPerMatch(this.All, this.Rows, per ?? this.Per, this.Match);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Copies the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, so a replacement anywhere in the
            // subtree produces a new node, not an in-place edit.
            return OraEmit.Instance.CreateRowPatternRowsPerMatch(ctx.Apply(this.All), ctx.Apply(this.Rows), 
                ctx.Apply(this.Per), ctx.Apply(this.Match));
        }


        /// <summary>
        /// Factory node implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRowPatternRowsPerMatch, Builder>
        {
            /// <summary>
            /// Creates a new error node for parser error recovery.
            /// </summary>
            /// <param name="location">
            /// An empty coverage information which represents an error.
            /// </param>
            /// <returns>
            /// A new instance of the node type.
            /// </returns>
            protected override OraRowPatternRowsPerMatch CreateErrorNode(ref LocationInfo location)
            {
                // Produces an error node with no children, so All, Rows, Per and Match stay null
                // on it.
                return new OraRowPatternRowsPerMatch(ref location);
            }

            /// <summary>
            /// Creates a new error node for parse error recovery.
            /// </summary>
            /// <param name="text">Sequence representing the source to cover.</param>
            /// <returns>A new instance of the node type.</returns>
            protected override OraRowPatternRowsPerMatch CreateErrorNode(Sequence<PlainAtom> text)
            {
                // An error node that covers the given source text and has no children set.
                return new OraRowPatternRowsPerMatch(text);
            }

            /// <summary>
            /// Creates a new builder node for a given node.
            /// </summary>
            /// <param name="node">
            /// Node to be wrapped in the builder, or null to create an empty
            /// builder. Defaults to null.
            /// </param>
            /// <returns>
            /// Returns a new builder node.
            /// </returns>
            public override Builder CreateBuilder(OraRowPatternRowsPerMatch node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer node implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRowPatternRowsPerMatch>
        {
            /// <summary>
            /// Gets an unique id to indentify the serializer delegate.
            /// </summary>
            public override long Key
            {
                get
                {
                    // The key is fixed per node type so readers can pick this delegate. It must
                    // stay distinct from the keys of the other serializers.
                    return OraRowPatternRowsPerMatch.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the children of type OraRowPatternRowsPerMatch.
            /// </summary>
            /// <param name="node">
            /// Node instance to write.
            /// </param>
            /// <param name="ctx">
            /// Serializer context.
            /// </param>
            protected override void WriteChildren(OraRowPatternRowsPerMatch node, SerializerContext ctx)
            {
                // This write order is the stream format that CreateObject reads. Reordering,
                // adding or removing a write breaks every stream written before the change.
                ctx.Write(node.All);
                ctx.Write(node.Rows);
                ctx.Write(node.Per);
                ctx.Write(node.Match);
            }

            /// <summary>
            /// Creates a new instance of OraRowPatternRowsPerMatch using members from serializer
            /// context.
            /// </summary>
            /// <param name="ctx">
            /// Serializer context.
            /// </param>
            /// <returns>
            /// OraRowPatternRowsPerMatch node instance.
            /// </returns>
            protected override OraRowPatternRowsPerMatch CreateObject(SerializerContext ctx)
            {
                // Reads the children back in exactly the order WriteChildren writes them: All,
                // Rows, Per, Match. The filler overload skips MemberValidation, so deserialized
                // children are not null-checked again.
                return new OraRowPatternRowsPerMatch(((SqlKeyword)ctx.Read()), 
                    ((SqlKeyword)ctx.Read()), ((SqlName)ctx.Read()), 
                    ((SqlKeyword)ctx.Read()), 0);
            }
        }

        /// <summary>
        /// Builder node implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRowPatternRowsPerMatch>
        {
            
            /// <summary>
            /// Holds the Per member.
            /// </summary>
            private BaseBuilder.Member<SqlName> per = new BaseBuilder.Member<SqlName>();
            
            /// <summary>
            /// Creates a new instance of the builder class.
            /// </summary>
            /// <param name="origin">
            /// An OraRowPatternRowsPerMatch node to be the base for the builder,
            /// or null to create a new one. Defaults to null.
            /// </param>
            public Builder(OraRowPatternRowsPerMatch origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // Only Per is editable in the builder. All, Rows and Match come from Origin
                    // when the node is rebuilt.
                    this.per.Value = origin.Per;
                }
            }
            
            /// <summary>
            /// Gets the type id associated with the builder.
            /// </summary>
            public override int TypeId
            {
                get { return OraConstants.RowPatternRowsPerMatch; }
            }
            
            public Miberia.AnsiSql.AST.SqlName Per
            {
                get
                {
                    return this.per.Value;
                }
                set
                {
                    // Per is required, so null is rejected here instead of failing later in
                    // BuildImpl.
                    if(value == null)
                    {
                        throw new ArgumentNullException("value", "Per value can't be null.");
                    }
                    // SetValue receives the builder so the change can be recorded against it.
                    this.per.SetValue(value, this);
                }
            }
            
            public TBuilder GetPerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands out a child builder for Per. After that call, Per is supplied through that
                // builder rather than through the stored value.
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.per);
            }
            
            public void SetPerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            {
                // Replaces the Per value with a child builder whose output becomes Per when this
                // builder builds.
                this.per.SetBuilder(builder, this);
            }
            

            
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetPerSlot()
            {
                // The proxy reads and writes the per field by reference, so edits through it land
                // in this builder.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (Builder builder) => ref builder.per);
            }
            

            /// <summary>
            /// Creates a new instance of Node and assigns it to the origin property.
            /// </summary>
            /// <returns>
            /// An AST node.
            /// </returns>
            protected override OraRowPatternRowsPerMatch BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy so the unchanged children are
                // reused and the copy is tracked.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                    per.GetValue(), CopyTrackerToken);
                }
                // Without an origin, only Per and the comments are supplied to the emitter.
                try
                {
                    return OraEmit.Instance.RowPatternRowsPerMatch(
                        per.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null child from the emitter is turned into the builder's missing-member
                    // error.
                    throw this.GetMissingMemberException(e);
                }
            }
        }

    }
}
