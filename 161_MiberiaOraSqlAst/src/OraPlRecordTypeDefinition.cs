/*
 * Models an Oracle PL/SQL record type declaration, `TYPE name IS RECORD ( field, ... )`, as a
 * syntax tree node with seven ordered members. The internal constructors check that no member is
 * null, then chain to protected constructors that only assign fields. Separate constructors build
 * error nodes from a location or from raw text, and NodeFactory uses them. GetSlot, the Serializer
 * and Replace all walk the members in the same order. Copy, Replace and Builder produce new nodes
 * through OraEmit instead of changing this one, and Builder can change only TypeName and the field
 * sequence.
 */
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

using System.ComponentModel.Composition;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.Ora.Sql.Ast
{
    #region Slots
    /// <summary>
    /// Slots:
    /// <list type="bullet">
    ///     <item>
    ///         <term><see cref="OraPlTypeDefinition.Type"/></term>
    ///         <description>
    ///             Value: <see cref="OraKeyword"/>.<br />
    /// 
    /// Slot of the <c>TYPE</c> keyword.<br />
     /// 
    /// 
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <term><see cref="OraPlTypeDefinition.TypeName"/></term>
    ///         <description>
    ///             Value: <see cref="SqlName"/>.<br />
    /// 
    /// Slot of the type name.<br />
     /// 
    /// 
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <term><see cref="OraPlTypeDefinition.Is"/></term>
    ///         <description>
    ///             Value: <see cref="SqlKeyword"/>.<br />
    /// 
    /// Slot of the <c>IS</c> keyword.<br />
     /// 
    /// 
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <term>Record</term>
    ///         <description>
    ///             Value: <see cref="OraKeyword"/>.<br />
    /// 
    /// Slot of the <c>RECORD</c> keyword.<br />
     /// 
    /// 
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <term>Lpar</term>
    ///         <description>
    ///             Value: <see cref="SqlPunctuator"/>.<br />
    /// 
    /// Slot of the <c>(</c> punctuator.<br />
     /// 
    /// 
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <term>FieldDefinition</term>
    ///         <description>
    ///             Value: <see cref="Sequence{OraPlFieldDefinition,SqlComma}"/>.<br />
    /// 
    /// Sequence of field definitions.<br />
    /// is not nullable<para />
    /// Accepts nodes of type <see cref="OraPlFieldDefinition"/><br/>
    /// is not an extension<br />
    /// is not a marker
    /// 
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <term>Rpar</term>
    ///         <description>
    ///             Value: <see cref="SqlPunctuator"/>.<br />
    /// 
    /// Slot of the <c>)</c> punctuator.<br />
     /// 
    /// 
    ///         </description>
    ///     </item> 
    /// </list>
    /// </summary>
    #endregion

	[Miberia.Assessment.AssessmentMode.Attributes.Category("Statement", true, false)]
    [GrammarElement("RECORD VARIABLE DECLARATION", true, false)]

    public class OraPlRecordTypeDefinition : OraPlTypeDefinition
    {
        /// <summary>
        /// These four members follow the Type, TypeName and Is members held by the base class, and
        /// each is assigned once by a protected constructor.
        /// </summary>
        public readonly OraKeyword Record;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<OraPlFieldDefinition, SqlComma> FieldDefinition;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "PlRecordTypeDefinition";
        /// <summary>
        /// Filled on first access to Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// The check runs inside the this(...) argument list because a constructor initializer
        /// cannot run statements first. The ternary always passes type on, since MemberValidation
        /// either returns true or throws. The trailing 0 picks the overload that does no checking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlRecordTypeDefinition(OraKeyword type, SqlName typeName, SqlKeyword @is, OraKeyword record, SqlPunctuator lpar, Sequence<OraPlFieldDefinition, SqlComma> fieldDefinition, SqlPunctuator rpar)
            : this(MemberValidation(type, typeName, @is, record, lpar, fieldDefinition, rpar) ? type : null, typeName, @is, record, lpar, fieldDefinition, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword type, SqlName typeName, SqlKeyword @is, OraKeyword record, SqlPunctuator lpar, Sequence<OraPlFieldDefinition, SqlComma> fieldDefinition, SqlPunctuator rpar)
        {
            // Members are tested in slot order and only the first null one is reported; if both
            // Lpar and Rpar are null, the exception names "Lpar".
            var nullArgument =
            type is null ? "Type" :
            typeName is null ? "TypeName" :
            @is is null ? "Is" :
            record is null ? "Record" :
            lpar is null ? "Lpar" :
            fieldDefinition is null ? "FieldDefinition" :
            rpar is null ? "Rpar" :
             null;
            if (nullArgument is not null) throw new System.ArgumentNullException(nullArgument, "OraPlRecordTypeDefinition must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only keeps this signature apart from the checking internal
        /// constructor. Nothing is validated here, so callers such as the Serializer get a node
        /// with whatever members they pass.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlRecordTypeDefinition(OraKeyword type, SqlName typeName, SqlKeyword @is, OraKeyword record, SqlPunctuator lpar, Sequence<OraPlFieldDefinition, SqlComma> fieldDefinition, SqlPunctuator rpar, int __filler) : base(type, typeName, @is, 0)
        {
			Record = record;
			Lpar = lpar;
			FieldDefinition = fieldDefinition;
			Rpar = rpar;
        }
        /// <summary>
        /// Same null check as the constructor above, after which the location info is forwarded to
        /// the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlRecordTypeDefinition(OraKeyword type, SqlName typeName, SqlKeyword @is, OraKeyword record, SqlPunctuator lpar, Sequence<OraPlFieldDefinition, SqlComma> fieldDefinition, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(type, typeName, @is, record, lpar, fieldDefinition, rpar) ? type : null, typeName, @is, record, lpar, fieldDefinition, rpar)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraPlRecordTypeDefinition(ref LocationInfo locationInfo, OraKeyword type, SqlName typeName, SqlKeyword @is, OraKeyword record, SqlPunctuator lpar, Sequence<OraPlFieldDefinition, SqlComma> fieldDefinition, SqlPunctuator rpar)
            : base(ref locationInfo, type, typeName, @is)
        {
			Record = record;
			Lpar = lpar;
			FieldDefinition = fieldDefinition;
			Rpar = rpar;
        }
        /// <summary>
        /// Builds an error node that carries only location info; the record members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlRecordTypeDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw source text; NodeFactory uses it when a node cannot be parsed
        /// from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlRecordTypeDefinition(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Always passes true as the error flag, so every node built here is an error node at the
        /// given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlRecordTypeDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlRecordTypeDefinition(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Same constant as Builder.TypeId, so a node and its builder report one type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlRecordTypeDefinition;

        /// <summary>
        /// Slots 0 to 2 come from the base class and slots 3 to 6 from this class, in source order.
        /// Slot 5 fills itself because it is a comma-separated sequence rather than a single node.
        /// Any index outside 0 to 6 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Type);
                case 1: return slot.Fill(TypeName);
                case 2: return slot.Fill(Is);
                case 3: return slot.Fill(Record);
                case 4: return slot.Fill(Lpar);
                case 5: return FieldDefinition.Fill(ref slot);
                case 6: return slot.Fill(Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlRecordTypeDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723780578411L;
        /// <summary>
        /// A base-level copy that changes only the name; passing null for the fields keeps the
        /// current field list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override OraPlTypeDefinition CopyPlTypeDefinition(SqlName typeName, ICopyTrackerTokenSource trackerTokenSource)
            => Copy(typeName, null, trackerTokenSource);

        /// <summary>
        /// A null argument means "keep the current value", so a copy can never clear a member. The
        /// keywords and punctuators are always reused from this node, and the tracker source is
        /// applied only after the new node is created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlRecordTypeDefinition Copy(SqlName typeName = null, Sequence<OraPlFieldDefinition, SqlComma> fieldDefinition = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreatePlRecordTypeDefinition(Type, typeName ?? TypeName, Is, Record, Lpar, fieldDefinition ?? FieldDefinition, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the seven members goes through ctx.Apply in slot order before a new node is
            // emitted from the results.
            return OraEmit.Instance.CreatePlRecordTypeDefinition(ctx.Apply(Type), ctx.Apply(TypeName), ctx.Apply(Is), ctx.Apply(Record), ctx.Apply(Lpar), ctx.Apply(FieldDefinition), ctx.Apply(Rpar));
        }
        /// <summary>
        /// Gives the shared Factory the error-node constructors and creates a Builder for an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraPlRecordTypeDefinition, Builder>
        {
            protected override OraPlRecordTypeDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlRecordTypeDefinition(ref location);
            }

            protected override OraPlRecordTypeDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlRecordTypeDefinition(text);
            }
            public override Builder CreateBuilder(OraPlRecordTypeDefinition node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported under ISerializerDelegate so that it is found as one of the serializer
        /// delegates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlRecordTypeDefinition>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraPlRecordTypeDefinition node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, because members are
                // read back positionally.
                ctx.Write(node.Type); ctx.Write(node.TypeName); ctx.Write(node.Is); ctx.Write(node.Record); ctx.Write(node.Lpar); node.FieldDefinition.Serialize(ctx); ctx.Write(node.Rpar); 
            }
            protected override OraPlRecordTypeDefinition CreateObject(SerializerContext ctx)
            {
                // Uses the overload that does no checking, so members read as null are not
                // rejected here.
                return new OraPlRecordTypeDefinition((OraKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<OraPlFieldDefinition, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Only TypeName and the field sequence can be changed; every other member comes from the
        /// origin or from OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlRecordTypeDefinition>
        {
            /// <summary>
            /// Holds either a name value or a nested builder for it.
            /// </summary>
            Member<SqlName> typeName;
            Sequence<OraPlFieldDefinition, SqlComma> fieldDefinition;
            /// <summary>
            /// Created on demand from the current sequence; when it exists, BuildImpl uses its
            /// result instead of fieldDefinition.
            /// </summary>
            SequenceBuilder<OraPlFieldDefinition, SqlComma> fieldDefinitionBuilder;

            public Builder(OraPlRecordTypeDefinition origin = null) : base(origin)
            {
                // Seeding from the origin lets a build that changes nothing reproduce the same
                // name and fields.
                if(origin != null)
                {
                    typeName.Value = origin.TypeName;
                    fieldDefinition = origin.FieldDefinition;
                }
            }
            public override int TypeId => OraConstants.PlRecordTypeDefinition;
            public SqlName TypeName
            {
                get => typeName.Value;
                // Null is rejected here, so the only way to leave the name unset is to never
                // assign it.
                set => typeName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TypeName value can't be null."), this);
            }
            public TBuilder GetTypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref typeName);
            public void SetTypeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => typeName.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a ref to the typeName field, so the proxy reads and writes
            /// the builder's own member.
            /// </summary>
            public MemberProxy<SqlName> GetTypeNameSlot() => CreateMemberProxy(this, static b => ref b.typeName);
            public SequenceBuilder<OraPlFieldDefinition, SqlComma> FieldDefinitionBuilder => fieldDefinitionBuilder ?? (fieldDefinitionBuilder = CreateSequenceBuilder(fieldDefinition));
            public Sequence<OraPlFieldDefinition, SqlComma> FieldDefinition
            {
                get => fieldDefinition;
                // Dropping the sequence builder keeps an older builder's output from overriding
                // the newly assigned sequence at build time.
                set
                {
                    fieldDefinition = value;
                    SetModified();
                    fieldDefinitionBuilder = null;
                }
            }
            /// <summary>
            /// With an origin, Copy keeps the origin's keywords and punctuators and takes only the
            /// name, fields and tracker token from the builder. Without one, OraEmit supplies those
            /// members and receives the comments. An ArgumentNullException from an unset member is
            /// rethrown as the missing-member exception from GetMissingMemberException.
            /// </summary>
            protected override OraPlRecordTypeDefinition BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(typeName.GetValue(), fieldDefinitionBuilder?.Build() ?? fieldDefinition, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlRecordTypeDefinition(typeName.GetValue(), fieldDefinitionBuilder?.Build() ?? fieldDefinition, Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
