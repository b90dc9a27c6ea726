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
    /// Class representing a <c>SqlWithoutArray</c>.
    /// </summary>
    public class SqlWithoutArray : SqlWrapperBehavior
    {
        /// <summary>
        /// The key used as an identifier of the node name in the serializer.
        /// </summary>
#pragma warning disable CS8981
        [SuppressMessage("UnitTest", "VSTEST_CODE_SMELLS")]
        public const string NodeName = "WithoutArray";
#pragma warning restore CS8981

        #region Members

        /// <summary>
        /// <para>
        /// Represents the member in the grammar that corresponds to the following definition:
        ///<code>
        /// 'WITHOUT' </code>
        /// </para>
        /// </summary>
        public readonly SqlKeyword Without;

        /// <summary>
        /// <para>
        /// Represents the member in the grammar that corresponds to the following definition:
        ///<code>
        /// ('ARRAY')? </code>
        /// </para>
        /// </summary>
        public readonly CoreAst.Option<SqlKeyword> Array;

        #endregion

        #region Constructors

#pragma warning disable CS8618
        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// </summary>
        /// <param name="without">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'WITHOUT' </code>
        /// </para>
        /// </param>
        /// <param name="array">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// ('ARRAY')? </code>
        /// </para>
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SqlWithoutArray(
            SqlKeyword without,
            CoreAst.Option<SqlKeyword> array)
            : this(without: MemberValidation(without) ? without : default, array, 0)
        {
        }
#pragma warning restore CS8618

        /// <summary>
        /// Runs inside the constructor chain, before the fields are assigned, so a null keyword is
        /// rejected before any node is built; it returns true only so it can sit in a conditional
        /// expression in the chained call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword without)
        {
            // Only WITHOUT is checked because ARRAY is optional and is carried as an Option, whose
            // empty state stands for the missing keyword rather than a null reference.
            string missingMemberName = 
                without == null ? "Without":
                null;

            if (missingMemberName != null)
            {
                // The member name becomes the exception's parameter name; builders catch
                // ArgumentNullException and rethrow it as a missing-member error, so this name is
                // what reaches the caller.
                throw new ArgumentNullException(missingMemberName, $"{nameof(SqlWithoutArray)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// <remarks>Filler param is not used, but it is an easy way to create an specific initializer.</remarks>
        /// </summary>
        /// <param name="without">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'WITHOUT' </code>
        /// </para>
        /// </param>
        /// <param name="array">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// ('ARRAY')? </code>
        /// </para>
        /// </param>
        /// <param name="__filler">Unused argument.</param>
        [ExcludeFromCodeCoverage]
        protected SqlWithoutArray(SqlKeyword without, Zenletia.Common.AST.Option<SqlKeyword> array, int __filler)
            : base(0)
        {
            // This constructor skips MemberValidation, so any path that reaches it directly, such
            // as deserialization, can store a null Without.
            this.Without = without;
            this.Array = array;
        }
        
        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// </summary>
        /// <param name="without">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'WITHOUT' </code>
        /// </para>
        /// </param>
        /// <param name="array">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// ('ARRAY')? </code>
        /// </para>
        /// </param>
        /// <param name="locationInfo">The node location.</param>
        [ExcludeFromCodeCoverage]
        internal SqlWithoutArray(SqlKeyword without, Zenletia.Common.AST.Option<SqlKeyword> array, ref LocationInfo locationInfo)
            : this(locationInfo: ref locationInfo, without: MemberValidation(without) ? without : default, array)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <c>CoreAst.SqlNode</c> class.
        /// </summary>
        /// <param name="locationInfo">The node location.</param>
        /// <param name="without">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// 'WITHOUT' </code>
        /// </para>
        /// </param>
        /// <param name="array">
        /// <para>
        /// Argument mapped to the following member of the grammar:
        ///<code>
        /// ('ARRAY')? </code>
        /// </para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlWithoutArray(ref LocationInfo locationInfo,
            SqlKeyword without,
            Zenletia.Common.AST.Option<SqlKeyword> array)
            : base(ref locationInfo, false)
        {
            this.Without = without;
            this.Array = array;
        }
        
        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class.
        /// </summary>
        /// <param name="locationInfo">The current node location.</param>
        /// <param name="isError">Flag of the node creation status.</param>
        [ExcludeFromCodeCoverage]
        protected SqlWithoutArray(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an error AST.
        /// </summary>
        /// <param name="text">The unrecognized plain text to include in the error.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlWithoutArray(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an error AST.
        /// </summary>
        /// <param name="locationInfo">The error node location.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlWithoutArray(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an unknown text.
        /// </summary>
        /// <param name="node">The unrecognized plain text to include in the error.</param>
        [ExcludeFromCodeCoverage]
        protected SqlWithoutArray(PlainAtom node)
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
            // The type id must agree with Builder.TypeId, which returns the same constant; code
            // that dispatches on the id relies on the node and its builder matching.
            get
            {
                return SqlConstants.WithoutArray;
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
            // Slot order is WITHOUT then ARRAY and must match SlotCount and the order used by the
            // serializer and Replace, or traversal would visit children in a different order than
            // they are written.
            if (index == 0) { return slot.Fill(this.Without); }
            // The optional ARRAY fills the slot through the Option itself, so an absent keyword is
            // reported through the slot's return value instead of as a null child.
            if (index == 1) { return this.Array.Fill(ref slot); }
            // Any index outside 0 and 1 throws, so callers have to stay below SlotCount.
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
                // Two slots even when ARRAY is absent; the optional member keeps its position and
                // is simply left unfilled.
                return 2;
            }
        }
        #endregion

#region Factory
        /// <summary>
        /// Returns a AST node factory for <c>SqlWithoutArray</c> trees.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWithoutArray, Builder> Factory
        {
            get
            {
                // Lazy creation with no lock; two threads arriving at the same moment may each
                // create a factory and one is discarded, which leaves a stateless factory behaving
                // the same either way.
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWithoutArray, Builder>
        {
            /// <summary>
            /// Creates an error node that cannot be parsed.
            /// </summary>
            /// <param name="location">The node location.</param>
            /// <returns>An error node.</returns>
            protected override SqlWithoutArray CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes come from the location-only constructor, which passes isError as
                // true to the base and leaves both keyword members unset.
                return new SqlWithoutArray(ref location);
            }

            /// <summary>
            /// Creates an error node that cannot be parsed.
            /// </summary>
            /// <param name="text">The text contained by the error node.</param>
            /// <returns>An error node.</returns>
            protected override SqlWithoutArray CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SqlWithoutArray(text);
            }
#pragma warning disable CS8604
            /// <summary>
            /// Create a builder for the SqlNode node.
            /// </summary>
            /// <param name="node">The origin node.</param>
            /// <returns>A builder instace.</returns>
            public override Builder CreateBuilder(SqlWithoutArray node)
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
            : CompoundSerializer<SqlWithoutArray>
        {
            /// <summary>
            /// Gets the key used in the class linked with this serializer, it will be used by the contex to get a 
            /// factory linked with this class.
            /// </summary>
            public override long Key
            {
                // This key is what the serialization context uses to find this serializer, so
                // changing uniqueKey makes previously written data unreadable as this node type.
                get { return uniqueKey; }
            }

            /// <summary>
            /// Method responsable to descompose the object into its elemental parts
            /// and store them into the serializer.
            /// </summary>
            /// <param name="node">The object that must be serialized.</param>
            /// <param name="ctx">The serialization context</param>
            protected override void WriteChildren(SqlWithoutArray node, SerializerContext ctx)
            {
                // Write order is the read order in CreateObject: the required keyword first, then
                // the Option, which serializes its own presence flag.
                ctx.Write(node.Without);  
                node.Array.Serialize(ctx);
            }

            /// <summary>
            /// Method responsable for deserialize the object from the serializer context.
            /// </summary>
            /// <param name="ctx">The deserializer context, which has methods to extract the data.</param>
            /// <returns>The deserialized object.</returns>
            /// <exception cref="System.NullReferenceException">
            /// If one of the required node members is null.
            /// </exception>
            protected override SqlWithoutArray CreateObject(SerializerContext ctx)
            {
                var member0 = ((SqlKeyword)ctx.Read());
                // Reading the Option restores an absent ARRAY as empty, matching what Serialize
                // wrote.
                var member1 = Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx);
                // Uses the filler constructor, which skips null validation, so the node is rebuilt
                // exactly as it was read.
                return new SqlWithoutArray(member0, member1, 0);
            }
        }

#pragma warning disable CS8618
        /// <summary>
        /// Class representing a <c>SqlWithoutArray</c> that allows to mutate it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<SqlWithoutArray>
        {
            /// <summary>
            /// Only records whether ARRAY is present; the keyword token itself is not kept, so
            /// Build recreates a fresh ARRAY keyword when this is true.
            /// </summary>
            Nullable<bool> array;

            /// <summary>
            /// Initializes a new instance of the <c>SqlNode.Builder</c> class,
            /// allowing origin to initialize it's properties. 
            /// </summary>
            /// <param name="origin">Origin node to access its properties.</param>
            public Builder(SqlWithoutArray origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Array.HasValue)
                    {
                        // Left null when the origin has no ARRAY, so an untouched builder means
                        // "keep the origin's value" rather than "remove it"; an explicit false is
                        // needed to drop the keyword.
                        array = origin.Array.HasValue;
                    }
                }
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
                    return SqlConstants.WithoutArray;
                }
            }


            /// <summary>
            /// Gets or sets values of <c>array</c>.            
            /// </summary>
            public Nullable<bool> Array
            {
                get { return array; }
                set
                {
                    array = value;
                    // Marks the builder dirty so a later Build produces a changed node instead of
                    // reusing the origin.
                    SetModified();
                }
            }

#pragma warning disable CS8610, CS8602, CS8603
            /// <summary>
            /// Creates the node that corresponds to the actual state of the builder.
            /// </summary>
            /// <returns>The built node.</returns>
            protected override SqlWithoutArray BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, a null array keeps the origin's Option in Copy, true adds
                    // ARRAY and false removes it.
                    return Origin.Copy(array, CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.WithoutArray(
                        array, Comments);
                }
                catch(ArgumentNullException e)
                {
                    // Converts the null-argument failure from node creation into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
#pragma warning restore CS8610, CS8602, CS8603
        }
#pragma warning restore CS8618
#endregion

        /// <summary>
        /// Must be unique among all exported serializers; two node types sharing a key could not be
        /// told apart when reading.
        /// </summary>
        private const long uniqueKey = 639276723485962284L;

        
        /// <summary>
        /// <para>
        /// Returns a new <c>WithoutArray</c>, which is similar to this node
        /// but with the corresponding properties changed.
        /// </para>
        /// </summary>
        /// <returns><para>
        /// Returns a new <c>WithoutArray</c>, which is similar to this node
        /// but with the corresponding properties changed.
        /// </para></returns>
        [ExcludeFromCodeCoverage]
        public SqlWithoutArray Copy(bool? array = default, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A new WITHOUT keyword is not created: the copy reuses this node's keyword, and only
            // the ARRAY part can change.
            SqlWithoutArray copyedNode = 
            SqlEmit.Instance.CreateWithoutArray(
                this.Without,
                array: array.HasValue ? (array.Value ? (CoreAst.Option<SqlKeyword>)(SqlKeyword)Keyword.Array : Option.Empty) : this.Array);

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
            // Every child passes through the replacer context, including the optional ARRAY, so
            // replacements apply to the whole subtree.
            return SqlEmit.Instance.CreateWithoutArray(
                ctx.Apply(Without),
                ctx.Apply(Array));
        }

#pragma warning restore CS8602

    }
}
