using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// Routine characteristic made of WITH, a left parenthesis, a comma-separated list of describe
    /// functions and a right parenthesis; all four members are required.
    /// </summary>
    public class GPWithDescribeFunctionClause : SqlCompound, ISqlRoutineCharacteristic
    {
        /// <summary>   Name of the node. </summary>
        public const string NodeName = "WithDescribeFunctionClause";

        /// <summary>   The with. </summary>
        public readonly SqlKeyword With;
        /// <summary>   The lpar. </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>   The describe function. </summary>
        public readonly Sequence<GPDescribeFunction, SqlComma> DescribeFunction;
        /// <summary>   The rpar. </summary>
        public readonly SqlPunctuator Rpar;


        /// <summary>
        /// Holds the shared init token so the language services' traversal setup runs before this
        /// type's nodes are made.
        /// </summary>
        private static readonly Nil InitToken; // Required to initialized the static type of the class.


        /// <summary>   The factory. </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Node Type Ids are the unique key used to identify this node type for serialization purposes.
        /// This node's key is "639276723827915466L".
        /// This value is calculated using the following source incantation:
        /// '_ = RandomNumberGenerator.GetBytes(sizeof(long));'
        /// It should be a strictly unique value that never changes.
        /// </summary>
        private const long uniqueKey = 639276723827915466L;


        /// <summary>
        /// Instantiate a new <see cref="GPWithDescribeFunctionClause"/> with all the required members.
        /// </summary>
        /// <param name="with">The with.</param>
        /// <param name="lpar">The lpar.</param>
        /// <param name="describeFunction">The describe function.</param>
        /// <param name="rpar">The rpar.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when one or more required objects are null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal GPWithDescribeFunctionClause(SqlKeyword @with, SqlPunctuator @lpar, Sequence<GPDescribeFunction, SqlComma> @describeFunction, SqlPunctuator @rpar) :
            this(MemberValidation(@with, @lpar, @describeFunction, @rpar) ? @with : default,
                @lpar, @describeFunction, @rpar, default)
        {
        }

        /// <summary>
        /// Validates the constructor operator and throws an exception if it encounters an error.
        /// This method is used to skip the check when an <see cref="Zenletia.Common.AST.Incomplete">Incomplete</see>
        /// node is constructed.
        /// </summary>
        /// <param name="with">The with.</param>
        /// <param name="lpar">The lpar.</param>
        /// <param name="describeFunction">The describe function.</param>
        /// <param name="rpar">The rpar.</param>
        /// <returns>True if it should be called when skip == false.</returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown when one or more required objects are null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @with, SqlPunctuator @lpar, Sequence<GPDescribeFunction, SqlComma> @describeFunction, SqlPunctuator @rpar)
        {
            // The first null in member order is the one reported; an empty but non-null list
            // passes.
            var argumentName =
                @with is null ? nameof(With) :
                @lpar is null ? nameof(Lpar) :
                @describeFunction is null ? nameof(DescribeFunction) :
                @rpar is null ? nameof(Rpar) : default(string);

            if (!(argumentName is null))
            {
                // Throws rather than returns, so the calling constructors never pass a default
                // WITH keyword.
                throw new ArgumentNullException(argumentName, nameof(GPWithDescribeFunctionClause) + " must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Instantiates a new <see cref="GPWithDescribeFunctionClause"/>
        /// that carries references to all the required <see cref="WithDescribeFunctionClause"/>.
        /// </summary>
        /// <param name="with">The with.</param>
        /// <param name="lpar">The lpar.</param>
        /// <param name="describeFunction">The describe function.</param>
        /// <param name="rpar">The rpar.</param>
        /// <param name="__filler">The filler.</param>
        [ExcludeFromCodeCoverage]
        protected GPWithDescribeFunctionClause(SqlKeyword @with, SqlPunctuator @lpar, Sequence<GPDescribeFunction, SqlComma> @describeFunction, SqlPunctuator @rpar, int __filler)
            : base(0)// trick to disambiguate from the other constructor
        {
            // Touching InitToken makes sure the static constructor has run before any fields are
            // set.
            _ = InitToken;// Necessary to ensure this class traversal table was initialized.

            // Stores the members without checking; the internal constructors have validated them
            // already, while the serializer passes them unchecked.
            With = @with;
            Lpar = @lpar;
            DescribeFunction = @describeFunction;
            Rpar = @rpar;
        }

        /// <summary>
        /// Instantiate a new <see cref="GPWithDescribeFunctionClause"/>.
        /// </summary>
        /// 
        /// <param name="with">The with.</param>
        /// <param name="lpar">The lpar.</param>
        /// <param name="describeFunction">The describe function.</param>
        /// <param name="rpar">The rpar.</param>
        /// <param name="locationInfo">Location in source text pertaining the node.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when one or more required objects are null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal GPWithDescribeFunctionClause(SqlKeyword @with, SqlPunctuator @lpar, Sequence<GPDescribeFunction, SqlComma> @describeFunction, SqlPunctuator @rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(@with, @lpar, @describeFunction, @rpar) ? @with : default,
                @lpar, @describeFunction, @rpar)
        {
        }

        /// <summary>
        /// Instantiate a new initiliazed <see cref="GPWithDescribeFunctionClause"/>.
        /// </summary>
        /// 
        /// <param name="locationInfo">Location in source text pertaining the node.</param>
        /// <param name="with">The with.</param>
        /// <param name="lpar">The lpar.</param>
        /// <param name="describeFunction">The describe function.</param>
        /// <param name="rpar">The rpar.</param>
        [ExcludeFromCodeCoverage]
        protected GPWithDescribeFunctionClause(ref LocationInfo locationInfo, SqlKeyword @with, SqlPunctuator @lpar, Sequence<GPDescribeFunction, SqlComma> @describeFunction, SqlPunctuator @rpar)
            : base(ref locationInfo, false)
        {
            // Runs after location-based construction with the error flag off; no null check
            // happens at this point.
            _ = InitToken;// Necessary to ensure this class traversal table was initialized.

            With = @with;
            Lpar = @lpar;
            DescribeFunction = @describeFunction;
            Rpar = @rpar;
        }

        /// <summary>
        /// Instantiate a new <see cref="GPWithDescribeFunctionClause"/>.
        /// </summary>
        /// 
        /// <param name="locationInfo">Location in source text pertaining the node.</param>
        /// <param name="isError">Indicates that the construction of the node had Errors.</param>
        [ExcludeFromCodeCoverage]
        protected GPWithDescribeFunctionClause(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
            _ = InitToken; // Necessary to ensure this class traversal table was initialized.
        }

        /// <summary>
        /// Instantiate a new <see cref="GPWithDescribeFunctionClause"/>.
        /// </summary>
        /// 
        /// <param name="text">Sequence of text atoms to encompass within this node.</param>
        [ExcludeFromCodeCoverage]
        internal protected GPWithDescribeFunctionClause(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken; // Necessary to ensure this class traversal table was initialized.
        }

        /// <summary>
        /// Instantiate a new non-empty <see cref="GPWithDescribeFunctionClause"/>.
        /// </summary>
        /// 
        /// <param name="locationInfo">Location in source text pertaining the node.</param>
        [ExcludeFromCodeCoverage]
        internal protected GPWithDescribeFunctionClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken; // Necessary to ensure this class traversal table was initialized.
        }

        /// <summary>
        /// Instantiate a new <see cref="GPWithDescribeFunctionClause"/>.
        /// </summary>
        /// 
        /// <param name="node">Text atom to encompass within this node.</param>
        [ExcludeFromCodeCoverage]
        protected GPWithDescribeFunctionClause(PlainAtom node) :
            base(node)
        {
            _ = InitToken; // Necessary to ensure this class traversal table was initialized.
        }


        /// <summary>
        /// Gets a value uniquely identifying the nature of this node.
        /// </summary>
        /// <value>This node's <see cref="GPConstants"/> AST type.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return GPConstants.WithDescribeFunctionClause; } }

        /// <summary>   Gets the slot. </summary>
        ///
        /// <param name="index">    Zero-based index of the. </param>
        /// <param name="slot">     The slot. </param>
        ///
        /// <returns>   An int. </returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The list fills slots through its own Fill so each item and separator is visited;
            // slot order matches serialization order.
            switch (index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Lpar);
                case 2: return DescribeFunction.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                // Indexes past 3 are rejected, matching SlotCount of 4.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of slots available for this node.
        /// </summary>
        /// <value>4</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }


        /// <summary>
        /// Produces error nodes and builders; the location-based error node is built with the error
        /// flag set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPWithDescribeFunctionClause, Builder>
        {
            protected override GPWithDescribeFunctionClause CreateErrorNode(ref LocationInfo location)
            {
                return new GPWithDescribeFunctionClause(ref location);
            }

            protected override GPWithDescribeFunctionClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPWithDescribeFunctionClause(text);
            }

            public override Builder CreateBuilder(GPWithDescribeFunctionClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary> The factory method for the <see cref="GPWithDescribeFunctionClause"/>.
        /// Use this method to instantiate a new valid instances of <see cref="GPWithDescribeFunctionClause"/>
        /// </summary>
        /// 
        /// <param name="with">The with.</param>
        /// <param name="lpar">The lpar.</param>
        /// <param name="describeFunction">The describe function.</param>
        /// <param name="rpar">The rpar.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when one or more required objects are null.
        /// </exception>
        /// <returns>A <see cref="GPWithDescribeFunctionClause"/>.</returns>
        ///
#pragma warning disable IDE0060 // Remove unused parameter
        [ExcludeFromCodeCoverage]
        public static Factory<GPWithDescribeFunctionClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
#pragma warning restore IDE0060 // Remove unused parameter


        /// <summary>   Copy this node with new values specified in the method parameters.
        ///             Omitted optional arguments will carry the value from this object.
        ///             If all arguments are omitted thn this method is equivalent to <see cref="ICopyable.Copy"/>. </summary>
        ///
        /// <param name="describeFunction">     (Optional) Options for controlling the describe function. </param>
        /// <param name="trackerTokenSource">   (Optional) Source for the tracker token. </param>
        ///
        /// <returns>   A copy of this object. </returns>
        [ExcludeFromCodeCoverage]
        public GPWithDescribeFunctionClause Copy(
            Sequence<GPDescribeFunction, SqlComma> describeFunction = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null list keeps the current one, so the list cannot be cleared through Copy; the
            // keywords and parentheses always come from this node.
            var node = GPEmit.Instance.CreateWithDescribeFunctionClause(With, Lpar,
                (describeFunction ?? DescribeFunction), Rpar);

            // Links the copy to its source through the token source, if one is given.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>   Replace this node with new values specified in <paramref name="ctx"/>
        /// Equivalent to <see cref="Compound.Copy"/>. </summary>
        ///
        /// <exception cref="ArgumentNullException">
        /// Thrown when replacing <see cref="Compound.ModificationFlags"/> set does not yield a
        /// valid instance of this type of node.
        /// </exception>
        ///
        /// <param name="ctx">  [in,out] The context. </param>
        ///
        /// <returns>   The replaced AST node. </returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All four members pass through the replacer, and the result is rebuilt through the
            // validating emitter.
            return GPEmit.Instance.CreateWithDescribeFunctionClause(
                ctx.Apply(With),
                ctx.Apply(Lpar),
                ctx.Apply(DescribeFunction),
                ctx.Apply(Rpar));
        }

        /// <summary>   Gets the services. </summary>
        ///
        /// <value> The services. </value>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return GPLanguageServices.Instance; }
        }

        /// <summary>
        /// Ties this type's static setup to the GP language services' initialization.
        /// </summary>
        static GPWithDescribeFunctionClause()
        {
            InitToken = GPLanguageServices.InitToken;
        }


        /// <summary>   A serializer. </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPWithDescribeFunctionClause>
        {
            /// <summary>	Gets a (possibly dynamic) value to be used as an unique identifier for the type 
            /// of class being serialized. </summary>
            ///
            /// <value>	The key. </value>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The list serializes itself between the parentheses; CreateObject must read in
            /// exactly this order.
            /// </summary>
            protected override void WriteChildren(GPWithDescribeFunctionClause node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Lpar);
                node.DescribeFunction.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads back in write order and uses the filler constructor, which skips the null
            /// check.
            /// </summary>
            protected override GPWithDescribeFunctionClause CreateObject(SerializerContext ctx)
            {
                return new GPWithDescribeFunctionClause(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<GPDescribeFunction, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    default);
            }
        }


        /// <summary>   Builder for building new <see cref="GPWithDescribeFunctionClause"/>. </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPWithDescribeFunctionClause>
        {
            /// <summary>
            /// A builder in copy mode starts from the origin's list, and the lazy list builder is
            /// made from it.
            /// </summary>
            public Builder(GPWithDescribeFunctionClause @origin = default) : base(@origin)
            {
                if (!(@origin is null))
                {
                    describeFunction = @origin.DescribeFunction;
                }
            }

            public override int TypeId
            {
                get { return GPConstants.WithDescribeFunctionClause; }
            }

            private Sequence<GPDescribeFunction, SqlComma> describeFunction;
            private SequenceBuilder<GPDescribeFunction, SqlComma> describeFunctionBuilder;
            public SequenceBuilder<GPDescribeFunction, SqlComma> DescribeFunctionBuilder
            {
                get
                {
                    // Created on first use from the current list, so edits build on that value.
                    return describeFunctionBuilder ?? (describeFunctionBuilder = CreateSequenceBuilder(describeFunction));
                }
            }
            public Sequence<GPDescribeFunction, SqlComma> DescribeFunction
            {
                get { return describeFunction; }
                set
                {
                    // Setting the list drops any pending list builder, so a list set directly wins
                    // over earlier builder edits.
                    describeFunction = value;
                    SetModified();
                    describeFunctionBuilder = default;
                }
            }

            protected override GPWithDescribeFunctionClause BuildImpl()
            {
                if (!(Origin is null)) // Copy mode.
                {
                    // Pending builder edits take priority over the stored list; with neither, the
                    // copy keeps the origin's list.
                    return Origin.Copy(describeFunction: (describeFunctionBuilder?.Build() ?? describeFunction), trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // A new node needs a list; a null list makes the emitter throw, and that is
                    // reported as a missing member.
                    return GPEmit.Instance.WithDescribeFunctionClause(describeFunctionBuilder?.Build() ?? describeFunction, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
