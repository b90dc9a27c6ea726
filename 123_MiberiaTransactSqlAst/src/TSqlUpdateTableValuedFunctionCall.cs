/*
 * A syntax tree node for a T-SQL UPDATE target that is a table-valued function call with an
 * optional correlation name, together with its slot access, serializer, copy support and builder.
 * The internal constructors check that the function call is non-null. They then delegate to
 * protected constructors that store it and pass the correlation name to the SqlUpdateTarget base.
 * Tree walkers see two children: slot 0 is the function call and slot 1 is the correlation name.
 * Copy, Replace and the Builder always produce new nodes through TSqlEmit.Instance, and the
 * Serializer writes and reads the two children in that same slot order.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;

    using PlainAtom = Zenletia.Common.AST.PlainAtom;
    using SqlAsCorrelationName = Miberia.AnsiSql.AST.SqlAsCorrelationName;
    using SqlTableReference = Miberia.AnsiSql.AST.SqlTableReference;
    using SqlTableValuedFunctionCall = Miberia.AnsiSql.AST.SqlTableValuedFunctionCall;
    using SqlType = Miberia.AnsiSql.AST.SqlType;
    using SqlUpdateTarget = Miberia.AnsiSql.AST.SqlUpdateTarget;

    public class TSqlUpdateTableValuedFunctionCall : SqlUpdateTarget
    {
        /// <summary>
        /// Assigned only by the constructors that take a function call, so error nodes built from
        /// location, text or an atom leave it null.
        /// </summary>
        public readonly SqlTableValuedFunctionCall TableValued;

        public const string NodeName = "UpdateTableValuedFunctionCall";

        /// <summary>
        /// Reading this in every constructor touches the type's static state, which is initialized
        /// from TSqlLanguageServices.InitToken. The value read is thrown away.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// The check runs inside the constructor-chaining expression because statements cannot come
        /// before a this(...) call. MemberValidation either throws or returns true, so the null
        /// branch of the conditional is never taken. The trailing 0 only selects the overload that
        /// takes an int.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateTableValuedFunctionCall(
            SqlTableValuedFunctionCall tableValued,
            Option<SqlAsCorrelationName> asCorrelationName
        )
            : this(
                MemberValidation(tableValued) ? tableValued : null,
                asCorrelationName,
                0
            ) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlTableValuedFunctionCall tableValued
        )
        {
            // Holds null when the member is present, otherwise the parameter name for the
            // exception. For example, a null tableValued gives "TableValued".
            string path =
                null != tableValued ? null
                : "TableValued";
            if (path is not null)
            {
                throw new System.ArgumentNullException(
                    path,
                    "TSqlUpdateTableValuedFunctionCall must not contain null members."
                );
            }

            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the internal one with the same
        /// first two parameters, and its value is ignored. No null check happens here, and the
        /// Serializer rebuilds nodes through this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateTableValuedFunctionCall(
            SqlTableValuedFunctionCall tableValued,
            Option<SqlAsCorrelationName> asCorrelationName,
            int __filler
        )
            : base(asCorrelationName, 0)
        {
            _ = InitToken;
            this.TableValued = tableValued;
        }

        /// <summary>
        /// Same validation as the two-argument constructor, but the source location is passed by
        /// ref on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateTableValuedFunctionCall(
            SqlTableValuedFunctionCall tableValued,
            Option<SqlAsCorrelationName> asCorrelationName,
            ref LocationInfo locationInfo
        )
            : this(
                ref locationInfo,
                MemberValidation(tableValued) ? tableValued : null,
                    asCorrelationName
            ) { }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateTableValuedFunctionCall(
            ref LocationInfo locationInfo,
            SqlTableValuedFunctionCall tableValued,
            Option<SqlAsCorrelationName> asCorrelationName
        )
            : base(ref locationInfo,
                    asCorrelationName)
        {
            _ = InitToken;
            this.TableValued = tableValued;
        }

        /// <summary>
        /// Error-node constructor: isError goes to the base and TableValued stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateTableValuedFunctionCall(
            ref LocationInfo locationInfo,
            bool isError
        )
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text atoms. It is reached through
        /// NodeFactory.CreateErrorNode(text).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateTableValuedFunctionCall(
            Sequence<PlainAtom> text
        )
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node; it always passes true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateTableValuedFunctionCall(
            ref LocationInfo locationInfo
        )
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Node wrapping a single atom; TableValued is not set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateTableValuedFunctionCall(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same id that Builder.TypeId returns, so a node and its builder report the same kind.
            get { return TSqlConstants.UpdateTableValuedFunctionCall; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 fills the slot with the function call. Index 1 hands the slot to the Option,
            // which fills it whether or not a correlation name is present. Any index outside 0..1
            // throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.TableValued);
                case 1:
                    return this.AsCorrelationName.Fill(
                        ref slot
                    );
                default:
                    throw new System.ArgumentException(
                        "Index out of bounds"
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases GetSlot accepts.
            get { return 2; }
        }

        /// <summary>
        /// The error nodes it creates bypass MemberValidation, so their TableValued is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<
                TSqlUpdateTableValuedFunctionCall,
                TSqlUpdateTableValuedFunctionCall.Builder
            >
        {
            protected override TSqlUpdateTableValuedFunctionCall CreateErrorNode(
                ref LocationInfo location
            )
            {
                return new TSqlUpdateTableValuedFunctionCall(ref location);
            }

            protected override TSqlUpdateTableValuedFunctionCall CreateErrorNode(
                Sequence<PlainAtom> text
            )
            {
                return new TSqlUpdateTableValuedFunctionCall(text);
            }

            public override
                TSqlUpdateTableValuedFunctionCall.Builder CreateBuilder(
                    TSqlUpdateTableValuedFunctionCall node
                )
            {
                return new TSqlUpdateTableValuedFunctionCall.Builder(
                    node
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<
            TSqlUpdateTableValuedFunctionCall,
            TSqlUpdateTableValuedFunctionCall.Builder
        > Factory
        {
            // Created on the first read of Factory and reused on later reads.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723842616034L;

        /// <summary>
        /// Exported as an ISerializerDelegate so a composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(
            typeof(
                Zenletia.Common.Serialization.ISerializerDelegate
            )
        )]
        internal class
        Serializer : Compound.CompoundSerializer<TSqlUpdateTableValuedFunctionCall>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override
                void WriteChildren(
                    TSqlUpdateTableValuedFunctionCall node,
                    SerializerContext ctx
                )
            {
                // The write order here must match the read order in CreateObject: function call
                // first, then the Option.
                ctx.Write(node.TableValued);
                node.AsCorrelationName.Serialize(ctx);
            }

            protected override
                TSqlUpdateTableValuedFunctionCall CreateObject(
                    SerializerContext ctx
                )
            {
                // The cast throws if the stream holds a node of another type at this position.
                SqlTableValuedFunctionCall tableValued = (SqlTableValuedFunctionCall)(ctx.Read());
                Option<SqlAsCorrelationName> asCorrelationName = Option<SqlAsCorrelationName>.Read(ctx);
                // Uses the filler constructor, so a deserialized node is not null-checked.
                var node = new TSqlUpdateTableValuedFunctionCall(tableValued, asCorrelationName, 0);
                return node;
            }
        }

        /// <summary>
        /// Passing null as the function call makes Copy keep the current one, so through this
        /// override only the correlation name can change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlUpdateTarget CopyUpdateTarget(
            Option<SqlAsCorrelationName>? asCorrelationName,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource
        )
        {
            return Copy(
                null,
                asCorrelationName,
                trackerTokenSource
            );
        }

        /// <summary>
        /// A null tableValued keeps TableValued. A null asCorrelationName keeps AsCorrelationName,
        /// but a supplied Option is used as given, empty or not. For example, Copy() yields a new
        /// node with both members unchanged, while Copy(asCorrelationName: x) keeps the function
        /// call and takes x.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateTableValuedFunctionCall Copy(
            SqlTableValuedFunctionCall tableValued = null,
            Option<SqlAsCorrelationName>? asCorrelationName = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TSqlEmit.Instance.CreateUpdateTableValuedFunctionCall(
                (tableValued ) ?? ( TableValued ),
                asCorrelationName.HasValue ? asCorrelationName.Value : AsCorrelationName);
            // Records the new node against the tracker token source; a null source is passed
            // through unchanged.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx
        )
        {
            // Each child goes through ctx.Apply in slot order, and a new node is always emitted
            // even if nothing was replaced.
            return TSqlEmit.Instance.CreateUpdateTableValuedFunctionCall(
                ctx.Apply(this.TableValued),
                ctx.Apply(this.AsCorrelationName));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services =>
            TSqlLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlUpdateTableValuedFunctionCall>
        {
            /// <summary>
            /// Each Member can hold either a plain value or an attached child builder.
            /// </summary>
            private Member<SqlTableValuedFunctionCall> tableValued;
            private Member<SqlAsCorrelationName> asCorrelationName;

            /// <summary>
            /// With an origin, the function call is always copied. The correlation name is copied
            /// only when present, so an absent one leaves the member unset.
            /// </summary>
            public Builder(TSqlUpdateTableValuedFunctionCall origin = null)
            : base(origin)
            {
                if (null != origin)
                {
                    this.tableValued.Value = origin.TableValued;
                    if (origin.AsCorrelationName.HasValue)
                    {
                        this.asCorrelationName.Value = origin.AsCorrelationName.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.UpdateTableValuedFunctionCall; }
            }

            public SqlTableValuedFunctionCall TableValued
            {
                get { return tableValued.Value; }
                set
                {
                    // A null value throws at once, so this setter cannot clear the function call.
                    tableValued.SetValue(
                       (value) ?? throw new System.ArgumentNullException("value", "TableValued value can't be null."),
                        this
                    );
                }
            }

            public TBuilder GetTableValuedBuilder<
            TNode, TBuilder
            >(
                Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory
            )
            where TNode : SqlTableValuedFunctionCall
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Goes through the shared GetBuilder with the field passed by ref, so the returned
                // builder is tied to this builder's own member.
                return ((IBaseBuilder)this).GetBuilder<
                    SqlTableValuedFunctionCall,
                    TNode,
                    TBuilder
                >(
                    factory,
                    ref tableValued
                );
            }

            public SqlTableValuedFunctionCall.Builder GetTableValuedBuilder()
            {
                // Non-generic shortcut that uses the base SqlTableValuedFunctionCall factory.
                return GetTableValuedBuilder(Miberia.AnsiSql.AST.SqlTableValuedFunctionCall.Factory);
            }

            public void SetTableValuedBuilder<
                TNode>(
                Zenletia.Common.AST.IAstBuilder<TNode> builder
            )
                where TNode : SqlTableValuedFunctionCall
            {
                // Attaches an existing builder to the member instead of a finished value.
                tableValued.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlTableValuedFunctionCall> GetTableValuedSlot()
            {
                // The proxy reaches the field through a ref-returning lambda, so reads and writes
                // through it act on this builder's member.
                return CreateMemberProxy(
                    this,
                    new MemberAccessor<SqlTableValuedFunctionCall, Builder>(
                        builder => ref builder.tableValued
                    ));
            }

            public SqlAsCorrelationName AsCorrelationName
            {
                get { return asCorrelationName.Value; }
                // Unlike TableValued, this setter accepts null, meaning no correlation name.
                set { asCorrelationName.SetValue(value, this); }
            }

            public TBuilder GetAsCorrelationNameBuilder<
            TNode, TBuilder
            >(
                Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory
            )
            where TNode : SqlAsCorrelationName
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<
                    SqlAsCorrelationName,
                    TNode,
                    TBuilder
                >(
                    factory,
                    ref asCorrelationName
                );
            }

            public void SetAsCorrelationNameBuilder<
                TNode>(
                Zenletia.Common.AST.IAstBuilder<TNode> builder
            )
                where TNode : SqlAsCorrelationName
            {
                asCorrelationName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                return CreateMemberProxy(
                    this,
                    new MemberAccessor<SqlAsCorrelationName, Builder>(
                        builder => ref builder.asCorrelationName
                    ));
            }

            protected override TSqlUpdateTableValuedFunctionCall BuildImpl()
            {
                // With an origin, the build goes through Copy, so the origin supplies anything
                // Copy does not replace. The correlation name comes from the attached builder's
                // output when a builder is attached, otherwise from the stored value, and is
                // wrapped in Option.New.
                if (null != Origin)
                {
                    return Origin.Copy(
                        tableValued.GetValue(),
                        Option.New<SqlAsCorrelationName>((asCorrelationName.Builder?.Build()) ?? asCorrelationName.Value),
                        CopyTrackerToken
                    );
                }
                // Without an origin, the emitter does the checking. A missing function call
                // surfaces as ArgumentNullException, which is rethrown as a missing-member
                // exception; other exceptions propagate unchanged.
                try
                {
                return TSqlEmit.Instance.UpdateTableValuedFunctionCall(
                    tableValued.GetValue(),
                    (asCorrelationName.Builder?.Build()) ?? asCorrelationName.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
