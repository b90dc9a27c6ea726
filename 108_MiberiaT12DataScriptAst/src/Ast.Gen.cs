/*
 * Defines syntax tree nodes for a script grammar: a keyword atom built from an ExitKeywords value,
 * a compound holding a field name, parentheses, a SQL data type and an optional TdsFLCommaNullIf,
 * and a compound holding a comma-separated sequence of those field nodes. Each compound exposes
 * its children to the tree framework through GetSlot and SlotCount, and can be rebuilt by Copy, by
 * Replace or by a mutable nested Builder. A nested Serializer reads and writes each type and is
 * found by MEF through its Export attribute. Valid nodes are created through TdsEmit.Instance,
 * while the nested factories produce error nodes and builders. Construction rejects null required
 * members, except on the deserialization path.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Keyword atom whose kind is an ExitKeywords value cast to the shared Keyword type, so it
    /// reuses TdsKeyword's storage and text handling.
    /// </summary>
    public class TdsFLExitKeyword : TdsKeyword
    {
        /// <summary>
        /// Key reported by the nested Serializer; it differs from the other two serializer keys in
        /// this file.
        /// </summary>
        const long uniqueKey = 639276723739524767L;

        /// <summary>
        /// Creates an empty instance; the private constructor is called only by
        /// Serializer.CreateObject in this class.
        /// </summary>
        private TdsFLExitKeyword()
        {
        }

        internal TdsFLExitKeyword(ExitKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdsFLExitKeyword(string text, ExitKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Lets an ExitKeywords value be used wherever a TdsFLExitKeyword is expected; the node is
        /// made through TdsEmit with default, empty comments.
        /// </summary>
        public static implicit operator TdsFLExitKeyword(ExitKeywords kind)
        {
            return TdsEmit.Instance.FLExitKeyword(kind, default(Comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.FLExitKeyword;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }

        /// <summary>
        /// Assigned once when the type is initialized, so every TdsFLExitKeyword reports the same
        /// index through NodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization layer can discover
        /// it; its Key ties it to uniqueKey.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsFLExitKeyword>
        {
            protected override TdsFLExitKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdsFLExitKeyword();
            }
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
        }
    }

    /// <summary>
    /// Node with five children in fixed order: FieldName, Lpar, DataType, the optional CommaNullIf
    /// and Rpar. On a valid node only CommaNullIf may be absent.
    /// </summary>
    public class TdsFLFieldName : TdsCompound, IFLoadAst
    {
        public readonly TdsIdent FieldName;
        public readonly TdsPunctuator Lpar;
        public readonly Miberia.AnsiSql.AST.SqlDataType DataType;
        public readonly Option<TdsFLCommaNullIf> CommaNullIf;
        public readonly TdsPunctuator Rpar;

        /// <summary>
        /// Checked constructor: MemberValidation runs inside the this(...) argument list, so a null
        /// member throws before any base constructor runs. It returns true, so fieldName passes
        /// through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFLFieldName(TdsIdent fieldName, TdsPunctuator lpar, Miberia.AnsiSql.AST.SqlDataType dataType, Option<TdsFLCommaNullIf> commaNullIf, TdsPunctuator rpar)
          : this(MemberValidation(fieldName, lpar, dataType, rpar) ? fieldName : null, lpar, dataType, commaNullIf, rpar, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsIdent fieldName, TdsPunctuator lpar, Miberia.AnsiSql.AST.SqlDataType dataType, TdsPunctuator rpar)
        {
            // Picks the first null member in declaration order, so a call with both lpar and rpar
            // null reports Lpar. CommaNullIf is an Option and is not checked.
            string __MemberName = fieldName == null ? nameof(FieldName) : lpar == null ? nameof(Lpar) : dataType == null ? nameof(DataType) : rpar == null ? nameof(Rpar) : null;
            if (__MemberName != null)
                throw new ArgumentNullException(__MemberName, "TdsFLFieldName must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unchecked constructor; the trailing int only separates its signature from the checked
        /// one. Serializer.CreateObject calls it, so deserialized nodes skip the null checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLFieldName(TdsIdent fieldName, TdsPunctuator lpar, Miberia.AnsiSql.AST.SqlDataType dataType, Option<TdsFLCommaNullIf> commaNullIf, TdsPunctuator rpar, int __filler)
            : base(0)
        {
            this.FieldName = fieldName;
            this.Lpar = lpar;
            this.DataType = dataType;
            this.CommaNullIf = commaNullIf;
            this.Rpar = rpar;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFLFieldName(TdsIdent fieldName, TdsPunctuator lpar, Miberia.AnsiSql.AST.SqlDataType dataType, Option<TdsFLCommaNullIf> commaNullIf, TdsPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fieldName, lpar, dataType, rpar) ? fieldName : null, lpar, dataType, commaNullIf, rpar)
        {
        }
        /// <summary>
        /// Stores the members together with a source location and passes false as the error flag to
        /// the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLFieldName(ref LocationInfo locationInfo, TdsIdent fieldName, TdsPunctuator lpar, Miberia.AnsiSql.AST.SqlDataType dataType, Option<TdsFLCommaNullIf> commaNullIf, TdsPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.FieldName = fieldName;
            this.Lpar = lpar;
            this.DataType = dataType;
            this.CommaNullIf = commaNullIf;
            this.Rpar = rpar;
        }

        /// <summary>
        /// The error-node constructors set no member fields, so every member stays null.
        /// NodeFactory.CreateErrorNode uses the location and text forms below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLFieldName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsFLFieldName(Sequence<PlainAtom> text)
             : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsFLFieldName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLFieldName(PlainAtom node)
            : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.FLFieldName;
            }
        }

        /// <summary>
        /// Exposes the children by position for generic tree walks. Indices follow the field order
        /// and SlotCount, and any other index throws ArgumentException. Slot 3 delegates to the
        /// Option, so an absent CommaNullIf is handled by Option.Fill.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.FieldName);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.DataType);
                case 3:
                    return this.CommaNullIf.Fill(ref slot);
                case 4:
                    return slot.Fill(this.Rpar);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the number of cases in GetSlot.
            get { return 5; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsFLFieldName, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current member, so Copy(dataType: t) swaps only DataType. Lpar
        /// and Rpar are always carried over. commaNullIf is a nullable Option, so null keeps the
        /// current one, while an explicit Option, even an empty one, replaces it. TrackCopy links
        /// the new node to this one using the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsFLFieldName Copy(TdsIdent fieldName = null, Miberia.AnsiSql.AST.SqlDataType dataType = null, Option<TdsFLCommaNullIf>? commaNullIf = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdsEmit.Instance.CreateFLFieldName(fieldName ?? this.FieldName, this.Lpar, dataType ?? this.DataType, commaNullIf ?? this.CommaNullIf, this.Rpar);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Serializer key for this node type; it is distinct from the other two keys in this file.
        /// </summary>
        const long uniqueKey = 639276723738930393L;

        public const string NodeName = "FLFieldName";

        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFLFieldName, Builder>
        {
            /// <summary>
            /// Error nodes come from the constructors that pass true as the error flag or take raw
            /// atom text.
            /// </summary>
            protected override TdsFLFieldName CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLFieldName(ref location);
            }
            protected override TdsFLFieldName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLFieldName(text);
            }
            public override Builder CreateBuilder(TdsFLFieldName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Rebuilds the node from each child after the replacer context has been applied to it.
        /// Children that the context leaves alone are passed on as they are.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateFLFieldName(ctx.Apply<TdsIdent>(this.FieldName), ctx.Apply<TdsPunctuator>(this.Lpar), ctx.Apply<Miberia.AnsiSql.AST.SqlDataType>(this.DataType), ctx.Apply<TdsFLCommaNullIf>(this.CommaNullIf), ctx.Apply<TdsPunctuator>(this.Rpar));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsFLFieldName>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject. The Option writes
            /// itself and is read back with Option.Read.
            /// </summary>
            protected override void WriteChildren(TdsFLFieldName node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.FieldName);
                ctx.Write(node.Lpar);
                ctx.Write(node.DataType);
                node.CommaNullIf.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override TdsFLFieldName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the members in the order WriteChildren wrote them. It passes 0 as the
                // filler, which selects the unchecked constructor.
                return new TdsFLFieldName(
                    (TdsIdent)ctx.Read()
                    , (TdsPunctuator)ctx.Read()
                    , (Miberia.AnsiSql.AST.SqlDataType)ctx.Read()
                    , Option<TdsFLCommaNullIf>.Read(ctx)
                    , (TdsPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable builder that starts from an optional origin node, tracks edits, and produces
        /// either a copy of the origin or a new node through TdsEmit. It holds no Lpar or Rpar: a
        /// copy keeps the origin's, and TdsEmit is called without them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLFieldName>
        {
            TdsIdent fieldName;
            /// <summary>
            /// DataType and CommaNullIf are Member slots that can hold either a finished node or a
            /// child builder, which BuildImpl builds on demand.
            /// </summary>
            Member<global::Miberia.AnsiSql.AST.SqlDataType> dataType;
            Member<TdsFLCommaNullIf> commaNullIf;
            public Builder(TdsFLFieldName origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    this.fieldName = origin.FieldName;
                    this.dataType.Value = origin.DataType;
                    // An absent CommaNullIf leaves the member unset rather than storing a value.
                    if (origin.CommaNullIf.HasValue)
                        this.commaNullIf.Value = origin.CommaNullIf.Value;
                }
            }
            public override int TypeId
            {
                get { return TdsConstants.FLFieldName; }
            }
            public TdsIdent FieldName
            {
                get
                {
                    return fieldName;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null means
                    // that Copy keeps the origin's FieldName.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "FieldName value can't be null.");
                    this.fieldName = value;
                    base.SetModified();
                }
            }
            public  global::Miberia.AnsiSql.AST.SqlDataType DataType
            {
                get
                {
                    return this.dataType.Value;
                }
                set
                {
                    // Null always throws, even with an origin, so this setter can replace DataType
                    // but cannot reset it to the origin's value.
                    this.dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a DataType builder through the given factory, working on the dataType member by
            /// reference. The result is read by BuildImpl through dataType.GetValue().
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlDataType, TNode, TBuilder>(factory, ref dataType);
            }
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlDataType
            {
                this.dataType.SetBuilder(builder, this);
            }
            /// <summary>
            /// Wraps the dataType member in a proxy by reference, so callers can read or set it
            /// without going through the property.
            /// </summary>
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlDataType> GetDataTypeSlot()
            {
                return CreateMemberProxy(this, member => ref member.dataType);
            }
            public TdsFLCommaNullIf CommaNullIf
            {
                get
                {
                    return this.commaNullIf.Value;
                }
                set
                {
                    // Unlike DataType, null is accepted here because CommaNullIf is optional.
                    this.commaNullIf.SetValue(value, this);
                }
            }
            public TBuilder GetCommaNullIfBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsFLCommaNullIf
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<TdsFLCommaNullIf, TNode, TBuilder>(factory, ref commaNullIf);
            }
            public void SetCommaNullIfBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsFLCommaNullIf
            {
                this.commaNullIf.SetBuilder(builder, this);
            }
            public MemberProxy<TdsFLCommaNullIf> GetCommaNullIfSlot()
            {
                return CreateMemberProxy(this, member => ref member.commaNullIf);
            }
            /// <summary>
            /// A child builder, when present, takes priority over a stored value. With an origin
            /// the result comes from Copy, so unchanged members are reused. Without one, TdsEmit
            /// builds a new node with this builder's Comments, and an ArgumentNullException is
            /// rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdsFLFieldName BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(fieldName, dataType.GetValue(), Option.New(((IBuilder<TdsFLCommaNullIf>)commaNullIf.Builder)?.Build() ?? commaNullIf.Value), CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.FLFieldName(
                        fieldName
                        , dataType.GetValue()
                        , ((IBuilder<TdsFLCommaNullIf>)commaNullIf.Builder)?.Build() ?? commaNullIf.Value
                        , Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Node with a single child, a sequence of TdsFLFieldName nodes separated by TdsComma.
    /// </summary>
    public class TdsFLFieldNameSequence : TdsCompound, IFLoadAst
    {
        public readonly Sequence<TdsFLFieldName, TdsComma> FieldNameSequence;

        /// <summary>
        /// Same checked and unchecked constructor pattern as TdsFLFieldName. Only a null sequence
        /// is rejected, so an empty but non-null sequence passes this check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFLFieldNameSequence(Sequence<TdsFLFieldName, TdsComma> fieldNameSequence)
          : this(MemberValidation(fieldNameSequence) ? fieldNameSequence : null, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<TdsFLFieldName, TdsComma> fieldNameSequence)
        {
            string __MemberName = fieldNameSequence == null ? nameof(FieldNameSequence) : null;
            if (__MemberName != null)
                throw new ArgumentNullException(__MemberName, "TdsFLFieldNameSequence must not contain null members.");
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLFieldNameSequence(Sequence<TdsFLFieldName, TdsComma> fieldNameSequence, int __filler)
            : base(0)
        {
            this.FieldNameSequence = fieldNameSequence;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFLFieldNameSequence(Sequence<TdsFLFieldName, TdsComma> fieldNameSequence, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fieldNameSequence) ? fieldNameSequence : null)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLFieldNameSequence(ref LocationInfo locationInfo, Sequence<TdsFLFieldName, TdsComma> fieldNameSequence)
            : base(ref locationInfo, false)
        {
            this.FieldNameSequence = fieldNameSequence;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLFieldNameSequence(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsFLFieldNameSequence(Sequence<PlainAtom> text)
             : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsFLFieldNameSequence(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLFieldNameSequence(PlainAtom node)
            : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.FLFieldNameSequence;
            }
        }

        /// <summary>
        /// The whole sequence occupies slot 0 and fills it itself, so SlotCount stays 1 whatever
        /// the element count.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.FieldNameSequence.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsFLFieldNameSequence, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current sequence; TrackCopy links the result to this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsFLFieldNameSequence Copy(Sequence<TdsFLFieldName, TdsComma> fieldNameSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdsEmit.Instance.CreateFLFieldNameSequence(fieldNameSequence ?? this.FieldNameSequence);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Serializer key for this node type; it is distinct from the other two keys in this file.
        /// </summary>
        const long uniqueKey = 639276723738931798L;

        public const string NodeName = "FLFieldNameSequence";

        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFLFieldNameSequence, Builder>
        {
            /// <summary>
            /// Error nodes come from the constructors that pass true as the error flag or take raw
            /// atom text.
            /// </summary>
            protected override TdsFLFieldNameSequence CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLFieldNameSequence(ref location);
            }
            protected override TdsFLFieldNameSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLFieldNameSequence(text);
            }
            public override Builder CreateBuilder(TdsFLFieldNameSequence node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateFLFieldNameSequence(ctx.Apply(this.FieldNameSequence));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsFLFieldNameSequence>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdsFLFieldNameSequence node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Written with SequenceExt and read back with Sequence<TdsFLFieldName,
                // TdsComma>.Read in CreateObject, so the two must stay in step.
                SequenceExt.Serialize(node.FieldNameSequence, ctx);
            }

            protected override TdsFLFieldNameSequence CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdsFLFieldNameSequence(Sequence<TdsFLFieldName, TdsComma>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLFieldNameSequence>
        {
            /// <summary>
            /// The stored sequence and its builder are alternatives. The builder is made lazily
            /// from the current sequence, and assigning a new sequence drops it.
            /// </summary>
            Sequence<TdsFLFieldName, TdsComma> fieldNameSequence;
            SequenceBuilder<TdsFLFieldName, TdsComma> fieldNameSequenceBuilder;
            public Builder(TdsFLFieldNameSequence origin = null)
              : base(origin)
            {
                if (origin != null)
                    this.fieldNameSequence = origin.FieldNameSequence;
            }
            public override int TypeId
            {
                get { return TdsConstants.FLFieldNameSequence; }
            }
            public SequenceBuilder<TdsFLFieldName, TdsComma> FieldNameSequenceBuilder
            {
                get
                {
                    // Created on first access from the current sequence. The builder's output then
                    // replaces the stored sequence when BuildImpl runs.
                    return fieldNameSequenceBuilder ?? (fieldNameSequenceBuilder = CreateSequenceBuilder(fieldNameSequence));
                }
            }
            public Sequence<TdsFLFieldName, TdsComma> FieldNameSequence
            {
                get
                {
                    return fieldNameSequence;
                }
                set
                {
                    this.fieldNameSequence = value;
                    base.SetModified();
                    // Dropping the builder here matters because BuildImpl prefers it; without this
                    // step the newly assigned sequence would be ignored.
                    fieldNameSequenceBuilder = null;
                }
            }
            /// <summary>
            /// Builder output wins over the stored sequence. With an origin the result is a tracked
            /// Copy. Otherwise any ArgumentNullException from TdsEmit, such as one caused by a
            /// sequence that was never set, is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdsFLFieldNameSequence BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(fieldNameSequenceBuilder?.Build() ?? fieldNameSequence, CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.FLFieldNameSequence(
                        fieldNameSequenceBuilder?.Build() ?? fieldNameSequence
                        );
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
