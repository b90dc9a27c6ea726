using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The Bypass node for Oracle PL named cursor % attribute without RETURN____ TYPE (NUMBER) - ROWCOUNT.
    /// </summary>
    /// <remarks>
    /// Grammar (NAMED CURSOR.ATTRIBUTE without RETURN TYPE(NUMBER)):
    ///    (%) [ROWCOUNT]
    ///
    /// BNF:
    ///        | attributeRowCount
    ///                (S) attributeRowCount := percent ROWCOUNT
    /// </remarks>
    /// 
    public class OraPlNamedCursorPercentNumeric : SqlExpr, IOraAst {
        #region Children declaration

        /// <summary>
        /// Get the <see cref="SqlName"/> aka NamedCursor that represents the name of the cursor.        
        public readonly SqlName NamedCursor;

        /// <summary>
        /// Get the <see cref="SqlPunctuator"/> aka Percent that represents the % symbol between name cursor and attribute.
        public readonly SqlPunctuator Percent;

        /// <summary>
        /// Get the <see cref="OraKeyword"/> aka Rowcount that represents the attribute of the cursor.
        public readonly OraKeyword Rowcount;


        #endregion

        /// <summary>
        /// The name of this node.
        /// </summary>
        public const string NodeName = "PlNamedCursorPercentNumeric";

        private static readonly Zenletia.Common.Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// This key must differ from the keyword-attribute node's key. Changing it breaks reading
        /// of data that is already serialized.
        /// </summary>
        private const long uniqueKey = 639276723780380785L;

        static OraPlNamedCursorPercentNumeric()
        {
            InitToken = OraLanguageServices.InitToken;
        }


        #region Precedence

        protected override Precedence Precedence => Precedence.Primary;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new <see cref="OraPlNamedCursorPercentNumeric"/> node.
        /// </summary>
        /// 
        /// <param name="namedCursor">
        /// The <see cref="SqlName"/> that represents the name of the cursor. Cannot be null.
        /// </param>
        /// <param name="percent">
        /// The <see cref="SqlPunctuator"/> that represents the % symbol . Cannot be null.
        /// </param>
        /// <param name="rowcount">
        /// The <see cref="OraKeyword"/> that represents the cursor attribute. Cannot be null.
        /// </param>
        /// 
        /// <exception cref="ArgumentNullException">
        /// Thrown when any of the parameters is null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal OraPlNamedCursorPercentNumeric(SqlName namedCursor, SqlPunctuator percent, OraKeyword rowcount)
            : this(MemberValidation(namedCursor, percent, rowcount) ? namedCursor : null, percent, rowcount, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName namedCursor, SqlPunctuator percent, OraKeyword rowcount)
        {
            // Only the first null child, in declaration order, is named in the exception.
            string argumentName =
            namedCursor == null ? nameof(NamedCursor) :
            percent == null ? nameof(Percent) :
            rowcount == null ? nameof(Rowcount) :
            null;

            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, $"{nameof(OraPlNamedCursorPercentNumeric)} must not contain null members.");
            }

            // The method returns true only so it can be called inside the constructor's this(...)
            // initializer, and it throws otherwise.
            return true;
        }

        /// <summary>
        /// Creates a new <see cref="OraPlNamedCursorPercentNumeric"/> node.
        /// </summary>
        /// 
        /// <param name="namedCursor">
        /// The <see cref="SqlName"/> that represents the name of the cursor. Cannot be null.
        /// </param>
        /// <param name="percent">
        /// The <see cref="SqlPunctuator"/> that represents the % symbol . Cannot be null.
        /// </param>
        /// <param name="rowcount">
        /// The <see cref="OraKeyword"/> that represents the cursor attribute. Cannot be null.
        /// </param>
        /// 
        /// <exception cref="ArgumentNullException">
        /// Thrown when any of the child parameters is null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        protected OraPlNamedCursorPercentNumeric(SqlName namedCursor, SqlPunctuator percent, OraKeyword rowcount, int __filler)
            : base(0)
        {
            // Reading InitToken forces the static constructor to run before the node is used.
            _ = InitToken;
            // Members
            this.NamedCursor = namedCursor;
            this.Percent = percent;
            this.Rowcount = rowcount;
        }


        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        internal OraPlNamedCursorPercentNumeric(SqlName namedCursor, SqlPunctuator percent, OraKeyword rowcount, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(namedCursor, percent, rowcount) ? namedCursor : null, percent, rowcount)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected OraPlNamedCursorPercentNumeric(ref LocationInfo locationInfo, SqlName namedCursor, SqlPunctuator percent, OraKeyword rowcount)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            // Members
            this.NamedCursor = namedCursor;
            this.Percent = percent;
            this.Rowcount = rowcount;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected OraPlNamedCursorPercentNumeric(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal OraPlNamedCursorPercentNumeric(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal OraPlNamedCursorPercentNumeric(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected OraPlNamedCursorPercentNumeric(PlainAtom node) : base(node)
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
        protected override int AstType => OraConstants.PlNamedCursorPercentNumeric;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The indexes 0 to 2 mirror the declaration order and must agree with SlotCount.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.NamedCursor);
                case 1:
                    return slot.Fill(this.Percent);
                case 2:
                    return slot.Fill(this.Rowcount);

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
        private class NodeFactory : Factory<OraPlNamedCursorPercentNumeric, Builder>
        {
            /// <inheritdoc/>
            protected override OraPlNamedCursorPercentNumeric CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlNamedCursorPercentNumeric(ref location);
            }

            /// <inheritdoc/>
            protected override OraPlNamedCursorPercentNumeric CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlNamedCursorPercentNumeric(text);
            }

            public override Builder CreateBuilder(OraPlNamedCursorPercentNumeric node)
            {
                return new Builder(node);
            }
        }


        /// <summary>
        /// Creates nodes form child nodes, avoiding specification of tokens.
        /// </summary>
        /// <remarks>
        ///        | attributeRowCount
        ///                (S) attributeRowCount := percent ROWCOUNT
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlNamedCursorPercentNumeric, Builder> Factory => factory ?? (factory = new NodeFactory());
        #endregion Factory Methods

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public OraPlNamedCursorPercentNumeric Copy(SqlName namedCursor = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the cursor name can change in a copy. Percent and Rowcount always carry over
            // from this node, and a null name keeps the current one.
            var newMe = OraEmit.Instance.CreatePlNamedCursorPercentNumeric(
                namedCursor ?? this.NamedCursor,
                this.Percent,
                this.Rowcount
                );
            TrackCopy(newMe, trackerTokenSource);
            return newMe;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlNamedCursorPercentNumeric(ctx.Apply(this.NamedCursor), ctx.Apply(this.Percent), ctx.Apply(this.Rowcount));
        }


        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        #region Serialization

        /// <summary>
        /// Serializer for <see cref="OraPlNamedCursorPercentNumeric"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlNamedCursorPercentNumeric>
        {
            /// <inheritdoc/>
            public override long Key => uniqueKey;

            /// <inheritdoc/>
            protected override void WriteChildren(OraPlNamedCursorPercentNumeric node, SerializerContext ctx)
            {
                // Slots
                ctx.Write(node.NamedCursor);
                ctx.Write(node.Percent);
                // The write order matches the order CreateObject reads in. Keep the two methods in
                // step.
                ctx.Write(node.Rowcount);

            }

            /// <inheritdoc/>
            protected override OraPlNamedCursorPercentNumeric CreateObject(SerializerContext ctx)
            {
                // The reads follow the write order: name, percent, rowcount. Going through the
                // four-argument constructor skips null validation.
                return new OraPlNamedCursorPercentNumeric((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }

        #endregion Serialization

        #region Builder

        /// <summary>
        /// A builder class for the <see cref="OraPlNamedCursorPercentNumeric"/> node objects.
        /// </summary>
        /// 
        /// <remarks>
        /// A tool for creating node objects as a form of the Builder pattern. Each member has a Set
        /// method for initializing it. Calling ToNode creates an appropriate <see cref="OraPlNamedCursorPercentNumeric"/> object.
        /// </remarks>
        /// 
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlNamedCursorPercentNumeric> {
            /// <summary>
            /// The builder tracks only NamedCursor. Rowcount has no setter, so it can be changed
            /// only through Replace.
            /// </summary>
            private Member<SqlName> namedCursor;

            /// <summary>
            /// Creates an empty Builder or using an previous node as an initializer.
            /// </summary>
            /// 
            /// <param name="origin">
            /// The <see cref="OraPlNamedCursorPercentNumeric"/> node that is used as an initializer.
            /// </param>
            public Builder(OraPlNamedCursorPercentNumeric origin = null) : base(origin)
            {
                if (origin != null)
                {
                    namedCursor.Value = origin.NamedCursor;
                }
            }

            /// <inheritdoc/>
            public override int TypeId => OraConstants.PlNamedCursorPercentNumeric;

            /// <summary>
            /// Gets or sets the NamedCursor builder value before trying to create an AST node.
            /// </summary>
            public SqlName NamedCursor {
                get { return namedCursor.Value; }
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

            /// <inheritdoc/>
            protected override OraPlNamedCursorPercentNumeric BuildImpl()
            {
                // A builder made from an existing node copies it, which keeps that node's percent
                // and ROWCOUNT tokens.
                if (Origin != null)
                {
                    return Origin.Copy(namedCursor.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // On a fresh build only the name is passed, so OraEmit supplies the percent
                    // and ROWCOUNT tokens. A null name becomes a missing-member exception.
                    return OraEmit.Instance.PlNamedCursorPercentNumeric(namedCursor.GetValue(), 
                        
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
