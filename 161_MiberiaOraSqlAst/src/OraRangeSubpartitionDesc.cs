/*
 * Represents one range subpartition description in an Oracle SQL syntax tree as an immutable node
 * with a required keyword, a required range values clause and five optional members held in Option
 * wrappers. Nodes come from constructors that check the required members, from error-node
 * constructors, or from OraEmit.Instance when copying, replacing or building. GetSlot,
 * WriteChildren/CreateObject and Replace all visit the seven members in the same fixed order, and
 * that order must stay in step across them. The nested Builder gathers member values or nested
 * builders and produces a node in BuildImpl, either by copying an origin node or by building a
 * fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraRangeSubpartitionDesc : OraCompound
    {
        /// <summary>
        /// Required keyword, checked non-null by the validating constructors. The Builder has no
        /// member for it, so Copy always reuses the existing keyword and the fresh-build path in
        /// BuildImpl passes none.
        /// </summary>
        public readonly OraKeyword Subpartition;
        /// <summary>
        /// Optional name; absence is expressed by an empty Option rather than null.
        /// </summary>
        public readonly Option<SqlName> SubpartitionName;
        /// <summary>
        /// Required clause, checked non-null by MemberValidation and by the Builder's setter.
        /// </summary>
        public readonly OraRangeValuesClause RangeValuesClause;
        public readonly Option<OraReadOnlyClause> ReadOnlyClause;
        public readonly Option<OraIndexingClause> IndexingClause;
        public readonly Option<OraPartitioningStorageClause> PartitoningStorageClause;
        public readonly Option<OraExternalDataProps> ExternalPartSubpartDataProps;

        public const string NodeName = "RangeSubpartitionDesc";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Key by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723778895059L;
        
        /// <summary>
        /// Validation runs while the arguments to this(...) are evaluated, so a null required
        /// member throws before any base construction. The ternary always yields subpartition,
        /// because MemberValidation either returns true or throws. The trailing 0 only selects the
        /// non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRangeSubpartitionDesc
            (OraKeyword subpartition, Option<SqlName> subpartitionName, OraRangeValuesClause rangeValuesClause, 
            Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause,
            Option<OraPartitioningStorageClause> partitoningStorageClause, Option<OraExternalDataProps> externalPartSubpartDataProps) :
            this(MemberValidation(subpartition, rangeValuesClause) ? subpartition : default, subpartitionName, rangeValuesClause, 
                readOnlyClause, indexingClause, partitoningStorageClause, externalPartSubpartDataProps, 0)
        {
        }
        
        /// <summary>
        /// Checks Subpartition before RangeValuesClause and reports only the first null found. For
        /// example, if both are null, the exception names "Subpartition". It returns a bool so it
        /// can be used inside a constructor-chaining expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword subpartition, OraRangeValuesClause rangeValuesClause) 
        {
            string name = subpartition == null ? "Subpartition" :
            rangeValuesClause == null ? "RangeValuesClause" :
            default;

            // name stays null only when both required members are present.
            if (name is not null) {
                throw new ArgumentNullException(name, $"{nameof(OraRangeSubpartitionDesc)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler parameter exists only to give this overload a distinct signature from the
        /// validating one. No null check happens here, which lets Serializer.CreateObject store
        /// whatever it reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRangeSubpartitionDesc
            (OraKeyword subpartition, Option<SqlName> subpartitionName, OraRangeValuesClause rangeValuesClause,
            Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause,
            Option<OraPartitioningStorageClause> partitoningStorageClause, Option<OraExternalDataProps> externalPartSubpartDataProps, int __filler)
            : base(0)
        {
            this.Subpartition = subpartition;
            this.SubpartitionName = subpartitionName;
            this.RangeValuesClause = rangeValuesClause;
            this.ReadOnlyClause = readOnlyClause;
            this.IndexingClause = indexingClause;
            this.PartitoningStorageClause = partitoningStorageClause;
            this.ExternalPartSubpartDataProps = externalPartSubpartDataProps;
        }
        
        /// <summary>
        /// Same validation as the first constructor, but it also carries source location, which is
        /// passed by reference to the overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRangeSubpartitionDesc
            (OraKeyword subpartition, Option<SqlName> subpartitionName, OraRangeValuesClause rangeValuesClause, 
            Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause,
            Option<OraPartitioningStorageClause> partitoningStorageClause, Option<OraExternalDataProps> externalPartSubpartDataProps, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(subpartition, rangeValuesClause) ? subpartition : default, subpartitionName, rangeValuesClause, 
                readOnlyClause, indexingClause, partitoningStorageClause, externalPartSubpartDataProps)
        {
        }

        /// <summary>
        /// Passes false for the flag that the error-node constructor names isError, so this node is
        /// treated as a normal, well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRangeSubpartitionDesc
            (ref LocationInfo locationInfo, OraKeyword subpartition, Option<SqlName> subpartitionName, OraRangeValuesClause rangeValuesClause,
            Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause,
            Option<OraPartitioningStorageClause> partitoningStorageClause, Option<OraExternalDataProps> externalPartSubpartDataProps)
            : base(ref locationInfo, false)
        {
            this.Subpartition = subpartition;
            this.SubpartitionName = subpartitionName;
            this.RangeValuesClause = rangeValuesClause;
            this.ReadOnlyClause = readOnlyClause;
            this.IndexingClause = indexingClause;
            this.PartitoningStorageClause = partitoningStorageClause;
            this.ExternalPartSubpartDataProps = externalPartSubpartDataProps;
        }

        /// <summary>
        /// Leaves every member at its default, so readers of an error node must not assume the
        /// required members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRangeSubpartitionDesc(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(text) to build a node from raw text with no members
        /// filled.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRangeSubpartitionDesc(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(location); it passes true as the isError flag and
        /// fills no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRangeSubpartitionDesc(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom; no members are filled.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRangeSubpartitionDesc(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.RangeSubpartitionDesc;

        /// <summary>
        /// Maps indexes 0 through 6 to the members in declaration order. Required members go
        /// through slot.Fill directly, while optional ones let their Option fill the slot. Any
        /// other index, for example 7, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Subpartition);
                case 1: return this.SubpartitionName.Fill(ref slot);
                case 2: return slot.Fill(this.RangeValuesClause);
                case 3: return this.ReadOnlyClause.Fill(ref slot); 
                case 4: return this.IndexingClause.Fill(ref slot); 
                case 5: return this.PartitoningStorageClause.Fill(ref slot); 
                case 6: return this.ExternalPartSubpartDataProps.Fill(ref slot); 
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// One per member, giving 7. This count must match the cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => default(int) 
            + 1 + 1 + 1 + 1 + 1 + 1 + 1;


        /// <summary>
        /// Public entry point for error nodes and builders; it uses the lazily created NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraRangeSubpartitionDesc, Builder> Factory => factory ??
            (factory = new NodeFactory());

        
        /// <summary>
        /// Each optional parameter is a nullable Option, so null means "keep this node's value"
        /// while a supplied Option replaces it, even an empty one. For example,
        /// Copy(subpartitionName: an empty Option) drops the name, whereas leaving it out keeps the
        /// name. rangeValuesClause is a plain reference, so null keeps the current clause. The
        /// keyword cannot be changed through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRangeSubpartitionDesc Copy(
            Option<SqlName>? subpartitionName = default,
            OraRangeValuesClause rangeValuesClause = default,
            Option<OraReadOnlyClause>? readOnlyClause = default,
            Option<OraIndexingClause>? indexingClause = default,
            Option<OraPartitioningStorageClause>? partitoningStorageClause = default,
            Option<OraExternalDataProps>? externalPartSubpartDataProps = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default) 
        {
            OraRangeSubpartitionDesc node = OraEmit.Instance.CreateRangeSubpartitionDesc(Subpartition,
                (subpartitionName.HasValue ? subpartitionName.Value : this.SubpartitionName),
                (rangeValuesClause != null ? rangeValuesClause : this.RangeValuesClause),
                (readOnlyClause.HasValue ? readOnlyClause.Value : this.ReadOnlyClause),
                (indexingClause.HasValue ? indexingClause.Value : this.IndexingClause),
                (partitoningStorageClause.HasValue ? partitoningStorageClause.Value : this.PartitoningStorageClause),
                (externalPartSubpartDataProps.HasValue ? externalPartSubpartDataProps.Value : this.ExternalPartSubpartDataProps));
            // Runs after the new node exists; trackerTokenSource is default when the caller
            // supplies none.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Passes every member through ctx, the keyword included, in slot order, then builds a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateRangeSubpartitionDesc(
                 ctx.Apply(Subpartition),
                 ctx.Apply(this.SubpartitionName),
                 ctx.Apply(this.RangeValuesClause),
                 ctx.Apply(this.ReadOnlyClause),
                 ctx.Apply(this.IndexingClause),
                 ctx.Apply(this.PartitoningStorageClause),
                 ctx.Apply(this.ExternalPartSubpartDataProps));
        }


        /// <summary>
        /// Supplies the type-specific pieces the generic Factory needs: error nodes from a location
        /// or from text, and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRangeSubpartitionDesc, Builder>
        {
            protected override OraRangeSubpartitionDesc CreateErrorNode(ref LocationInfo location)
            {
                return new OraRangeSubpartitionDesc(ref location);
            }
            protected override OraRangeSubpartitionDesc CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRangeSubpartitionDesc(text);
            }
            public override Builder CreateBuilder(OraRangeSubpartitionDesc node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is found by export discovery
        /// rather than by a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraRangeSubpartitionDesc>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the members in slot order; optional members serialize themselves so their
            /// absence is preserved. CreateObject must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(OraRangeSubpartitionDesc node, SerializerContext ctx)
            {
                ctx.Write(node.Subpartition);
                node.SubpartitionName.Serialize(ctx);
                ctx.Write(node.RangeValuesClause);
                node.ReadOnlyClause.Serialize(ctx);
                node.IndexingClause.Serialize(ctx);
                node.PartitoningStorageClause.Serialize(ctx);
                node.ExternalPartSubpartDataProps.Serialize(ctx);
            }
            protected override OraRangeSubpartitionDesc CreateObject(SerializerContext ctx)
            {
                // Reads the members in the order WriteChildren wrote them and uses the __filler
                // constructor, so the values read are stored without the null check.
                return new OraRangeSubpartitionDesc((OraKeyword)ctx.Read(), Option<SqlName>.Read(ctx), (OraRangeValuesClause)ctx.Read(), 
                    Option<OraReadOnlyClause>.Read(ctx), Option<OraIndexingClause>.Read(ctx),
                    Option<OraPartitioningStorageClause>.Read(ctx), Option<OraExternalDataProps>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRangeSubpartitionDesc>
        {
            /// <summary>
            /// When origin is given, RangeValuesClause is always copied, but optional members are
            /// copied only if present, so absent ones stay unset. The keyword is not copied;
            /// BuildImpl's Copy call reuses the origin's keyword.
            /// </summary>
            public Builder(OraRangeSubpartitionDesc origin = null)
            :base(origin)
            {
                if (origin != null)
                {
                    if (origin.SubpartitionName.HasValue)
                    {
                        this.subpartitionName.Value = origin.SubpartitionName.Value;
                    }
                    this.rangeValuesClause.Value = origin.RangeValuesClause;
                    if (origin.ReadOnlyClause.HasValue)
                    {
                        this.readOnlyClause.Value = origin.ReadOnlyClause.Value;
                    }
                    if (origin.IndexingClause.HasValue)
                    {
                        this.indexingClause.Value = origin.IndexingClause.Value;
                    }
                    if (origin.PartitoningStorageClause.HasValue)
                    {
                        this.partitoningStorageClause.Value = origin.PartitoningStorageClause.Value;
                    }
                    if (origin.ExternalPartSubpartDataProps.HasValue)
                    {
                        this.externalPartSubpartDataProps.Value = origin.ExternalPartSubpartDataProps.Value;
                    }
                }
            }

            public override int TypeId => OraConstants.RangeSubpartitionDesc;

            /// <summary>
            /// Holds either a plain value or a nested builder; BuildImpl prefers the builder when
            /// one is set.
            /// </summary>
            private Member<SqlName> subpartitionName;
             
            public SqlName SubpartitionName
            {
                get => subpartitionName.Value;
                set => subpartitionName.SetValue(value, this);
            }

            /// <summary>
            /// Returns a nested builder for the name from the given factory and stores it in this
            /// member, so BuildImpl builds it later.
            /// </summary>
            public TBuilder GetSubpartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode: SqlName
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref subpartitionName);

            public void SetSubpartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode: SqlName
            => subpartitionName.SetBuilder(builder, this);

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's Member field
            /// in place.
            /// </summary>
            public MemberProxy<SqlName> GetSubpartitionNameSlot()
                => CreateMemberProxy(this, member => ref member.subpartitionName);

            private Member<OraRangeValuesClause> rangeValuesClause;
            
            public OraRangeValuesClause RangeValuesClause
            {
                get =>rangeValuesClause.Value;
                // Rejects null at assignment time, so a missing required clause is reported here
                // rather than only at build.
                set => rangeValuesClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RangeValuesClause value can't be null."), this);
            }

            public TBuilder GetRangeValuesClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode: OraRangeValuesClause
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref rangeValuesClause);

            /// <summary>
            /// Shortcut that uses OraRangeValuesClause.Factory. Only this member and
            /// PartitoningStorageClause have such a parameterless overload.
            /// </summary>
            public OraRangeValuesClause.Builder GetRangeValuesClauseBuilder() 
            => GetRangeValuesClauseBuilder(OraRangeValuesClause.Factory);

            public void SetRangeValuesClauseBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode: OraRangeValuesClause
            => rangeValuesClause.SetBuilder(builder, this);

            public MemberProxy<OraRangeValuesClause> GetRangeValuesClauseSlot()
                => CreateMemberProxy(this, member => ref member.rangeValuesClause);

            private Member<OraReadOnlyClause> readOnlyClause;
            
            public OraReadOnlyClause ReadOnlyClause
            {
                get => readOnlyClause.Value;
                set => readOnlyClause.SetValue(value, this);
            }

            public TBuilder GetReadOnlyClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode: OraReadOnlyClause
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref readOnlyClause);

            public void SetReadOnlyClauseBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode: OraReadOnlyClause
            => readOnlyClause.SetBuilder(builder, this);

            public MemberProxy<OraReadOnlyClause> GetReadOnlyClauseSlot()
                => CreateMemberProxy(this, member => ref member.readOnlyClause);

            private Member<OraIndexingClause> indexingClause;
            
            public OraIndexingClause IndexingClause
            {
                get => indexingClause.Value;
                set => indexingClause.SetValue(value, this);
            }

            public TBuilder GetIndexingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode: OraIndexingClause
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref indexingClause);

            public void SetIndexingClauseBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode: OraIndexingClause
            => indexingClause.SetBuilder(builder, this);

            public MemberProxy<OraIndexingClause> GetIndexingClauseSlot()
                => CreateMemberProxy(this, member => ref member.indexingClause);

            private Member<OraPartitioningStorageClause> partitoningStorageClause;
            
            public OraPartitioningStorageClause PartitoningStorageClause
            {
                get => partitoningStorageClause.Value;
                set => partitoningStorageClause.SetValue(value, this);
            }

            public TBuilder GetPartitoningStorageClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode: OraPartitioningStorageClause
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref partitoningStorageClause);

            /// <summary>
            /// Shortcut that uses OraPartitioningStorageClause.Factory as the builder factory.
            /// </summary>
            public OraPartitioningStorageClause.Builder GetPartitoningStorageClauseBuilder() 
            => GetPartitoningStorageClauseBuilder(OraPartitioningStorageClause.Factory);

            public void SetPartitoningStorageClauseBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode: OraPartitioningStorageClause
            => partitoningStorageClause.SetBuilder(builder, this);

            public MemberProxy<OraPartitioningStorageClause> GetPartitoningStorageClauseSlot()
                => CreateMemberProxy(this, member => ref member.partitoningStorageClause);

            private Member<OraExternalDataProps> externalPartSubpartDataProps;
            
            public OraExternalDataProps ExternalPartSubpartDataProps
            {
                get => externalPartSubpartDataProps.Value;
                set => externalPartSubpartDataProps.SetValue(value, this);
            }

            public TBuilder GetExternalPartSubpartDataPropsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode: OraExternalDataProps
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref externalPartSubpartDataProps);

            public void SetExternalPartSubpartDataPropsBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode: OraExternalDataProps
            => externalPartSubpartDataProps.SetBuilder(builder, this);

            public MemberProxy<OraExternalDataProps> GetExternalPartSubpartDataPropsSlot()
                => CreateMemberProxy(this, member => ref member.externalPartSubpartDataProps);


            /// <summary>
            /// For each member, a nested builder's result takes precedence over a stored value
            /// (Builder?.Build() ?? Value).
            /// </summary>
            protected override OraRangeSubpartitionDesc BuildImpl()
            {
                // Every optional argument is wrapped with Option.New and is therefore non-null, so
                // Copy takes each optional member from this builder instead of falling back to the
                // origin. The constructor's preloading is what carries unchanged members over. A
                // null range clause falls back to the origin's clause.
                if (Origin != null)
                {
                    return Origin.Copy(
                        Option.New(subpartitionName.Builder?.Build() ?? subpartitionName.Value),
                        rangeValuesClause.Builder?.Build() ?? rangeValuesClause.Value,
                        Option.New(readOnlyClause.Builder?.Build() ?? readOnlyClause.Value),
                        Option.New(indexingClause.Builder?.Build() ?? indexingClause.Value),
                        Option.New(partitoningStorageClause.Builder?.Build() ?? partitoningStorageClause.Value),
                        Option.New(externalPartSubpartDataProps.Builder?.Build() ?? externalPartSubpartDataProps.Value),
                        CopyTrackerToken);
                }
                else
                {
                    // Without an origin, members are passed as plain values together with the
                    // builder's Comments.
                    try
                    {
                        return OraEmit.Instance.RangeSubpartitionDesc(
                            subpartitionName.Builder?.Build() ?? subpartitionName.Value,
                            rangeValuesClause.Builder?.Build() ?? rangeValuesClause.Value,
                            readOnlyClause.Builder?.Build() ?? readOnlyClause.Value,
                            indexingClause.Builder?.Build() ?? indexingClause.Value,
                            partitoningStorageClause.Builder?.Build() ?? partitoningStorageClause.Value,
                            externalPartSubpartDataProps.Builder?.Build() ?? externalPartSubpartDataProps.Value,
                            Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // Converts an ArgumentNullException caused by a missing required member
                        // into the builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
