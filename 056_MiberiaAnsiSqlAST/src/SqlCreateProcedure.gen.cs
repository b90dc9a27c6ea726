/*
 * Generated half of the CREATE PROCEDURE node: validated construction, slot access, copying,
 * rewriting, serialization and a mutable Builder. Internal constructors run MemberValidation,
 * which throws on the first null required member, then chain to protected constructors that only
 * assign fields. Error-node constructors pass location, text or an atom to the base instead. Copy,
 * Replace and Builder.BuildImpl all create new nodes through SqlEmit.Instance rather than a
 * constructor. The member order ProcedureStart, SchemaQualifiedRoutineName, ParameterList,
 * RoutineCharacteristics, RoutineBody is shared by GetSlot and by the serializer's write and read,
 * and must stay aligned across them.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Activator = System.Activator;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public partial class SqlCreateProcedure : global::Miberia.AnsiSql.AST.SqlDataDefinitionLanguage
    {
        /// <summary>
        /// Validates before chaining: MemberValidation either throws or returns true, so the
        /// conditional always passes procedureStart through. The trailing 0 only selects the
        /// protected field-assigning overload, and parameterList is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateProcedure(global::Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, global::Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlParameterList> parameterList, global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> routineCharacteristics, global::Miberia.AnsiSql.AST.SqlRoutineBody routineBody) : this(MemberValidation(procedureStart, schemaQualifiedRoutineName, routineCharacteristics, routineBody)? procedureStart : null, schemaQualifiedRoutineName, parameterList, routineCharacteristics, routineBody, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, global::Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName, global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> routineCharacteristics, global::Miberia.AnsiSql.AST.SqlRoutineBody routineBody)
        {
            // Picks the first null member in declaration order, so only the earliest name is
            // reported. For example, a null schemaQualifiedRoutineName together with a null
            // routineBody reports SchemaQualifiedRoutineName.
            string member = 
                procedureStart == null? "ProcedureStart"
                : schemaQualifiedRoutineName == null? "SchemaQualifiedRoutineName"
                : routineCharacteristics == null? "RoutineCharacteristics"
                : routineBody == null? "RoutineBody"
                : null;
            if (member != null)
            {
                throw new System.ArgumentNullException(member, "SqlCreateProcedure must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without any null check. It is reached both from the validating internal
        /// constructor and directly from Serializer.CreateObject, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateProcedure(global::Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, global::Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlParameterList> parameterList, global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> routineCharacteristics, global::Miberia.AnsiSql.AST.SqlRoutineBody routineBody, int __filler) : base(0)
        {
            this.ProcedureStart = procedureStart;
            this.SchemaQualifiedRoutineName = schemaQualifiedRoutineName;
            this.ParameterList = parameterList;
            this.RoutineCharacteristics = routineCharacteristics;
            this.RoutineBody = routineBody;
        }

        /// <summary>
        /// Location-aware counterpart of the constructor above: the same validation runs, then the
        /// protected overload hands locationInfo to the base with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateProcedure(global::Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, global::Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlParameterList> parameterList, global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> routineCharacteristics, global::Miberia.AnsiSql.AST.SqlRoutineBody routineBody, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(procedureStart, schemaQualifiedRoutineName, routineCharacteristics, routineBody) ? procedureStart : null, schemaQualifiedRoutineName, parameterList, routineCharacteristics, routineBody)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateProcedure(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, global::Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlParameterList> parameterList, global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> routineCharacteristics, global::Miberia.AnsiSql.AST.SqlRoutineBody routineBody) : base(ref locationInfo, false)
        {
            this.ProcedureStart = procedureStart;
            this.SchemaQualifiedRoutineName = schemaQualifiedRoutineName;
            this.ParameterList = parameterList;
            this.RoutineCharacteristics = routineCharacteristics;
            this.RoutineBody = routineBody;
        }

        /// <summary>
        /// From here down, the constructors leave all five member fields at their defaults; only
        /// the base receives the location, text or atom data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateProcedure(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode when only raw text is available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateProcedure(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for a location, passing true as the error flag to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateProcedure(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateProcedure(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The same constant is returned by Builder.TypeId, so a node and its builder report
            // the same kind.
            get => global::Miberia.AnsiSql.AST.SqlConstants.CreateProcedure;
        }

        /// <summary>
        /// Must match the cases GetSlot handles, which are indices 0 to 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        /// <summary>
        /// Created lazily on first access and cached in the static factory field declared in the
        /// other half of the class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateProcedure, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each argument left null keeps this node's member, so a member cannot be cleared through
        /// Copy; a non-null parameterList replaces the whole Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateProcedure Copy(global::Miberia.AnsiSql.AST.SqlProcedureStart procedureStart = null, global::Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName = null, Option<global::Miberia.AnsiSql.AST.SqlParameterList>? parameterList = null, global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> routineCharacteristics = null, global::Miberia.AnsiSql.AST.SqlRoutineBody routineBody = null, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            SqlCreateProcedure copy = global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCreateProcedure(procedureStart ?? this.ProcedureStart, schemaQualifiedRoutineName ?? this.SchemaQualifiedRoutineName, parameterList?? this.ParameterList, routineCharacteristics?? this.RoutineCharacteristics, routineBody?? this.RoutineBody);
            // Records the copy through TrackCopy with the caller's token; the builder supplies its
            // CopyTrackerToken here.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Rebuilds the node from each member after ctx.Apply, in slot order. Unlike Copy, this
        /// path does not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCreateProcedure(ctx.Apply(this.ProcedureStart), ctx.Apply(this.SchemaQualifiedRoutineName), ctx.Apply(this.ParameterList), ctx.Apply(this.RoutineCharacteristics), ctx.Apply(this.RoutineBody));

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow field order. The Option and Sequence members fill the slot through
            // their own Fill method, while single nodes go through slot.Fill.
            switch (index)
            {
                case 0: return slot.Fill(this.ProcedureStart);
                case 1: return slot.Fill(this.SchemaQualifiedRoutineName);
                case 2: return this.ParameterList.Fill(ref slot);
                case 3: return this.RoutineCharacteristics.Fill(ref slot);
                case 4: return slot.Fill(this.RoutineBody);
                // Any index outside 0 to 4 throws, consistent with a SlotCount of 5.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateProcedure, Builder>
        {
            /// <summary>
            /// Error nodes come straight from constructors that bypass MemberValidation, since they
            /// carry no members to check.
            /// </summary>
            protected override SqlCreateProcedure CreateErrorNode(ref LocationInfo location) => new SqlCreateProcedure(ref location);
            protected override SqlCreateProcedure CreateErrorNode(Sequence<PlainAtom> text) => new SqlCreateProcedure(text);

            /// <summary>
            /// The returned builder starts from the given node's members, as the Builder
            /// constructor copies them.
            /// </summary>
            public override Builder CreateBuilder(SqlCreateProcedure node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateProcedure>
        {
            /// <summary>
            /// Identifies this serializer to the serialization context; it must stay unique among
            /// exported serializers and must not change while stored data uses it.
            /// </summary>
            public override long Key => SqlCreateProcedure.uniqueKey;

            /// <summary>
            /// Write order is the contract with CreateObject: both sides handle members in slot
            /// order 0 to 4, so reordering only one side breaks reading of stored trees.
            /// </summary>
            protected override void WriteChildren(SqlCreateProcedure node, SerializerContext ctx)
            {
                ctx.Write(node.ProcedureStart);
                ctx.Write(node.SchemaQualifiedRoutineName);
                node.ParameterList.Serialize(ctx);
                node.RoutineCharacteristics.Serialize(ctx);
                ctx.Write(node.RoutineBody);
            }

            /// <summary>
            /// Each read is cast explicitly to its member type, so a stored child of the wrong type
            /// fails here with an InvalidCastException.
            /// </summary>
            protected override SqlCreateProcedure CreateObject(SerializerContext ctx) => new SqlCreateProcedure((global::Miberia.AnsiSql.AST.SqlProcedureStart) ctx.Read(), (global::Miberia.AnsiSql.AST.SqlName) ctx.Read(), Option<global::Miberia.AnsiSql.AST.SqlParameterList>.Read(ctx), global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlRoutineBody) ctx.Read(), 0);
        }

        /// <summary>
        /// Mutable counterpart of the node; the new modifier hides a Builder inherited from the
        /// base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlCreateProcedure>
        {
            private Member<global::Miberia.AnsiSql.AST.SqlProcedureStart> procedureStart;
            private Member<global::Miberia.AnsiSql.AST.SqlName> schemaQualifiedRoutineName;
            private Member<global::Miberia.AnsiSql.AST.SqlParameterList> parameterList;
            /// <summary>
            /// Characteristics are held two ways: as a whole Sequence value and as a lazily created
            /// SequenceBuilder. BuildImpl prefers the builder whenever it exists.
            /// </summary>
            private global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> routineCharacteristics;
            private SequenceBuilder<ISqlRoutineCharacteristic> routineCharacteristicsBuilder;
            private Member<global::Miberia.AnsiSql.AST.SqlRoutineBody> routineBody;

            /// <summary>
            /// With an origin, every member is copied so that BuildImpl can later go through
            /// Origin.Copy. Without one, all members start empty, and the required ones must be set
            /// before building.
            /// </summary>
            public Builder(SqlCreateProcedure origin = null) : base(origin)
            {
                if (origin != null)
                {
                    procedureStart.Value = origin.ProcedureStart;
                    schemaQualifiedRoutineName.Value = origin.SchemaQualifiedRoutineName;
                    // Set only when the origin holds a list, so an absent list leaves the member
                    // unset rather than holding null.
                    if (origin.ParameterList.HasValue)
                    {this.parameterList.Value = origin.ParameterList.Value;}
                    this.routineCharacteristics = origin.RoutineCharacteristics;
                    routineBody.Value = origin.RoutineBody;
                }
            }

            public override int TypeId => SqlConstants.CreateProcedure;
            public global::Miberia.AnsiSql.AST.SqlProcedureStart ProcedureStart {
                get => procedureStart.Value;
                // Rejects null just as MemberValidation does; the ParameterList setter is the only
                // single-node setter here that accepts null.
                set => procedureStart.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ProcedureStart value can't be null."), this);
            }
            public TBuilder GetProcedureStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlProcedureStart where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref procedureStart);
            public void SetProcedureStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlProcedureStart => procedureStart.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy reads and writes this
            /// builder's member in place.
            /// </summary>
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlProcedureStart> GetProcedureStartSlot() => CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlProcedureStart>(this, static (Builder builder) => ref builder.procedureStart);
            public global::Miberia.AnsiSql.AST.SqlName SchemaQualifiedRoutineName {
                get => schemaQualifiedRoutineName.Value;
                set => schemaQualifiedRoutineName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SchemaQualifiedRoutineName value can't be null."), this);
            }
            public TBuilder GetSchemaQualifiedRoutineNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref schemaQualifiedRoutineName);
            public void SetSchemaQualifiedRoutineNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlName => schemaQualifiedRoutineName.SetBuilder(builder, this);
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetSchemaQualifiedRoutineNameSlot() => CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlName>(this, static (Builder builder) => ref builder.schemaQualifiedRoutineName);
            public global::Miberia.AnsiSql.AST.SqlParameterList ParameterList {
                get => parameterList.Value;
                // No null check, since the parameter list is optional.
                set => parameterList.SetValue(value, this);
            }
            public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlParameterList where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref parameterList);
            /// <summary>
            /// Shorthand that passes SqlParameterList.Factory to the generic overload above.
            /// </summary>
            public global::Miberia.AnsiSql.AST.SqlParameterList.Builder GetParameterListBuilder() => this.GetParameterListBuilder<global::Miberia.AnsiSql.AST.SqlParameterList, global::Miberia.AnsiSql.AST.SqlParameterList.Builder>(global::Miberia.AnsiSql.AST.SqlParameterList.Factory);
            public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlParameterList => this.parameterList.SetBuilder(builder, this);
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlParameterList> GetParameterListSlot() => CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlParameterList>(this, static (Builder builder) => ref builder.parameterList);
            /// <summary>
            /// Created on first access from the current routineCharacteristics; after that,
            /// BuildImpl takes its result instead of the field.
            /// </summary>
            public SequenceBuilder<ISqlRoutineCharacteristic> RoutineCharacteristicsBuilder => routineCharacteristicsBuilder ?? (routineCharacteristicsBuilder = CreateSequenceBuilder(routineCharacteristics));
            public Sequence<ISqlRoutineCharacteristic> RoutineCharacteristics {
                get => routineCharacteristics;
                // Assigning a whole sequence marks the builder as modified and drops any sequence
                // builder, so edits made earlier through RoutineCharacteristicsBuilder are
                // discarded.
                set {
                    routineCharacteristics = value;
                    SetModified();
                    routineCharacteristicsBuilder = null;
                }
            }
            public global::Miberia.AnsiSql.AST.SqlRoutineBody RoutineBody {
                get => routineBody.Value;
                set => routineBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RoutineBody value can't be null."), this);
            }
            public TBuilder GetRoutineBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlRoutineBody where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref routineBody);
            public void SetRoutineBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlRoutineBody => routineBody.SetBuilder(builder, this);
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlRoutineBody> GetRoutineBodySlot() => CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlRoutineBody>(this, static (Builder builder) => ref builder.routineBody);

            protected override SqlCreateProcedure BuildImpl()
            {
                // With an origin, the node is built through Copy, so it is tracked with
                // CopyTrackerToken. The parameter list is always wrapped by Option.New and passed,
                // so it replaces the origin's list instead of falling back to it.
                if (Origin != null)
                {
                    return Origin.Copy(procedureStart.GetValue(), schemaQualifiedRoutineName.GetValue(), Option.New(parameterList.Builder?.Build() ?? parameterList.Value), routineCharacteristicsBuilder?.Build() ?? routineCharacteristics, routineBody.GetValue(), CopyTrackerToken);
                }
                // Only the path without an origin is inside this try, so exceptions from
                // Origin.Copy above propagate unchanged.
                try
                {
                    // Creates a fresh node through SqlEmit.CreateProcedure, which takes
                    // routineBody third, ahead of the optional parameter list and characteristics.
                    return global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateProcedure(procedureStart.GetValue(), schemaQualifiedRoutineName.GetValue(), routineBody.GetValue(), parameterList.Builder?.Build() ?? parameterList.Value, routineCharacteristicsBuilder?.Build() ?? routineCharacteristics);
                } catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from a missing required member is converted by
                    // GetMissingMemberException before it is rethrown.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
