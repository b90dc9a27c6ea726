// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// CREATE [OR REPLACE] PROCEDURE name (parameters) characteristics AS body characteristics.
    /// </summary>
    public class PgCreateProcedure : SqlCreateProcedure, IPgAst
    {
        /// <summary>
        /// Second characteristic list, placed after RoutineBody in slot, serialization and Copy
        /// order; the base class holds the earlier list as RoutineCharacteristics. Only the two
        /// value constructors assign it.
        /// </summary>
        public readonly Sequence<ISqlRoutineCharacteristic> RoutineCharacteristics2;

        /// <summary>
        /// Hides the inherited constant. Constants bind by static type, so a read through
        /// SqlCreateProcedure still gets the base value.
        /// </summary>
        public new const string NodeName = "CreateProcedure";

        /// <summary>
        /// Taken from PgLanguageServices.InitToken in the static constructor, which makes that
        /// class initialize before any PgCreateProcedure exists.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as Serializer.Key. Serialized data keyed on it maps back to this class only
        /// while the value stays the same.
        /// </summary>
        private const long uniqueKey = 639276723798292173L;
        /// <summary>
        /// Null until Factory is first read, then cached.
        /// </summary>
        private static NodeFactory factory;

        static PgCreateProcedure()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Validating value constructor. MemberValidation sits in the argument list because nothing
        /// may run before the chained call; it returns true or throws, so procedureStart always
        /// passes through. The trailing 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCreateProcedure(SqlProcedureStart procedureStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Sequence<ISqlRoutineCharacteristic> routineCharacteristics, SqlRoutineBody routineBody, Sequence<ISqlRoutineCharacteristic> routineCharacteristics2)
            : this(MemberValidation(procedureStart, schemaQualifiedRoutineName, routineCharacteristics, routineBody, routineCharacteristics2) ? procedureStart : default, schemaQualifiedRoutineName, parameterList, routineCharacteristics, routineBody, routineCharacteristics2, 0)
        {
        }

        /// <summary>
        /// Unlike the function node, the body is required here and checked. The only unchecked
        /// member is the optional parameter list. The first null in the order ProcedureStart,
        /// SchemaQualifiedRoutineName, RoutineCharacteristics, RoutineBody, RoutineCharacteristics2
        /// is named. For example, with the body and the second list both null, the exception names
        /// RoutineBody.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlProcedureStart procedureStart, SqlName schemaQualifiedRoutineName, Sequence<ISqlRoutineCharacteristic> routineCharacteristics, SqlRoutineBody routineBody, Sequence<ISqlRoutineCharacteristic> routineCharacteristics2)
        {
            string fieldName =
                procedureStart == null ? "ProcedureStart" :
                schemaQualifiedRoutineName == null ? "SchemaQualifiedRoutineName" :
                routineCharacteristics == null ? "RoutineCharacteristics" :
                routineBody == null ? "RoutineBody" :
                routineCharacteristics2 == null ? "RoutineCharacteristics2" :
                null;
            if (fieldName != null)
            {
                // The member name becomes ParamName; Builder.BuildImpl catches
                // ArgumentNullException and converts it into a missing-member error.
                throw new ArgumentNullException(fieldName, "PgCreateProcedure must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// No null checks here. The int parameter only keeps this signature apart from the
        /// validated overload, and callers pass 0. Serializer.CreateObject uses it, so deserialized
        /// nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateProcedure(SqlProcedureStart procedureStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Sequence<ISqlRoutineCharacteristic> routineCharacteristics, SqlRoutineBody routineBody, Sequence<ISqlRoutineCharacteristic> routineCharacteristics2, int __filler)
            : base(procedureStart, schemaQualifiedRoutineName, parameterList, routineCharacteristics, routineBody, 0)
        {
            // Reading the static field ties construction to the type's static initialization, and
            // with it to PgLanguageServices'.
            _ = InitToken;
            RoutineCharacteristics2 = routineCharacteristics2;
        }

        /// <summary>
        /// Same validation-in-arguments step, also carrying a source location to the
        /// location-taking protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCreateProcedure(SqlProcedureStart procedureStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Sequence<ISqlRoutineCharacteristic> routineCharacteristics, SqlRoutineBody routineBody, Sequence<ISqlRoutineCharacteristic> routineCharacteristics2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(procedureStart, schemaQualifiedRoutineName, routineCharacteristics, routineBody, routineCharacteristics2) ? procedureStart : default, schemaQualifiedRoutineName, parameterList, routineCharacteristics, routineBody, routineCharacteristics2)
        {
        }

        /// <summary>
        /// No checks of its own; within this class it is reached only after MemberValidation in the
        /// internal overload above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateProcedure(ref LocationInfo locationInfo, SqlProcedureStart procedureStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Sequence<ISqlRoutineCharacteristic> routineCharacteristics, SqlRoutineBody routineBody, Sequence<ISqlRoutineCharacteristic> routineCharacteristics2)
            : base(ref locationInfo, procedureStart, schemaQualifiedRoutineName, parameterList, routineCharacteristics, routineBody)
        {
            _ = InitToken;
            RoutineCharacteristics2 = routineCharacteristics2;
        }

        /// <summary>
        /// Error node through the base; no member is assigned, so RoutineCharacteristics2 stays
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateProcedure(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node from raw text atoms, behind NodeFactory's text CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCreateProcedure(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location that always passes isError true; NodeFactory's location
        /// overload calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCreateProcedure(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Node from one PlainAtom; RoutineCharacteristics2 stays unassigned here too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateProcedure(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, so a node and its builder agree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.CreateProcedure;

        /// <summary>
        /// Index order is ProcedureStart, name, parameter list, first list, body, second list.
        /// WriteChildren, CreateObject, Copy and Replace follow the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ProcedureStart);
                case 1: return slot.Fill(SchemaQualifiedRoutineName);
                case 2: return ParameterList.Fill(ref slot);
                case 3: return RoutineCharacteristics.Fill(ref slot);
                // The body is a required node, so it fills the slot directly instead of through an
                // Option.
                case 4: return slot.Fill(RoutineBody);
                case 5: return RoutineCharacteristics2.Fill(ref slot);
                // Indexes outside 0 to 5 throw, so SlotCount must match the six cases.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the GetSlot case count. A new member needs a matching position in the
        /// serializer, Copy and Replace as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Built on first read and cached. The `new` hides the base factory so callers get this
        /// class's Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PgCreateProcedure, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Null arguments keep this node's values. For the nullable Option parameter list, passing
        /// an empty Option removes the list, while null leaves it. For example, Copy(routineBody:
        /// b) swaps only the body.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new PgCreateProcedure Copy(SqlProcedureStart procedureStart = null, SqlName schemaQualifiedRoutineName = null, Option<SqlParameterList>? parameterList = null, Sequence<ISqlRoutineCharacteristic> routineCharacteristics = null, SqlRoutineBody routineBody = null, Sequence<ISqlRoutineCharacteristic> routineCharacteristics2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Creates the copy through PgEmit.Instance.CreateCreateProcedure, the same call
            // Replace uses, then links it to this node through the token source.
            var copy = PgEmit.Instance.CreateCreateProcedure(procedureStart ?? ProcedureStart, schemaQualifiedRoutineName ?? SchemaQualifiedRoutineName, parameterList ?? ParameterList, routineCharacteristics ?? RoutineCharacteristics, routineBody ?? RoutineBody, routineCharacteristics2 ?? RoutineCharacteristics2);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to each member in slot order and returns what PgEmit builds.
            return PgEmit.Instance.CreateCreateProcedure(ctx.Apply(ProcedureStart), ctx.Apply(SchemaQualifiedRoutineName), ctx.Apply(ParameterList), ctx.Apply(RoutineCharacteristics), ctx.Apply(RoutineBody), ctx.Apply(RoutineCharacteristics2));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Supplies both error-node shapes and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgCreateProcedure, Builder>
        {
            protected override PgCreateProcedure CreateErrorNode(ref LocationInfo location) => new PgCreateProcedure(ref location);

            protected override PgCreateProcedure CreateErrorNode(Sequence<PlainAtom> text) => new PgCreateProcedure(text);

            public override Builder CreateBuilder(PgCreateProcedure node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCreateProcedure>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes in slot order. The body uses ctx.Write because it is required, and the two
            /// lists and the Option serialize themselves. CreateObject must read in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(PgCreateProcedure node, SerializerContext ctx)
            {
                ctx.Write(node.ProcedureStart);
                ctx.Write(node.SchemaQualifiedRoutineName);
                node.ParameterList.Serialize(ctx);
                node.RoutineCharacteristics.Serialize(ctx);
                ctx.Write(node.RoutineBody);
                node.RoutineCharacteristics2.Serialize(ctx);
            }

            protected override PgCreateProcedure CreateObject(SerializerContext ctx)
            {
                // Reads in WriteChildren order into the filler constructor, skipping
                // MemberValidation. A wrong item type fails at its cast.
                return new PgCreateProcedure((SqlProcedureStart)ctx.Read(), (SqlName)ctx.Read(), Option<SqlParameterList>.Read(ctx), Sequence<ISqlRoutineCharacteristic>.Read(ctx), (SqlRoutineBody)ctx.Read(), Sequence<ISqlRoutineCharacteristic>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node; BuildImpl turns it back into one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgCreateProcedure>
        {
            /// <summary>
            /// Member&lt;T&gt; holds either a value or an attached sub-builder. The two lists are
            /// plain fields with no builder form.
            /// </summary>
            private Member<SqlProcedureStart> procedureStart;
            private Member<SqlName> schemaQualifiedRoutineName;
            private Member<SqlRoutineBody> routineBody;
            private Member<SqlParameterList> parameterList;
            private Sequence<ISqlRoutineCharacteristic> routineCharacteristics;
            private Sequence<ISqlRoutineCharacteristic> routineCharacteristics2;

            /// <summary>
            /// With an origin, copies every member. The parameter list is copied only when present,
            /// so an absent one leaves its Member unset.
            /// </summary>
            public Builder(PgCreateProcedure origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    procedureStart.Value = origin.ProcedureStart;
                    schemaQualifiedRoutineName.Value = origin.SchemaQualifiedRoutineName;
                    routineBody.Value = origin.RoutineBody;
                    if (origin.ParameterList.HasValue) parameterList.Value = origin.ParameterList.Value;
                    routineCharacteristics = origin.RoutineCharacteristics;
                    routineCharacteristics2 = origin.RoutineCharacteristics2;
                }
            }

            public override int TypeId => PgConstants.CreateProcedure;

            public SqlProcedureStart ProcedureStart
            {
                get => this.procedureStart.Value;
                // Rejects null, so a required member can't be cleared through the property.
                set => this.procedureStart.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ProcedureStart value can't be null."), this);
            }

            public TBuilder GetProcedureStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlProcedureStart
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.procedureStart);
            }

            public void SetProcedureStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlProcedureStart
            {
                this.procedureStart.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by ref, so the proxy edits this builder's own
            /// field.
            /// </summary>
            public MemberProxy<SqlProcedureStart> GetProcedureStartSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.procedureStart);
            }

            public SqlName SchemaQualifiedRoutineName
            {
                get => this.schemaQualifiedRoutineName.Value;
                set => this.schemaQualifiedRoutineName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SchemaQualifiedRoutineName value can't be null."), this);
            }

            public TBuilder GetSchemaQualifiedRoutineNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.schemaQualifiedRoutineName);
            }

            public void SetSchemaQualifiedRoutineNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.schemaQualifiedRoutineName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSchemaQualifiedRoutineNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.schemaQualifiedRoutineName);
            }

            public SqlRoutineBody RoutineBody
            {
                get => this.routineBody.Value;
                // Null is rejected, as for the other required members, because MemberValidation
                // also requires a body.
                set => this.routineBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RoutineBody value can't be null."), this);
            }

            public TBuilder GetRoutineBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRoutineBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.routineBody);
            }

            public void SetRoutineBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRoutineBody
            {
                this.routineBody.SetBuilder(builder, this);
            }

            public MemberProxy<SqlRoutineBody> GetRoutineBodySlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.routineBody);
            }

            public SqlParameterList ParameterList
            {
                get => this.parameterList.Value;
                // Accepts null; the parameter list is optional and the Origin path wraps it with
                // Option.New.
                set => this.parameterList.SetValue(value, this);
            }

            public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParameterList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.parameterList);
            }

            public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList
            {
                this.parameterList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlParameterList> GetParameterListSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.parameterList);
            }

            public Sequence<ISqlRoutineCharacteristic> RoutineCharacteristics
            {
                get => this.routineCharacteristics;
                // Plain assignment and SetModified, with no null check. In the Origin path a null
                // falls back to the origin's list, because Copy treats null as keep.
                set { this.routineCharacteristics = value; SetModified(); }
            }

            public Sequence<ISqlRoutineCharacteristic> RoutineCharacteristics2
            {
                get => this.routineCharacteristics2;
                // Same rule as RoutineCharacteristics for null in the Origin path.
                set { this.routineCharacteristics2 = value; SetModified(); }
            }

            /// <summary>
            /// Uses Origin.Copy when built from a node, so untouched members carry over and the
            /// copy is tracked; otherwise creates a node through PgEmit.
            /// </summary>
            protected override PgCreateProcedure BuildImpl()
            {
                if (Origin != null)
                {
                    // The parameter list comes from its attached builder's Build when set, else
                    // from the stored value, and is wrapped with Option.New; the body comes from
                    // routineBody.GetValue.
                    return Origin.Copy(procedureStart.GetValue(), schemaQualifiedRoutineName.GetValue(), Option.New<SqlParameterList>(((parameterList.Builder as IBuilder<SqlParameterList>)?.Build() ?? parameterList.Value)), routineCharacteristics, routineBody.GetValue(), routineCharacteristics2, CopyTrackerToken);
                }
                try
                {
                    // Arguments go in the order start, name, body, parameter list, first list,
                    // second list, with the parameter list unwrapped.
                    return PgEmit.Instance.CreateProcedure(procedureStart.GetValue(), schemaQualifiedRoutineName.GetValue(), routineBody.GetValue(), ((parameterList.Builder as IBuilder<SqlParameterList>)?.Build() ?? parameterList.Value), routineCharacteristics, routineCharacteristics2);
                }
                catch (ArgumentNullException exception)
                {
                    // An ArgumentNullException from the creation call is passed to
                    // GetMissingMemberException, and the exception it returns is thrown instead.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
