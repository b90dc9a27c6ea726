/*
 * An abstract syntax tree node that holds a clause made of two required keywords followed by up to
 * six optional children: an opening parenthesis, a default directory, a location, access
 * parameters, a reject limit and a closing parenthesis. Nodes are made through validating
 * constructors, the nested Serializer, Copy, Replace or the nested Builder. The child order used
 * by GetSlot, by the Serializer's write and read, and by the constructor parameters is the same,
 * so any change to one must be made to all of them. The Builder collects optional children and
 * either copies an existing origin node through Copy or asks OraEmit for a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using P = Miberia.AnsiSql.AST.Punctuator;
using O = Miberia.AnsiSql.AST.Operator;

namespace Miberia.Ora.Sql.Ast
{
    public class OraModifiedExternalTable : OraCompound
    {
        /// <summary>
        /// Required child; the validating constructors reject null here, checking it before Modify.
        /// </summary>
        public readonly SqlKeyword External;
        public readonly SqlKeyword Modify;
        /// <summary>
        /// Optional children are wrapped in Option, so an absent part is an empty Option rather
        /// than null.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;
        public readonly Option<OraDefaultDirectory> DefaultDirectory;
        public readonly Option<OraDirectoryLocation> Location;
        public readonly Option<OraModifiedExternalAccessParameters> AccessParameters;
        public readonly Option<OraRejectLimitValue> Reject;
        public readonly Option<SqlPunctuator> Rpar;
        public const string NodeName = "ModifiedExternalTable";

        /// <summary>
        /// The validation runs inside the chained call's argument list, so a null keyword throws
        /// before any field is set. MemberValidation either returns true or throws, so the
        /// conditional always passes external through. The trailing 0 selects the protected
        /// field-assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraModifiedExternalTable(SqlKeyword external, SqlKeyword modify, Option<SqlPunctuator> lpar, Option<OraDefaultDirectory> defaultDirectory, Option<OraDirectoryLocation> location, Option<OraModifiedExternalAccessParameters> accessParameters, Option<OraRejectLimitValue> reject, Option<SqlPunctuator> rpar) : this((MemberValidation(external, modify) ? external : null), modify, lpar, defaultDirectory, location, accessParameters, reject, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword external, SqlKeyword modify)
        {
            // Only the first missing member is reported: if both keywords are null, the exception
            // names "External".
            string missingMember = external == null ? "External" : modify == null ? "Modify" : null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "OraModifiedExternalTable must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields without checking them. Serializer.CreateObject reaches this overload
        /// directly through the trailing 0, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModifiedExternalTable(SqlKeyword external, SqlKeyword modify, Option<SqlPunctuator> lpar, Option<OraDefaultDirectory> defaultDirectory, Option<OraDirectoryLocation> location, Option<OraModifiedExternalAccessParameters> accessParameters, Option<OraRejectLimitValue> reject, Option<SqlPunctuator> rpar, int __filler) : base(0)
        {
            this.External = external;
            this.Modify = modify;
            this.Lpar = lpar;
            this.DefaultDirectory = defaultDirectory;
            this.Location = location;
            this.AccessParameters = accessParameters;
            this.Reject = reject;
            this.Rpar = rpar;
        }

        /// <summary>
        /// The same validate-then-assign pattern as the first internal constructor, but it also
        /// records source location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraModifiedExternalTable(SqlKeyword external, SqlKeyword modify, Option<SqlPunctuator> lpar, Option<OraDefaultDirectory> defaultDirectory, Option<OraDirectoryLocation> location, Option<OraModifiedExternalAccessParameters> accessParameters, Option<OraRejectLimitValue> reject, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(external, modify) ? external : null), modify, lpar, defaultDirectory, location, accessParameters, reject, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraModifiedExternalTable(ref LocationInfo locationInfo, SqlKeyword external, SqlKeyword modify, Option<SqlPunctuator> lpar, Option<OraDefaultDirectory> defaultDirectory, Option<OraDirectoryLocation> location, Option<OraModifiedExternalAccessParameters> accessParameters, Option<OraRejectLimitValue> reject, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
        {
            this.External = external;
            this.Modify = modify;
            this.Lpar = lpar;
            this.DefaultDirectory = defaultDirectory;
            this.Location = location;
            this.AccessParameters = accessParameters;
            this.Reject = reject;
            this.Rpar = rpar;
        }

        /// <summary>
        /// The isError flag is handed to the base; no fields are set, so the keywords stay null and
        /// the options stay at their default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModifiedExternalTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text; every child field is left at
        /// its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraModifiedExternalTable(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node form used by NodeFactory.CreateErrorNode: it always passes isError as true to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraModifiedExternalTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraModifiedExternalTable(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ModifiedExternalTable;
            }
        }

        /// <summary>
        /// Exposes children by position: indexes 0 and 1 are the required keywords, filled
        /// directly, and indexes 2 to 7 are options that fill the slot themselves. For example,
        /// index 5 yields AccessParameters. Any index outside 0 to 7 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.External);
                case 1:
                    return slot.Fill(this.Modify);
                case 2:
                    return this.Lpar.Fill(ref slot);
                case 3:
                    return this.DefaultDirectory.Fill(ref slot);
                case 4:
                    return this.Location.Fill(ref slot);
                case 5:
                    return this.AccessParameters.Fill(ref slot);
                case 6:
                    return this.Reject.Fill(ref slot);
                case 7:
                    return this.Rpar.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot, 0 through 7.
                return 8;
            }
        }

        /// <summary>
        /// Lets generic code create error nodes and builders for this type without knowing its
        /// constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraModifiedExternalTable, OraModifiedExternalTable.Builder>
        {
            protected override OraModifiedExternalTable CreateErrorNode(ref LocationInfo location)
            {
                return new OraModifiedExternalTable(ref location);
            }

            protected override OraModifiedExternalTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraModifiedExternalTable(text);
            }

            public override OraModifiedExternalTable.Builder CreateBuilder(OraModifiedExternalTable node)
            {
                return new OraModifiedExternalTable.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraModifiedExternalTable, OraModifiedExternalTable.Builder> Factory
        {
            get
            {
                // Created on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723780800690L;

        /// <summary>
        /// The MEF Export attribute makes this class discoverable as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraModifiedExternalTable>
        {
            public override long Key
            {
                get
                {
                    return OraModifiedExternalTable.uniqueKey;
                }
            }

            protected override void WriteChildren(OraModifiedExternalTable node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject. Otherwise
                // children are read back into the wrong parameters.
                ctx.Write(node.External);
                ctx.Write(node.Modify);
                node.Lpar.Serialize(ctx);
                node.DefaultDirectory.Serialize(ctx);
                node.Location.Serialize(ctx);
                node.AccessParameters.Serialize(ctx);
                node.Reject.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override OraModifiedExternalTable CreateObject(SerializerContext ctx)
            {
                // The C# rules evaluate arguments left to right, so the reads happen in the same
                // order as the writes. The trailing 0 picks the overload that does not validate.
                return new OraModifiedExternalTable((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<OraDefaultDirectory>.Read(ctx), Option<OraDirectoryLocation>.Read(ctx), Option<OraModifiedExternalAccessParameters>.Read(ctx), Option<OraRejectLimitValue>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// A null argument keeps this node's current child. For lpar and rpar, true inserts the
        /// standard parenthesis punctuator and false removes it. For example, Copy(lpar: false)
        /// yields a node with no opening parenthesis and every other child unchanged. External and
        /// Modify are always carried over from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraModifiedExternalTable Copy(bool? lpar = null, Option<OraDefaultDirectory>? defaultDirectory = null, Option<OraDirectoryLocation>? location = null, Option<OraModifiedExternalAccessParameters>? accessParameters = null, Option<OraRejectLimitValue>? reject = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraModifiedExternalTable result = OraEmit.Instance.CreateModifiedExternalTable(this.External, this.Modify, lpar == null ? this.Lpar : ((bool)lpar ? (Option<SqlPunctuator>)(SqlPunctuator)P.Lpar : Option.Empty), (defaultDirectory == null ? this.DefaultDirectory : defaultDirectory.Value), (location == null ? this.Location : location.Value), (accessParameters == null ? this.AccessParameters : accessParameters.Value), (reject == null ? this.Reject : reject.Value), (rpar == null ? this.Rpar : ((bool)rpar ? (Option<SqlPunctuator>)(SqlPunctuator)P.Rpar : Option.Empty)));
            // Links the new node to this one through the given tracker token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child, including the required keywords, through the replacer context in
            // slot order and builds a new node from the results.
            return OraEmit.Instance.CreateModifiedExternalTable(ctx.Apply<SqlKeyword>(this.External), ctx.Apply<SqlKeyword>(this.Modify), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<OraDefaultDirectory>(this.DefaultDirectory), ctx.Apply<OraDirectoryLocation>(this.Location), ctx.Apply<OraModifiedExternalAccessParameters>(this.AccessParameters), ctx.Apply<OraRejectLimitValue>(this.Reject), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraModifiedExternalTable>
        {
            /// <summary>
            /// A nullable bool stands for the parenthesis: null leaves the choice to Copy or
            /// OraEmit, true asks for one and false omits it.
            /// </summary>
            private System.Nullable<bool> lpar;
            private BaseBuilder.Member<OraDefaultDirectory> defaultDirectory;
            private BaseBuilder.Member<OraDirectoryLocation> location;
            private BaseBuilder.Member<OraModifiedExternalAccessParameters> accessParameters;
            private BaseBuilder.Member<OraRejectLimitValue> reject;
            private System.Nullable<bool> rpar;

            /// <summary>
            /// Only children that the origin actually has are loaded. Absent ones stay unset, so
            /// lpar and rpar stay null rather than becoming false.
            /// </summary>
            public Builder(OraModifiedExternalTable origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    if (origin.Lpar.HasValue)
                    {
                        // Inside this branch HasValue is true, so lpar always becomes true here.
                        this.lpar = new System.Nullable<bool>(origin.Lpar.HasValue);
                    }
                    if (origin.DefaultDirectory.HasValue)
                    {
                        this.defaultDirectory.Value = origin.DefaultDirectory.Value;
                    }
                    if (origin.Location.HasValue)
                    {
                        this.location.Value = origin.Location.Value;
                    }
                    if (origin.AccessParameters.HasValue)
                    {
                        this.accessParameters.Value = origin.AccessParameters.Value;
                    }
                    if (origin.Reject.HasValue)
                    {
                        this.reject.Value = origin.Reject.Value;
                    }
                    if (origin.Rpar.HasValue)
                    {
                        this.rpar = new System.Nullable<bool>(origin.Rpar.HasValue);
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.ModifiedExternalTable;
                }
            }

            public System.Nullable<bool> Lpar
            {
                get
                {
                    return this.lpar;
                }
                // Marks the builder as modified, because a plain nullable field has no member
                // helper that could do so.
                set
                {
                    this.lpar = value;
                    this.SetModified();
                }
            }

            public OraDefaultDirectory DefaultDirectory
            {
                get
                {
                    return this.defaultDirectory.Value;
                }
                set
                {
                    // Goes through the member's SetValue helper, passing this builder as the
                    // owner.
                    this.defaultDirectory.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a sub-builder for this child, made with the given factory. During BuildImpl,
            /// that sub-builder's output takes precedence over a value stored through the property.
            /// </summary>
            public TBuilder GetDefaultDirectoryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraDefaultDirectory
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member field is passed by reference, so the helper updates the builder's own
                // field rather than a copy.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraDefaultDirectory, TNode, TBuilder>(factory, ref this.defaultDirectory);
            }

            public void SetDefaultDirectoryBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraDefaultDirectory
            {
                this.defaultDirectory.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's member directly.
            /// </summary>
            public MemberProxy<OraDefaultDirectory> GetDefaultDirectorySlot()
            {
                return CreateMemberProxy<OraModifiedExternalTable.Builder, OraDefaultDirectory>(this, builder => ref builder.defaultDirectory);
            }

            public OraDirectoryLocation Location
            {
                get
                {
                    return this.location.Value;
                }
                set
                {
                    this.location.SetValue(value, this);
                }
            }

            public TBuilder GetLocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraDirectoryLocation
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraDirectoryLocation, TNode, TBuilder>(factory, ref this.location);
            }

            /// <summary>
            /// A convenience overload that is offered only for Location; it uses the node type's
            /// own Factory and Builder.
            /// </summary>
            public OraDirectoryLocation.Builder GetLocationBuilder()
            {
                return GetLocationBuilder<OraDirectoryLocation, OraDirectoryLocation.Builder>(OraDirectoryLocation.Factory);
            }

            public void SetLocationBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraDirectoryLocation
            {
                this.location.SetBuilder(builder, this);
            }

            public MemberProxy<OraDirectoryLocation> GetLocationSlot()
            {
                return CreateMemberProxy<OraModifiedExternalTable.Builder, OraDirectoryLocation>(this, builder => ref builder.location);
            }

            public OraModifiedExternalAccessParameters AccessParameters
            {
                get
                {
                    return this.accessParameters.Value;
                }
                set
                {
                    this.accessParameters.SetValue(value, this);
                }
            }

            public TBuilder GetAccessParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraModifiedExternalAccessParameters
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraModifiedExternalAccessParameters, TNode, TBuilder>(factory, ref this.accessParameters);
            }

            public void SetAccessParametersBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraModifiedExternalAccessParameters
            {
                this.accessParameters.SetBuilder(builder, this);
            }

            public MemberProxy<OraModifiedExternalAccessParameters> GetAccessParametersSlot()
            {
                return CreateMemberProxy<OraModifiedExternalTable.Builder, OraModifiedExternalAccessParameters>(this, builder => ref builder.accessParameters);
            }

            public OraRejectLimitValue Reject
            {
                get
                {
                    return this.reject.Value;
                }
                set
                {
                    this.reject.SetValue(value, this);
                }
            }

            /// <summary>
            /// Follows the same sub-builder pattern as the other optional children.
            /// </summary>
            public TBuilder GetRejectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraRejectLimitValue
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraRejectLimitValue, TNode, TBuilder>(factory, ref this.reject);
            }

            public void SetRejectBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraRejectLimitValue
            {
                this.reject.SetBuilder(builder, this);
            }

            public MemberProxy<OraRejectLimitValue> GetRejectSlot()
            {
                return CreateMemberProxy<OraModifiedExternalTable.Builder, OraRejectLimitValue>(this, builder => ref builder.reject);
            }

            public System.Nullable<bool> Rpar
            {
                get
                {
                    return this.rpar;
                }
                set
                {
                    this.rpar = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// For each of the four child members, the sub-builder's Build result is used if a
            /// sub-builder exists, and the stored Value is used when that result is null.
            /// </summary>
            protected override OraModifiedExternalTable BuildImpl()
            {
                if ((((object)this.Origin) != null))
                {
                    // The casts to nullable Option are never null, so Copy replaces all four child
                    // members with the builder's values rather than keeping the origin's. Only
                    // lpar and rpar can still mean "keep" here, by being null. The keywords come
                    // from the origin.
                    return this.Origin.Copy(this.lpar, (Option<OraDefaultDirectory>?)Option.New<OraDefaultDirectory>(((IBuilder<OraDefaultDirectory>)this.defaultDirectory.Builder != null ? (OraDefaultDirectory)((IBuilder<OraDefaultDirectory>)this.defaultDirectory.Builder).Build() : null) ?? this.defaultDirectory.Value), (Option<OraDirectoryLocation>?)Option.New<OraDirectoryLocation>(((IBuilder<OraDirectoryLocation>)this.location.Builder != null ? (OraDirectoryLocation)((IBuilder<OraDirectoryLocation>)this.location.Builder).Build() : null) ?? this.location.Value), (Option<OraModifiedExternalAccessParameters>?)Option.New<OraModifiedExternalAccessParameters>(((IBuilder<OraModifiedExternalAccessParameters>)this.accessParameters.Builder != null ? (OraModifiedExternalAccessParameters)((IBuilder<OraModifiedExternalAccessParameters>)this.accessParameters.Builder).Build() : null) ?? this.accessParameters.Value), (Option<OraRejectLimitValue>?)Option.New<OraRejectLimitValue>(((IBuilder<OraRejectLimitValue>)this.reject.Builder != null ? (OraRejectLimitValue)((IBuilder<OraRejectLimitValue>)this.reject.Builder).Build() : null) ?? this.reject.Value), this.rpar, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, OraEmit supplies the node together with the builder's
                        // comments.
                        return OraEmit.Instance.ModifiedExternalTable(this.lpar, ((IBuilder<OraDefaultDirectory>)this.defaultDirectory.Builder != null ? (OraDefaultDirectory)((IBuilder<OraDefaultDirectory>)this.defaultDirectory.Builder).Build() : null) ?? this.defaultDirectory.Value, ((IBuilder<OraDirectoryLocation>)this.location.Builder != null ? (OraDirectoryLocation)((IBuilder<OraDirectoryLocation>)this.location.Builder).Build() : null) ?? this.location.Value, ((IBuilder<OraModifiedExternalAccessParameters>)this.accessParameters.Builder != null ? (OraModifiedExternalAccessParameters)((IBuilder<OraModifiedExternalAccessParameters>)this.accessParameters.Builder).Build() : null) ?? this.accessParameters.Value, ((IBuilder<OraRejectLimitValue>)this.reject.Builder != null ? (OraRejectLimitValue)((IBuilder<OraRejectLimitValue>)this.reject.Builder).Build() : null) ?? this.reject.Value, this.rpar, this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // Turns a null-argument failure into the builder's missing-member
                        // exception.
                        throw GetMissingMemberException(ex);
                    }
                }

            }
        }
    }
}
