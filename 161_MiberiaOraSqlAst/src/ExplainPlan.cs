using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Oracle `EXPLAIN PLAN [plan_characteristic] FOR statement` explain
    /// statement; the `[Complement]` component carries the optional `SET
    /// STATEMENT_ID = 'x'` / `INTO plan_table` characteristics specific to
    /// Oracle's explain plan syntax.
    /// </summary>
    public class OraExplainPlan : SqlExplain, IOraAst
    {
        /// <summary>
        /// Plan is declared to follow Explain. This matches slot 1 following slot 0 in GetSlot and
        /// in the serializer.
        /// </summary>
        [AfterAttribute("Explain")]
        public readonly OraKeyword Plan;

        /// <summary>
        /// Complement sits between Plan and For, in slot 2, and may be an empty sequence but never
        /// null on a validated node.
        /// </summary>
        [AfterAttribute("Plan")]
        public readonly Sequence<IOraExplainPlanCharacteristic> Complement;

        /// <summary>
        /// For is the last keyword, and it precedes Statement, which is held by the base class.
        /// </summary>
        [AfterAttribute("Complement")]
        public readonly SqlKeyword For;

        public new const string NodeName = "ExplainPlan";

        /// <summary>
        /// It is set once in the static constructor from OraLanguageServices.InitToken. Each
        /// instance constructor reads it.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// This is the per-type identifier written into the serialization stream. It must stay
        /// stable and distinct from every other node's key, or stored streams will resolve to the
        /// wrong type.
        /// </summary>
        private const long uniqueKey = 639276723779724280L;

        public ElementKind GetElementKind()
        {
            return ElementKind.ExplainPlan;
        }

        public string CodeUnitCategory => "OTHER";

        /// <summary>
        /// Construye un nuevo <see cref="OraExplainPlan"/> validando
        /// que ningún miembro requerido sea nulo.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        internal OraExplainPlan(SqlKeyword explain, OraKeyword plan, Sequence<IOraExplainPlanCharacteristic> complement, SqlKeyword @for, ISqlStatement statement)
            : this(MemberValidation(explain, plan, complement, @for, statement) ? explain : null, plan, complement, @for, statement, 0)
        {}
#pragma warning restore

        /// <summary>
        /// Valida que ninguno de los miembros provistos sea nulo.
        /// </summary>
        /// <param name="explain">El miembro `explain` del nodo</param>
        /// <param name="plan">El miembro `plan` del nodo</param>
        /// <param name="complement">El miembro `complement` del nodo</param>
        /// <param name="@for">El miembro `for` del nodo</param>
        /// <param name="statement">El miembro `statement` del nodo</param>
        /// <returns>Siempre `true`, ya que la validación lanza si encuentra un miembro nulo</returns>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword explain, OraKeyword plan, Sequence<IOraExplainPlanCharacteristic> complement, SqlKeyword @for, ISqlStatement statement)
        {
            // Members are checked in slot order and only the first null one is named. For example,
            // with both plan and @for null, the exception names Plan.
            var exception = explain == null ? nameof(Explain)
                                            : plan == null ? nameof(Plan)
                                                           : complement == null ? nameof(Complement)
                                                                                : @for == null ? nameof(For)
                                                                                               : statement == null ? nameof(Statement) : null;
            if (exception != null)
            {
#pragma warning disable
                throw new ArgumentNullException(exception, $"{nameof(OraExplainPlan)} must not contain null members.");
#pragma warning restore
            }

            // Reaching this point means every member is non-null. The bool result only lets the
            // check run inside the constructor initializer before the chained constructor
            // executes.
            return true;
        }
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraExplainPlan"/> sin validación de
        /// valores nulos; el `__filler` distingue la sobrecarga interna.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected OraExplainPlan(SqlKeyword explain, OraKeyword plan, Sequence<IOraExplainPlanCharacteristic> complement, SqlKeyword @for, ISqlStatement statement, int __filler)
            : base(explain, statement, 0)
        {
            // Reading the static field here ties every construction path to the static
            // initialization from OraLanguageServices.
            _ = InitToken;
            Plan = plan;
            Complement = complement;
            For = @for;
        }
#pragma warning restore

        /// <summary>
        /// Construye un nuevo <see cref="OraExplainPlan"/> con una ubicación fuente explícita.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        internal OraExplainPlan(SqlKeyword explain, OraKeyword plan, Sequence<IOraExplainPlanCharacteristic> complement, SqlKeyword @for, ISqlStatement statement, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(explain, plan, complement, @for, statement) ? explain : null, plan, complement, @for, statement)
        {}
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraExplainPlan"/> con una ubicación fuente explícita.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected OraExplainPlan(ref LocationInfo locationInfo, SqlKeyword explain, OraKeyword plan, Sequence<IOraExplainPlanCharacteristic> complement, SqlKeyword @for, ISqlStatement statement)
            : base(ref locationInfo, explain, statement)
        {
            _ = InitToken;
            Plan = plan;
            Complement = complement;
            For = @for;
        }
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraExplainPlan"/> candidato a uno de error sin contenido.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected OraExplainPlan(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraExplainPlan"/> como nodo error a partir de una secuencia de átomos.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected internal OraExplainPlan(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraExplainPlan"/> como nodo error a partir de una ubicación fuente.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected internal OraExplainPlan(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraExplainPlan"/> como nodo error equivalente a un átomo plano terminal.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected OraExplainPlan(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
#pragma warning restore

        /// <summary>
        /// Identificador de tipo asignado al nodo (ver `OraConstants.ExplainPlan`).
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must match the TypeId reported by Builder, so that built and parsed nodes carry
                // the same type.
                return OraConstants.ExplainPlan;
            }
        }
#pragma warning restore

        /// <summary>
        /// Devuelve el hijo posicional por slot, respetando el orden declarado gramaticalmente.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Explain);

                case 1:
                    return slot.Fill(Plan);

                case 2:
                    // Complement fills the slot itself because it is a sequence rather than a
                    // single child node.
                    return Complement.Fill(ref slot);

                case 3:
                    return slot.Fill(For);

                case 4:
                    return slot.Fill(Statement);

                default:
                    // Valid indexes are 0 through SlotCount - 1, which is 0 to 4 here.
                    throw new ArgumentException("Index out of bounds");
            }
        }
#pragma warning restore

        /// <summary>
        /// Número total de slots posicionales en el nodo.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases handled in GetSlot: Explain, Plan, Complement,
                // For and Statement.
                return 5;
            }
        }
#pragma warning restore

#pragma warning disable
        [ExcludeFromCodeCoverage]
        public static Factory<OraExplainPlan, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }
#pragma warning restore

        /// <summary>
        /// Crea una copia del nodo reemplazando los miembros provistos y registra la copia.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        public OraExplainPlan Copy(Sequence<IOraExplainPlanCharacteristic> complement = null, ISqlStatement statement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current member", so Copy can never clear Complement
            // or Statement. The keyword members are always carried over unchanged.
            var copy = OraEmit.Instance.CreateExplainPlan(Explain, Plan, complement ?? Complement, For, statement ?? Statement);
            // The copy is registered against this node, using the supplied token source when one
            // is given.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
#pragma warning restore

        /// <summary>
        /// Reconstruye el nodo aplicando el reemplazador a cada uno de sus hijos.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, the keywords included, goes through the replacer in slot order, and a
            // new node is emitted from the results.
            return OraEmit.Instance.CreateExplainPlan(ctx.Apply<SqlKeyword>(Explain), ctx.Apply<OraKeyword>(Plan), ctx.Apply<IOraExplainPlanCharacteristic>(Complement), ctx.Apply<SqlKeyword>(For), ctx.Apply<ISqlStatement>(Statement));
        }
#pragma warning restore

        /// <summary>
        /// Servicios de lenguaje asociados al nodo.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }
#pragma warning restore

        static OraExplainPlan()
        {
            // Runs before any instance is created, so InitToken is assigned before any constructor
            // reads it.
            InitToken = OraLanguageServices.InitToken;
        }

#pragma warning disable
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraExplainPlan, Builder>
        {
            /// <summary>
            /// Construye un nodo error tomando como referencia una ubicación fuente.
            /// </summary>
#pragma warning disable
            protected override OraExplainPlan CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes built from a location go through the constructor that marks the node
                // as an error.
                return new OraExplainPlan(ref location);
            }
#pragma warning restore

            /// <summary>
            /// Construye un nodo error como átomo plano a partir de una secuencia de átomos.
            /// </summary>
#pragma warning disable
            protected override OraExplainPlan CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraExplainPlan(text);
            }
#pragma warning restore

            /// <summary>
            /// Crea un builder a partir de un nodo existente para habilitar su modificación sin mutar el original.
            /// </summary>
#pragma warning disable
            public override Builder CreateBuilder(OraExplainPlan node)
            {
                return new Builder(node);
            }
#pragma warning restore

#pragma warning disable
            public NodeFactory()
            {}
#pragma warning restore
        }
#pragma warning restore

        /// <summary>
        /// Serializador del nodo; escribe y reconstruye sus hijos slot por slot.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraExplainPlan>
        {
            /// <summary>
            /// Clave única por tipo usada para identificar el nodo en el flujo de serialización.
            /// </summary>
#pragma warning disable
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
#pragma warning restore

            /// <summary>
            /// Escribe cada hijo del nodo en orden slot, para que el deserializador pueda reconstruirlo igual.
            /// </summary>
#pragma warning disable
            protected override void WriteChildren(OraExplainPlan node, SerializerContext ctx)
            {
                // This write order is the stream format that CreateObject reads back, and it
                // matches the GetSlot order. Reordering, adding or removing a write here needs the
                // same change in CreateObject, or older streams will read wrongly.
                ctx.Write(node.Explain);
                ctx.Write(node.Plan);
                // Complement is written through the sequence's own Serialize rather than
                // ctx.Write, so CreateObject must read it back with Sequence.Read at the same
                // position.
                node.Complement.Serialize(ctx);
                ctx.Write(node.For);
                ctx.Write(node.Statement);
            }
#pragma warning restore

            /// <summary>
            /// Reconstruye el nodo leyendo sus hijos del flujo y delegando a su constructor interno.
            /// </summary>
#pragma warning disable
            protected override OraExplainPlan CreateObject(SerializerContext ctx)
            {
                // Reads the children in exactly the order WriteChildren wrote them: Explain, Plan,
                // the Complement sequence, For, then Statement. The trailing 0 selects the
                // non-validating constructor, so a stream holding a null member is not rejected
                // here.
                return new OraExplainPlan((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), Sequence<IOraExplainPlanCharacteristic>.Read(ctx), (SqlKeyword)ctx.Read(), (ISqlStatement)ctx.Read(), 0);
            }
#pragma warning restore

#pragma warning disable
            public Serializer()
            {}
#pragma warning restore
        }
#pragma warning restore

        /// <summary>
        /// Builder asociado a <see cref="OraExplainPlan"/> para construirlo o mutarlo incrementalmente.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraExplainPlan>
        {
            /// <summary>
            /// Identificador de tipo asignado al nodo construido por este builder.
            /// </summary>
#pragma warning disable
            public override int TypeId
            {
                get
                {
                    // Kept equal to AstType of the node being built.
                    return OraConstants.ExplainPlan;
                }
            }
#pragma warning restore

            /// <summary>
            /// Builder hijo para el miembro `complement` del nodo.
            /// </summary>
#pragma warning disable
            public SequenceBuilder<IOraExplainPlanCharacteristic> ComplementBuilder
            {
                get
                {
                    // The child builder is created lazily from the current complement value. It is
                    // then reused until Complement is assigned again.
                    return complementBuilder ?? (complementBuilder = CreateSequenceBuilder(complement));
                }
            }
#pragma warning restore

            /// <summary>
            /// Valor del miembro `complement`.
            /// </summary>
#pragma warning disable
            public Sequence<IOraExplainPlanCharacteristic> Complement
            {
                get
                {
                    return complement;
                }

                set
                {
                    // Assigning a new sequence drops any child builder built from the previous
                    // one. Otherwise BuildImpl would prefer the stale builder's output over this
                    // value.
                    complement = value;
                    SetModified();
                    complementBuilder = null;
                }
            }
#pragma warning restore

            /// <summary>
            /// Valor del miembro `statement`.
            /// </summary>
#pragma warning disable
            public ISqlStatement Statement
            {
                get
                {
                    return statement.Value;
                }

                set
                {
                    // The builder refuses null here, even though Statement can be left unset by
                    // never assigning it. An unset Statement then fails at build time instead.
                    statement.SetValue((value ?? throw new ArgumentNullException(nameof(value), "Statement value can't be null.")), this);
                }
            }
#pragma warning restore

            /// <summary>
            /// Obtiene (o crea) un builder hijo del miembro `Statement`.
            /// </summary>
#pragma warning disable
            public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref statement);
            }
#pragma warning restore

            /// <summary>
            /// Asigna un builder hijo para el miembro `Statement`.
            /// </summary>
#pragma warning disable
            public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlStatement
            {
                statement.SetBuilder(builder, this);
            }
#pragma warning restore

            /// <summary>
            /// Expone un slot accesor para leer o escribir el miembro `Statement` de forma administrada.
            /// </summary>
#pragma warning disable
            public MemberProxy<ISqlStatement> GetStatementSlot()
            {
                return CreateMemberProxy<Builder, ISqlStatement>(this, builder => ref builder.statement);
            }
#pragma warning restore

            /// <summary>
            /// Inicializa una instancia de <see cref="OraExplainPlan.Builder"/>, opcionalmente a partir de un nodo existente.
            /// </summary>
#pragma warning disable
            public Builder(OraExplainPlan origin = null)
                : base(origin)
            {
                // Only the replaceable members are taken from the origin. The keyword members stay
                // on Origin and are reused by Copy.
                if (origin != null)
                {
                    complement = origin.Complement;
                    statement.Value = origin.Statement;
                }
            }
#pragma warning restore

            /// <summary>
            /// Construye el nodo en base al estado actual del builder, copiándolo si existe un origen o materializándolo por emit.
            /// </summary>
#pragma warning disable
            protected override OraExplainPlan BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the node is rebuilt through Copy. Explain, Plan and For
                    // always come from the origin, because the builder holds no state for them. A
                    // pending complementBuilder takes precedence over the plain complement field.
                    return Origin.Copy(complement: complementBuilder?.Build() ?? complement, statement: statement.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only statement, complement and comments are supplied,
                        // so the keywords come from OraEmit. A null statement surfaces here as
                        // ArgumentNullException.
                        return OraEmit.Instance.ExplainPlan(statement: statement.GetValue(), complement: complementBuilder?.Build() ?? complement, comments: Comments);
                    }
                    catch (ArgumentNullException ae)
                    {
                        // Turns the emitter's null-argument failure into the builder's
                        // missing-member error, so callers see which member was never set.
                        throw GetMissingMemberException(ae);
                    }
                }
            }
#pragma warning restore

            private Sequence<IOraExplainPlanCharacteristic> complement;
            private SequenceBuilder<IOraExplainPlanCharacteristic> complementBuilder;
            private Member<ISqlStatement> statement;
        }
#pragma warning restore
        /// <summary>
        /// This is the backing field for the lazily created Factory.
        /// </summary>
        private static OraExplainPlan.NodeFactory factory;
    }

    /// <summary>
    /// Oracle `INTO table_name` clause carried inside the explain plan's
    /// characteristic list.
    /// </summary>
    public class OraInto : OraCompound, IOraExplainPlanCharacteristic
    {
        public readonly SqlKeyword Into;
        public readonly SqlName TableName;
        public new const string NodeName = "Into";

        /// <summary>
        /// This is the serialization identifier for OraInto. The same stability and uniqueness
        /// rules apply as for OraExplainPlan's key.
        /// </summary>
        private const long uniqueKey = 639276723779726463L;

        /// <summary>
        /// Construye un nuevo <see cref="OraInto"/> validando
        /// que ningún miembro requerido sea nulo.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        internal OraInto(SqlKeyword into, SqlName tableName)
            : this(MemberValidation(into, tableName) ? into : null, tableName, 0)
        {}
#pragma warning restore

        /// <summary>
        /// Valida que ninguno de los miembros provistos sea nulo.
        /// </summary>
        /// <param name="into">Miembro requerido <see cref="Into"/>.</param>
        /// <param name="tableName">Miembro requerido <see cref="TableName"/>.</param>
        /// <returns>`true` cuando todos los miembros requeridos son válidos; lanza una excepción en caso contrario.</returns>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword into, SqlName tableName)
        {
            // Checks run in slot order, so a null into is reported before a null tableName.
            var exception = into == null ? NodeName
                                                           : tableName == null ? nameof(TableName) : null;
            if (exception != null)
            {
#pragma warning disable
                throw new ArgumentNullException(exception, $"{nameof(OraInto)} must not contain null members.");
#pragma warning restore
            }

            // Reaching this point means both members are non-null. The result only lets the check
            // run inside the constructor initializer.
            return true;
        }
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraInto"/> sin validación de
        /// valores nulos; el `__filler` distingue la sobrecarga interna.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected OraInto(SqlKeyword into, SqlName tableName, int __filler)
            : base(0)
        {
            Into = into;
            TableName = tableName;
        }
#pragma warning restore

        /// <summary>
        /// Construye un nuevo <see cref="OraInto"/> con una ubicación fuente explícita.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        internal OraInto(SqlKeyword into, SqlName tableName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(into, tableName) ? into : null, tableName)
        {}
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraInto"/> con una ubicación fuente explícita.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected OraInto(ref LocationInfo locationInfo, SqlKeyword into, SqlName tableName)
            : base(ref locationInfo, false)
        {
            Into = into;
            TableName = tableName;
        }
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraInto"/> candidato a uno de error sin contenido.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected OraInto(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraInto"/> como nodo error a partir de una secuencia de átomos.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected internal OraInto(Sequence<PlainAtom> text)
            : base(text)
        {}
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraInto"/> como nodo error a partir de una ubicación fuente.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected internal OraInto(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}
#pragma warning restore

        /// <summary>
        /// Construye un <see cref="OraInto"/> como nodo error equivalente a un átomo plano terminal.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected OraInto(PlainAtom node)
            : base(node)
        {}
#pragma warning restore

        /// <summary>
        /// Identificador de tipo asignado al nodo (ver `OraConstants.Into`).
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.Into;
            }
        }
#pragma warning restore

        /// <summary>
        /// Devuelve el hijo posicional por slot, respetando el orden declarado gramaticalmente.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the INTO keyword and slot 1 is the table name. Any other index throws.
            if (index == 0)
            {
                return slot.Fill(Into);
            }
            else if (index == 1)
            {
                return slot.Fill(TableName);
            }
            else
            {
                throw new ArgumentException("Index out of bounds");
            }
        }
#pragma warning restore

        /// <summary>
        /// Número total de slots posicionales en el nodo.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the two indexes handled in GetSlot.
                return 2;
            }
        }
#pragma warning restore

#pragma warning disable
        [ExcludeFromCodeCoverage]
        public static Factory<OraInto, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
#pragma warning restore

        /// <summary>
        /// Crea una copia del nodo reemplazando los miembros provistos y registra la copia.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        public OraInto Copy(SqlName tableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null tableName keeps the current one. The Into keyword is always reused.
            var copy = OraEmit.Instance.CreateInto(Into, tableName ?? TableName);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
#pragma warning restore

        /// <summary>
        /// Reconstruye el nodo aplicando el reemplazador a cada uno de sus hijos.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer, the keyword included.
            return OraEmit.Instance.CreateInto(ctx.Apply<SqlKeyword>(Into), ctx.Apply<SqlName>(TableName));
        }
#pragma warning restore

#pragma warning disable
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraInto, Builder>
        {
            /// <summary>
            /// Construye un nodo error tomando como referencia una ubicación fuente.
            /// </summary>
#pragma warning disable
            protected override OraInto CreateErrorNode(ref LocationInfo location)
            {
                return new OraInto(ref location);
            }
#pragma warning restore

            /// <summary>
            /// Construye un nodo error como átomo plano a partir de una secuencia de átomos.
            /// </summary>
#pragma warning disable
            protected override OraInto CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInto(text);
            }
#pragma warning restore

            /// <summary>
            /// Crea un builder a partir de un nodo existente para habilitar su modificación sin mutar el original.
            /// </summary>
#pragma warning disable
            public override Builder CreateBuilder(OraInto node)
            {
                return new Builder(node);
            }
#pragma warning restore

#pragma warning disable
            public NodeFactory()
            {}
#pragma warning restore
        }
#pragma warning restore

        /// <summary>
        /// Serializador del nodo; escribe y reconstruye sus hijos slot por slot.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraInto>
        {
            /// <summary>
            /// Clave única por tipo usada para identificar el nodo en el flujo de serialización.
            /// </summary>
#pragma warning disable
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
#pragma warning restore

            /// <summary>
            /// Escribe cada hijo del nodo en orden slot, para que el deserializador pueda reconstruirlo igual.
            /// </summary>
#pragma warning disable
            protected override void WriteChildren(OraInto node, SerializerContext ctx)
            {
                // The stream order is Into, then TableName. CreateObject reads them back in that
                // same order.
                ctx.Write(node.Into);
                ctx.Write(node.TableName);
            }
#pragma warning restore

            /// <summary>
            /// Reconstruye el nodo leyendo sus hijos del flujo y delegando a su constructor interno.
            /// </summary>
#pragma warning disable
            protected override OraInto CreateObject(SerializerContext ctx)
            {
                // The trailing 0 picks the non-validating constructor, so deserialized members are
                // not null-checked here.
                return new OraInto((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
#pragma warning restore

#pragma warning disable
            public Serializer()
            {}
#pragma warning restore
        }
#pragma warning restore

        /// <summary>
        /// Builder asociado a <see cref="OraInto"/> para construirlo o mutarlo incrementalmente.
        /// </summary>
#pragma warning disable
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraInto>
        {
            /// <summary>
            /// Identificador de tipo asignado al nodo construido por este builder.
            /// </summary>
#pragma warning disable
            public override int TypeId
            {
                get
                {
                    return OraConstants.Into;
                }
            }
#pragma warning restore

            /// <summary>
            /// Valor del miembro `tableName`.
            /// </summary>
#pragma warning disable
            public SqlName TableName
            {
                get
                {
                    return tableName.Value;
                }

                set
                {
                    // A null table name is rejected on assignment. Never assigning it leaves the
                    // member unset until build.
                    tableName.SetValue((value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null.")), this);
                }
            }
#pragma warning restore

            /// <summary>
            /// Obtiene (o crea) un builder hijo del miembro `TableName`.
            /// </summary>
#pragma warning disable
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref tableName);
            }
#pragma warning restore

            /// <summary>
            /// Asigna un builder hijo para el miembro `TableName`.
            /// </summary>
#pragma warning disable
            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                tableName.SetBuilder(builder, this);
            }
#pragma warning restore

            /// <summary>
            /// Expone un slot accesor para leer o escribir el miembro `TableName` de forma administrada.
            /// </summary>
#pragma warning disable
            public MemberProxy<SqlName> GetTableNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.tableName);
            }
#pragma warning restore

            /// <summary>
            /// Inicializa una instancia de <see cref="OraInto.Builder"/>, opcionalmente a partir de un nodo existente.
            /// </summary>
#pragma warning disable
            public Builder(OraInto origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only TableName is taken from the origin. Into stays on Origin and is reused
                    // by Copy.
                    tableName.Value = origin.TableName;
                }
            }
#pragma warning restore

            /// <summary>
            /// Construye el nodo en base al estado actual del builder, copiándolo si existe un origen o materializándolo por emit.
            /// </summary>
#pragma warning disable
            protected override OraInto BuildImpl()
            {
                if (Origin != null)
                {
                    // The copy keeps the origin's Into keyword and uses the builder's current
                    // table name.
                    return Origin.Copy(tableName: tableName.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, the Into keyword comes from OraEmit. An unset table name
                        // surfaces here as ArgumentNullException.
                        return OraEmit.Instance.Into(tableName: tableName.GetValue(), comments: Comments);
                    }
                    catch (ArgumentNullException ae)
                    {
                        // Reports the null argument as a missing builder member.
                        throw GetMissingMemberException(ae);
                    }
                }
            }
#pragma warning restore

            private Member<SqlName> tableName;
        }
#pragma warning restore
        /// <summary>
        /// This is the backing field for the lazily created Factory.
        /// </summary>
        private static OraInto.NodeFactory factory;
    }
}
