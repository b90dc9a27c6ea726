/*
 * Defines an immutable syntax-tree node made of a SetSession part, two keyword tokens and a
 * comma-separated list of session characteristics, along with the code that creates, copies,
 * serializes and edits it. The validating constructors reject any null member, while the
 * serializer rebuilds nodes through an unvalidated overload. GetSlot exposes the four members in a
 * fixed order to generic tree code, and Copy and Replace produce new nodes through SqlEmit. The
 * nested Builder lets callers edit the SetSession part and the characteristic list before
 * producing a node. The slot order, the serializer and the constructors all rely on the same
 * member order.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public class SqlSetSessionCharacteristics : SqlTransactionControlLanguage
    {
        /// <summary>
        /// The four members are readonly and are set once in a constructor. Slot indexes 0 to 3 and
        /// the serialized order follow this declaration order.
        /// </summary>
        public readonly SqlSetSession SetSession;
        public readonly SqlKeyword Characteristics;
        public readonly SqlKeyword Aas;
        /// <summary>
        /// Comma-separated characteristic list. It fills its slot through its own Fill and writes
        /// itself through its own Serialize instead of ctx.Write.
        /// </summary>
        public readonly Sequence<SqlSessionCharacteristic, SqlComma> SessionCharacteristics;
        public new const string NodeName = "SetSessionCharacteristics";

        /// <summary>
        /// Cached factory instance, created on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as this type's Serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723486035402L;

        #region Constructors

        /// <summary>
        /// Validating constructor. MemberValidation runs inside the argument list of the chained
        /// call, so a null member throws before the base constructor or any field assignment runs.
        /// When it returns it returns true, so setSession passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSetSessionCharacteristics(SqlSetSession setSession, SqlKeyword characteristics, SqlKeyword aas, Sequence<SqlSessionCharacteristic, SqlComma> sessionCharacteristics)
            : this(MemberValidation(setSession, characteristics, aas, sessionCharacteristics) ? setSession : null, characteristics, aas, sessionCharacteristics, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and reports only the first null one. For
        /// example, with setSession and characteristics present but aas and the list both null, the
        /// exception names Aas.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSetSession setSession, SqlKeyword characteristics, SqlKeyword aas, Sequence<SqlSessionCharacteristic, SqlComma> sessionCharacteristics)
        {
            var aNullArgument = setSession == null ? "SetSession" : characteristics == null ? "Characteristics" : aas == null ? "Aas" : sessionCharacteristics == null ? "SessionCharacteristics" : null;
            if (aNullArgument != null) 
                throw new ArgumentNullException(aNullArgument, "SqlSetSessionCharacteristics must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated constructor. The extra __filler argument only separates it from the
        /// validating overload that takes the same member parameters. The serializer calls it, so
        /// deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSetSessionCharacteristics(SqlSetSession setSession, SqlKeyword characteristics, SqlKeyword aas, Sequence<SqlSessionCharacteristic, SqlComma> sessionCharacteristics, int __filler)
        : base(0)
        {
            SetSession = setSession;
            Characteristics = characteristics;
            Aas = aas;
            SessionCharacteristics = sessionCharacteristics;
        }

        /// <summary>
        /// Runs the same validation as the first constructor but also records a source location. It
        /// delegates to the location overload below, which passes isError as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSetSessionCharacteristics(SqlSetSession setSession, SqlKeyword characteristics, SqlKeyword aas, Sequence<SqlSessionCharacteristic, SqlComma> sessionCharacteristics, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(setSession, characteristics, aas, sessionCharacteristics) ? setSession : null, characteristics, aas, sessionCharacteristics)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetSessionCharacteristics(ref LocationInfo locationInfo, SqlSetSession setSession, SqlKeyword characteristics, SqlKeyword aas, Sequence<SqlSessionCharacteristic, SqlComma> sessionCharacteristics): base(ref locationInfo, false)
        {
            SetSession = setSession;
            Characteristics = characteristics;
            Aas = aas;
            SessionCharacteristics = sessionCharacteristics;
        }

        /// <summary>
        /// Stores only the location and leaves all four members unset. The caller chooses isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSetSessionCharacteristics(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructors used by NodeFactory: this one keeps the raw text, and the next
        /// one keeps the location with isError set to true. The members are not assigned in either
        /// case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSetSessionCharacteristics(Sequence<PlainAtom> text): base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlSetSessionCharacteristics(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlSetSessionCharacteristics(PlainAtom node): base(node) { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.SetSessionCharacteristics;

        /// <summary>
        /// Maps slot indexes to members for generic tree walking: 0 is SetSession, 1 is
        /// Characteristics, 2 is Aas and 3 is the characteristic list. Any other index throws
        /// ArgumentException, so SlotCount must stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(SetSession);
                case 1: return slot.Fill(Characteristics);
                case 2: return slot.Fill(Aas);
                case 3: return SessionCharacteristics.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created lazily on the first read, then served from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlSetSessionCharacteristics, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only SetSession and the characteristic list can be swapped; Characteristics and Aas are
        /// always taken from this node. A null argument means "keep the current member", so this
        /// method cannot clear a member. For example, Copy(sessionCharacteristics: list) yields a
        /// node with this node's SetSession and keywords plus the new list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSetSessionCharacteristics Copy(SqlSetSession setSession = null, Sequence<SqlSessionCharacteristic, SqlComma> sessionCharacteristics = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateSetSessionCharacteristics(
                            setSession ?? SetSession,
                            Characteristics,
                            Aas,
                            sessionCharacteristics ?? SessionCharacteristics);
            // Records the new node as a copy of this one through the token source, which may be
            // the default null.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Unlike Copy, this passes every member, the two keywords included, through the replacer
        /// context before building the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateSetSessionCharacteristics(
                            ctx.Apply(SetSession),
                            ctx.Apply(Characteristics),
                            ctx.Apply(Aas),
                            ctx.Apply(SessionCharacteristics));
        }
        
        /// <summary>
        /// Supplies error nodes and builders for this node type to the shared Factory base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlSetSessionCharacteristics, Builder>
        {
            protected override SqlSetSessionCharacteristics CreateErrorNode(ref LocationInfo location) { return new SqlSetSessionCharacteristics(ref location); }
            protected override SqlSetSessionCharacteristics CreateErrorNode(Sequence<PlainAtom> text) { return new SqlSetSessionCharacteristics(text); }
            public override Builder CreateBuilder(SqlSetSessionCharacteristics node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that the serialization layer can
        /// discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSetSessionCharacteristics>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes SetSession, Characteristics, Aas and then the list. CreateObject reads them
            /// back in this same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlSetSessionCharacteristics node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.SetSession);
                ctx.Write(node.Characteristics);
                ctx.Write(node.Aas);
                node.SessionCharacteristics.Serialize(ctx);
            }

            protected override SqlSetSessionCharacteristics CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads in the order WriteChildren wrote and uses the __filler overload, so no
                // null validation happens on the way in.
                return new SqlSetSessionCharacteristics(
                            (SqlSetSession) ctx.Read(),
                            (SqlKeyword) ctx.Read(),
                            (SqlKeyword) ctx.Read(),
                            Sequence<SqlSessionCharacteristic, SqlComma>.Read(ctx),
                            __filler: 0);
            }
        }

        /// <summary>
        /// Mutable builder. Only SetSession and the characteristic list can be edited; the two
        /// keywords come from the origin node when there is one, or from the emitter otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlSetSessionCharacteristics>
        {
            /// <summary>
            /// With an origin, the builder starts from that node's SetSession value and
            /// characteristic list. Without one, nothing is copied.
            /// </summary>
            public Builder(SqlSetSessionCharacteristics origin = null) : base(origin)
            {
                if (origin != null) {
                    setSession.Value = origin.SetSession;
                    sessionCharacteristics = origin.SessionCharacteristics;
                }
            }

            public override int TypeId => SqlConstants.SetSessionCharacteristics;

			/// <summary>
			/// Holds either a plain SetSession value or a nested builder for it. BuildImpl prefers
			/// the nested builder's output.
			/// </summary>
			Member<SqlSetSession> setSession;
			/// <summary>
			/// The setter throws ArgumentNullException on null, so this property cannot clear the
			/// member. It hands this builder to SetValue along with the value.
			/// </summary>
			public SqlSetSession SetSession {
				get { return setSession.Value; }
				set { setSession.SetValue(value ?? throw new System.ArgumentNullException("value", "SetSession value can't be null."), this); }
			}
			/// <summary>
			/// Gets (and lazily creates) a builder over this node's SetSession member.
			/// If a previous builder already exists for the member, it's returned, and the given factory will not be used.
			/// Use `SetSetSessionBuilder` if you wish to replace the previous builder.
			/// </summary>
			/// <param name="factory">The factory used to get the specific builder. Might not be used.</param>
            public TBuilder GetSetSessionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlSetSession where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref setSession);
            /// <summary>
            /// Sets the builder this node's Setsession member.
            /// </summary>
            public void SetSetSessionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlSetSession
                => setSession.SetBuilder(builder, this);
            /// <summary>Gets a `MemberAccess` that allows accessing and changing an actual slot on the original node the builder was created with, bypassing the builder.</summary>
           public MemberProxy<SqlSetSession> GetSetSessionSlot() => CreateMemberProxy(this, static (node) => ref node.setSession);
			
			
            /// <summary>
            /// Created on first access from the current list, then cached until
            /// SessionCharacteristics is assigned.
            /// </summary>
            SequenceBuilder<SqlSessionCharacteristic, SqlComma> sessionCharacteristicsBuilder;
            public SequenceBuilder<SqlSessionCharacteristic, SqlComma> SessionCharacteristicsBuilder => sessionCharacteristicsBuilder ?? (sessionCharacteristicsBuilder = CreateSequenceBuilder(sessionCharacteristics));

            public Sequence<SqlSessionCharacteristic, SqlComma> SessionCharacteristics { 
                get => sessionCharacteristics; 
                // Assigning a list marks the builder as modified and drops any cached sequence
                // builder. After that, edits made through a previously obtained
                // SessionCharacteristicsBuilder no longer reach the built node.
                set{ 
                    sessionCharacteristics = value;
                    SetModified();
                    // Clearing the cached builder makes BuildImpl use the assigned list instead of
                    // building from the old one.
                    sessionCharacteristicsBuilder = null;
            }}

            Sequence<SqlSessionCharacteristic, SqlComma> sessionCharacteristics;

            /// <summary>
            /// For each editable member, the nested builder's result takes precedence over the
            /// stored value.
            /// </summary>
            protected override SqlSetSessionCharacteristics BuildImpl()
            {
                // With an origin, the result is a Copy of that node. It keeps the origin's
                // Characteristics and Aas and passes along the copy tracker token.
                if (Origin != null) {
                    return Origin.Copy(
                                setSession.Builder?.Build() ?? setSession.Value,
                                sessionCharacteristicsBuilder?.Build() ?? sessionCharacteristics,
                                CopyTrackerToken);
                }
                // Without an origin, the emitter receives only the two editable members and the
                // collected comments. Any ArgumentNullException it throws is replaced by the
                // exception GetMissingMemberException produces.
                try {
                    return SqlEmit.Instance.SetSessionCharacteristics(
                                setSession.Builder?.Build() ?? setSession.Value,
                                sessionCharacteristicsBuilder?.Build() ?? sessionCharacteristics,
                                Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
