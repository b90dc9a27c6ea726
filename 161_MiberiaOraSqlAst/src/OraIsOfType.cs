/*
 * Represents an Oracle `IS OF TYPE` test as an immutable AST node with eight members: optional
 * ELEMENT and TYPE keywords, the required IS, OF, ONLY keywords, parentheses and a data type.
 * Members are exposed to the generic tree machinery by slot index, and the serializer writes and
 * reads them in that same slot order. Copy and Replace both rebuild through OraEmit rather than
 * mutating. The nested Builder holds pending edits, as tri-state flags for the optional keywords
 * and a member for the data type, and turns them into a Copy of its origin or a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Class to represent: IS OF TYPE
    /// </summary>
    /// <remarks>
    /// <code>
    /// Expression: IS OF TYPE
    /// 
    ///   : Element? Is Of Type? Lpar_Required DataType Rpar_Required
    /// </code>
    /// </remarks>
    [GrammarElement("IS OF TYPE / IS NOT OF TYPE")]
    [Category("Operator")]
    public class OraIsOfType : OraCompound
    {
        /// <summary>
        /// Returns true or throws, so that constructors can call it inside their `: this(...)`
        /// argument list before delegating. Only the six required members are checked, and the
        /// first null in declaration order names the exception; with Of and Rpar both null it
        /// reports "Of". Element and Type are Option values and are never checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @is,
            SqlKeyword of,
            SqlPunctuator lpar,
            SqlKeyword only,
            SqlDataType dataType,
            SqlPunctuator rpar) {
        
            string param =
              @is == null ? "Is" :
            (of == null ? "Of" :
            (lpar == null ? "Lpar" :
            (only == null ? "Only" :
            (dataType == null ? "DataType" :
            (rpar == null ? "Rpar" :
            null)))));
            if (param != null) {
                throw new ArgumentNullException(param,
                    "OraIsOfType must not contain null members.");
            }
            return true;
        }

        #region Node Info

        public readonly Option<SqlKeyword> Element;
        public readonly SqlKeyword Is;
        public readonly SqlKeyword Of;
        public readonly Option<SqlKeyword> Type;
        public readonly SqlPunctuator Lpar;
        public readonly SqlKeyword Only;
        public readonly SqlDataType DataType;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Defines the NodeName property of OraIsOfType
        /// </summary>
        public const string NodeName = "IsOfType";

        /// <summary>
        /// Validating entry point. The ternary always passes `element` through, because
        /// MemberValidation either returns true or throws first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIsOfType(Option<SqlKeyword> element, SqlKeyword @is, SqlKeyword of, Option<SqlKeyword> type, SqlPunctuator lpar, SqlKeyword only, SqlDataType dataType, SqlPunctuator rpar) : this(MemberValidation(@is, of, lpar, only, dataType, rpar) ? element : default, @is, of, type, lpar, only, dataType, rpar, 0) { }

        /// <summary>
        /// Validating overload that also records source location. It delegates to the protected
        /// location constructor, which marks the node as not in error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIsOfType(Option<SqlKeyword> element, SqlKeyword @is, SqlKeyword of, Option<SqlKeyword> type, SqlPunctuator lpar, SqlKeyword only, SqlDataType dataType, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@is, of, lpar, only, dataType, rpar) ? element : default, @is, of, type, lpar, only, dataType, rpar) { }

        /// <summary>
        /// The unused `__filler` only separates this unvalidated overload from the internal one
        /// with the same members. The serializer's CreateObject calls it, so deserialized nodes
        /// bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIsOfType(
            Option<SqlKeyword> element,
            SqlKeyword @is,
            SqlKeyword of,
            Option<SqlKeyword> type,
            SqlPunctuator lpar,
            SqlKeyword only,
            SqlDataType dataType,
            SqlPunctuator rpar,
            int __filler)
          : base(0) {
            this.Element = element;
            this.Is = @is;
            this.Of = of;
            this.Type = type;
            this.Lpar = lpar;
            this.Only = only;
            this.DataType = dataType;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraIsOfType(
            ref LocationInfo locationInfo,
            Option<SqlKeyword> element,
            SqlKeyword @is,
            SqlKeyword of,
            Option<SqlKeyword> type,
            SqlPunctuator lpar,
            SqlKeyword only,
            SqlDataType dataType,
            SqlPunctuator rpar)
          : base(ref locationInfo, false) {
            this.Element = element;
            this.Is = @is;
            this.Of = of;
            this.Type = type;
            this.Lpar = lpar;
            this.Only = only;
            this.DataType = dataType;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves; the internal location-only
        /// constructor below always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIsOfType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw atoms, used by the factory when text could not be parsed into
        /// members; all member fields stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIsOfType(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraIsOfType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }


        [ExcludeFromCodeCoverage]
        protected OraIsOfType(PlainAtom node)
            : base(node) { }

        /// <summary>
        /// Type id shared with Builder.TypeId, so both sides report the same kind of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.IsOfType;
            }
        }

        /// <summary>
        /// Slot order must match SlotCount, WriteChildren and CreateObject: Element 0, Is 1, Of 2,
        /// Type 3, Lpar 4, Only 5, DataType 6, Rpar 7. Optional members fill through Option.Fill;
        /// required ones go through slot.Fill. Index 8 or any negative index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return this.Element.Fill(ref slot);
                case 1: return slot.Fill(this.Is);
                case 2: return slot.Fill(this.Of);
                case 3: return this.Type.Fill(ref slot);
                case 4: return slot.Fill(this.Lpar);
                case 5: return slot.Fill(this.Only);
                case 6: return slot.Fill(this.DataType);
                case 7: return slot.Fill(this.Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Cached on first access of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraIsOfType, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Supplies the error-node constructors and builder creation to the generic factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraIsOfType, Builder>
        {
            protected override OraIsOfType CreateErrorNode(
                ref LocationInfo location)
            {
                return new OraIsOfType(ref location);
            }

            protected override OraIsOfType CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new OraIsOfType(text);
            }

            public override Builder CreateBuilder(OraIsOfType node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Copies the current OraIsOfType.
        /// </summary>
        /// <returns>A new OraIsOfType equivalent to the current one.</returns>
        [ExcludeFromCodeCoverage]
        public OraIsOfType Copy(
            bool? element = null,
            bool? type = null,
            SqlDataType dataType = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // Each bool? argument is tri-state: null keeps the current optional keyword, true
            // inserts a fresh ELEMENT or TYPE keyword, and false empties it. For example,
            // Copy(type: false) drops TYPE and keeps ELEMENT as it was. IS, OF, ONLY and the
            // parentheses are always reused from this node, while a null dataType keeps the
            // current one.
            var newNode = OraEmit.Instance.CreateIsOfType(
                element.HasValue
                    ? (element.Value
                        ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Element
                        : Option.Empty)
                    : this.Element,
                this.Is,
                this.Of,
                type.HasValue
                    ? (type.Value
                        ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Type
                        : Option.Empty)
                    : this.Type,
                this.Lpar,
                this.Only,
                dataType ?? this.DataType,
                this.Rpar);
            // Runs after the new node exists, so the copy is linked to this node through the
            // optional token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every member, optional ones included, through the replacer context in slot
            // order and emits a new node from the results.
            return
              OraEmit.Instance.CreateIsOfType(
                ctx.Apply(this.Element),
            ctx.Apply(this.Is),
            ctx.Apply(this.Of),
            ctx.Apply(this.Type),
            ctx.Apply(this.Lpar),
            ctx.Apply(this.Only),
                ctx.Apply(this.DataType),
                ctx.Apply(this.Rpar)
);
        }


        /// <summary>
        /// The unique key of OraIsOfType
        /// </summary>
        private const long uniqueKey = 639276723780190060L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; its Key ties serialized data to this
        /// node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<OraIsOfType>
        {
            public override long Key { get { return OraIsOfType.uniqueKey; } }

            protected override void WriteChildren(OraIsOfType node,
                SerializerContext ctx)
            {
                node.Element.Serialize(ctx);
                ctx.Write(node.Is);
                ctx.Write(node.Of);
                node.Type.Serialize(ctx);
                ctx.Write(node.Lpar);
                ctx.Write(node.Only);
                ctx.Write(node.DataType);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads members in exactly the order WriteChildren wrote them and uses the filler
            /// constructor, so no null validation runs here.
            /// </summary>
            protected override OraIsOfType CreateObject(SerializerContext ctx)
            {
                var result = new OraIsOfType(
                    Option<SqlKeyword>.Read(ctx),
                (SqlKeyword) ctx.Read(), 
                (SqlKeyword) ctx.Read(), 
                Option<SqlKeyword>.Read(ctx),
                (SqlPunctuator) ctx.Read(), 
                (SqlKeyword) ctx.Read(), 
                (SqlDataType) ctx.Read(), 
                (SqlPunctuator) ctx.Read(),
                0);
                return result;
            }

        }
        #endregion

        #region Builder Details

        /// <summary>
        /// Build an OraIsOfType object with changes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIsOfType>
        {
            ///
            /// Create a new <see cref="Builder"/>.
            /// 
            /// @param origin The originating target.Null to create a new object.
            /// 
            public Builder(OraIsOfType origin = null)
              : base(origin)
            {
                // Seeds the flags only when the origin has the keyword, leaving them null
                // otherwise. A null flag in Copy then keeps the origin's empty Option, so an
                // untouched builder reproduces the origin.
                if (origin != null) {
                    if (origin.Element.HasValue)
                        this.element = origin.Element.HasValue;
                    if (origin.Type.HasValue)
                        this.type = origin.Type.HasValue;
                    this.dataType.Value = origin.DataType;
                }
            }

            ///
            /// <inhettype />
            /// 
            public override int TypeId
            {
                get { return OraConstants.IsOfType; }
            }


            private bool? element;
            public bool? Element
            {
                get { return this.element; }
                set
                {
                    this.element = value;
                    this.SetModified();
                }
            }
            private bool? type;
            public bool? Type
            {
                get { return this.type; }
                set
                {
                    this.type = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// Held as a Member so it can carry either a finished SqlDataType or a nested builder,
            /// as used by the three accessors below.
            /// </summary>
            private Member<SqlDataType> dataType;
            public SqlDataType DataType
            {
                get { return this.dataType.Value; }
                set
                {
                    // Null is rejected here, so through this setter the member can only be
                    // replaced, never cleared.
                    this.dataType.SetValue(value
                      ?? throw new ArgumentNullException("value",
                        "DataType value can't be null."),
                      this); ;
                }
            }

            /// <summary>
            /// Returns a builder for the data type of the requested node type, created through the
            /// given factory and stored in the dataType member.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlDataType
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.dataType);
            }
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : SqlDataType
            {
                this.dataType.SetBuilder((IAstBuilder<SqlDataType>)builder, this);
            }
            public MemberProxy<SqlDataType> GetDataTypeSlot()
            {
                // Proxy gives by-ref access to the dataType field so generic code can read or
                // replace the member.
                return CreateMemberProxy<Builder, SqlDataType>(this, m => ref m.dataType);
            }



            /// <summary>
            /// With an origin, pending edits go through Copy, so null flags and an unset data type
            /// keep the origin's values. Without an origin, the node is emitted from the data type,
            /// the two flags and the builder's comments. A missing data type surfaces as
            /// ArgumentNullException, which is rethrown as a missing-member error.
            /// </summary>
            protected override OraIsOfType BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                      element: element,
                      type: type,
                      dataType: dataType.GetValue(),
                      trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.IsOfType(
                      this.dataType.GetValue(),element:element,type:type,this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }

}
