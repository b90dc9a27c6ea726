using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using CoreAst = Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Class representing a <c>SqlEmptyArrayBehavior</c>.
    /// </summary>
    public class SqlEmptyArrayBehavior : SqlJsonTableBehaviorStart
    {
        /// <summary>
        /// The key used as an identifier of the node name in the serializer.
        /// </summary>
#pragma warning disable CS8981
        [SuppressMessage("UnitTest", "VSTEST_CODE_SMELLS")]
        public const string NodeName = "EmptyArrayBehavior";
#pragma warning restore CS8981

        #region Members

        /// <summary>
        /// <para>
        /// Represents the member in the grammar that corresponds to the following definition:
        ///<code>
        /// 'EMPTY' </code>
        /// </para>
        /// </summary>
        public readonly SqlKeyword Empty;

        /// <summary>
        /// <para>
        /// Represents the member in the grammar that corresponds to the following definition:
        ///<code>
        /// 'ARRAY' </code>
        /// </para>
        /// </summary>
        public readonly SqlKeyword Array;

        #endregion

        #region Constructors

#pragma warning disable CS8618
        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// </summary>
        /// <param name="empty">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'EMPTY' </code>
        /// </para>
        /// </param>
        /// <param name="array">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'ARRAY' </code>
        /// </para>
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SqlEmptyArrayBehavior(
            SqlKeyword empty,
            SqlKeyword array)
            : this(empty: MemberValidation(empty, array) ? empty : default, array, 0)
        {
        }
#pragma warning restore CS8618

        /// <summary>
        /// Both keywords are required; when both are null the error names Empty, the first one
        /// checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword empty, SqlKeyword array)
        {
            string missingMemberName = 
                empty == null ? "Empty":
                array == null ? "Array":
                null;

            if (missingMemberName != null)
            {
                // The member name becomes the exception's parameter name, which builders report as
                // the missing member.
                throw new ArgumentNullException(missingMemberName, $"{nameof(SqlEmptyArrayBehavior)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// <remarks>Filler param is not used, but it is an easy way to create an specific initializer.</remarks>
        /// </summary>
        /// <param name="empty">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'EMPTY' </code>
        /// </para>
        /// </param>
        /// <param name="array">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'ARRAY' </code>
        /// </para>
        /// </param>
        /// <param name="__filler">Unused argument.</param>
        [ExcludeFromCodeCoverage]
        protected SqlEmptyArrayBehavior(SqlKeyword empty, SqlKeyword array, int __filler)
            : base(0)
        {
            // No validation on this path; deserialization uses it and keeps whatever it read.
            this.Empty = empty;
            this.Array = array;
        }
        
        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// </summary>
        /// <param name="empty">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'EMPTY' </code>
        /// </para>
        /// </param>
        /// <param name="array">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'ARRAY' </code>
        /// </para>
        /// </param>
        /// <param name="locationInfo">The node location.</param>
        [ExcludeFromCodeCoverage]
        internal SqlEmptyArrayBehavior(SqlKeyword empty, SqlKeyword array, ref LocationInfo locationInfo)
            : this(locationInfo: ref locationInfo, empty: MemberValidation(empty, array) ? empty : default, array)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// </summary>
        /// <param name="locationInfo">The node location.</param>
        /// <param name="empty">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'EMPTY' </code>
        /// </para>
        /// </param>
        /// <param name="array">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'ARRAY' </code>
        /// </para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlEmptyArrayBehavior(ref LocationInfo locationInfo,
            SqlKeyword empty,
            SqlKeyword array)
            : base(ref locationInfo, false)
        {
            this.Empty = empty;
            this.Array = array;
        }
        
        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class.
        /// </summary>
        /// <param name="locationInfo">The current node location.</param>
        /// <param name="isError">Flag of the node creation status.</param>
        [ExcludeFromCodeCoverage]
        protected SqlEmptyArrayBehavior(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an error AST.
        /// </summary>
        /// <param name="text">The unrecognized plain text to include in the error.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlEmptyArrayBehavior(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an error AST.
        /// </summary>
        /// <param name="locationInfo">The error node location.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlEmptyArrayBehavior(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an unknown text.
        /// </summary>
        /// <param name="node">The unrecognized plain text to include in the error.</param>
        [ExcludeFromCodeCoverage]
        protected SqlEmptyArrayBehavior(PlainAtom node)
            : base(node)
        {
        }

        #endregion


        #region Properties Overrides

        /// <summary>
        /// Gets the CoreAst.SqlNode.AstType of this <c>SqlNode</c>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must equal Builder.TypeId for this node.
                return SqlConstants.EmptyArrayBehavior;
            }
        }


#pragma warning disable CS8600, CS8602, CS8603
        /// <summary>
        /// Fills the provided slot with the member indicated by its index.
        /// </summary>
        /// <param name="index">Number of the member to fill inside slot.</param>
        /// <param name="slot">The slot to fill.</param>
        /// <returns>An integer that indicate the valid arguments in the slot.</returns>
#pragma warning restore CS8600, CS8602, CS8603
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order EMPTY then ARRAY matches the serializer and Replace.
            if (index == 0) { return slot.Fill(this.Empty); }
            if (index == 1) { return slot.Fill(this.Array); }
            // Only indexes 0 and 1 are valid.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Gets the number of children the node has.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        #endregion

#region Factory
        /// <summary>
        /// Returns a AST node factory for <c>SqlEmptyArrayBehavior</c> trees.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlEmptyArrayBehavior, Builder> Factory
        {
            get
            {
                // Unlocked lazy creation; a race only builds a second identical factory.
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlEmptyArrayBehavior, Builder>
        {
            /// <summary>
            /// Creates an error node that cannot be parsed.
            /// </summary>
            /// <param name="location">The node location.</param>
            /// <returns>An error node.</returns>
            protected override SqlEmptyArrayBehavior CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes have neither keyword set.
                return new SqlEmptyArrayBehavior(ref location);
            }

            /// <summary>
            /// Creates an error node that cannot be parsed.
            /// </summary>
            /// <param name="text">The text contained by the error node.</param>
            /// <returns>An error node.</returns>
            protected override SqlEmptyArrayBehavior CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SqlEmptyArrayBehavior(text);
            }
#pragma warning disable CS8604
            /// <summary>
            /// Create a builder for the SqlNode node.
            /// </summary>
            /// <param name="node">The origin node.</param>
            /// <returns>A builder instace.</returns>
            public override Builder CreateBuilder(SqlEmptyArrayBehavior node)
            {
                return new Builder(node);
            }
#pragma warning restore CS8604
        }

        /// <summary>
        /// A factory for serializer nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<SqlEmptyArrayBehavior>
        {
            /// <summary>
            /// Gets the key used in the class linked with this serializer, it will be used by the contex to get a 
            /// factory linked with this class.
            /// </summary>
            public override long Key
            {
                // Stored data is matched to this type by this key, so it must stay stable and
                // unique.
                get { return uniqueKey; }
            }

            /// <summary>
            /// Method responsable to descompose the object into its elemental parts
            /// and store them into the serializer.
            /// </summary>
            /// <param name="node">The object that must be serialized.</param>
            /// <param name="ctx">The serialization context</param>
            protected override void WriteChildren(SqlEmptyArrayBehavior node, SerializerContext ctx)
            {
                ctx.Write(node.Empty);  
                // Read back in the same order in CreateObject.
                ctx.Write(node.Array);  
            }

            /// <summary>
            /// Method responsable for deserialize the object from the serializer context.
            /// </summary>
            /// <param name="ctx">The deserializer context, which has methods to extract the data.</param>
            /// <returns>The deserialized object.</returns>
            /// <exception cref="System.NullReferenceException">
            /// If one of the required node members is null.
            /// </exception>
            protected override SqlEmptyArrayBehavior CreateObject(SerializerContext ctx)
            {
                var member0 = ((SqlKeyword)ctx.Read());
                var member1 = ((SqlKeyword)ctx.Read());
                // The unvalidated constructor keeps the members exactly as read.
                return new SqlEmptyArrayBehavior(member0, member1, 0);
            }
        }

#pragma warning disable CS8618
        /// <summary>
        /// Class representing a <c>SqlEmptyArrayBehavior</c> that allows to mutate it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<SqlEmptyArrayBehavior>
        {
            /// <summary>
            /// Initializes a new instance of the <c>SqlNode.Builder</c> class,
            /// allowing origin to initialize it's properties. 
            /// </summary>
            /// <param name="origin">Origin node to access its properties.</param>
            public Builder(SqlEmptyArrayBehavior origin = null)
                : base(origin)
            {
            }
            
            /// <summary>
            /// Gets the type of the Node, it must be one of the <c>SqlConstants</c>.
            /// If the type does not enter in <c>SqlConstants</c> the client must 
            /// overwrite <c>AstType</c> property.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return SqlConstants.EmptyArrayBehavior;
                }
            }


            /// <summary>
            /// Creates the node that corresponds to the actual state of the builder.
            /// </summary>
            /// <returns>The built node.</returns>
            protected override SqlEmptyArrayBehavior BuildImpl()
            {
                if (Origin != null)
                {
                    // Nothing is editable in this builder, so with an origin Build is always a
                    // plain copy of it.
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin only the comments are passed; both keywords are supplied
                    // by node creation.
                    return SqlEmit.Instance.EmptyArrayBehavior(
                        Comments);
                }
                catch(ArgumentNullException e)
                {
                    // Reported as a missing member, the same way as the other builders.
                    throw GetMissingMemberException(e);
                }
            }
        }
#pragma warning restore CS8618
#endregion

        /// <summary>
        /// Must not be shared with another exported serializer.
        /// </summary>
        private const long uniqueKey = 639276723485964764L;

        
        /// <summary>
        /// <para>
        /// Returns a new <c>EmptyArrayBehavior</c>, which is similar to this node
        /// but with the corresponding properties changed.
        /// </para>
        /// </summary>
        /// <returns><para>
        /// Returns a new <c>EmptyArrayBehavior</c>, which is similar to this node
        /// but with the corresponding properties changed.
        /// </para></returns>
        [ExcludeFromCodeCoverage]
        public SqlEmptyArrayBehavior Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses the same two keyword nodes; only the copy tracking differs from the
            // source.
            SqlEmptyArrayBehavior copyedNode = 
            SqlEmit.Instance.CreateEmptyArrayBehavior(
                this.Empty,
                this.Array);

            TrackCopy(copyedNode, trackerTokenSource);
            return copyedNode;
        }

#pragma warning disable CS8602
        /// <summary>
        /// Creates a mutable equivalent Node
        /// </summary>
        /// <returns>A mutable builder instace.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to both keywords in slot order.
            return SqlEmit.Instance.CreateEmptyArrayBehavior(
                ctx.Apply(Empty),
                ctx.Apply(Array));
        }

#pragma warning restore CS8602

    }
}
