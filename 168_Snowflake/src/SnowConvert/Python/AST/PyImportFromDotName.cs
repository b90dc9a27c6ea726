using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Class for handling Python Import From package
    /// Extends the base <see cref="PyImportFrom"/> node.
    /// </summary>
    public class PyImportFromDotName : PyImportFrom
    {
        /// <summary>
        /// Holds the form where a module name follows the leading dots. The dots may be an empty
        /// sequence.
        /// </summary>
        public readonly PyKeyword From;
        public readonly Sequence<PyDotOrEllipsis> DotOrEllipsis;
        public readonly PyDottedName DottedName;
        /// <summary>
        /// Optional, and the only member not checked for null in MemberValidation.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash;
        public readonly PyKeyword Import;

        /// <summary>
        /// Name assigned to the node
        /// </summary>
        public const string NodeName = "ImportFromDotName";


        /// <summary>
        /// Returns the <see cref="PyImportFromDotName"/> node name
        /// </summary>
        /// <returns>A string with the DottedName identifier</returns>
        public override string GetName()
        {
            // Gives the module name only, without the leading dots.
            return DottedName.GetName();
        }

        /// <summary>
        /// Returns all names of the import with the <see cref="ImportFromTargets"/>
        /// </summary>
        /// <returns>A string array with the import names</returns>
        public override string[] GetNames()
        {
            // Prefixes each target with the module name, leaving out the dots. For example, a
            // module "a.b" with targets x and y gives "a.b.x" and "a.b.y". With no targets the
            // result is an empty array.
            var names = new List<string>();
            var qualifiedName = DottedName.GetName();
            foreach (var importFromTarget in this.ImportFromTargets.GetNames())
            {
                names.Add($"{qualifiedName}.{importFromTarget}");
            }

            return names.ToArray();
        }
        /// <summary>
        /// Returns the <see cref="ImportFromTargets"/> alias names
        /// </summary>
        /// <returns>A string array with the import alias</returns>
        public override string[] GetAliasNames() => ImportFromTargets.GetAliasNames();

        #region Boilerplate
        #region Factory
        /// <summary>
        /// Creates error nodes and builders for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        private class Factory499 : Factory<PyImportFromDotName, PyImportFromDotName.Builder>
        {
            protected override PyImportFromDotName CreateErrorNode(ref LocationInfo location) { return new PyImportFromDotName(ref location); }
            protected override PyImportFromDotName CreateErrorNode(Sequence<PlainAtom> text) { return new PyImportFromDotName(text); }

            /// <see cref="IBuilderFactory{TNode,TBuilder}.CreateBuilder"/>
            public override Builder CreateBuilder(PyImportFromDotName node) => new Builder(node);
        }

        /// <summary>
        /// Created on first access to Factory and reused after that.
        /// </summary>
        private static Factory499 factory;

        /// <summary>
        /// Get the <see cref="Factory"/> for creating <see cref="PyImportFromDotName"/> nodes
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyImportFromDotName, Builder> Factory => factory ?? (factory = new Factory499());
        #endregion

        #region Construction
        /// <summary>
        /// Validates the members before chaining. MemberValidation returns true or throws, so the
        /// default branch is never used. BackSlash is optional and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyImportFromDotName(
          PyKeyword from,
          Sequence<PyDotOrEllipsis> dotOrEllipsis,
          PyDottedName dottedName,
          Option<PyPunctuator> backSlash,
          PyKeyword import,

          PyImportFromTargets importFromTargets)
            : this(MemberValidation(from, dotOrEllipsis, dottedName, import, importFromTargets) ? from : default(PyKeyword), dotOrEllipsis, dottedName, backSlash, import, importFromTargets, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and names the first null one. BackSlash is not
        /// passed in, because an empty Option is allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
          PyKeyword from,
          Sequence<PyDotOrEllipsis> dotOrEllipsis,
          PyDottedName dottedName,
          PyKeyword import,
          PyImportFromTargets importFromTargets)
        {
            // The first null member in field order decides the name in the exception.
            var failedMemberName =
              from == null ? "From" :
              dotOrEllipsis == null ? "DotOrEllipsis" :
              dottedName == null ? "DottedName" :
              import == null ? "Import" :
              importFromTargets == null ? "ImportFromTargets" :
              null;

            if (failedMemberName != null)
                throw new ArgumentNullException(
                  failedMemberName, "PyImportFromDotName must not contain null members.");

            // Reaching this line means every required member is non-null.
            return true;
        }

        /// <summary>
        /// Locationless constructor. Should not be used to create instances of this class.
        /// Use the <see cref="PyImportFromDotName.Factory" /> generated from the DSL model instead, it guarantees events like creation 
        /// source tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromDotName(
          PyKeyword from,
          Sequence<PyDotOrEllipsis> dotOrEllipsis,
          PyDottedName dottedName,
          Option<PyPunctuator> backSlash,
          PyKeyword import,

          PyImportFromTargets importFromTargets,
          int __filler)
            : base(importFromTargets, 0)
        {
            // Does no null checks; only validated callers and deserialization call it.
            From = from;
            DotOrEllipsis = dotOrEllipsis;
            DottedName = dottedName;
            BackSlash = backSlash;
            Import = import;
        }

        /// <summary>
        /// Validates the members the same way, and also keeps the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyImportFromDotName(
          PyKeyword from,
          Sequence<PyDotOrEllipsis> dotOrEllipsis,
          PyDottedName dottedName,
          Option<PyPunctuator> backSlash,
          PyKeyword import,

          PyImportFromTargets importFromTargets,
          ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(from, dotOrEllipsis, dottedName, import, importFromTargets) ? from : default(PyKeyword), dotOrEllipsis, dottedName, backSlash, import, importFromTargets)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyImportFromDotName(
          ref LocationInfo locationInfo,
          PyKeyword from,
          Sequence<PyDotOrEllipsis> dotOrEllipsis,
          PyDottedName dottedName,
          Option<PyPunctuator> backSlash,
          PyKeyword import,

          PyImportFromTargets importFromTargets)
            : base(ref locationInfo, importFromTargets)
        {
            // The values have already been validated by the internal overload that chains here.
            From = from;
            DotOrEllipsis = dotOrEllipsis;
            DottedName = dottedName;
            BackSlash = backSlash;
            Import = import;
        }

        /// <summary>
        /// Protected constructor for error nodes. Should not be used to create instances of this class.
        /// Use the <see cref="PyImportFromDotName.Factory" /> generated from the DSL model instead, it guarantees events like creation 
        /// source tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromDotName(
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
        protected internal PyImportFromDotName(
          Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error constructor for location information, useful when there is no content for the error.
        /// </summary>
        /// <param name="locationInfo">Location information</param>
        [ExcludeFromCodeCoverage]
        protected internal PyImportFromDotName(
          ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Protected constructor used for internal deserialization. Should not be used to create instances of this class.
        /// Use the <see cref="PyImportFromDotName.Factory" /> generated from the DSL model instead, it guarantees events like creation 
        /// source tracking.
        /// <param name="node">Node to use as template for node construction.</param>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromDotName(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Components
        /// <summary>
        /// Serial id for the <see cref="PyImportFromDotName"/> concept.
        /// This id is used in the serialization and facilitates switch cases for
        /// <see cref="PyImportFromDotName"/> AST
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.ImportFromDotName; } }

        /// <see cref="Atom.GetSlot"/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow source order: From, the dots, the name, the optional backslash,
            // Import, then the targets. SlotCount must stay equal to the number of cases.
            switch (index)
            {
                case 0: return slot.Fill((Atom)this.From);
                case 1: return DotOrEllipsis.Fill(ref slot);
                case 2: return slot.Fill(DottedName);
                // The Option fills the slot itself, so index 3 is consumed even when there is no
                // backslash.
                case 3: return this.BackSlash.Fill(ref slot);
                case 4: return slot.Fill((Atom)this.Import);
                case 5: return slot.Fill(ImportFromTargets);
                // Any index outside 0..5 is a caller error.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <see cref="Atom.SlotCount"/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }
        #endregion

        #region Build
        /// <summary>
        /// Passes nulls for the dots, the name and the backslash, so only the targets change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyImportFrom CopyImportFrom(PyImportFromTargets importFromTargets, ICopyTrackerTokenSource trackerTokenSource) => Copy(null, null, null, importFromTargets, trackerTokenSource);

        /// <summary>
        /// Returns a copy of this AST node. The created copy has new values applied according to the provided arguments.
        /// The created copy tracks the original node through the copy token, useful for symbol preservation.
        /// </summary>
        /// <param name="dotOrEllipsis">Optional initialization value for the <see cref="DotOrEllipsis"/> member</param>
        /// <param name="dottedName">Optional initialization value for the <see cref="DottedName"/> member</param>
        /// <param name="backSlash">Optional initialization value for the <see cref="BackSlash"/> member</param>
        /// <param name="importFromTargets">Optional initialization value for the <see cref="ImportFromTargets"/> member</param>
        /// <param name="trackerTokenSource">Optional copy tracker token source for the copy, useful for instance for token assignment</param>
        /// <returns>Copy of this node</returns>
        [ExcludeFromCodeCoverage]
        public PyImportFromDotName Copy(Sequence<PyDotOrEllipsis> dotOrEllipsis = null, PyDottedName dottedName = null, bool? backSlash = null, PyImportFromTargets importFromTargets = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // BackSlash is tri-state here. Null keeps the current option, true sets a backslash
            // punctuator, and false removes it. From and Import always come from this node.
            PyImportFromDotName copy = PyEmit.Instance.CreateImportFromDotName(From, dotOrEllipsis ?? DotOrEllipsis, dottedName ?? DottedName, backSlash != null ? backSlash.Value ? Punctuator.BackSlash : Option.Empty : BackSlash, Import, importFromTargets ?? ImportFromTargets);
            // Links the copy to this node through the tracker, for symbol preservation.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replacement
        /// <see cref="Compound.Replace(ReplacerContext)"/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateImportFromDotName(ctx.Apply(From), ctx.Apply(DotOrEllipsis), ctx.Apply(DottedName), ctx.Apply(BackSlash), ctx.Apply(Import), ctx.Apply(ImportFromTargets));
        #endregion

        #region Builder
        /// <summary>
        /// Collects member changes for a new node. From and Import cannot be set here; they come
        /// from the origin node or from PyEmit.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyImportFromDotName>
        {
            Sequence<PyDotOrEllipsis> dotOrEllipsis;
            SequenceBuilder<PyDotOrEllipsis> dotOrEllipsisBuilder;
            Member<PyDottedName> dottedName;
            /// <summary>
            /// Null means "leave unchanged" when building from an origin, not "no backslash"; only
            /// false removes an existing backslash.
            /// </summary>
            bool? backSlash;
            Member<PyImportFromTargets> importFromTargets;

            /// <summary>
            /// With an origin, copies its members into the builder. Without one, everything starts
            /// unset.
            /// </summary>
            public Builder(PyImportFromDotName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    dotOrEllipsis = origin.DotOrEllipsis;
                    dottedName.Value = origin.DottedName;
                    // Gives true when the origin has a backslash and null otherwise. Null then
                    // makes Copy keep the origin's own option.
                    backSlash = origin.BackSlash.HasValue ? origin.BackSlash.HasValue : default(bool?);
                    importFromTargets.Value = origin.ImportFromTargets;
                }
            }

            public override int TypeId { get { return PyConstants.ImportFromDotName; } }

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
                // Assigning a sequence discards any earlier sequence builder, so BuildImpl cannot
                // build stale dots.
                set { dotOrEllipsis = value; SetModified(); dotOrEllipsisBuilder = null; }
            }

            /// <summary>
            /// Gets or sets the <see cref="DottedName"/> compound, a member of this node.
            /// </summary>
            /// <value>Value for the <see cref="DottedName"/> compound</value>
            /// <exception cref="ArgumentNullException">The value is null.</exception>
            public PyDottedName DottedName
            {
                get { return dottedName.Value; }
                // The name is required, so a null value is rejected here.
                set { dottedName.SetValue(value ?? throw new ArgumentNullException("value", "DottedName value can't be null."), this); }
            }

            /// <summary>
            /// Gets the <see cref="DottedName"/> compound builder from the given factory. If <see cref="DottedName"/> had a previous value, it will create the builder from the node. Otherwise, a new builder is created.
            /// </summary>
            /// <typeparam name="TNode">The type of the node</typeparam>
            /// <typeparam name="TBuilder">The type of the builder for <see cref="DottedName"/></typeparam>
            /// <returns>A instance representing the <see cref="DottedName"/> builder</returns>
            /// <exception cref = "System.ArgumentNullException">The provided factory is null.</exception>
            public TBuilder GetDottedNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDottedName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Starts the returned builder from the current name, if one is already set.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyDottedName, TNode, TBuilder>(factory, ref dottedName);
            }

            /// <summary>
            /// Gets the <see cref="DottedName"/> compound builder. If <see cref="DottedName"/> had a previous value, it will create the builder from the node. Otherwise, a new builder is created.
            /// </summary>
            /// <returns>
            /// A instance representing the <see cref="DottedName"/> builder
            /// </returns>
            public PyDottedName.Builder GetDottedNameBuilder() => GetDottedNameBuilder<PyDottedName, PyDottedName.Builder>(PyDottedName.Factory);

            /// <summary>
            /// Sets the builder for the <see cref="DottedName"/> compound.
            /// </summary>
            /// <typeparam name="TNode">The type of the node</typeparam>
            /// <param name="builder">The value of the member</param>
            public void SetDottedNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDottedName
            {
                dottedName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the <see cref="DottedName"/> <see cref="MemberProxy{TBuilder&lt;TNode, TBuilder&gt;, TResultNode}"/>
            /// </summary>
            /// <returns> The <see cref="MemberProxy{TBuilder&lt;TNode, TBuilder&gt;, TResultNode}"> contained in the <see cref="DottedName"/></returns>
            public MemberProxy<PyDottedName> GetDottedNameSlot() => CreateMemberProxy<Builder, PyDottedName>(this, b => ref b.dottedName);

            /// <summary>
            /// Gets or sets the <see cref="backSlash"/> option, a member of this node.
            /// </summary>
            /// <value>Value for the <see cref="backSlash"/> option</value>
            public bool? BackSlash
            {
                get { return backSlash; }
                // Marks the builder as modified, just like the other setters.
                set { backSlash = value; SetModified(); }
            }

            /// <summary>
            /// Gets or sets the <see cref="ImportFromTargets"/> compound, a member of this node.
            /// </summary>
            /// <value>Value for the <see cref="ImportFromTargets"/> compound</value>
            /// <exception cref="ArgumentNullException">The value is null.</exception>
            public PyImportFromTargets ImportFromTargets
            {
                get { return importFromTargets.Value; }
                // The targets are required, so a null value is rejected here.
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
            protected override PyImportFromDotName BuildImpl()
            {
                if (Origin != null)
                {
                    // For the dots and the name, a pending member builder takes precedence over
                    // the stored value.
                    return Origin.Copy(this.dotOrEllipsisBuilder?.Build() ?? dotOrEllipsis, (this.dottedName.Builder)?.Build() ?? dottedName.Value, backSlash, importFromTargets.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // The comments gathered on the builder are passed to the new node.
                    return PyEmit.Instance.ImportFromDotName(importFromTargets.GetValue(), this.dotOrEllipsisBuilder?.Build() ?? dotOrEllipsis, (this.dottedName.Builder)?.Build() ?? dottedName.Value, backSlash, comments: Comments);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    // Reports which required member was never set instead of passing on the raw
                    // null-argument exception.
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
        internal class Serializer : Compound.CompoundSerializer<PyImportFromDotName>
        {
            /// <summary>
            /// Identifies this serializer. Stored data depends on it, so it must stay constant.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject. The Option is written
            /// even when it is empty, so its position in the stream stays fixed.
            /// </summary>
            protected override void WriteChildren(PyImportFromDotName node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                node.DotOrEllipsis.Serialize(ctx);
                ctx.Write(node.DottedName);
                node.BackSlash.Serialize(ctx);
                ctx.Write(node.Import);
                ctx.Write(node.ImportFromTargets);
            }

            protected override PyImportFromDotName CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which skips validation, and reads the children in
                // the same order they were written.
                return new PyImportFromDotName((PyKeyword)ctx.Read(), Sequence<PyDotOrEllipsis>.Read(ctx), (PyDottedName)ctx.Read(), Option<PyPunctuator>.Read(ctx), (PyKeyword)ctx.Read(), (PyImportFromTargets)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Do not change this value; it ties stored data to this node type.
        /// </summary>
        private const long uniqueKey = 638309936253370850L;
        #endregion
        #endregion
    }
}
