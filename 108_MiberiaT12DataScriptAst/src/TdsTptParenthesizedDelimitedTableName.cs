/*
 * Represents a table name wrapped in parentheses as an immutable syntax node with three children:
 * the left parenthesis, an optional schema-or-delimited-table-name, and the right parenthesis. The
 * internal constructors reject null punctuators before any field is set, while the deserializer
 * goes through an unchecked constructor. Tree walkers read the children by index through GetSlot.
 * Copy and Replace never change this node; they create a new one through the shared TdsEmit
 * instance. The exported Serializer writes the children and reads them back in the same fixed
 * order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsTptParenthesizedDelimitedTableName : TdsCompound, ITptAst
    {
        public readonly TdsPunctuator Lpar;
        /// <summary>
        /// May be empty; unlike it, both parentheses are required and checked by MemberValidation.
        /// </summary>
        public readonly Option<TdsTptDelimitedTableOrSingleAccess> SchemaOrDelimitedTableName;
        public readonly TdsPunctuator Rpar;

        public const string NodeName = "TptParenthesizedDelimitedTableName";

        // Factory
        private static NodeFactory factory;


        /// <summary>
        /// Reported as the Serializer's Key below.
        /// </summary>
        const long uniqueKey = 639276723739242735;
        #region Constructors

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal TdsTptParenthesizedDelimitedTableName(TdsPunctuator lpar, Option<TdsTptDelimitedTableOrSingleAccess> schemaOrDelimitedTableName, TdsPunctuator rpar)
            : this(MemberValidation(lpar, rpar) ? lpar : null, schemaOrDelimitedTableName, rpar, 0)
        {

        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsPunctuator lpar, TdsPunctuator rpar)
        {
            // Reports only the first null found: if both punctuators are null, the exception names
            // Lpar. The optional middle child is not checked at all.
            var exParam = lpar is null ? "Lpar" : rpar is null ? "Rpar" : null;
            if (exParam != null) throw new ArgumentNullException(exParam, "TdsTptParenthesizedDelimitedTableName must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptParenthesizedDelimitedTableName(TdsPunctuator lpar, Option<TdsTptDelimitedTableOrSingleAccess> schemaOrDelimitedTableName, TdsPunctuator rpar, int __filler)
            : base(0)
        {
            this.Lpar = lpar;
            this.SchemaOrDelimitedTableName = schemaOrDelimitedTableName;
            this.Rpar = rpar;

        }

        [ExcludeFromCodeCoverage]
        internal TdsTptParenthesizedDelimitedTableName(TdsPunctuator lpar, Option<TdsTptDelimitedTableOrSingleAccess> schemaOrDelimitedTableName, TdsPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, schemaOrDelimitedTableName, rpar)
        {
        }

        /// <summary>
        /// Same as the validating path above, but the location is handed to the base class and the
        /// node is marked as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptParenthesizedDelimitedTableName(ref LocationInfo locationInfo, TdsPunctuator lpar, Option<TdsTptDelimitedTableOrSingleAccess> schemaOrDelimitedTableName, TdsPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            this.Lpar = lpar;
            this.SchemaOrDelimitedTableName = schemaOrDelimitedTableName;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptParenthesizedDelimitedTableName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        #endregion

        #region Error Constructors

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptParenthesizedDelimitedTableName(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node from a location alone, with isError true and no children assigned;
        /// NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptParenthesizedDelimitedTableName(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptParenthesizedDelimitedTableName(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Class Members

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptParenthesizedDelimitedTableName;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {

                case 0:

                    return slot.Fill((Atom)Lpar);

                case 1:

                    // The Option fills the slot itself, since the table name may be absent; the
                    // punctuators are filled by a direct cast to Atom.
                    return SchemaOrDelimitedTableName.Fill(ref slot);

                case 2:

                    return slot.Fill((Atom)Rpar);

                default:
                    // The valid indexes are 0 to 2, which matches SlotCount; any other index
                    // throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Replacing

        #endregion

        #region Factory

        // Return factory
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptParenthesizedDelimitedTableName, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public TdsTptParenthesizedDelimitedTableName Copy(Option<TdsTptDelimitedTableOrSingleAccess>? schemaOrDelimitedTableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child, and any supplied Option replaces it,
            // including an empty one. For example, Copy() yields a node with the same three
            // children, while passing an empty Option yields one without a table name. Both
            // parentheses are always reused.
            var ret = TdsEmit.Instance.CreateTptParenthesizedDelimitedTableName(Lpar, schemaOrDelimitedTableName == null ? SchemaOrDelimitedTableName : schemaOrDelimitedTableName.Value, Rpar);
            // Records the new node as a copy of this one through the token source; the Builder
            // passes its CopyTrackerToken here.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, the Option included, is passed through the replacer context, and a new
            // node is created from the results.
            return TdsEmit.Instance.CreateTptParenthesizedDelimitedTableName(ctx.Apply(Lpar), ctx.Apply(SchemaOrDelimitedTableName), ctx.Apply(Rpar));
        }
        #endregion

        #region Factory class

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptParenthesizedDelimitedTableName, Builder>
        {
            /// <summary>
            /// Error nodes built here have no children assigned.
            /// </summary>
            protected override TdsTptParenthesizedDelimitedTableName CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptParenthesizedDelimitedTableName(ref location);
            }

            protected override TdsTptParenthesizedDelimitedTableName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptParenthesizedDelimitedTableName(text);
            }

            public override Builder CreateBuilder(TdsTptParenthesizedDelimitedTableName node) => new Builder(node);
        }

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTptParenthesizedDelimitedTableName>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTptParenthesizedDelimitedTableName node, SerializerContext ctx)
            {
                // The write order here must match the order CreateObject reads: Lpar, then the
                // Option, then Rpar.
                ctx.Write(node.Lpar);
                node.SchemaOrDelimitedTableName.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override TdsTptParenthesizedDelimitedTableName CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so null punctuators read back are not rejected;
                // a cast fails if a stored child has another type.
                return new TdsTptParenthesizedDelimitedTableName(
                    (TdsPunctuator)ctx.Read(),
                    Option<TdsTptDelimitedTableOrSingleAccess>.Read(ctx),
                    (TdsPunctuator)ctx.Read(), 0);
            }
        }

        #endregion
    }
}
