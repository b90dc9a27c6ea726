/*
 * Models the INSERT ANY TABLE grant as a syntax-tree node that holds its three keyword tokens in
 * readonly fields and can stand wherever an ISqlGrant is expected. The internal constructors check
 * that every keyword is present, then hand off to protected constructors that only assign fields.
 * The error constructors build member-less placeholder nodes for the nested NodeFactory. GetSlot
 * and SlotCount expose the children in a fixed order, and the nested Serializer writes and reads
 * them in that same order. Copy, Replace and Builder.BuildImpl all create new nodes through
 * OraEmit.Instance rather than calling constructors directly.
 */
using Zenletia.Common.AST;
#pragma warning disable 0169 // Disable warning about private field not accessed
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents a <c>OraInsertAnyTableGrant</c> node
    /// </summary>
    public class OraInsertAnyTableGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Node <c>Insert</c> representing the token 'INSERT'
        /// </summary>
        public readonly SqlKeyword Insert;
        /// <summary>
        /// Node <c>Any</c> representing the token 'ANY'
        /// </summary>
        public readonly SqlKeyword Any;
        /// <summary>
        /// Node <c>Table</c> representing the token 'TABLE'
        /// </summary>
        public readonly SqlKeyword Table;

        /// <summary>
        /// The node name.
        /// </summary>
        public const string NodeName = "InsertAnyTableGrant";

        /// <summary>
        /// Cached NodeFactory, left null until the Factory property first reads it.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Initializes this instance of <c>OraInsertAnyTableGrant</c> 
        /// with the given arguments.
        /// </summary>
        /// <param name="insert">The <c>Insert</c> node.</param>
        /// <param name="any">The <c>Any</c> node.</param>
        /// <param name="table">The <c>Table</c> node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInsertAnyTableGrant(SqlKeyword insert, SqlKeyword any, SqlKeyword table)
            : this(MemberValidation(insert, any, table) ? insert : null, any, table, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, so it can run as a guard inside a constructor initializer; the
        /// caller's conditional therefore always yields insert itself. Checks run in field order,
        /// so when Insert and Table are both null the reported parameter name is Insert.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword insert, SqlKeyword any, SqlKeyword table)
        {
            string exceptionMessage = insert == null ? "Insert"
                                    : any == null ? "Any"
                                    : table == null ? "Table"
                                    : null;

            if (exceptionMessage != null)
            {
                throw new ArgumentNullException(exceptionMessage,
                    "OraInsertAnyTableGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this constructor a signature distinct from the
        /// validating one. Serializer.CreateObject uses it to assign members without going through
        /// MemberValidation. It passes 0 to the base constructor instead of location data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertAnyTableGrant(SqlKeyword insert, SqlKeyword any, SqlKeyword table, int __filler)
            :
            base(0)
        {
            this.Insert = insert;
            this.Any = any;
            this.Table = table;
        }

        /// <summary>
        /// Location-aware form of the validating constructor: MemberValidation runs first, then the
        /// keywords and the caller's LocationInfo go to the protected constructor below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInsertAnyTableGrant(SqlKeyword insert, SqlKeyword any, SqlKeyword table, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(insert, any, table) ? insert : null, any, table)
        { }

        /// <summary>
        /// Assigns the members without validation and passes isError false, marking the node as a
        /// real parse result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertAnyTableGrant(ref LocationInfo locationInfo, SqlKeyword insert, SqlKeyword any, SqlKeyword table)
            :
            base(ref locationInfo, false)
        {
            this.Insert = insert;
            this.Any = any;
            this.Table = table;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself; the three keyword fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertAnyTableGrant(ref LocationInfo locationInfo, bool isError)
            :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, reached through NodeFactory.CreateErrorNode;
        /// Insert, Any and Table remain null, so readers of such a node must allow for that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraInsertAnyTableGrant(Sequence<PlainAtom> text)
            :
            base(text)
        {
        }

        /// <summary>
        /// Error node for a source location: isError is passed as true and no keyword field is
        /// assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraInsertAnyTableGrant(ref LocationInfo locationInfo)
            :
            base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base constructor; the keyword fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertAnyTableGrant(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Builder.TypeId returns this same constant.
                return OraConstants.InsertAnyTableGrant;
            }
        }

        /// <summary>
        /// Maps a child index to a keyword: 0 is Insert, 1 is Any, 2 is Table, the same order the
        /// Serializer writes them. Any index outside 0 to 2 throws ArgumentException, so this
        /// switch and SlotCount have to change together when a member is added.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Insert);
                case 1:
                    return slot.Fill(this.Any);
                case 2:
                    return slot.Fill(this.Table);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get
            {
                // Matches the three cases handled by GetSlot.
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraInsertAnyTableGrant, OraInsertAnyTableGrant.Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and returns the cached instance on every
                // later call.
                return (OraInsertAnyTableGrant.factory ?? (OraInsertAnyTableGrant.factory = new NodeFactory()));
            }
        }

        #region Serialization
        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723779611396L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it; the new modifier hides an inherited member named Serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraInsertAnyTableGrant>
        {

            public override Int64 Key
            {
                get { return OraInsertAnyTableGrant.uniqueKey; }
            }

            /// <summary>
            /// Writes the children in slot order; CreateObject reads them back in exactly this
            /// sequence.
            /// </summary>
            protected override void WriteChildren(OraInsertAnyTableGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Insert);
                ctx.Write<SqlKeyword>(node.Any);
                ctx.Write<SqlKeyword>(node.Table);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the three Read calls return Insert, Any and
            /// Table in the order WriteChildren wrote them. The filler overload skips
            /// MemberValidation, so a null child in the stream yields a null field rather than an
            /// exception.
            /// </summary>
            protected override OraInsertAnyTableGrant CreateObject(SerializerContext ctx)
            {
                return new OraInsertAnyTableGrant(
                    (SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , 0);
            }
        }
        #endregion Serialization

        /// <summary>
        /// Creates a new node from this node's current children through OraEmit.Instance, then
        /// records the copy relation with TrackCopy; trackerTokenSource may be left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInsertAnyTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraInsertAnyTableGrant node = OraEmit.Instance.CreateInsertAnyTableGrant
                (this.Insert, this.Any, this.Table);
            base.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through ctx.Apply in slot order, so the
        /// replacer can substitute any of the three keywords.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateInsertAnyTableGrant(
                    ctx.Apply(this.Insert), ctx.Apply(this.Any), ctx.Apply(this.Table));
        }

        /// <summary>
        /// Builder class for <c>OraInsertAnyTableGrant</c>.
        /// </summary>		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraInsertAnyTableGrant>
        {
            /// <summary>
            /// Builder constructor.
            /// </summary>
            public Builder(OraInsertAnyTableGrant origin = null)
                :
                base(origin)
            {
            }
            /// <summary>
            /// Returns the builder type id.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return OraConstants.InsertAnyTableGrant;
                }
            }

            /// <summary>
            /// With an origin node, building is a copy of it that carries the builder's tracker
            /// token. Otherwise OraEmit creates a fresh node from the collected Comments alone. An
            /// ArgumentNullException from that call is turned into a missing-member error by
            /// GetMissingMemberException.
            /// </summary>
            protected override OraInsertAnyTableGrant BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.InsertAnyTableGrant(
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #region Node factory

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory base; each override only calls
        /// the matching constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraInsertAnyTableGrant, OraInsertAnyTableGrant.Builder>
        {
            protected override OraInsertAnyTableGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraInsertAnyTableGrant(ref location);
            }
            protected override OraInsertAnyTableGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInsertAnyTableGrant(text);
            }
            public override OraInsertAnyTableGrant.Builder CreateBuilder(OraInsertAnyTableGrant node)
            {
                return new OraInsertAnyTableGrant.Builder(node);
            }
        }
        #endregion Node factory
    }
}
