/*
 * Defines the syntax tree node for the function clause of an alter data share statement, along
 * with its serializer and builder. The node holds three optional keyword children, a required
 * functions keyword and a required comma-separated list of names with parameters, exposed as slots
 * 0 to 4. Public construction goes through the static Factory, the Builder or Copy. The Builder
 * and Copy both create the new node through RSEmit.Instance, and Replace does the same. The
 * serializer writes the children in slot order and reads them back through the constructor that
 * skips null checks.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Immutable node: every child is a readonly field set once by a constructor, so edits always
    /// produce a new node through Copy, Replace or the Builder.
    /// </summary>
    public class RSAlterDataShareFunctionClause : RSCompound, IRSDataShareClause 
    {
        /// <summary>
        /// All, In and Schema are optional keywords. An empty Option means the keyword was absent,
        /// and Copy and the Builder expose each of them as a bool? flag instead of a keyword.
        /// </summary>
        public readonly Option<SqlKeyword> All;
        public readonly RSFunctionOrFunctionsKeyword FunctionOrFunctions;
        public readonly Option<SqlKeyword> In;
        public readonly Option<SqlKeyword> Schema;
        /// <summary>
        /// Required member, like FunctionOrFunctions; the validating constructors reject null for
        /// both of these but accept empty options for the three keywords.
        /// </summary>
        public readonly Sequence<RSNameAndParameters, SqlComma> NameAndParameters;
        public const string NodeName = "AlterDataShareFunctionClause";
        private static NodeFactory factory;
        /// <summary>
        /// Serialization key returned by Serializer.Key; the serializer uses it to tag this node
        /// type, so it must not collide with another node's key.
        /// </summary>
        private const long uniqueKey = 639276723832682391l;

        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareFunctionClause class.
        /// </summary>
        /// <param name="all">Child All located at index 0.</param>
        /// <param name="functionOrFunctions">Child FunctionOrFunctions located at index 1.</param>
        /// <param name="in">Child In located at index 2.</param>
        /// <param name="schema">Child Schema located at index 3.</param>
        /// <param name="nameAndParameters">Child NameAndParameters located at index 4.</param>
        [ExcludeFromCodeCoverage]
        internal RSAlterDataShareFunctionClause(Option<SqlKeyword> all, RSFunctionOrFunctionsKeyword functionOrFunctions, Option<SqlKeyword> @in, Option<SqlKeyword> schema, Sequence<RSNameAndParameters, SqlComma> nameAndParameters) : this(MemberValidation(functionOrFunctions, nameAndParameters) ? all : default, functionOrFunctions, @in, schema, nameAndParameters, 0) { }

        /// <summary>
        /// Runs MemberValidation inside the argument list, so a null required child throws before
        /// the base constructor runs; then forwards the location to the protected location-aware
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAlterDataShareFunctionClause(Option<SqlKeyword> all, RSFunctionOrFunctionsKeyword functionOrFunctions, Option<SqlKeyword> @in, Option<SqlKeyword> schema, Sequence<RSNameAndParameters, SqlComma> nameAndParameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(functionOrFunctions, nameAndParameters) ? all : default, functionOrFunctions, @in, schema, nameAndParameters) { }

        /// <summary>
        /// The unused int only gives this overload a distinct signature. No validation happens
        /// here, which lets the Serializer rebuild nodes without repeating the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterDataShareFunctionClause(Option<SqlKeyword> all, RSFunctionOrFunctionsKeyword functionOrFunctions, Option<SqlKeyword> @in, Option<SqlKeyword> schema, Sequence<RSNameAndParameters, SqlComma> nameAndParameters, int __filler)
            : base(0)
        {
            this.All = all;
            this.FunctionOrFunctions = functionOrFunctions;
            this.In = @in;
            this.Schema = schema;
            this.NameAndParameters = nameAndParameters;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSFunctionOrFunctionsKeyword functionOrFunctions, Sequence<RSNameAndParameters, SqlComma> nameAndParameters)
        {
            // Checks FunctionOrFunctions first, so when both members are null the exception names
            // FunctionOrFunctions. The method either throws or returns true, which is why the
            // callers' "? all : default" always passes all through unchanged.
            var name = functionOrFunctions == null ? nameof(FunctionOrFunctions) : nameAndParameters == null ? nameof(NameAndParameters) : null;
            if (name != null)
                throw new ArgumentNullException(name, "RSAlterDataShareFunctionClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareFunctionClause class.
        /// </summary>
        /// <param name="all">Child All located at index 0.</param>
        /// <param name="functionOrFunctions">Child FunctionOrFunctions located at index 1.</param>
        /// <param name="in">Child In located at index 2.</param>
        /// <param name="schema">Child Schema located at index 3.</param>
        /// <param name="nameAndParameters">Child NameAndParameters located at index 4.</param>
        /// <param name="locationInfo">Location information that describes the range of the node text.</param>
        [ExcludeFromCodeCoverage]
        protected RSAlterDataShareFunctionClause(ref LocationInfo locationInfo, Option<SqlKeyword> all, RSFunctionOrFunctionsKeyword functionOrFunctions, Option<SqlKeyword> @in, Option<SqlKeyword> schema, Sequence<RSNameAndParameters, SqlComma> nameAndParameters)
            : 
            base(ref locationInfo, false)
        {
            this.All = all;
            this.FunctionOrFunctions = functionOrFunctions;
            this.In = @in;
            this.Schema = schema;
            this.NameAndParameters = nameAndParameters;
        }

        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareFunctionClause class.
        /// </summary>
        /// <param name="locationInfo">Location information that describes the range of the node text.</param>
        /// <param name="isError">A flag that indicates whether the current node represents an error.</param>
        [ExcludeFromCodeCoverage]
        protected RSAlterDataShareFunctionClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareFunctionClause class.
        /// Used when an AST tree is not available.         
        /// </summary>
        /// <param name="text">Source text for erroneous region.</param>
        [ExcludeFromCodeCoverage]
        protected internal RSAlterDataShareFunctionClause(Sequence<PlainAtom> text) : base(text)
        {

        }

        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareFunctionClause class.
        /// Used when the AST tree is not available.         
        /// </summary>
        /// <param name="locationInfo">Location information that describes the range of the node text.</param>
        [ExcludeFromCodeCoverage]
        protected internal RSAlterDataShareFunctionClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }


        /// <summary>
        /// Initializes a new instance of the RSAlterDataShareFunctionClause class.
        /// </summary>
        /// <param name="node">Node that tags the reduction.</param> 
        [ExcludeFromCodeCoverage]
        protected RSAlterDataShareFunctionClause(PlainAtom node)
            : 
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.AlterDataShareFunctionClause; }
        }

        /// <summary>
        /// Maps a slot index to a child in declaration order: 0 All, 1 FunctionOrFunctions, 2 In, 3
        /// Schema, 4 NameAndParameters. The optional keywords fill through Option.Fill, and the
        /// required keyword fills the slot directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.All.Fill(ref slot);
                case 1: return slot.Fill(this.FunctionOrFunctions);
                case 2: return this.In.Fill(ref slot);
                case 3: return this.Schema.Fill(ref slot);
                case 4: return this.NameAndParameters.Fill(ref slot);
            }

            // Any index outside 0 to 4 ends up here, so SlotCount must stay in step with the cases
            // above.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        /// <summary>
        /// Creates the factory lazily on first access and caches it in the static field for later
        /// calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSAlterDataShareFunctionClause, RSAlterDataShareFunctionClause.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public RSAlterDataShareFunctionClause Copy(bool? all = null, RSFunctionOrFunctionsKeyword functionOrFunctions = null, bool? @in = null, bool? schema = null, Sequence<RSNameAndParameters, SqlComma> nameAndParameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each bool? works as a tri-state value. Null keeps the current keyword, true makes a
            // new All, In or Schema keyword, and false empties it. For example, Copy(@in: false)
            // keeps All, Schema and both required members but drops IN. A null functionOrFunctions
            // or nameAndParameters keeps the current value.
            var result = RSEmit.Instance.CreateAlterDataShareFunctionClause(all.HasValue ? all.Value ? (Option<SqlKeyword>)(SqlKeyword)(AnsiSql.AST.Keyword.All) : Option.Empty : this.All, functionOrFunctions == null ? this.FunctionOrFunctions : functionOrFunctions, @in.HasValue ? @in.Value ? (Option<SqlKeyword>)(SqlKeyword)(AnsiSql.AST.Keyword.In) : Option.Empty : this.In, schema.HasValue ? schema.Value ? (Option<SqlKeyword>)(SqlKeyword)(AnsiSql.AST.Keyword.Schema) : Option.Empty : this.Schema, nameAndParameters ?? this.NameAndParameters);
            // Records the copy against the tracker token source given by the caller. The Builder
            // passes its CopyTrackerToken here.
            TrackCopy(result, trackerTokenSource);
            return result;

        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child, including empty options, through the replacer context and
            // rebuilds the node from the results, so any child the context replaces appears in the
            // new node.
            return RSEmit.Instance.CreateAlterDataShareFunctionClause(ctx.Apply(this.All), ctx.Apply(this.FunctionOrFunctions), ctx.Apply(this.In), ctx.Apply(this.Schema), ctx.Apply(this.NameAndParameters));
        }


        /// <summary>
        /// Error nodes built here use the location-only constructor, which marks the node as an
        /// error, or the raw-text constructor. Builders are seeded with the given node as their
        /// origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSAlterDataShareFunctionClause, RSAlterDataShareFunctionClause.Builder>
        {
            protected override RSAlterDataShareFunctionClause CreateErrorNode(ref LocationInfo location)
            {
                return new RSAlterDataShareFunctionClause(ref location);
            }

            protected override RSAlterDataShareFunctionClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSAlterDataShareFunctionClause(text);
            }

            public override Builder CreateBuilder(RSAlterDataShareFunctionClause node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Export lets a MEF composition container find this serializer as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSAlterDataShareFunctionClause>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order here must match the read order in CreateObject, because the children
            /// are read back by position.
            /// </summary>
            protected override void WriteChildren(RSAlterDataShareFunctionClause node, SerializerContext
                ctx)
            {
                node.All.Serialize(ctx);
                ctx.Write(node.FunctionOrFunctions);
                node.In.Serialize(ctx);
                node.Schema.Serialize(ctx);
                node.NameAndParameters.Serialize(ctx);
            }

            protected override RSAlterDataShareFunctionClause CreateObject(SerializerContext ctx)
            {
                // Reads the five children in the same order they were written and calls the filler
                // constructor, so no null check runs on deserialized data.
                return new RSAlterDataShareFunctionClause(Option<SqlKeyword>.Read(ctx), (RSFunctionOrFunctionsKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Sequence<RSNameAndParameters, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSAlterDataShareFunctionClause>
        {
            /// <summary>
            /// The keyword flags start as null, meaning unset. When there is an origin, null makes
            /// Copy keep the origin's keyword.
            /// </summary>
            private bool? all;

            private RSFunctionOrFunctionsKeyword functionOrFunctions;

            private bool? @in;

            private bool? schema;

            private Sequence<RSNameAndParameters, SqlComma> nameAndParameters;

            private SequenceBuilder<RSNameAndParameters, SqlComma> nameAndParametersBuilder;
            public Builder(RSAlterDataShareFunctionClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present keyword is recorded, as true. An absent one leaves the flag
                    // null, which Copy treats as "keep", so the origin's empty option carries over
                    // anyway.
                    if (origin.All.HasValue)
                    {
                        this.all = origin.All.HasValue;
                    }
                    this.functionOrFunctions = origin.FunctionOrFunctions;
                    if (origin.In.HasValue)
                    {
                        this.@in = origin.In.HasValue;
                    }
                    if (origin.Schema.HasValue)
                    {
                        this.schema = origin.Schema.HasValue;
                    }
                    this.nameAndParameters = origin.NameAndParameters;
                }
            }
            public override int TypeId { get { return RSConstants.AlterDataShareFunctionClause; } }

            public bool? All
            {
                get { return this.all; }

                set
                {
                    this.all = value;
                    SetModified();
                }
            }

            public RSFunctionOrFunctionsKeyword FunctionOrFunctions
            {
                get { return this.functionOrFunctions; }

                set
                {
                    // Null is rejected only when there is no origin. With an origin, null makes
                    // BuildImpl's Copy keep the origin's keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), $"{nameof(FunctionOrFunctions)} value can't be null.");
                    }

                    this.functionOrFunctions = value;
                    SetModified();
                }
            }

            public bool? In
            {
                get { return this.@in; }

                set
                {
                    this.@in = value;
                    SetModified();
                }
            }

            public bool? Schema
            {
                get { return this.schema; }

                set
                {
                    this.schema = value;
                    SetModified();
                }
            }

            public SequenceBuilder<RSNameAndParameters, SqlComma> NameAndParametersBuilder
            {
                // Creates the sequence builder lazily from the current sequence. Once it exists,
                // BuildImpl builds from it and ignores the plain NameAndParameters field.
                get { return this.nameAndParametersBuilder ?? (this.nameAndParametersBuilder = CreateSequenceBuilder(this.nameAndParameters)); }
            }
            public Sequence<RSNameAndParameters, SqlComma> NameAndParameters
            {
                get { return this.nameAndParameters; }

                set
                {
                    this.nameAndParameters = value;
                    SetModified();
                    // Drops any sequence builder already created, so the sequence just assigned is
                    // not overridden by stale builder contents at build time.
                    this.nameAndParametersBuilder = null;
                }
            }

            protected override RSAlterDataShareFunctionClause BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the build is a Copy, so unset flags and null members keep
                    // the origin's children. The pending sequence builder, if any, takes
                    // precedence over the stored sequence.
                    return Origin.Copy(all, functionOrFunctions, @in, schema,
 this.nameAndParametersBuilder != null ? this.nameAndParametersBuilder.Build() : this.nameAndParameters
, trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the node is emitted from the builder's members and its
                    // Comments. A null required member makes the emitter throw
                    // ArgumentNullException.
                    var result = RSEmit.Instance.AlterDataShareFunctionClause(this.functionOrFunctions, all, @in, schema, this.nameAndParametersBuilder != null ? this.nameAndParametersBuilder.Build() : this.nameAndParameters, this.Comments);
                    return result;
                }
                catch (ArgumentNullException e)
                {
                    // Converts the null-argument failure into the base builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
#pragma warning restore
