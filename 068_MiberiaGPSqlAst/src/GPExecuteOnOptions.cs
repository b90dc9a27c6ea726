using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// Execute-on clause whose third part is a single option keyword; all three members are
    /// required for a valid node.
    /// </summary>
    public class GPExecuteOnOptions : GPExecuteOnClause
    {
        /// <summary>   Name of the node. </summary>
        public new const string NodeName = "ExecuteOnOptions";

        /// <summary>   The execute options. </summary>
        public readonly GPExecuteOptionKeyword ExecuteOptions;


        /// <summary>   The factory. </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Node Type Ids are the unique key used to identify this node type for serialization purposes.
        /// This node's key is "639276723827913197L".
        /// This value is calculated using the following source incantation:
        /// '_ = RandomNumberGenerator.GetBytes(sizeof(long));'
        /// It should be a strictly unique value that never changes.
        /// </summary>
        private const long uniqueKey = 639276723827913197L;


        /// <summary>
        /// Instantiate a new <see cref="GPExecuteOnOptions"/> with all the required members.
        /// </summary>
        /// <param name="execute">The execute.</param>
        /// <param name="on">The on.</param>
        /// <param name="executeOptions">The execute options.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when one or more required objects are null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal GPExecuteOnOptions(SqlKeyword @execute, SqlKeyword @on, GPExecuteOptionKeyword @executeOptions) :
            this(MemberValidation(@execute, @on, @executeOptions) ? @execute : default,
                @on, @executeOptions, default)
        {
        }

        /// <summary>
        /// Validates the constructor operator and throws an exception if it encounters an error.
        /// This method is used to skip the check when an <see cref="Zenletia.Common.AST.Incomplete">Incomplete</see>
        /// node is constructed.
        /// </summary>
        /// <param name="execute">The execute.</param>
        /// <param name="on">The on.</param>
        /// <param name="executeOptions">The execute options.</param>
        /// <returns>True if it should be called when skip == false.</returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown when one or more required objects are null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @execute, SqlKeyword @on, GPExecuteOptionKeyword @executeOptions)
        {
            // Names the first null member in declaration order, so with several nulls only the
            // earliest is reported, e.g. a null execute hides a null on.
            var argumentName =
                @execute is null ? nameof(Execute) :
                @on is null ? nameof(On) :
                @executeOptions is null ? nameof(ExecuteOptions) : default(string);

            if (!(argumentName is null))
            {
                // Throws instead of returning false, so the ternary in the calling constructors
                // never takes its default branch.
                throw new ArgumentNullException(argumentName, nameof(GPExecuteOnOptions) + " must not contain null members.");
            }

            // Always true when it returns; it is used inside a constructor initializer so
            // validation runs before the base constructor.
            return true;
        }

        /// <summary>
        /// Instantiates a new <see cref="GPExecuteOnOptions"/>
        /// that carries references to all the required <see cref="ExecuteOnOptions"/>.
        /// </summary>
        /// <param name="execute">The execute.</param>
        /// <param name="on">The on.</param>
        /// <param name="executeOptions">The execute options.</param>
        /// <param name="__filler">The filler.</param>
        [ExcludeFromCodeCoverage]
        protected GPExecuteOnOptions(SqlKeyword @execute, SqlKeyword @on, GPExecuteOptionKeyword @executeOptions, int __filler)
            : base(@execute, @on, default)// trick to disambiguate from the other constructor
        {
            // The base constructor picked here passes the filler argument and builds with default
            // location info, so this path is used by the serializer and the validating
            // constructor.
            ExecuteOptions = @executeOptions;
        }

        /// <summary>
        /// Instantiate a new <see cref="GPExecuteOnOptions"/>.
        /// </summary>
        /// 
        /// <param name="execute">The execute.</param>
        /// <param name="on">The on.</param>
        /// <param name="executeOptions">The execute options.</param>
        /// <param name="locationInfo">Location in source text pertaining the node.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when one or more required objects are null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal GPExecuteOnOptions(SqlKeyword @execute, SqlKeyword @on, GPExecuteOptionKeyword @executeOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(@execute, @on, @executeOptions) ? @execute : default,
                @on, @executeOptions)
        {
        }

        /// <summary>
        /// Instantiate a new initiliazed <see cref="GPExecuteOnOptions"/>.
        /// </summary>
        /// 
        /// <param name="locationInfo">Location in source text pertaining the node.</param>
        /// <param name="execute">The execute.</param>
        /// <param name="on">The on.</param>
        /// <param name="executeOptions">The execute options.</param>
        [ExcludeFromCodeCoverage]
        protected GPExecuteOnOptions(ref LocationInfo locationInfo, SqlKeyword @execute, SqlKeyword @on, GPExecuteOptionKeyword @executeOptions)
            : base(ref locationInfo, @execute, @on)
        {
            // This path keeps the caller's location info and marks the node as not in error.
            ExecuteOptions = @executeOptions;
        }

        /// <summary>
        /// Instantiate a new <see cref="GPExecuteOnOptions"/>.
        /// </summary>
        /// 
        /// <param name="locationInfo">Location in source text pertaining the node.</param>
        /// <param name="isError">Indicates that the construction of the node had Errors.</param>
        [ExcludeFromCodeCoverage]
        protected GPExecuteOnOptions(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Instantiate a new <see cref="GPExecuteOnOptions"/>.
        /// </summary>
        /// 
        /// <param name="text">Sequence of text atoms to encompass within this node.</param>
        [ExcludeFromCodeCoverage]
        internal protected GPExecuteOnOptions(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Instantiate a new non-empty <see cref="GPExecuteOnOptions"/>.
        /// </summary>
        /// 
        /// <param name="locationInfo">Location in source text pertaining the node.</param>
        [ExcludeFromCodeCoverage]
        internal protected GPExecuteOnOptions(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Instantiate a new <see cref="GPExecuteOnOptions"/>.
        /// </summary>
        /// 
        /// <param name="node">Text atom to encompass within this node.</param>
        [ExcludeFromCodeCoverage]
        protected GPExecuteOnOptions(PlainAtom node) :
            base(node)
        {
        }


        /// <summary>
        /// Gets a value uniquely identifying the nature of this node.
        /// </summary>
        /// <value>This node's <see cref="GPConstants"/> AST type.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return GPConstants.ExecuteOnOptions; } }

        /// <summary>   Gets the slot. </summary>
        ///
        /// <param name="index">    Zero-based index of the. </param>
        /// <param name="slot">     The slot. </param>
        ///
        /// <returns>   An int. </returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match SlotCount and the order the serializer writes, or traversal
            // and round-tripping disagree.
            switch (index)
            {
                case 0: return slot.Fill(Execute);
                case 1: return slot.Fill(On);
                case 2: return slot.Fill(ExecuteOptions);
                // Any index outside 0 to 2 is a caller error, since SlotCount is 3.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of slots available for this node.
        /// </summary>
        /// <value>3</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }


        /// <summary>
        /// Makes error nodes from a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPExecuteOnOptions, Builder>
        {
            protected override GPExecuteOnOptions CreateErrorNode(ref LocationInfo location)
            {
                // This constructor passes true as the error flag, so the resulting node is marked
                // as having errors.
                return new GPExecuteOnOptions(ref location);
            }

            protected override GPExecuteOnOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPExecuteOnOptions(text);
            }

            public override Builder CreateBuilder(GPExecuteOnOptions node)
            {
                return new Builder(node);
            }
        }


        /// <summary> The factory method for the <see cref="GPExecuteOnOptions"/>.
        /// Use this method to instantiate a new valid instances of <see cref="GPExecuteOnOptions"/>
        /// </summary>
        /// 
        /// <param name="execute">The execute.</param>
        /// <param name="on">The on.</param>
        /// <param name="executeOptions">The execute options.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when one or more required objects are null.
        /// </exception>
        /// <returns>A <see cref="GPExecuteOnOptions"/>.</returns>
        ///
#pragma warning disable IDE0060 // Remove unused parameter
        [ExcludeFromCodeCoverage]
        public static Factory<GPExecuteOnOptions, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
#pragma warning restore IDE0060 // Remove unused parameter


        /// <summary>   Copies the given trackerTokenSource. </summary>
        ///
        /// <param name="trackerTokenSource">   (Optional) Source for the tracker token. </param>
        ///
        /// <returns>   A copy of this object. </returns>
        [ExcludeFromCodeCoverage]
        protected override GPExecuteOnClause CopyExecuteOnClause(ICopyTrackerTokenSource trackerTokenSource)
        {
            // A plain copy passes no new option, so the existing ExecuteOptions is kept.
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>   Copy this node with new values specified in the method parameters.
        ///             Omitted optional arguments will carry the value from this object.
        ///             If all arguments are omitted thn this method is equivalent to <see cref="ICopyable.Copy"/>. </summary>
        ///
        /// <param name="executeOptions">       (Optional) Options for controlling the execute. </param>
        /// <param name="trackerTokenSource">   (Optional) Source for the tracker token. </param>
        ///
        /// <returns>   A copy of this object. </returns>
        [ExcludeFromCodeCoverage]
        public GPExecuteOnOptions Copy(GPExecuteOptionKeyword executeOptions = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Passing null keeps the current option; the keywords always come from this node, so
            // only the option can change.
            var node = GPEmit.Instance.CreateExecuteOnOptions(Execute, On,
                (executeOptions ?? ExecuteOptions));

            // Records the copy against the token source, if one was given, so copies can be traced
            // back to this node.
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
            // Each member goes through the replacer context, so replacing any child yields a new
            // node; a null result surfaces as ArgumentNullException from validation.
            return GPEmit.Instance.CreateExecuteOnOptions(
                ctx.Apply(Execute),
                ctx.Apply(On),
                ctx.Apply(ExecuteOptions));
        }


        /// <summary>   A serializer. </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPExecuteOnOptions>
        {
            /// <summary>	Gets a (possibly dynamic) value to be used as an unique identifier for the type 
            /// of class being serialized. </summary>
            ///
            /// <value>	The key. </value>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order fixes the stream layout; CreateObject reads it back in the same order.
            /// </summary>
            protected override void WriteChildren(GPExecuteOnOptions node, SerializerContext ctx)
            {
                ctx.Write(node.Execute);
                ctx.Write(node.On);
                ctx.Write(node.ExecuteOptions);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized members are not null-checked again and
            /// the location info is left at its default.
            /// </summary>
            protected override GPExecuteOnOptions CreateObject(SerializerContext ctx)
            {
                return new GPExecuteOnOptions(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (GPExecuteOptionKeyword)ctx.Read(),
                    default);
            }
        }


        /// <summary>   Builder for building new <see cref="GPExecuteOnOptions"/>. </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPExecuteOnOptions>
        {
            /// <summary>
            /// A builder seeded from a node is in copy mode and starts with that node's option.
            /// </summary>
            public Builder(GPExecuteOnOptions @origin = default) : base(@origin)
            {
                if (!(@origin is null))
                {
                    executeOptions = @origin.ExecuteOptions;
                }
            }

            public override int TypeId
            {
                get { return GPConstants.ExecuteOnOptions; }
            }

            private GPExecuteOptionKeyword executeOptions;
            public GPExecuteOptionKeyword ExecuteOptions
            {
                get { return executeOptions; }
                set
                {
                    // In copy mode a null value is allowed, since the copy falls back to the
                    // origin's option.
                    if (Origin is null && value is null) // Only enforce when building a new node.
                    {
                        throw new ArgumentNullException(nameof(value), nameof(ExecuteOptions) + " value can't be null.");
                    }
                    executeOptions = value;
                    SetModified();
                }
            }

            protected override GPExecuteOnOptions BuildImpl()
            {
                // Copy mode goes through Copy so the keywords and tracker link of the origin are
                // kept.
                if (!(Origin is null)) // Copy mode.
                {
                    return Origin.Copy(executeOptions: executeOptions, trackerTokenSource: CopyTrackerToken);
                }

                // A new node takes only the option; the emitter supplies the keywords.
                try
                {
                    return GPEmit.Instance.ExecuteOnOptions(executeOptions, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-argument failure into the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
