using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;

using Nil = Zenletia.Common.Nil;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Syntax-tree node for the "ENDING [AT]" bound of a table partition. ENDING is required and AT
    /// is optional. Instances are immutable: Copy, Replace and the Builder all return new nodes.
    /// </summary>
    public class Db2EndingAt : Db2EndingClause
    {
        public readonly global::Miberia.DB2.Sql.Ast.Db2Keyword ENDING;

        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> At;

        public const string NodeName = "EndingAt";

        private static NodeFactory factory;

        /// <summary>
        /// Key that ties serialized data to this node type. Data already written under this value
        /// is only read back as Db2EndingAt while the key stays the same.
        /// </summary>
        private const long uniqueKey = 639276723740155436L;

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="Db2EndingAt"/>.
        /// </summary>

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2EndingAt(
            #region Parameters

            global::Miberia.DB2.Sql.Ast.Db2Keyword eNDING,
            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> at

            #endregion
        )
            : this(
                #region Parameters check

                (MemberValidation(eNDING)

                ? eNDING : null),
                
                at,

                #endregion
                0)
        {
        }

        #region Member validation

        /// <summary>
        /// Runs inside the constructor chain, so a null ENDING throws before any field is assigned.
        /// Because it either throws or returns true, the ": null" branch at the call sites is never
        /// taken.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            global::Miberia.DB2.Sql.Ast.Db2Keyword eNDING)
        {
            // Only ENDING is checked. At is an Option, and an empty Option means the AT keyword is
            // absent, which is valid.
            string missingMember =
                null == eNDING
                ? "ENDING"
                : null;

            if(null != missingMember)
                throw new System.ArgumentNullException(
                    missingMember,
                    "Db2EndingAt must not contain null members.");

            return true;
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="Db2EndingAt"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a new node or a new
        /// error node. To create a new error node use <see
        /// cref="Nil" /> as the value for the non-token parameters.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2EndingAt(
            #region Parameters

            global::Miberia.DB2.Sql.Ast.Db2Keyword eNDING,
            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> at
            
            #endregion
            , int __filler)
            : base(
                0)
        {
            // This constructor does not validate its arguments. The serializer reaches it through
            // the filler argument, so a deserialized node is not null-checked here.
            this.ENDING = eNDING;
            this.At = at;

        }

        /// <summary>
        /// Initializes a new instance of <see cref="Db2EndingAt"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a new node or a new
        /// error node. To create a new error node use <see
        /// cref="Nil" /> as the value for the non-token parameters.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2EndingAt(
            #region Parameters

            global::Miberia.DB2.Sql.Ast.Db2Keyword eNDING,
            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> at
            
            #endregion
            ,
            ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
                ref locationInfo,
                #region Parameters check

                (MemberValidation(eNDING)
                ? eNDING : null),
                
                at)

                #endregion
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Db2EndingAt"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a new node or a new
        /// error node. To create a new error node use <see
        /// cref="Nil" /> as the value for the non-token parameters.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2EndingAt(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            #region Parameters

            global::Miberia.DB2.Sql.Ast.Db2Keyword eNDING,
            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> at
            
            #endregion
            )
            : base(
                ref locationInfo,
                false)
        {
            // Like the filler constructor, this one does not check ENDING. The internal
            // constructor that takes location info validates first and then forwards here.
            this.ENDING = eNDING;
            this.At = at;

        }

        /// <summary>
        /// Initializes a new instance of <see cref="Db2EndingAt"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a new node or a new
        /// error node. To create a new error node use <see
        /// cref="Nil" /> as the value for the non-token parameters.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2EndingAt(
            ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(
                ref locationInfo,
                isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="Db2EndingAt"/> class.
        /// </summary>
        /// <param name="text">The text that this node should
        /// contain.</param>
        /// <remarks>
        /// This constructor is used by the Parser for the creation of
        /// error nodes. It produces an error node containing the
        /// original text that produced it.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2EndingAt(
            Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(
                text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="Db2EndingAt"/> class.
        /// </summary>
        /// <param name="locationInfo">This node's location
        /// information.</param>
        /// <remarks>
        /// This constructor is used by the Parser for the creation of
        /// error nodes.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2EndingAt(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(
                ref locationInfo,
                true)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Db2EndingAt"/>.
        /// </summary>
        /// <remarks>
        /// Use this constructor to create a node from an existing
        /// tokenizer node.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2EndingAt(Zenletia.Common.AST.PlainAtom node)
            : base(
                node)
        {
        }

        #endregion

        #region AST Interface

        /// <summary>
        /// The unique ID assigned by the LanguageServices.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return global::Miberia.DB2.Sql.Ast.Db2Constants.EndingAt; }
        }

        /// <summary>
        /// The slots associated with this rule.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot order is ENDING first, then At. Replace and the serializer must visit the
            // children in the same order.
            if (0 == index)
            {
                return slot.Fill(this.ENDING);
            }

            if (1 == index)
            {
                // When At is empty, the Option fills the slot itself, so slot 1 still exists and
                // SlotCount stays at 2.
                return this.At.Fill(ref slot);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// The amount of slots in this AST node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // This count must match the indexes accepted by GetSlot, 0 and 1. Any other index
            // throws.
            get { return 2; }
        }

        #endregion

        #region Leaf members

        /// <summary>
        /// Exposes the node creation to the other <see cref="Db2Compound"/> instances.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<global::Miberia.DB2.Sql.Ast.Db2EndingAt, global::Miberia.DB2.Sql.Ast.Db2EndingAt.Builder>
            Factory
        {
            // The factory is created lazily on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a copy of this node, using the given options if any.
        /// </summary>
        /// <remarks>
        /// 	<para>The optional parameters can be used to set the new node's members.</para>
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public global::Miberia.DB2.Sql.Ast.Db2EndingAt Copy(
            bool? at = null,
            
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For at, null keeps the current At, true puts a new AT keyword in place of the
            // current one, and false makes At empty. ENDING is always carried over unchanged.
            global::Miberia.DB2.Sql.Ast.Db2EndingAt result =
                global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateEndingAt(
                    this.ENDING,
                    
                    at.HasValue
                    ? (at.Value ? (global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.At : (Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty)
                    : At);
            
            // Records the link between this node and its copy, using trackerTokenSource when one
            // is given.
            TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Creates a copy of this node, replacing its children as specified. Analog to
        /// <see cref="Db2Traversable"/>.Visit.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and a new node is built from the
            // results. The original node is never modified.
            return global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateEndingAt(
                        ctx.Apply(this.ENDING),
                        ctx.Apply(this.At));
        }
        #endregion


        #region Private node factory implementation

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory :
            Zenletia.Common.AST.Factory<
                global::Miberia.DB2.Sql.Ast.Db2EndingAt,
                global::Miberia.DB2.Sql.Ast.Db2EndingAt.Builder>
        {
            protected override global::Miberia.DB2.Sql.Ast.Db2EndingAt CreateErrorNode(
                ref global::Zenletia.Common.AST.LocationInfo location)
            {
                // Error node that has only a location and no children.
                return new global::Miberia.DB2.Sql.Ast.Db2EndingAt(
                    ref location);
            }

            protected override global::Miberia.DB2.Sql.Ast.Db2EndingAt CreateErrorNode(
                Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                // Error node that keeps the raw text the parser could not match.
                return new global::Miberia.DB2.Sql.Ast.Db2EndingAt(text);
            }

            public override global::Miberia.DB2.Sql.Ast.Db2EndingAt.Builder CreateBuilder(global::Miberia.DB2.Sql.Ast.Db2EndingAt node)
            {
                return new global::Miberia.DB2.Sql.Ast.Db2EndingAt.Builder(node);
            }
        }
        #endregion

        #region Node serialization

        /// <summary>
        /// Exported through MEF so the serialization framework can find this delegate without an
        /// explicit registration.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer :
            Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.DB2.Sql.Ast.Db2EndingAt>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(
                global::Miberia.DB2.Sql.Ast.Db2EndingAt node,
                Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: ENDING, then At.
                ctx.Write(node.ENDING);
                node.At.Serialize(ctx);
            }

            protected override global::Miberia.DB2.Sql.Ast.Db2EndingAt CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads back in the order WriteChildren wrote. The trailing 0 selects the
                // constructor that does no validation.
                return new global::Miberia.DB2.Sql.Ast.Db2EndingAt((global::Miberia.DB2.Sql.Ast.Db2Keyword)ctx.Read(), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 0);
            }
        }
        #endregion


        #region Builder class

        /// <summary>
        /// Defines a Builder for the class <see cref="Db2EndingAt" />.
        /// </summary>
        /// <remarks
        /// >
        /// If the class <see cref="Db2EndingAt" /> is a node, the builder
        /// class returned by this property enables copy and replacements.
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder :
            Zenletia.Common.AST.CompoundBuilder<global::Miberia.DB2.Sql.Ast.Db2EndingAt>
        {
            #region Indexed child nodes
            #endregion

            #region Constructor

            /// <summary>
            /// Starting from an existing node keeps its children. The flags below only record which
            /// optional keywords are present.
            /// </summary>
            public Builder(
                global::Miberia.DB2.Sql.Ast.Db2EndingAt origin = null)
                : base(origin)
            {
                if (null != origin)
                {
                    if (origin.At.HasValue)
                    {
                        // The flag is set only when AT is present, so at is always true or null
                        // here and never false. A null at makes Copy keep the original At.
                        this.at = origin.At.HasValue;
                        
                    }
                    
                }
            }

            #endregion

            #region Abstract

            public override int TypeId
            {
                get { return global::Miberia.DB2.Sql.Ast.Db2Constants.EndingAt; }
            }
            #endregion
            #region Literal Children with type token
            private bool? at;
            #endregion

            #region Normal Children

            public bool? At
            {
                get
                {
                    return this.at;
                }

                set
                {
                    this.at = value;
                    // Marks the builder as changed so the base class knows the built node must
                    // differ from Origin.
                    base.SetModified();
                }
            }

            #endregion

            /// <summary>
            /// Rebuild a Db2EndingAt with the values from this builder.
            /// When the original node is not null (it was built from an existing node), the node is copied
            /// and the non-null values in this builder replaces the existing information. 
            /// Default values set up in the constructor of Db2EndingAt are replaced by non-null values in this
            /// builder.
            /// </summary>
            protected override global::Miberia.DB2.Sql.Ast.Db2EndingAt BuildImpl()
            {
                // With an origin, the node is rebuilt by copying it, so ENDING and any unchanged
                // child come from the original node.
                if (null != base.Origin)
                {
                    return base.Origin.Copy(
                        this.at,
                        CopyTrackerToken
                        );
                }

                // Without an origin, the builder has no ENDING of its own, so the emitter has to
                // supply it.
                try
                {
                    return Db2Emit.Instance.EndingAt(
                        this.at,
                        this.Comments
                    );
                }
                catch (System.ArgumentNullException missingMember)
                {
                    // Turns the emitter's null-argument error into the builder's missing-member
                    // error, which names the member that was not set.
                    throw this.GetMissingMemberException(missingMember);
                }
            }

        }

        #endregion

    }
}
