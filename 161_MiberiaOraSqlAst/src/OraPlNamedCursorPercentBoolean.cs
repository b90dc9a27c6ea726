using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The Bypass node for Oracle PL named cursor % attribute without RETURN____ TYPE (BOOLEAN) - ISOPEN | FOUND | NOTFOUND.
    /// </summary>
    /// <remarks>
    /// Grammar (NAMED CURSOR.ATTRIBUTE without RETURN TYPE(BOOLEAN):
    ///    (%) [ISOPEN | FOUND | NOTFOUND]
    ///
    /// BNF:
    ///        | atributeOpenAndFoundNotFound
    ///                (S) atributeOpenAndFoundNotFound := percent oraSqlPercentKeyword
    /// </remarks>
    /// 
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Statement"), Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("NAMED CURSOR ATTRIBUTE")]
    public class OraPlNamedCursorPercentBoolean : SqlExpr, IOraAst {
        #region Children declaration

        /// <summary>
        /// Get the <see cref="SqlName"/> aka NamedCursor that represents the name of the cursor.        
        public readonly SqlName NamedCursor;

        /// <summary>
        /// Get the <see cref="SqlPunctuator"/> aka Percent that represents the % symbol between name cursor and attribute.
        public readonly SqlPunctuator Percent;

        /// <summary>
        /// Get the <see cref="OraSqlPercentKeyword"/> aka Keyword that represents the attribute of the cursor.
        public readonly OraSqlPercentKeyword Keyword;


        #endregion

        /// <summary>
        /// The name of this node.
        /// </summary>
        public const string NodeName = "PlNamedCursorPercentBoolean";

        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// The factory is created lazily on first access and then cached. Nothing guards the
        /// check-then-assign against concurrent first use.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The serializer Key identifies this node type in serialized data. Changing the value
        /// makes data written earlier unreadable as this node.
        /// </summary>
        private const long uniqueKey = 639276723780378429L;

        static OraPlNamedCursorPercentBoolean()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        #region Precedence

        /// <summary>
        /// Primary precedence treats the whole cursor attribute expression as one atom when it sits
        /// inside a larger expression.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;

        #endregion Precedence

        #region Constructor

        /// <summary>
        /// Creates a new <see cref="OraPlNamedCursorPercentBoolean"/> node.
        /// </summary>
        /// 
        /// <param name="namedCursor">
        /// The <see cref="SqlName"/> that represents the name of the cursor. Cannot be null.
        /// </param>
        /// <param name="percent">
        /// The <see cref="SqlPunctuator"/> that represents the % symbol . Cannot be null.
        /// </param>
        /// <param name="keyword">
        /// The <see cref="OraSqlPercentKeyword"/> that represents the cursor attribute. Cannot be null.
        /// </param>
        /// 
        /// <exception cref="ArgumentNullException">
        /// Thrown when any of the parameters is null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal OraPlNamedCursorPercentBoolean(SqlName namedCursor, SqlPunctuator percent, OraSqlPercentKeyword keyword)
            : this(MemberValidation(namedCursor, percent, keyword) ? namedCursor : null, percent, keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName namedCursor, SqlPunctuator percent, OraSqlPercentKeyword keyword)
        {
            // MemberValidation checks the children in declaration order and reports only the first
            // null one, so a node missing both the cursor name and the keyword reports NamedCursor
            // alone.
            string argumentName =
            namedCursor == null ? nameof(NamedCursor) :
            percent == null ? nameof(Percent) :
            keyword == null ? nameof(Keyword) :
            null;

            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, $"{nameof(OraPlNamedCursorPercentBoolean)} must not contain null members.");
            }

            // The method either throws or returns true. It returns bool only so the public
            // constructor can run it inside its this(...) initializer, before any field is
            // assigned.
            return true;
        }

        /// <summary>
        /// Creates a new <see cref="OraPlNamedCursorPercentBoolean"/> node.
        /// </summary>
        /// 
        /// <param name="namedCursor">
        /// The <see cref="SqlName"/> that represents the name of the cursor. Cannot be null.
        /// </param>
        /// <param name="percent">
        /// The <see cref="SqlPunctuator"/> that represents the % symbol . Cannot be null.
        /// </param>
        /// <param name="keyword">
        /// The <see cref="OraSqlPercentKeyword"/> that represents the cursor attribute. Cannot be null.
        /// </param>
        /// 
        /// <exception cref="ArgumentNullException">
        /// Thrown when any of the child parameters is null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        protected OraPlNamedCursorPercentBoolean(SqlName namedCursor, SqlPunctuator percent, OraSqlPercentKeyword keyword, int __filler)
            : base(0)
        {
            // Reading InitToken makes sure the static constructor, and with it
            // OraLanguageServices.InitToken, has run before the node is used. Each constructor
            // repeats this read so that no creation path skips it.
            _ = InitToken;
            // Members
            this.NamedCursor = namedCursor;
            this.Percent = percent;
            this.Keyword = keyword;
        }


        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        internal OraPlNamedCursorPercentBoolean(SqlName namedCursor, SqlPunctuator percent, OraSqlPercentKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(namedCursor, percent, keyword) ? namedCursor : null, percent, keyword)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected OraPlNamedCursorPercentBoolean(ref LocationInfo locationInfo, SqlName namedCursor, SqlPunctuator percent, OraSqlPercentKeyword keyword)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            // Members
            this.NamedCursor = namedCursor;
            this.Percent = percent;
            this.Keyword = keyword;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected OraPlNamedCursorPercentBoolean(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal OraPlNamedCursorPercentBoolean(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal OraPlNamedCursorPercentBoolean(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected OraPlNamedCursorPercentBoolean(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion Constructor

        #region Accessors

        // This AST collection of slots.
        // The slot positions are simple indexes in the order that for each element is declared 
        // in this file.

        /// <inheritdoc/>
        
        // Get the AST node ID and serialization key.
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlNamedCursorPercentBoolean;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot indexes 0 to 2 follow the declaration order of the children and must stay
            // in line with SlotCount. Any index outside 0..2 throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.NamedCursor);
                case 1:
                    return slot.Fill(this.Percent);
                case 2:
                    return slot.Fill(this.Keyword);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion Accessors

        #region FactoryMethods

        /// <summary>
        /// This class contains the factory methods that respond to ANTLR attribute semantic actions.
        /// </summary>
        /// 
        /// <remarks>
        /// The methods implemented in this class are in fact just wrappers of the <see cref="OraEmit"/>
        /// factory class. We're using wrappers here because it is easier to modify and maintain this
        /// helper class' methods by hand since the signatures of these methods are in fact AST
        /// constructors all over.
        /// </remarks>
        /// 
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlNamedCursorPercentBoolean, Builder>
        {
            /// <inheritdoc/>
            protected override OraPlNamedCursorPercentBoolean CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlNamedCursorPercentBoolean(ref location);
            }

            /// <inheritdoc/>
            protected override OraPlNamedCursorPercentBoolean CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlNamedCursorPercentBoolean(text);
            }

            public override Builder CreateBuilder(OraPlNamedCursorPercentBoolean node)
            {
                return new Builder(node);
            }
        }


        /// <summary>
        /// Creates nodes form child nodes, avoiding specification of tokens.
        /// </summary>
        /// <remarks>
        /// Grammar:
        ///     | atributeOpenAndFoundNotFound
        ///     (S) atributeOpenAndFoundNotFound := percent oraSqlPercentKeyword
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlNamedCursorPercentBoolean, Builder> Factory => factory ?? (factory = new NodeFactory());
        #endregion Factory Methods

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public OraPlNamedCursorPercentBoolean Copy(SqlName namedCursor = null, OraSqlPercentKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy has no parameter for Percent, so the copy always keeps this node's percent
            // token. A null argument keeps the current child and does not clear it.
            var newMe = OraEmit.Instance.CreatePlNamedCursorPercentBoolean(
                namedCursor ?? this.NamedCursor,
                this.Percent,
                (keyword == null ? this.Keyword : keyword)
                );
            TrackCopy(newMe, trackerTokenSource);
            return newMe;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Replace rebuilds the node from every child, Percent included, after the context has
            // been applied to each one.
            return OraEmit.Instance.CreatePlNamedCursorPercentBoolean(ctx.Apply(this.NamedCursor), ctx.Apply(this.Percent), ctx.Apply(this.Keyword));
        }


        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        #region Serialization

        /// <summary>
        /// Serializer for <see cref="OraPlNamedCursorPercentBoolean"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlNamedCursorPercentBoolean>
        {
            /// <inheritdoc/>
            public override long Key => uniqueKey;

            /// <inheritdoc/>
            protected override void WriteChildren(OraPlNamedCursorPercentBoolean node, SerializerContext ctx)
            {
                // Slots
                ctx.Write(node.NamedCursor);
                // The write order here is part of the serialized format. CreateObject reads the
                // children back in this same order, so the two methods must change together.
                ctx.Write(node.Percent);
                ctx.Write(node.Keyword);

            }

            /// <inheritdoc/>
            protected override OraPlNamedCursorPercentBoolean CreateObject(SerializerContext ctx)
            {
                // The reads must follow the order WriteChildren uses: name, percent, keyword. The
                // four-argument constructor skips MemberValidation, so a stream holding a null
                // child gives a node with a null member instead of an exception.
                return new OraPlNamedCursorPercentBoolean((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraSqlPercentKeyword) ctx.Read(), 0);
            }
        }

        #endregion Serialization

        #region Builder

        /// <summary>
        /// A builder class for the <see cref="OraPlNamedCursorPercentBoolean"/> node objects.
        /// </summary>
        /// 
        /// <remarks>
        /// A tool for creating node objects as a form of the Builder pattern. Each member has a Set
        /// method for initializing it. Calling ToNode creates an appropriate <see cref="OraPlNamedCursorPercentBoolean"/> object.
        /// </remarks>
        /// 
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlNamedCursorPercentBoolean> {
            private Member<SqlName> namedCursor;
            /// <summary>
            /// Only the keyword is a plain field. It has no Member wrapper, so it gets no child
            /// builder or slot proxy the way NamedCursor does.
            /// </summary>
            private OraSqlPercentKeyword keyword;

            /// <summary>
            /// Creates an empty Builder or using an previous node as an initializer.
            /// </summary>
            /// 
            /// <param name="origin">
            /// The <see cref="OraPlNamedCursorPercentBoolean"/> node that is used as an initializer.
            /// </param>
            public Builder(OraPlNamedCursorPercentBoolean origin = null) : base(origin)
            {
                if (origin != null)
                {
                    namedCursor.Value = origin.NamedCursor;
                    keyword = origin.Keyword;
                }
            }

            /// <inheritdoc/>
            public override int TypeId => OraConstants.PlNamedCursorPercentBoolean;

            /// <summary>
            /// Gets or sets the NamedCursor builder value before trying to create an AST node.
            /// </summary>
            public SqlName NamedCursor {
                get { return namedCursor.Value; }
                // Null is always rejected here, even on a builder made from an existing node. This
                // differs from the Keyword setter.
                set { namedCursor.SetValue(value ?? throw new System.ArgumentNullException("value", "NamedCursor value can't be null."), this); }
            }


            /// <summary>
            /// Creates or retrieves a builder for the <see cref="SqlName"/> object in the NamedCursor member
            /// </summary>
            /// 
            /// <remarks>
            /// Calls to this method will either create a node of the specified type, or will use an
            /// already created node. The corresponding member will be set accordingly.
            /// </remarks>
            /// 
            /// <param name="factory">
            /// The node builder factory associated with the concrete node builder type.
            /// </param>
            /// <typeparam name="TNode">
            /// The type of the <see cref="SqlName"/> object in the NamedCursor member.
            /// </typeparam>
            /// 
            /// <typeparam name="TBuilder">
            /// The concrete type of the node builder type used to build the <see cref="SqlName"/>
            /// object in the NamedCursor member.
            /// </typeparam>
            /// 
            /// <exception cref="BuilderException">
            /// This Builder is a modifying builder, and the member being accessed is a slot not present
            /// in the original or in this Builder or the type of the corresponding node is not
            /// <typeparamref name="TNode"/>.
            /// </exception>
            /// 
            /// <returns>
            /// The builder for the <see cref="SqlName"/> object in the NamedCursor member.
            /// </returns>
            /// 
            public TBuilder GetNamedCursorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref namedCursor);
            }

            /// <summary>
            /// Sets NamedCursor member to an existing builder.
            /// </summary>
            /// 
            /// <remarks>
            /// Calls to this method will either create a node of the specified type, or will use an
            /// already created node. The corresponding member will be set accordingly.
            /// </remarks>
            /// 
            /// <param name="builder">
            /// The builder for the <see cref="SqlName"/> object in the NamedCursor member.
            /// </param>
            /// 
            /// <typeparam name="TNode">
            /// The type of the <see cref="SqlName"/> object in the NamedCursor member.
            /// </typeparam>
            /// 
            /// <exception cref="BuilderException">
            /// This Builder is a modifying builder, and the member being accessed is a slot not present
            /// in the original or in this Builder or the type of the corresponding node is not
            /// <typeparamref name="TNode"/>.
            /// </exception>
            /// 
            public void SetNamedCursorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName {
                namedCursor.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy object that simulates a field of type <see cref="SqlName"/> that maps to
            /// the NamedCursor member.
            /// </summary>
            /// 
            /// <remarks>
            /// This member can be used to consult an assign values to inner NamedCursor member.
            /// </remarks>
            ///
            /// <returns>
            /// A simulated field of type <see cref="SqlName"/> that maps to the NamedCursor member.
            /// </returns>
            /// 
            public MemberProxy<SqlName> GetNamedCursorSlot() => CreateMemberProxy(this, b => ref b.namedCursor);

            /// <summary>
            /// Gets or sets the Keyword builder value before trying to create an AST node. builder.
            /// </summary>
            public OraSqlPercentKeyword Keyword {
                get { return keyword; }
                set {
                    // A null keyword is rejected only when the builder starts empty. On a builder
                    // made from an existing node, null is allowed, and Copy then keeps the
                    // original keyword.
                    if(Origin == null && value == null) {
                        throw new System.ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value; SetModified();
                }
            }

            /// <inheritdoc/>
            protected override OraPlNamedCursorPercentBoolean BuildImpl()
            {
                // A builder made from an existing node builds through Copy, which keeps Percent
                // and any child that is not set.
                if (Origin != null)
                {
                    return Origin.Copy(namedCursor.GetValue(), keyword, CopyTrackerToken);
                }

                try
                {
                    // The fresh-build path passes no percent token, so OraEmit supplies it. A
                    // missing member raises ArgumentNullException, which GetMissingMemberException
                    // turns into the builder's own exception.
                    return OraEmit.Instance.PlNamedCursorPercentBoolean(namedCursor.GetValue(), keyword, 
                        
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }


        }

        #endregion
    }
}
