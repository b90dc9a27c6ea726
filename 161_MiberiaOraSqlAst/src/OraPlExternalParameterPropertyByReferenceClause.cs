/*
 * Defines an immutable syntax-tree node with one required member, which is either a keyword or a
 * name, and three optional members: a C declaration property, a by-reference marker and a data
 * type name. Instances are created through `OraEmit` from `Copy`, `Replace` and the builder,
 * through the nested factory for error nodes, and through the serializer when reading. Tree
 * walkers reach the four members by slot index, and the serializer writes them in that same order.
 * The nested `Builder` edits either an existing node or a new one, and its `BuildImpl` ends in
 * `Copy` or `OraEmit`.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
    public class OraPlExternalParameterPropertyByReferenceClause : OraCompound
    {        
        /// <summary>
        /// Required member; the value inside the choice is checked for null by `MemberValidation`
        /// on the internal constructor paths, and by the builder setter when no origin node exists.
        /// </summary>
        public readonly Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> @ReturnOrParameterName;
        public readonly Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty> @Property;
        public readonly Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraByReference> @ByReference;
        public readonly Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> @DataType;
        public new const string NodeName = "PlExternalParameterPropertyByReferenceClause";
        private static NodeFactory factory;
        /// <summary>
        /// Key returned by `Serializer.Key`, by which serialized data for this node type is matched
        /// to this serializer.
        /// </summary>
        private const long uniqueKey = 639276723780316293;

        /// <summary>
        /// Throws when the choice holds no value and otherwise returns true, so it can sit inside
        /// the conditional expression of a `this(...)` initializer, where no statement can run
        /// before the chained constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> returnOrParameterName)
        {
            if (returnOrParameterName.Value == null) throw new System.ArgumentNullException(nameof(ReturnOrParameterName), "OraPlExternalParameterPropertyByReferenceClause must not contain null members.");
            return true;
        }


        /// <summary>
        /// Validating entry point with no location; it chains to the protected constructor that
        /// takes the unused `__filler` argument and calls `base(0)`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlExternalParameterPropertyByReferenceClause(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> returnOrParameterName, Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty> property, Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraByReference> byReference, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> dataType) : this(MemberValidation(returnOrParameterName) ? returnOrParameterName : default, property, byReference, dataType, 0) { }

        /// <summary>
        /// Validating entry point that carries source location; it chains to the protected location
        /// constructor, which marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlExternalParameterPropertyByReferenceClause(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> returnOrParameterName, Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty> property, Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraByReference> byReference, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> dataType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(returnOrParameterName) ? returnOrParameterName : default, property, byReference, dataType) { }

        /// <summary>
        /// Stores members without validation; the trailing `int` only separates this overload from
        /// the internal one with the same leading parameters, and the serializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlExternalParameterPropertyByReferenceClause(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> returnOrParameterName, Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty> property, Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraByReference> byReference, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> dataType, int __filler) : base(0)
        {
            this.ReturnOrParameterName = returnOrParameterName;
            this.Property = property;
            this.ByReference = byReference;
            this.DataType = dataType;
        }

        /// <summary>
        /// Passes `false` as the base error flag, so a node built here is a normal node that has a
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlExternalParameterPropertyByReferenceClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> returnOrParameterName, Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty> property, Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraByReference> byReference, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> dataType) : base(ref locationInfo, false)
        {
            this.ReturnOrParameterName = returnOrParameterName;
            this.Property = property;
            this.ByReference = byReference;
            this.DataType = dataType;
        }

        /// <summary>
        /// The error-node constructors below set no members, so all four fields keep their default
        /// values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlExternalParameterPropertyByReferenceClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OraPlExternalParameterPropertyByReferenceClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Fixes the base error flag to `true`; `NodeFactory.CreateErrorNode` uses it for a
        /// location-only error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OraPlExternalParameterPropertyByReferenceClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraPlExternalParameterPropertyByReferenceClause(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            // Same constant as `Builder.TypeId`, so a node and its builder report one type.
            get { return OraConstants.PlExternalParameterPropertyByReferenceClause; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot indexes follow declaration order (0 = `ReturnOrParameterName`, 3 = `DataType`)
            // and must stay in line with `SlotCount` and with the serializer's write and read
            // order.
            switch (index)
            {
                case 0: return ReturnOrParameterName.Fill(ref slot);
                case 1: return Property.Fill(ref slot);
                case 2: return ByReference.Fill(ref slot);
                case 3: return DataType.Fill(ref slot);
                // Any index outside 0 to 3 throws here, for example `GetSlot(4, ...)`.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount
        {
            get { return 4; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Factory<OraPlExternalParameterPropertyByReferenceClause, Builder> Factory
        {
            get
            {
                // Creates the factory on first access and reuses the cached instance afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A default-valued choice or a null option argument means "keep this node's current
        /// member". For example, `Copy(dataType: Option.New(x))` keeps the first three members and
        /// replaces only `DataType`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public OraPlExternalParameterPropertyByReferenceClause Copy(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> returnOrParameterName = default(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName>), Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty>? property = default(Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty>?), Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraByReference>? byReference = default(Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraByReference>?), Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>? dataType = default(Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default choice is recognised by `Kind == ChoiceKind.None`, and only then does the
            // existing `ReturnOrParameterName` carry over; the `??` operators do the same for each
            // nullable option.
            OraPlExternalParameterPropertyByReferenceClause newNode = OraEmit.Instance.CreatePlExternalParameterPropertyByReferenceClause(returnOrParameterName.Kind != Zenletia.Common.AST.ChoiceKind.None ? returnOrParameterName : ReturnOrParameterName, property ?? Property, byReference ?? ByReference, dataType ?? DataType);
            // Records the new node against this one through the optional tracker source before the
            // copy is returned.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through the replacer context, and the node is rebuilt through
            // `OraEmit` from the results, in slot order.
            return OraEmit.Instance.CreatePlExternalParameterPropertyByReferenceClause(ctx.Apply(ReturnOrParameterName), ctx.Apply(Property), ctx.Apply(ByReference), ctx.Apply(DataType));
        }

        /// <summary>
        /// Supplies the generic factory with this type's error nodes and builders; `Factory` hands
        /// out a single cached instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraPlExternalParameterPropertyByReferenceClause, Builder>
        {
            protected override OraPlExternalParameterPropertyByReferenceClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                // Location-only error node: the chosen constructor sets the base error flag to
                // `true`.
                return new OraPlExternalParameterPropertyByReferenceClause(ref location);
            }

            protected override OraPlExternalParameterPropertyByReferenceClause CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                // Error node built from a sequence of plain atoms; no members are set.
                return new OraPlExternalParameterPropertyByReferenceClause(text);
            }

            public override Builder CreateBuilder(OraPlExternalParameterPropertyByReferenceClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The export attribute publishes this class as an `ISerializerDelegate` for
        /// composition-based discovery.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraPlExternalParameterPropertyByReferenceClause>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the four members in slot order; `CreateObject` must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(OraPlExternalParameterPropertyByReferenceClause node, SerializerContext ctx)
            {
                node.ReturnOrParameterName.Serialize(ctx);
                node.Property.Serialize(ctx);
                node.ByReference.Serialize(ctx);
                node.DataType.Serialize(ctx);
            }

            protected override OraPlExternalParameterPropertyByReferenceClause CreateObject(SerializerContext ctx)
            {
                // Reads the members in write order and uses the non-validating constructor, so a
                // stored node with an empty required choice is accepted as it is.
                return new OraPlExternalParameterPropertyByReferenceClause(
                        Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName>.Read(ctx),
                        global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty>.Read(ctx),
                        global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraByReference>.Read(ctx),
                        global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraPlExternalParameterPropertyByReferenceClause>
        {
            /// <summary>
            /// With an origin node, copies the required choice, and copies each optional member
            /// only when it is present; absent options leave the builder member at its default.
            /// </summary>
            public Builder(OraPlExternalParameterPropertyByReferenceClause origin = default(OraPlExternalParameterPropertyByReferenceClause)) : base(origin)
            {
                if (origin != null)
                {
                    this.returnOrParameterName = origin.ReturnOrParameterName;
                    if (origin.Property.HasValue) this.property.Value = origin.Property.Value;
                    if (origin.ByReference.HasValue) this.byReference.Value = origin.ByReference.Value;
                    if (origin.DataType.HasValue) this.dataType.Value = origin.DataType.Value;
                }
            }            

            public override int TypeId
            {
                get { return OraConstants.PlExternalParameterPropertyByReferenceClause; }
            }

            private Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> returnOrParameterName;
            private ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> returnOrParameterNameBuilder;
            public ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> ReturnOrParameterNameBuilder
            {
                // Created lazily from the current choice on first access and cached until the
                // setter replaces the choice.
                get { return returnOrParameterNameBuilder ?? (returnOrParameterNameBuilder = CreateChoiceBuilder(returnOrParameterName)); }
            }
            public Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> ReturnOrParameterName
            {
                get { return returnOrParameterName; }
                set 
                {
                    // Null is rejected only when the builder has no origin; when editing an
                    // existing node, the check is left to the build path.
                    if (Origin == null && value.Value == null) throw new ArgumentNullException(nameof(value), "ReturnOrParameterName value can't be null."); 
                    returnOrParameterName = value;
                    // Marks the builder as changed and then drops the cached choice builder, so
                    // its stale contents cannot overwrite the new value at build time.
                    SetModified();
                    returnOrParameterNameBuilder = null;
                }
            }

            /// <summary>
            /// Holds either a direct value or a child builder for the optional property;
            /// `BuildImpl` prefers the builder's result when one is set.
            /// </summary>
            private BaseBuilder.Member<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty> property;
            public global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty Property
            {
                get { return property.Value; }
                set { property.SetValue(value, this); } 
            }

            public TBuilder GetPropertyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands the member field over by reference, so the base builder can attach or
                // reuse a child builder in it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref property);
            }

            public OraPlCDeclarationProperty.Builder GetPropertyBuilder()
            {
                // Shortcut for the generic overload that uses the property type's own factory;
                // `ByReference` and `DataType` have no such shortcut.
                return GetPropertyBuilder(global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty.Factory);
            }

            public void SetPropertyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty
            {
                property.SetBuilder(builder, this);
            }

            public MemberProxy<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty> GetPropertySlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's live member rather than a copy.
                return CreateMemberProxy<Builder, global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty>(this, 
                                    static builder => ref builder.property);
            }


            /// <summary>
            /// Same value-or-builder pattern as `property`, for the by-reference marker.
            /// </summary>
            private BaseBuilder.Member<global::Miberia.Ora.Sql.Ast.OraByReference> byReference;
            public global::Miberia.Ora.Sql.Ast.OraByReference ByReference
            {
                get { return byReference.Value; }
                set { byReference.SetValue(value, this); } 
            }

            public TBuilder GetByReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.Ora.Sql.Ast.OraByReference
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref byReference);
            }

            public void SetByReferenceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.Ora.Sql.Ast.OraByReference
            {
                byReference.SetBuilder(builder, this);
            }

            public MemberProxy<global::Miberia.Ora.Sql.Ast.OraByReference> GetByReferenceSlot()
            {
                return CreateMemberProxy<Builder, global::Miberia.Ora.Sql.Ast.OraByReference>(this, 
                                    static builder => ref builder.byReference);
            }


            /// <summary>
            /// Same value-or-builder pattern as `property`, for the data type name.
            /// </summary>
            private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> dataType;
            public global::Miberia.AnsiSql.AST.SqlName DataType
            {
                get { return dataType.Value; }
                set { dataType.SetValue(value, this); } 
            }

            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlName
            {
                dataType.SetBuilder(builder, this);
            }

            public MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetDataTypeSlot()
            {
                return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlName>(this, 
                                    static builder => ref builder.dataType);
            }


            protected override OraPlExternalParameterPropertyByReferenceClause BuildImpl()
            {
                // Editing path: the result comes from `Origin.Copy`, so the copy can be recorded
                // with this builder's `CopyTrackerToken`.
                if (Origin != null)
                {
                    OraPlExternalParameterPropertyByReferenceClause oldNode = Origin;
                    // If a choice builder was used, its result is also written back into the
                    // field, so later reads of `ReturnOrParameterName` see the built value.
                    Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> newReturnOrParameterName = returnOrParameterNameBuilder != null
                        ? (returnOrParameterName = returnOrParameterNameBuilder.Build())
                        : returnOrParameterName;
                    // Each option is wrapped with `Option.New` and so is never null. As a result,
                    // `Copy` takes all three supplied values and does not fall back to the
                    // origin's.
                    return oldNode.Copy(newReturnOrParameterName,
                        Option.New(((IBuilder<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty>)property.Builder)?.Build() ?? property.Value),
                        Option.New(((IBuilder<global::Miberia.Ora.Sql.Ast.OraByReference>)byReference.Builder)?.Build() ?? byReference.Value),
                        Option.New(((IBuilder<global::Miberia.AnsiSql.AST.SqlName>)dataType.Builder)?.Build() ?? dataType.Value),
                        CopyTrackerToken);
                }
                // New-node path: there is no origin to copy from, so the node is created directly
                // through `OraEmit`.
                try
                {
                    Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlKeyword, global::Miberia.AnsiSql.AST.SqlName> newReturnOrParameterName = returnOrParameterNameBuilder != null
                        ? (returnOrParameterName = returnOrParameterNameBuilder.Build())
                        : returnOrParameterName;
                    // For each optional member, a child builder's result wins over a stored value;
                    // if neither is set, the member's `Value` is passed.
                    return OraEmit.Instance.PlExternalParameterPropertyByReferenceClause(
                                newReturnOrParameterName,
                                ((IBuilder<global::Miberia.Ora.Sql.Ast.OraPlCDeclarationProperty>)property.Builder)?.Build() ?? property.Value,
                                ((IBuilder<global::Miberia.Ora.Sql.Ast.OraByReference>)byReference.Builder)?.Build() ?? byReference.Value,
                                ((IBuilder<global::Miberia.AnsiSql.AST.SqlName>)dataType.Builder)?.Build() ?? dataType.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts a null-argument failure during creation into the builder's
                    // missing-member exception, so callers see which member was absent.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
