/*
 * Represents a Snowflake OBJECT data type in the syntax tree: a required OBJECT keyword and an
 * optional parameter list of typed fields. The public constructors reject a null keyword, and
 * GetSlot exposes the two members in the order keyword, then fields. Copy and Replace always
 * return new nodes emitted through SfEmit. The Serializer writes and reads the members in that
 * same order. The nested Builder either copies an origin node with new fields or asks SfEmit for a
 * fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast {
    
    public class SfObjectType : SfDataType { // JSON OBJECT data type

        #region Members 

        /// <summary>
        /// Required member: the public constructors reject null here, and Copy always reuses it, so
        /// only Replace can change it.
        /// </summary>
        public readonly SqlKeyword Object; // OBJECT type declaration
        public readonly Option<SqlParameterList> Fields; // optional params/fields for strong typed object

        public new const string NodeName = "ObjectType";

        private static NodeFactory factory;

        #endregion
        
        #region Getters and Setters

        public override System.Collections.Generic.IEnumerable<string> Names {
            get {
                yield return String.Empty;
            }
        }
        public override string GetName(NameFormat format)
        {
            // The name is the keyword's Kind rendered by EnumValues.ToText; the format argument
            // does not affect the result.
            return EnumValues.ToText(Object.Kind);
        }
        #endregion

        #region internal constructors

        [ExcludeFromCodeCoverage]
        internal SfObjectType(
            SqlKeyword @object,
            Option<SqlParameterList> fields)
            : this(MemberValidation(@object) ? @object : null,
                fields,
                0)
        { }

        /// <summary>
        /// Returns true or throws, so the check can run inside the constructor-chain arguments; a
        /// null keyword raises ArgumentNullException naming Object before any member is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @object)
        {
            string paramName = (@object == null ? "Object" : null);
            if (paramName != null)
                throw new ArgumentNullException(paramName,
                    "SfObjectType must not contain null members.");
            return true;

        }

        /// <summary>
        /// The trailing int only distinguishes this overload; it performs no null check, so direct
        /// callers such as the Serializer skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfObjectType(
            SqlKeyword @object,
            Option<SqlParameterList> fields, int __filler)
            : base(0)
        {

            Object = @object;
            Fields = fields;
        }


        /// <summary>
        /// Runs the null check, then passes the location on to the base with the error flag set to
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfObjectType(
            SqlKeyword @object,
            Option<SqlParameterList> fields,
            ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(@object) ? @object : null,
                fields)
        { }

        [ExcludeFromCodeCoverage]
        protected SfObjectType(
            ref LocationInfo locationInfo,
            SqlKeyword @object,
            Option<SqlParameterList> fields )
            : base(ref locationInfo, false)
        {

            Object = @object;
            Fields = fields;
        }

        /// <summary>
        /// Leaves both members unassigned; the flag decides whether the base treats this as an
        /// error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfObjectType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text; neither member is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfObjectType(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a source location; neither member is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfObjectType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SfObjectType(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region AstType

        /// <summary>
        /// <see cref="Zenletia.Common.AST.Ast.AstType" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return SfConstants.ObjectType; }
        }

        #endregion

        #region IList implementation

        /// <summary>
        /// <see cref="Zenletia.Common.AST.Compound.GetSlot(int, ref Slot)" />
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
           // Index 0 is the keyword and index 1 the optional field list, matching SlotCount,
           // Replace, Copy and the Serializer; any other index throws ArgumentException.
           switch (index) {
                case 0 : return slot.Fill(Object as Atom);
                case 1 : return Fields.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// <see cref="Zenletia.Common.AST.Ast.SlotCount" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            // Must equal the number of cases handled in GetSlot.
            get { return 2; }
        }
#endregion

        #region Factory property

        [ExcludeFromCodeCoverage]
        public static Factory<SfObjectType, SfObjectType.Builder> Factory {
            // Created on first access and reused on every later access.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// <see cref="Zenletia.Common.AST.Ast.Copy" />
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfObjectType Copy(
            Option<SqlParameterList>? fields = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null keeps the current Fields; any other value replaces them, so passing an
            // empty option removes the list. The keyword always carries over.
            var ret = SfEmit.Instance.CreateObjectType(
                Object,
                fields != null ? fields.Value : Fields);
            // Links the new node to this one as a copy, through the optional tracker source.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// <see cref="Zenletia.Common.AST.Compound.Replace(ReplacerContext)"/>
        /// </summary>
        /// 
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both members go through the context in slot order, and a new node is emitted from
            // the results even when nothing changed.
            var ret = ctx.Apply(Object);
            var res1 = ctx.Apply(Fields);

            return SfEmit.Instance.CreateObjectType(ret, 
                res1);
        }

#endregion

        #region Serialization

        /// <summary>
        /// Supplies error nodes made from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfObjectType, Builder> {
            protected override SfObjectType CreateErrorNode(ref LocationInfo location) {
                return new SfObjectType(ref location);
            }

            protected override SfObjectType CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfObjectType(text);
            }

            public override Builder CreateBuilder(SfObjectType node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Identifies the serialized form of this node type; the Serializer reports it through Key.
        /// </summary>
        const long uniqueKey = 639276724022686883L;

        /// <summary>
        /// The Export attribute lets composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfObjectType> {
            public override long Key {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(
                SfObjectType node,
                SerializerContext ctx) {
                // Must stay in the same order as the reads in CreateObject: keyword first, then
                // the optional fields.
                ctx.Write(node.Object);
                node.Fields.Serialize(ctx);
            }

            protected override SfObjectType CreateObject(SerializerContext ctx) {
                // Rebuilds through the filler constructor, which does not run the null-keyword
                // check.
                return new SfObjectType(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlParameterList>.Read(ctx),
                    0);
            }
        }
#endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfObjectType> {
            /// <summary>
            /// Holds either a finished parameter list or a nested builder, and BuildImpl uses the
            /// builder when one is set.
            /// </summary>
            Member<SqlParameterList> fields;

            // Fields params
            public SqlParameterList Fields {
                get { return fields.Value; }
                set { fields.SetValue(value, this); }
            }

            public TBuilder GetFieldsBuilder<TNode,
                TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParameterList
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Gets or creates a nested builder for the fields through the given factory and
                // stores it in fields.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlParameterList, TNode, TBuilder>(factory, ref fields);
            }

            /// <summary>
            /// Shortcut that uses the standard SqlParameterList factory.
            /// </summary>
            public SqlParameterList.Builder GetFieldsBuilder() {
                return GetFieldsBuilder(SqlParameterList.Factory);
            }

            public void SetFieldsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlParameterList {
                fields.SetBuilder((IAstBuilder<SqlParameterList>)builder, this);
            }

            public MemberProxy<SqlParameterList> GetFieldsSlot() {
                // Hands out fields by reference, so a caller can read or replace the slot
                // directly.
                return CreateMemberProxy(
                    this,
                    m => ref m.fields);
            }

            /// <summary>
            /// Copies the origin's field list when it has one; otherwise the member stays unset.
            /// </summary>
            public Builder(SfObjectType origin = null)
                : base(origin) {
                if (origin != null) {
                    if (origin.Fields.HasValue) {
                        fields.Value = origin.Fields.Value;
                    }
                }
            }

            public override int TypeId {
                get { return SfConstants.ObjectType; }
            }

            /// <summary>
            /// With an origin, the fields are always wrapped in Option.New and passed to Copy, so
            /// the builder's value replaces the origin's rather than being kept through a null
            /// argument. Without an origin, SfEmit.ObjectType receives only the fields and
            /// comments, with no keyword argument.
            /// </summary>
            protected override SfObjectType BuildImpl() {
                var fieldsAlias = fields.Builder;
                if (Origin != null) {
                    return Origin.Copy(
                        fields: Option.New(fieldsAlias == null ? fields.Value : fieldsAlias.Build()),
                        trackerTokenSource: CopyTrackerToken);
                }

                try {
                    return SfEmit.Instance.ObjectType(
                        fields: fieldsAlias == null ? fields.Value : fieldsAlias.Build(),
                        comments: Comments);
                }
                catch (ArgumentNullException x) {
                    // SfEmit signals a missing required member with ArgumentNullException, which
                    // is rethrown here as the builder's missing-member exception.
                    throw GetMissingMemberException(x);
                }
            }
        }
#endregion
    } // SfObjectType
} // namespace
