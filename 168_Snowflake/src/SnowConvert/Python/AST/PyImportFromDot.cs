using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Class for handling Python Import From module code.
    /// Extends the base <see cref="PyImportFrom"/> node.
    /// </summary>
    public class PyImportFromDot : PyImportFrom
    {
        public readonly PyKeyword From;
        public readonly Sequence<PyDotOrEllipsis> DotOrEllipsis;
        public readonly PyKeyword Import;

        /// <summary>
        /// Name assigned to the node
        /// </summary>
        public const string NodeName = "ImportFromDot";

        /// <summary>
        /// Returns the <see cref="PyImportFromDot"/> node name
        /// </summary>
        /// <returns>A string with the name identifier</returns>
        public override string GetName()
        {
            // Returns the name of the first dot or ellipsis, or null when the sequence is empty.
            return DotOrEllipsis.FirstOrDefault()?.GetName();
        }

        /// <summary>
        /// Returns the <see cref="ImportFromTargets"/> alias names
        /// </summary>
        /// <returns>A string array with the import alias</returns>
        public override string[] GetAliasNames() => ImportFromTargets.GetAliasNames();

        #region Boilerplate
        #region Factory
        /// <summary>
        /// Creates error nodes and builders for this node type; the framework reaches it through
        /// the Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        private class Factory498 : Factory<PyImportFromDot, PyImportFromDot.Builder>
        {
            protected override PyImportFromDot CreateErrorNode(ref LocationInfo location) { return new PyImportFromDot(ref location); }
            protected override PyImportFromDot CreateErrorNode(Sequence<PlainAtom> text) { return new PyImportFromDot(text); }

            /// <see cref="IBuilderFactory{TNode,TBuilder}.CreateBuilder"/>
            public override Builder CreateBuilder(PyImportFromDot node) => new Builder(node);
        }

        /// <summary>
        /// Created on first access to Factory and reused after that.
        /// </summary>
        private static Factory498 factory;

        /// <summary>
        /// Get the <see cref="Factory"/> for creating <see cref="PyImportFromDot"/> nodes
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyImportFromDot, Builder> Factory => factory ?? (factory = new Factory498());
        #endregion

        #region Construction
        /// <summary>
        /// Checks the members first and then hands them to the locationless constructor.
        /// MemberValidation either returns true or throws, so the default(PyKeyword) branch is
        /// never taken. The validation only sits in the ternary so that it runs before the chained
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyImportFromDot(
          PyKeyword from,
          Sequence<PyDotOrEllipsis> dotOrEllipsis,
          PyKeyword import,

          PyImportFromTargets importFromTargets)
            : this(MemberValidation(from, dotOrEllipsis, import, importFromTargets) ? from : default(PyKeyword), dotOrEllipsis, import, importFromTargets, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and reports only the first null one. For
        /// example, if both Import and ImportFromTargets are null, the exception names "Import".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
          PyKeyword from,
          Sequence<PyDotOrEllipsis> dotOrEllipsis,
          PyKeyword import,
          PyImportFromTargets importFromTargets)
        {
            // The members here are all required, so none of them may be null.
            var failedMemberName =
              from == null ? "From" :
              dotOrEllipsis == null ? "DotOrEllipsis" :
              import == null ? "Import" :
              importFromTargets == null ? "ImportFromTargets" :
              null;

            if (failedMemberName != null)
                throw new ArgumentNullException(
                  failedMemberName, "PyImportFromDot must not contain null members.");

            // The caller uses this value only as a ternary condition. Reaching this line means
            // every member is non-null.
            return true;
        }

        /// <summary>
        /// Locationless constructor. Should not be used to create instances of this class.
        /// Use the <see cref="PyImportFromDot.Factory" /> generated from the DSL model instead, it guarantees events like creation 
        /// source tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromDot(
          PyKeyword from,
          Sequence<PyDotOrEllipsis> dotOrEllipsis,
          PyKeyword import,

          PyImportFromTargets importFromTargets,
          int __filler)
            : base(importFromTargets, 0)
        {
            // This constructor does no null checks of its own; the public paths validate before
            // they get here, and deserialization calls it directly.
            From = from;
            DotOrEllipsis = dotOrEllipsis;
            Import = import;
        }

        /// <summary>
        /// Does the same validation as the locationless overload, and also keeps the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyImportFromDot(
          PyKeyword from,
          Sequence<PyDotOrEllipsis> dotOrEllipsis,
          PyKeyword import,

          PyImportFromTargets importFromTargets,
          ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(from, dotOrEllipsis, import, importFromTargets) ? from : default(PyKeyword), dotOrEllipsis, import, importFromTargets)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyImportFromDot(
          ref LocationInfo locationInfo,
          PyKeyword from,
          Sequence<PyDotOrEllipsis> dotOrEllipsis,
          PyKeyword import,

          PyImportFromTargets importFromTargets)
            : base(ref locationInfo, importFromTargets)
        {
            // The values have already been validated by the internal overload that chains here.
            From = from;
            DotOrEllipsis = dotOrEllipsis;
            Import = import;
        }

        /// <summary>
        /// Protected constructor for error nodes. Should not be used to create instances of this class.
        /// Use the <see cref="PyImportFromDot.Factory" /> generated from the DSL model instead, it guarantees events like creation 
        /// source tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromDot(
          ref LocationInfo locationInfo,
          bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error constructor with explicit content for meta-programming.
        /// This constructor is useful for creating error nodes with different content from the default, external text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyImportFromDot(
          Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error constructor for location information, useful when there is no content for the error.
        /// </summary>
        /// <param name="locationInfo">Location information</param>
        [ExcludeFromCodeCoverage]
        protected internal PyImportFromDot(
          ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Protected constructor used for internal deserialization. Should not be used to create instances of this class.
        /// Use the <see cref="PyImportFromDot.Factory" /> generated from the DSL model instead, it guarantees events like creation 
        /// source tracking.
        /// <param name="node">Node to use as template for node construction.</param>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromDot(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Components
        /// <summary>
        /// Serial id for the <see cref="PyImportFromDot"/> concept.
        /// This id is used in the serialization and facilitates switch cases for
        /// <see cref="PyImportFromDot"/> AST
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.ImportFromDot; } }

        /// <see cref="Atom.GetSlot"/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow source order: From, the dots, Import, then the targets.
            // SlotCount must stay equal to the number of cases.
            switch (index)
            {
                case 0: return slot.Fill((Atom)this.From);
                // The sequence fills the slot itself, so an empty dot list still uses one slot
                // index.
                case 1: return DotOrEllipsis.Fill(ref slot);
                case 2: return slot.Fill((Atom)this.Import);
                case 3: return slot.Fill(ImportFromTargets);
                // Any index outside 0..3 is a caller error.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <see cref="Atom.SlotCount"/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        #endregion

        #region Build
        /// <summary>
        /// Changes only the targets. The null DotOrEllipsis argument makes the copy keep this
        /// node's dots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyImportFrom CopyImportFrom(PyImportFromTargets importFromTargets, ICopyTrackerTokenSource trackerTokenSource) => Copy(null, importFromTargets, trackerTokenSource);

        /// <summary>
        /// Returns a copy of this AST node. The created copy has new values applied according to the provided arguments.
        /// The created copy tracks the original node through the copy token, useful for symbol preservation.
        /// </summary>
        /// <param name="dotOrEllipsis">Optional initialization value for the <see cref="DotOrEllipsis"/> member</param>
        /// <param name="importFromTargets">Optional initialization value for the <see cref="ImportFromTargets"/> member</param>
        /// <param name="trackerTokenSource">Optional copy tracker token source for the copy, useful for instance for token assignment</param>
        /// <returns>Copy of this node</returns>
        [ExcludeFromCodeCoverage]
        public PyImportFromDot Copy(Sequence<PyDotOrEllipsis> dotOrEllipsis = null, PyImportFromTargets importFromTargets = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // From and Import are always taken from this node. A null argument keeps the current
            // member, so Copy can never clear a member.
            PyImportFromDot copy = PyEmit.Instance.CreateImportFromDot(From, dotOrEllipsis ?? DotOrEllipsis, Import, importFromTargets ?? ImportFromTargets);
            // Links the copy to this node through the tracker, so symbols can be carried over to
            // the copy.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replacement
        /// <see cref="Compound.Replace(ReplacerContext)"/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateImportFromDot(ctx.Apply(From), ctx.Apply(DotOrEllipsis), ctx.Apply(Import), ctx.Apply(ImportFromTargets));
        #endregion

        #region Builder
        /// <summary>
        /// Collects member changes for a new node. From and Import cannot be set here; they come
        /// from the origin node or from PyEmit.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyImportFromDot>
        {
            Sequence<PyDotOrEllipsis> dotOrEllipsis;
            SequenceBuilder<PyDotOrEllipsis> dotOrEllipsisBuilder;
            /// <summary>
            /// Unlike the dots, this member is required: its setter throws on null.
            /// </summary>
            Member<PyImportFromTargets> importFromTargets;

            /// <summary>
            /// With an origin, starts from that node's dots and targets. Without one, both start
            /// unset.
            /// </summary>
            public Builder(PyImportFromDot origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    dotOrEllipsis = origin.DotOrEllipsis;
                    importFromTargets.Value = origin.ImportFromTargets;
                }
            }

            public override int TypeId { get { return PyConstants.ImportFromDot; } }

            /// <summary>
            /// Gets the <see cref="DotOrEllipsisBuilder"/> builder, a node that contains 
            /// the <see cref="DotOrEllipsis"/> sequence.
            /// </summary>
            /// <value>Builder for the <see cref="DotOrEllipsisBuilder"/> node</value>
            public SequenceBuilder<PyDotOrEllipsis> DotOrEllipsisBuilder
            {
                // Created lazily from the current sequence. Once it exists, BuildImpl uses it in
                // place of the plain sequence.
                get { return dotOrEllipsisBuilder ?? (dotOrEllipsisBuilder = CreateSequenceBuilder(dotOrEllipsis)); }
            }

            /// <summary>
            /// Gets or sets the <see cref="DotOrEllipsis"/> sequence.
            /// </summary>
            /// <value>Value for the <see cref="DotOrEllipsis"/> compound</value>
            public Sequence<PyDotOrEllipsis> DotOrEllipsis
            {
                get { return dotOrEllipsis; }
                // Assigning a sequence discards any sequence builder made before. Without this,
                // BuildImpl would build the stale builder and ignore the new value.
                set { dotOrEllipsis = value; SetModified(); dotOrEllipsisBuilder = null; }
            }

            /// <summary>
            /// Gets or sets the <see cref="ImportFromTargets"/> compound, a member of this node.
            /// </summary>
            /// <value>Value for the <see cref="ImportFromTargets"/> compound</value>
            /// <exception cref="ArgumentNullException">The value is null.</exception>
            public PyImportFromTargets ImportFromTargets
            {
                get { return importFromTargets.Value; }
                set { importFromTargets.SetValue(value ?? throw new ArgumentNullException("value", "ImportFromTargets value can't be null."), this); }
            }

            /// <summary>
            /// Gets the <see cref="ImportFromTargets"/> compound builder from the given factory. If <see cref="ImportFromTargets"/> had a previous value, it will create the builder from the node. Otherwise, a new builder is created.
            /// </summary>
            /// <typeparam name="TNode">The type of the node</typeparam>
            /// <typeparam name="TBuilder">The type of the builder for <see cref="ImportFromTargets"/></typeparam>
            /// <returns>A instance representing the <see cref="ImportFromTargets"/> builder</returns>
            /// <exception cref = "System.ArgumentNullException">The provided factory is null.</exception>
            public TBuilder GetImportFromTargetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyImportFromTargets where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Reuses the current targets as the starting point for the returned builder, if a
                // value is already set.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyImportFromTargets, TNode, TBuilder>(factory, ref importFromTargets);
            }

            /// <summary>
            /// Sets the builder for the <see cref="ImportFromTargets"/> compound.
            /// </summary>
            /// <typeparam name="TNode">The type of the node</typeparam>
            /// <param name="builder">The value of the member</param>
            public void SetImportFromTargetsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyImportFromTargets
            {
                importFromTargets.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the <see cref="ImportFromTargets"/> <see cref="MemberProxy{TBuilder&lt;TNode, TBuilder&gt;, TResultNode}"/>
            /// </summary>
            /// <returns> The <see cref="MemberProxy{TBuilder&lt;TNode, TBuilder&gt;, TResultNode}"> contained in the <see cref="ImportFromTargets"/></returns>
            public MemberProxy<PyImportFromTargets> GetImportFromTargetsSlot() => CreateMemberProxy<Builder, PyImportFromTargets>(this, b => ref b.importFromTargets);

            /// <summary>
            /// When an origin exists, the result is a tracked copy of it. Otherwise a fresh node is
            /// emitted.
            /// </summary>
            protected override PyImportFromDot BuildImpl()
            {
                if (Origin != null)
                {
                    // A builder created for the dots takes precedence over the stored sequence.
                    return Origin.Copy(this.dotOrEllipsisBuilder?.Build() ?? dotOrEllipsis, importFromTargets.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // The comments gathered on the builder are passed to the new node.
                    return PyEmit.Instance.ImportFromDot(importFromTargets.GetValue(), this.dotOrEllipsisBuilder?.Build() ?? dotOrEllipsis, comments: Comments);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    // Turns a null-member failure into the builder's missing-member error, so the
                    // caller learns which member was never set.
                    throw GetMissingMemberException(argumentNullException);
                }
            }
        }
        #endregion

        #region Serializer
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is found without explicit
        /// registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyImportFromDot>
        {
            /// <summary>
            /// Identifies this serializer. Stored data depends on it, so it must stay constant.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly. Changing one
            /// without the other corrupts the stream.
            /// </summary>
            protected override void WriteChildren(PyImportFromDot node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                node.DotOrEllipsis.Serialize(ctx);
                ctx.Write(node.Import);
                ctx.Write(node.ImportFromTargets);
            }

            protected override PyImportFromDot CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which skips member validation, so it reads the
                // children back in the same order they were written.
                return new PyImportFromDot((PyKeyword)ctx.Read(), Sequence<PyDotOrEllipsis>.Read(ctx), (PyKeyword)ctx.Read(), (PyImportFromTargets)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Do not change this value; it ties stored data to this node type.
        /// </summary>
        private const long uniqueKey = 638309936253369530L;
        #endregion
        #endregion
    }
}
