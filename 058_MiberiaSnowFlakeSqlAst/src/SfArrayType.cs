/*
 * Represents a Snowflake ARRAY data type in the syntax tree: the ARRAY keyword, plus an optional
 * element type written between parentheses. The public constructors reject a null keyword. GetSlot
 * exposes the four members to generic tree code in a fixed order: keyword, left parenthesis, inner
 * type, right parenthesis. Copy and Replace never change a node; they build a new one through
 * SfEmit. The Serializer writes and reads the same four members in that order. The nested Builder
 * gathers optional changes and turns them either into a Copy of an origin node or into a fresh
 * node from SfEmit.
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
    
    public class SfArrayType : SfDataType { // SnowFlake-specific data types

        #region Members 

        /// <summary>
        /// Required member: the public constructors reject null here, and Copy always reuses it, so
        /// only Replace can put a different keyword in a new node.
        /// </summary>
        public readonly SqlKeyword Array; // ARRAY
        public readonly Option<SqlPunctuator> Lpar; // ( Snowflake-specific syntax
        public readonly Option<SqlDataType> InnerType; // optional - used for type-specific array 
        public readonly Option<SqlPunctuator> Rpar; // ) Snowflake-specific syntax

        public new const string NodeName = "ArrayType";

        private static NodeFactory factory;

        #endregion
        
        #region Getters and Setters

        public override SqlType Value => SqlType.Array;
        public override System.Collections.Generic.IEnumerable<string> Names {
            get {
                yield return String.Empty;
            }
        }
        public override string GetName(NameFormat format)
        {
            // The name is the keyword's Kind rendered by EnumValues.ToText, so the format argument
            // has no effect on the result.
            return EnumValues.ToText(Array.Kind);
        }
        #endregion

        #region internal constructors

        [ExcludeFromCodeCoverage]
        internal SfArrayType(
            SqlKeyword array,
            Option<SqlPunctuator> lpar,
            Option<SqlDataType> innerType,
            Option<SqlPunctuator> rpar)
            : this(MemberValidation(array) ? array : null,
                lpar,
                innerType,
                rpar,
                0)
        { }

        /// <summary>
        /// Returns true or throws, which lets it sit inside a constructor-chain argument list where
        /// statements are not allowed; a null keyword raises ArgumentNullException naming Array
        /// before the chained or base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword array)
        {
            string paramName = (array == null ? "Array" : null);
            if (paramName != null)
                throw new ArgumentNullException(paramName,
                    "SfArrayType must not contain null members.");
            return true;

        }

        /// <summary>
        /// The trailing int only gives this overload its own signature; it performs no null check
        /// of its own, so callers that use it directly skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfArrayType(
            SqlKeyword array,
            Option<SqlPunctuator> lpar,
            Option<SqlDataType> innerType,
            Option<SqlPunctuator> rpar, int __filler)
            : base(0)
        {

            Array = array;
            Lpar = lpar;
            InnerType = innerType;
            Rpar = rpar;
        }


        /// <summary>
        /// Runs the same null check as the constructor above, then passes the source location on to
        /// the base with the error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfArrayType(
            SqlKeyword array,
            Option<SqlPunctuator> lpar,
            Option<SqlDataType> innerType,
            Option<SqlPunctuator> rpar,
            ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(array) ? array : null,
                lpar,
                innerType,
                rpar)
        { }

        [ExcludeFromCodeCoverage]
        protected SfArrayType(
            ref LocationInfo locationInfo,
            SqlKeyword array,
            Option<SqlPunctuator> lpar,
            Option<SqlDataType> innerType,
            Option<SqlPunctuator> rpar )
            : base(ref locationInfo, false)
        {

            Array = array;
            Lpar = lpar;
            InnerType = innerType;
            Rpar = rpar;
        }

        /// <summary>
        /// Leaves all four members unassigned; the flag tells the base whether this is an error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfArrayType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text; none of the members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfArrayType(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a source location; the members stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfArrayType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SfArrayType(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region AstType

        /// <summary>
        /// <see cref="Zenletia.Common.AST.Ast.AstType" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return SfConstants.ArrayType; }
        }

        #endregion

        #region IList implementation

        /// <summary>
        /// <see cref="Zenletia.Common.AST.Compound.GetSlot(int, ref Slot)" />
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
           // Indexes follow declaration order, and they must stay in step with SlotCount, Replace,
           // Copy and the Serializer; any index other than 0 to 3 throws ArgumentException.
           switch (index) {
                // The keyword fills the slot directly, while each optional member delegates to its
                // Option's own Fill.
                case 0 : return slot.Fill(Array as Atom);
                case 1 : return Lpar.Fill(ref slot);
                case 2 : return InnerType.Fill(ref slot);
                case 3 : return Rpar.Fill(ref slot);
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
            get { return 4; }
        }
#endregion

        #region Factory property

        [ExcludeFromCodeCoverage]
        public static Factory<SfArrayType, SfArrayType.Builder> Factory {
            // Created on first access and reused on every later access.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// <see cref="Zenletia.Common.AST.Ast.Copy" />
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfArrayType Copy(
            bool? lpar = null,
            Option<SqlDataType>? innerType = null,
            bool? rpar = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. For the parentheses, true inserts the
            // standard Lpar or Rpar punctuator and false leaves the option empty. A non-null
            // innerType replaces the member with the given option, even an empty one. For example,
            // Copy(lpar: false, rpar: false) on ARRAY(INT) keeps INT and drops both punctuators.
            var ret = SfEmit.Instance.CreateArrayType(
                Array,
                lpar != null ? (lpar == true ? 
                    (Option<SqlPunctuator>)(SqlPunctuator) Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty) : Lpar,
                innerType != null ? innerType.Value : InnerType,
                rpar != null ? (rpar == true ? 
                    (Option<SqlPunctuator>)(SqlPunctuator) Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty) : Rpar);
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
            // Each member goes through the context in slot order, and a new node is always emitted
            // from the results, even if nothing changed.
            var ret = ctx.Apply(Array);
            var res1 = ctx.Apply(Lpar);
            var res2 = ctx.Apply(InnerType);
            var res3 = ctx.Apply(Rpar);

            return SfEmit.Instance.CreateArrayType(ret, 
                res1,
                res2,
                res3);
        }

#endregion

        #region Serialization

        /// <summary>
        /// Supplies error nodes made from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfArrayType, Builder> {
            protected override SfArrayType CreateErrorNode(ref LocationInfo location) {
                return new SfArrayType(ref location);
            }

            protected override SfArrayType CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfArrayType(text);
            }

            public override Builder CreateBuilder(SfArrayType node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Identifies the serialized form of this node type; the Serializer reports it through Key.
        /// </summary>
        const long uniqueKey = 639276724022685812L;

        /// <summary>
        /// The Export attribute lets composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfArrayType> {
            public override long Key {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(
                SfArrayType node,
                SerializerContext ctx) {
                // The write order must match the read order in CreateObject: keyword, Lpar,
                // InnerType, Rpar.
                ctx.Write(node.Array);
                node.Lpar.Serialize(ctx);
                node.InnerType.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override SfArrayType CreateObject(SerializerContext ctx) {
                // Goes through the filler constructor, so a stored node is rebuilt without the
                // null-keyword check.
                return new SfArrayType(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    Option<SqlDataType>.Read(ctx),
                    Option<SqlPunctuator>.Read(ctx),
                    0);
            }
        }
#endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfArrayType> {
            /// <summary>
            /// Null means "keep the origin's value" when building from an origin; true adds the
            /// punctuator and false removes it.
            /// </summary>
            bool? lpar;

            /// <summary>
            /// Holds either a finished inner type or a nested builder, and BuildImpl uses the
            /// builder when one is set.
            /// </summary>
            Member<SqlDataType> innerType;

            public Miberia.AnsiSql.AST.SqlDataType InnerType {
                get { return innerType.Value; }
                set { innerType.SetValue(value, this); }
            }

            public TBuilder GetInnerTypeBuilder<TNode,
                TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Gets or creates a nested builder for the inner type through the given factory
                // and stores it in innerType.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref innerType);
            }

            public void SetInnerTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType {
                innerType.SetBuilder((IAstBuilder<SqlDataType>)builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlDataType>
                GetInnerTypeSlot() {
                // Hands out innerType by reference, so a caller can read or replace the slot
                // without going through the property.
                return CreateMemberProxy(
                    this,
                    m => ref m.innerType);
            }

            /// <summary>
            /// When seeded from a node, each parenthesis that is present becomes true and a present
            /// inner type is copied in. Absent parentheses stay null, so a Copy without further
            /// changes keeps them absent.
            /// </summary>
            public Builder(SfArrayType origin = null)
                : base(origin) {
                if (origin != null) {
                    if (origin.Lpar.HasValue) {
                        lpar = origin.Lpar.HasValue;
                    }

                    if (origin.InnerType.HasValue) {
                        innerType.Value = origin.InnerType.Value;
                    }

                    if (origin.Rpar.HasValue) {
                        rpar = origin.Rpar.HasValue;
                    }
                }
            }

            public override int TypeId {
                get { return SfConstants.ArrayType; }
            }

            public bool? Lpar {
                get { return lpar; }
                set {
                    lpar = value;
                    // Marks the builder modified on every assignment, even if the value is
                    // unchanged.
                    SetModified();
                }
            }

            bool? rpar;

            public bool? Rpar {
                get { return rpar; }
                set {
                    rpar = value;
                    SetModified();
                }
            }

            protected override SfArrayType BuildImpl() {
                // With an origin, the result is a Copy in which null flags keep the origin's
                // parentheses and the inner type is wrapped in Option.New. Without an origin,
                // SfEmit builds a new node that also carries the builder's comments.
                var innerTypeAlias = innerType.Builder;
                if (Origin != null) {
                    return Origin.Copy(
                        lpar: lpar,
                        innerType: Option.New(innerTypeAlias == null ? innerType.Value : innerTypeAlias.Build()),
                        rpar: rpar,
                        trackerTokenSource: CopyTrackerToken);
                }

                try {
                    return SfEmit.Instance.ArrayType(
                        lpar: lpar,
                        innerType: innerTypeAlias == null ? innerType.Value : innerTypeAlias.Build(),
                        rpar: rpar,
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
    } // SfArrayType
} // namespace
