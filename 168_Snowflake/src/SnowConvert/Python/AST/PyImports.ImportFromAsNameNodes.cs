/*
 * Syntax-tree node types for the names in a Python from-import: one imported name with an optional
 * backslash punctuator and an optional alias, a comma-separated sequence of those entries, and a
 * wrapper that holds one such sequence. The three classes follow the same pattern. Validating
 * constructors reject a null required member, then chain to a storing constructor. GetSlot and
 * SlotCount expose children in a fixed order, Copy and Replace rebuild through PyEmit.Instance, a
 * cached Factory makes error nodes and builders, and a nested Serializer writes and reads children
 * in matching order. Builders gather members, optionally seeded from an existing node (the
 * origin), and BuildImpl either copies that origin with overrides or emits a new node.
 */
using Zenletia.Common.AST;
using System;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// PyImportFromAsName
    /// </summary>
    public partial class PyImportFromAsName
    {

        #region Public

        /// <summary>
        /// Returns true or throws. It is called inside constructor initializers, so a null name is
        /// rejected before any chained or base constructor runs. The exception reports the
        /// parameter as "Name".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyName name)
        {
            if (name == null)
                throw new ArgumentNullException("Name", "PyImportFromAsName must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validating entry point. The ternary always yields backSlash, because MemberValidation
        /// either returns true or throws; its only effect is to run the null check inside the
        /// argument list. The trailing 0 selects the storing overload, which calls base(0) with no
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsName(Option<PyPunctuator> backSlash, PyName name, Option<PyAsName> asName) : this(MemberValidation(name) ? backSlash : default, name, asName, 0) { }

        /// <summary>
        /// Runs the same null check, then chains to the protected constructor that takes the
        /// location first, so the node keeps the caller's position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsName(Option<PyPunctuator> backSlash, PyName name, Option<PyAsName> asName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? backSlash : default, name, asName) { }

        /// <summary>
        /// Stores the members without any null check; __filler is never read and only gives this
        /// overload its own signature. The Serializer calls it directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsName(Option<PyPunctuator> backSlash, PyName name, Option<PyAsName> asName, int __filler) : base(0)
        {
            this.BackSlash = backSlash;
            this.Name = name;
            this.AsName = asName;
        }

        /// <summary>
        /// Location-aware storing constructor; it passes false as the base error flag, so the node
        /// is not an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsName(ref LocationInfo locationInfo, Option<PyPunctuator> backSlash, PyName name, Option<PyAsName> asName) : base(ref locationInfo, false)
        {
            this.BackSlash = backSlash;
            this.Name = name;
            this.AsName = asName;
        }

        /// <summary>
        /// Leaves BackSlash, Name and AsName at their defaults and lets the caller choose the error
        /// flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node form built from raw text atoms, used by Factory493; the members stay unset,
        /// so GetName on such a node has no Name to read.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsName(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: it passes true as the base error flag and sets no members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        #endregion

        #region Protected

        /// <summary>
        /// Wraps a single plain atom through the base constructor without setting any members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsName(PlainAtom node) : base(node)
        {

        }

        #endregion

        #region Internal

        #endregion



        /// <summary>
        /// Same constant that Builder.TypeId returns, so a node and its builder report one type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.ImportFromAsName;
            }
        }

        /// <summary>
        /// Maps child indexes to members in source order: 0 BackSlash, 1 Name, 2 AsName. The Option
        /// members fill the slot through their own Fill, and the required Name goes through
        /// slot.Fill. Any index outside 0..2 throws ArgumentException, so a new member needs a case
        /// here, a higher SlotCount, and matching Serializer and Copy changes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.BackSlash.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Name);
                case 2:
                    return this.AsName.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled by GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Holds the factory instance once the Factory property has been read for the first time.
        /// </summary>
        static PyImportFromAsName.Factory493 factory;
        /// <summary>
        /// Returned as Serializer.Key to tie stored data to this node type; each of the three node
        /// types in this file uses a different value.
        /// </summary>
        private const long uniqueKey = 638309936253364570L;
        /// <summary>
        /// Creates Factory493 on first access and returns the cached instance after that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyImportFromAsName, PyImportFromAsName.Builder> Factory
        {
            get
            {
                return PyImportFromAsName.factory ?? (PyImportFromAsName.factory = new Factory493());
            }
        }

        /// <summary>
        /// Returns a new node through PyEmit with chosen members replaced. backSlash has three
        /// states: null keeps the current BackSlash, true sets the BackSlash punctuator, and false
        /// clears it. A null name keeps Name. A null asName keeps AsName, while an empty Option
        /// clears the alias. Example: Copy(backSlash: false) on a node that has a backslash keeps
        /// Name and AsName and drops the backslash. TrackCopy then receives the result and
        /// trackerTokenSource.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyImportFromAsName Copy(System.Nullable<bool> backSlash = null, PyName name = null, System.Nullable<Option<PyAsName>> asName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateImportFromAsName(((backSlash.HasValue ? backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : (Option<PyPunctuator>)Option.Empty : BackSlash)), (name != null ? name : Name), (asName.HasValue ? asName.Value : AsName));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes each member through ctx.Apply in the same BackSlash, Name, AsName order as the
        /// slots, and builds the replacement through PyEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateImportFromAsName(ctx.Apply(this.BackSlash), ctx.Apply(this.Name), ctx.Apply(this.AsName));
        }

        #region Inner Classes

        /// <summary>
        /// Supplies error nodes built from a location or from text, plus builders seeded from an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory493 : Factory<PyImportFromAsName, PyImportFromAsName.Builder>
        {
            protected override PyImportFromAsName CreateErrorNode(ref LocationInfo location)
            {
                return new PyImportFromAsName(ref location);
            }

            protected override PyImportFromAsName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyImportFromAsName(text);
            }

            public override PyImportFromAsName.Builder CreateBuilder(PyImportFromAsName node)
            {
                return new PyImportFromAsName.Builder(node);
            }
        }

        /// <summary>
        /// Serializer delegate for {PyImportFromAsName}.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyImportFromAsName>
        {
            /// <summary>
            /// Exposes uniqueKey so serialized data can be matched to this node type.
            /// </summary>
            public override long Key { get { return PyImportFromAsName.uniqueKey; } }

            /// <summary>
            /// Writes BackSlash, Name and AsName in that order. CreateObject reads them back
            /// positionally, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(PyImportFromAsName node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.BackSlash.Serialize(ctx);
                ctx.Write(node.Name);
                node.AsName.Serialize(ctx);
            }

            /// <summary>
            /// Reads the three members in write order and uses the non-validating constructor, so
            /// no null check runs on the Name read from the stream.
            /// </summary>
            protected override PyImportFromAsName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PyImportFromAsName(Option<PyPunctuator>.Read(ctx), (PyName)ctx.Read(), Option<PyAsName>.Read(ctx), 0);
            }

        }

        /// <summary>
        /// Builder class for PyImportFromAsName
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyImportFromAsName>
        {
            /// <summary>
            /// Nullable in the same way as Copy's parameter: when building from an origin, null
            /// means keep the origin's backslash.
            /// </summary>
            System.Nullable<bool> backSlash;
            PyName name;
            /// <summary>
            /// Holds either an alias value or a nested builder for it; BuildImpl prefers the nested
            /// builder's result.
            /// </summary>
            BaseBuilder.Member<PyAsName> asName;

            /// <summary>
            /// When seeded from an origin, backSlash becomes true only if the origin has one.
            /// Otherwise it stays null, which Copy also treats as keeping the origin's (absent)
            /// backslash. Name is always taken, and the alias is copied only when present.
            /// </summary>
            public Builder(PyImportFromAsName origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.BackSlash.HasValue)
                        this.backSlash = origin.BackSlash.HasValue;
                    this.name = origin.Name;
                    if (origin.AsName.HasValue)
                        this.asName.Value = origin.AsName.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.ImportFromAsName;
                }
            }

            /// <summary>
            /// Setting null restores keep-the-origin behaviour for Copy. Without an origin, the
            /// value goes to PyEmit unchanged.
            /// </summary>
            public System.Nullable<bool> BackSlash
            {
                get
                {
                    return this.backSlash;
                }

                set
                {
                    this.backSlash = value;
                    base.SetModified();
                }
            }
            public PyName Name
            {
                get
                {
                    return this.name;
                }

                // Null is rejected only when there is no origin. With an origin, a null Name is
                // passed to Copy, which then keeps the origin's name.
                set
                {
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    this.name = value;
                    base.SetModified();
                }
            }
            public PyAsName AsName
            {
                get
                {
                    return this.asName.Value;
                }

                set
                {
                    this.asName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets a builder for the alias from factory. asName is passed by reference so the
            /// member holder itself can be updated.
            /// </summary>
            public TBuilder GetAsNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyAsName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyAsName, TNode, TBuilder>(factory, ref this.asName);
            }

            /// <summary>
            /// Attaches an outside builder for the alias. BuildImpl calls its Build only when it
            /// implements IBuilder&lt;PyAsName&gt;; otherwise the stored value is used.
            /// </summary>
            public void SetAsNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAsName
            {
                this.asName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the asName field by reference, so the proxy works on this
            /// builder's own member rather than a copy of it.
            /// </summary>
            public MemberProxy<PyAsName> GetAsNameSlot()
            {
                return CreateMemberProxy<PyImportFromAsName.Builder, PyAsName>(this, (PyImportFromAsName.Builder builder) => ref builder.asName);
            }

            /// <summary>
            /// With an origin, it copies that node. A null backSlash or name keeps the origin's
            /// value, but the alias argument is always supplied (the nested builder's result first,
            /// else the stored value), so it replaces the origin's alias. Without an origin, it
            /// emits a fresh node that carries the collected Comments. An ArgumentNullException,
            /// for example from an unset Name, is rethrown as the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override PyImportFromAsName BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.backSlash, this.name, ((this.asName.Builder as IBuilder<PyAsName>)?.Build() ?? this.asName.Value), this.CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.ImportFromAsName(this.name, this.backSlash, ((this.asName.Builder as IBuilder<PyAsName>)?.Build() ?? this.asName.Value), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }

            }

        }
        #endregion
    }

    /// <summary>
    /// PyImportFromAsNames
    /// </summary>
    public partial class PyImportFromAsNames
    {

        #region Public

        /// <summary>
        /// Same validate-then-chain pattern: the ternary only makes MemberValidation run first, and
        /// the 0 picks the storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsNames(Sequence<PyImportFromAsName, PyComma> importFromAsNames) : this(MemberValidation(importFromAsNames) ? importFromAsNames : null, 0)
        {
        }

        /// <summary>
        /// Rejects only a null sequence, reporting NodeName as the parameter name. An empty
        /// sequence passes, and its items are not checked here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyImportFromAsName, PyComma> importFromAsNames)
        {
            if (importFromAsNames == null)
                throw new ArgumentNullException(NodeName, "PyImportFromAsNames must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the sequence unchecked; the Serializer builds nodes through this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNames(Sequence<PyImportFromAsName, PyComma> importFromAsNames, int __filler) : base(0)
        {
            this.ImportFromAsNames = importFromAsNames;
        }

        /// <summary>
        /// Validates the sequence, then keeps the caller's location through the location-first
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsNames(Sequence<PyImportFromAsName, PyComma> importFromAsNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(importFromAsNames) ? importFromAsNames : null)
        {
        }

        /// <summary>
        /// Stores the sequence on a node whose base error flag is false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNames(ref LocationInfo locationInfo, Sequence<PyImportFromAsName, PyComma> importFromAsNames) : base(ref locationInfo, false)
        {
            this.ImportFromAsNames = importFromAsNames;
        }

        /// <summary>
        /// Sets no sequence and lets the caller choose the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNames(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from text; ImportFromAsNames stays unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNames(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with true passed as the base error flag and no sequence
        /// stored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNames(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        #endregion

        #region Protected

        /// <summary>
        /// Wraps one plain atom through the base constructor; no sequence is set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNames(PlainAtom node) : base(node)
        {

        }

        #endregion

        #region Internal

        #endregion



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.ImportFromAsNames;
            }
        }

        /// <summary>
        /// Only one slot: the whole comma-separated sequence, entries and commas together, fills
        /// index 0 through Sequence.Fill. Every other index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.ImportFromAsNames.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Matches the single case in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Cached Factory494, created on the first read of Factory.
        /// </summary>
        static PyImportFromAsNames.Factory494 factory;
        /// <summary>
        /// Serializer key for this node type, distinct from the keys of the other two node types
        /// here.
        /// </summary>
        private const long uniqueKey = 638309936253365480L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyImportFromAsNames, PyImportFromAsNames.Builder> Factory
        {
            get
            {
                return PyImportFromAsNames.factory ?? (PyImportFromAsNames.factory = new Factory494());
            }
        }

        /// <summary>
        /// Replaces the whole sequence, or reuses the current one when the argument is null. It
        /// then rebuilds through PyEmit and hands the result to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyImportFromAsNames Copy(Sequence<PyImportFromAsName, PyComma> importFromAsNames = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateImportFromAsNames((importFromAsNames != null ? importFromAsNames : this.ImportFromAsNames));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Treats the sequence as one member and passes it through ctx.Apply.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateImportFromAsNames(ctx.Apply(this.ImportFromAsNames));
        }

        #region Inner Classes

        /// <summary>
        /// Error nodes and builders for the sequence node, in the same shape as Factory493.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory494 : Factory<PyImportFromAsNames, PyImportFromAsNames.Builder>
        {
            protected override PyImportFromAsNames CreateErrorNode(ref LocationInfo location)
            {
                return new PyImportFromAsNames(ref location);
            }

            protected override PyImportFromAsNames CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyImportFromAsNames(text);
            }

            public override PyImportFromAsNames.Builder CreateBuilder(PyImportFromAsNames node)
            {
                return new PyImportFromAsNames.Builder(node);
            }
        }

        /// <summary>
        /// Serializer delegate for {PyImportFromAsNames}.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyImportFromAsNames>
        {
            public override long Key { get { return PyImportFromAsNames.uniqueKey; } }

            /// <summary>
            /// Writes only the sequence. CreateObject reads it back with Sequence.Read and passes
            /// it to the non-validating constructor.
            /// </summary>
            protected override void WriteChildren(PyImportFromAsNames node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.ImportFromAsNames.Serialize(ctx);
            }

            protected override PyImportFromAsNames CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PyImportFromAsNames(Sequence<PyImportFromAsName, PyComma>.Read(ctx), 0);
            }

        }

        /// <summary>
        /// Builder class for PyImportFromAsNames
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyImportFromAsNames>
        {
            /// <summary>
            /// Plain sequence value. BuildImpl ignores it once importFromAsNamesBuilder exists.
            /// </summary>
            Sequence<PyImportFromAsName, PyComma> importFromAsNames;

            public Builder(PyImportFromAsNames origin = null) : base(origin)
            {
                if (origin != null)
                {
                    importFromAsNames = origin.ImportFromAsNames;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.ImportFromAsNames;
                }
            }
            /// <summary>
            /// Left null until ImportFromAsNamesBuilder is first read.
            /// </summary>
            SequenceBuilder<PyImportFromAsName, PyComma> importFromAsNamesBuilder;
            /// <summary>
            /// On first access, wraps the current importFromAsNames in a sequence builder. Later
            /// edits made through it take effect because BuildImpl builds this builder in place of
            /// the stored sequence.
            /// </summary>
            public SequenceBuilder<PyImportFromAsName, PyComma> ImportFromAsNamesBuilder
            {
                get
                {
                    return this.importFromAsNamesBuilder ?? (this.importFromAsNamesBuilder = base.CreateSequenceBuilder(this.importFromAsNames));
                }
            }
            public Sequence<PyImportFromAsName, PyComma> ImportFromAsNames
            {
                get
                {
                    return this.importFromAsNames;
                }
                // Assigning a whole sequence discards any sequence builder, so edits made through
                // an earlier ImportFromAsNamesBuilder are lost and BuildImpl uses this value.
                set
                {
                    this.importFromAsNames = value;
                    base.SetModified();
                    this.importFromAsNamesBuilder = null;
                }
            }

            /// <summary>
            /// Takes the sequence builder's result when there is one, else the stored sequence.
            /// With an origin, it copies the origin, where null keeps the origin's sequence.
            /// Without an origin, it emits a new node, and an ArgumentNullException, such as from a
            /// sequence that was never set, becomes the missing-member exception.
            /// </summary>
            protected override PyImportFromAsNames BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(((this.importFromAsNamesBuilder?.Build() ?? this.importFromAsNames)), this.CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.ImportFromAsNames(((this.importFromAsNamesBuilder?.Build() ?? this.importFromAsNames)));
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }

            }

        }
        #endregion
    }

    /// <summary>
    /// PyImportFromAsNameSeq
    /// </summary>
    public partial class PyImportFromAsNameSeq
    {

        #region Public

        /// <summary>
        /// Validates the inner node, then chains with 0 to the storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsNameSeq(PyImportFromAsNames importFromAsNames) : this(MemberValidation(importFromAsNames) ? importFromAsNames : null, 0)
        {
        }

        /// <summary>
        /// Rejects a null inner node and reports the parameter as "ImportFromAsNames".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyImportFromAsNames importFromAsNames)
        {
            if (importFromAsNames == null)
                throw new ArgumentNullException("ImportFromAsNames", "PyImportFromAsNameSeq must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the inner node unchecked; the Serializer uses this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNameSeq(PyImportFromAsNames importFromAsNames, int __filler) : base(0)
        {
            this.ImportFromAsNames = importFromAsNames;
        }

        /// <summary>
        /// Validates, then keeps the caller's location through the location-first constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsNameSeq(PyImportFromAsNames importFromAsNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(importFromAsNames) ? importFromAsNames : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNameSeq(ref LocationInfo locationInfo, PyImportFromAsNames importFromAsNames) : base(ref locationInfo, false)
        {
            this.ImportFromAsNames = importFromAsNames;
        }

        /// <summary>
        /// Sets no inner node and lets the caller choose the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNameSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNameSeq(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with no inner node stored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNameSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        #endregion

        #region Protected

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNameSeq(PlainAtom node) : base(node)
        {

        }

        #endregion

        #region Internal

        #endregion



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.ImportFromAsNameSeq;
            }
        }

        /// <summary>
        /// Index 0 is the inner PyImportFromAsNames, filled with slot.Fill as one child node rather
        /// than expanded as a sequence. Other indexes throw ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.ImportFromAsNames);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        static PyImportFromAsNameSeq.Factory495 factory;
        private const long uniqueKey = 638309936253366350L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyImportFromAsNameSeq, PyImportFromAsNameSeq.Builder> Factory
        {
            get
            {
                return PyImportFromAsNameSeq.factory ?? (PyImportFromAsNameSeq.factory = new Factory495());
            }
        }

        /// <summary>
        /// Takes a replacement sequence, not a node. It copies the inner PyImportFromAsNames with
        /// that sequence and the same token source, then wraps the copy in a new node; null copies
        /// the inner node with its current sequence. TrackCopy is therefore called twice, once for
        /// the inner copy and once for the wrapper.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyImportFromAsNameSeq Copy(Sequence<PyImportFromAsName, PyComma> importFromAsNames = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateImportFromAsNameSeq(this.ImportFromAsNames.Copy(importFromAsNames, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies ctx to the inner node as a single member and wraps the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateImportFromAsNameSeq(ctx.Apply(this.ImportFromAsNames));
        }

        #region Inner Classes

        /// <summary>
        /// Error nodes and builders for the wrapper node, in the same shape as the other two
        /// factories.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory495 : Factory<PyImportFromAsNameSeq, PyImportFromAsNameSeq.Builder>
        {
            protected override PyImportFromAsNameSeq CreateErrorNode(ref LocationInfo location)
            {
                return new PyImportFromAsNameSeq(ref location);
            }

            protected override PyImportFromAsNameSeq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyImportFromAsNameSeq(text);
            }

            public override PyImportFromAsNameSeq.Builder CreateBuilder(PyImportFromAsNameSeq node)
            {
                return new PyImportFromAsNameSeq.Builder(node);
            }
        }

        /// <summary>
        /// Serializer delegate for {PyImportFromAsNameSeq}.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyImportFromAsNameSeq>
        {
            public override long Key { get { return PyImportFromAsNameSeq.uniqueKey; } }

            /// <summary>
            /// Writes the inner node as one object. CreateObject casts ctx.Read() back to
            /// PyImportFromAsNames, so a value of any other type there throws InvalidCastException.
            /// </summary>
            protected override void WriteChildren(PyImportFromAsNameSeq node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.ImportFromAsNames);
            }

            protected override PyImportFromAsNameSeq CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PyImportFromAsNameSeq((PyImportFromAsNames)ctx.Read(), 0);
            }

        }

        /// <summary>
        /// Builder class for PyImportFromAsNameSeq
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyImportFromAsNameSeq>
        {
            /// <summary>
            /// Holds either the inner node or a nested builder for it.
            /// </summary>
            BaseBuilder.Member<PyImportFromAsNames> importFromAsNames;

            /// <summary>
            /// Seeding from an origin copies its inner node; without an origin, the member starts
            /// empty.
            /// </summary>
            public Builder(PyImportFromAsNameSeq origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.importFromAsNames.Value = origin.ImportFromAsNames;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.ImportFromAsNameSeq;
                }
            }
            public PyImportFromAsNames ImportFromAsNames
            {
                get
                {
                    return this.importFromAsNames.Value;
                }

                // Null is rejected even when an origin exists, unlike the Name setter of
                // PyImportFromAsName.Builder.
                set
                {
                    this.importFromAsNames.SetValue(value ?? throw new ArgumentNullException("value", "ImportFromAsNames value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a builder for the inner node from factory, passing the member by reference so
            /// its holder can be updated.
            /// </summary>
            public TBuilder GetImportFromAsNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyImportFromAsNames where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyImportFromAsNames, TNode, TBuilder>(factory, ref this.importFromAsNames);
            }

            /// <summary>
            /// Convenience overload that supplies PyImportFromAsNames.Factory and its Builder type.
            /// </summary>
            public PyImportFromAsNames.Builder GetImportFromAsNamesBuilder()
            {
                return this.GetImportFromAsNamesBuilder<PyImportFromAsNames, PyImportFromAsNames.Builder>(PyImportFromAsNames.Factory);
            }

            /// <summary>
            /// Attaches an outside builder for the inner node; BuildImpl uses it when it implements
            /// IBuilder&lt;PyImportFromAsNames&gt;.
            /// </summary>
            public void SetImportFromAsNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyImportFromAsNames
            {
                this.importFromAsNames.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the importFromAsNames field by reference, so the proxy acts on
            /// this builder's own member.
            /// </summary>
            public MemberProxy<PyImportFromAsNames> GetImportFromAsNamesSlot()
            {
                return CreateMemberProxy<PyImportFromAsNameSeq.Builder, PyImportFromAsNames>(this, (PyImportFromAsNameSeq.Builder builder) => ref builder.importFromAsNames);
            }

            /// <summary>
            /// Has no origin branch: it emits a new node through PyEmit whether or not an origin is
            /// set, and does not go through Copy. It uses the nested builder's result when present,
            /// else the stored inner node. A missing inner node surfaces as the missing-member
            /// exception.
            /// </summary>
            protected override PyImportFromAsNameSeq BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.ImportFromAsNameSeq(((this.importFromAsNames.Builder as IBuilder<PyImportFromAsNames>)?.Build() ?? this.importFromAsNames.Value));
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }

            }

        }
        #endregion
    }
}
