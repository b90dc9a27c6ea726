// --------------------------------------------------------------------------------------------------------------------
// <summary>
//   This source code has been automatically generated
// </summary>
// --------------------------------------------------------------------------------------------------------------------

namespace Miberia.Ora.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;    
    
    using OraAst = Miberia.Ora.Sql.Ast;

    using static OraConstants;

    /// <summary>
    /// OraLobfileDefinition part of the OraSql language Domain Model.
    /// </summary>
    public class OraLobfileDefinition : OraLoaderTransformOption
    {
        /// <summary>
        /// Gets the SymbolicName
        /// </summary>
        public readonly OraAst.OraKeyword Lobfile;
        /// <summary>
        /// Gets the SymbolicName
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Gets the SymbolicName
        /// </summary>
        public readonly Sequence<OraAst.OraFieldOrConstantDefinition, SqlComma> FieldOrConstantSequence;
        /// <summary>
        /// Gets the SymbolicName
        /// </summary>
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Gets the SymbolicName
        /// </summary>
        public readonly Sequence<OraAst.IOraLobfileAttr> LobfileAttrList;

        /// <summary>
        /// Constructs a new OraLobfileDefinition object
        /// </summary>
        /// <param name="lobfile">The lobfile.</param>
        /// <param name="lpar">The lpar.</param>
        /// <param name="fieldOrConstantSequence">The fieldOrConstantSequence.</param>
        /// <param name="rpar">The rpar.</param>
        /// <param name="lobfileAttrList">The lobfileAttrList.</param>
        [ExcludeFromCodeCoverage]
        internal OraLobfileDefinition(
            OraAst.OraKeyword lobfile,
            SqlPunctuator lpar,
            Sequence<OraAst.OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence,
            SqlPunctuator rpar,
            Sequence<OraAst.IOraLobfileAttr> lobfileAttrList)
        : this(MemberValidation(lobfile, lpar, fieldOrConstantSequence, rpar, lobfileAttrList) ? lobfile : null, lpar, fieldOrConstantSequence, rpar, lobfileAttrList, 0)
        {
        }

        /// <summary>
        /// Perform null validation (if any). This method is executed on a call before
        /// the actual object constructor. Override this method if the class requires
        /// null validation. This method should throw an exception to perform the 
        /// validation.
        /// </summary>
        /// <returns>true, if initialization is successful; otherwise, false</returns>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OraAst.OraKeyword lobfile,
            SqlPunctuator lpar,
            Sequence<OraAst.OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence,
            SqlPunctuator rpar,
            Sequence<OraAst.IOraLobfileAttr> lobfileAttrList)
        {
            // Members are checked in declaration order and only the first null is reported. For
            // example, with both lpar and rpar null the exception names only "Lpar".
            var memberName =
                lobfile == null ? "Lobfile" :
                lpar == null ? "Lpar" :
                fieldOrConstantSequence == null ? "FieldOrConstantSequence" :
                rpar == null ? "Rpar" :
                lobfileAttrList == null ? "LobfileAttrList" :
                null;

            // The check either throws or passes; it never returns false, so the ternary in the
            // calling constructor always keeps lobfile.
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, $"OraLobfileDefinition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Constructs an instance of this class passing the values
        /// its containing members.
        /// </summary>
        /// <param name="lobfile">The lobfile.</param>
        /// <param name="lpar">The lpar.</param>
        /// <param name="fieldOrConstantSequence">The fieldOrConstantSequence.</param>
        /// <param name="rpar">The rpar.</param>
        /// <param name="lobfileAttrList">The lobfileAttrList.</param>
        /// <param name="__filler"></param>
        [ExcludeFromCodeCoverage]
        protected OraLobfileDefinition(
            OraAst.OraKeyword lobfile,
            SqlPunctuator lpar,
            Sequence<OraAst.OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence,
            SqlPunctuator rpar,
            Sequence<OraAst.IOraLobfileAttr> lobfileAttrList,
            int __filler)
        : base(0)
        {
            // This constructor runs no null check; the serializer and the validating internal
            // constructor both reach it, so a deserialized node can hold whatever the stream
            // produced.
            this.Lobfile = lobfile;
            this.Lpar = lpar;
            this.FieldOrConstantSequence = fieldOrConstantSequence;
            this.Rpar = rpar;
            this.LobfileAttrList = lobfileAttrList;
        }

        /// <summary>
        /// Constructs a new OraLobfileDefinition object
        /// </summary>
        /// <param name="lobfile">The lobfile.</param>
        /// <param name="lpar">The lpar.</param>
        /// <param name="fieldOrConstantSequence">The fieldOrConstantSequence.</param>
        /// <param name="rpar">The rpar.</param>
        /// <param name="lobfileAttrList">The lobfileAttrList.</param>
        /// <param name="locationInfo">The location information of the source code the node was parsed from.</param>
        [ExcludeFromCodeCoverage]
        internal OraLobfileDefinition(
            OraAst.OraKeyword lobfile,
            SqlPunctuator lpar,
            Sequence<OraAst.OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence,
            SqlPunctuator rpar,
            Sequence<OraAst.IOraLobfileAttr> lobfileAttrList,
            ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(lobfile, lpar, fieldOrConstantSequence, rpar, lobfileAttrList) ? lobfile : null, lpar, fieldOrConstantSequence, rpar, lobfileAttrList)
        {
        }

        /// <summary>
        /// Protected constructor that initializes a new instance of the OraLobfileDefinition class.
        /// </summary>
        /// <param name="lobfile">The lobfile.</param>
        /// <param name="lpar">The lpar.</param>
        /// <param name="fieldOrConstantSequence">The fieldOrConstantSequence.</param>
        /// <param name="rpar">The rpar.</param>
        /// <param name="lobfileAttrList">The lobfileAttrList.</param>
        /// <param name="locationInfo">The location information of the source code the node was parsed from.</param>
        [ExcludeFromCodeCoverage]
        protected OraLobfileDefinition(
            ref LocationInfo locationInfo,
            OraAst.OraKeyword lobfile,
            SqlPunctuator lpar,
            Sequence<OraAst.OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence,
            SqlPunctuator rpar,
            Sequence<OraAst.IOraLobfileAttr> lobfileAttrList)
        : base(ref locationInfo, false)
        {
            // The location-aware path validates in the calling constructor and passes false as the
            // error flag, so a node built here is never an error node.
            this.Lobfile = lobfile;
            this.Lpar = lpar;
            this.FieldOrConstantSequence = fieldOrConstantSequence;
            this.Rpar = rpar;
            this.LobfileAttrList = lobfileAttrList;
        }

        /// <summary>
        /// Protected constructor that initializes a new instance of the OraLobfileDefinition class.
        /// </summary>
        /// <param name="locationInfo">The location information of the source code the node was parsed from.</param>
        /// <param name="isError">if set to <c>true</c> [is error].</param>
        [ExcludeFromCodeCoverage]
        protected OraLobfileDefinition(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Protected constructor that initializes a new instance of the OraLobfileDefinition class.
        /// </summary>
        /// <param name="text">The string values corresponding to some text in the source program.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraLobfileDefinition(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Protected constructor that initializes a new instance of the OraLobfileDefinition class.
        /// </summary>
        /// <param name="locationInfo">The location information of the source code the node was parsed from.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraLobfileDefinition(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Protected constructor that initializes a new instance of the OraLobfileDefinition class.
        /// </summary>
        /// <param name="node">The node used to initialize this node (only PlainAtom supported).</param>
        [ExcludeFromCodeCoverage]
        protected OraLobfileDefinition(PlainAtom node)
        : base(node)
        {
        }

        /// <summary>
        /// Gets the node name.
        /// </summary>
        public const string NodeName = "LobfileDefinition";

        /// <summary>
        /// Gets the type of this concrete Ast class instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.LobfileDefinition; }
        }

        /// <summary>
        /// Gets the node given its slot index.
        /// </summary>
        /// <param name="index">The slot index.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>The slot count</returns>
        /// <exception cref="System.ArgumentException">If the slot index is not in bounds.</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The slot order must match the field order used by the serializer and by Replace;
                // reordering any one of the three breaks walking or round-tripping.
                case 0: return slot.Fill(this.Lobfile);
                case 1: return slot.Fill(this.Lpar);
                // Sequences fill the slot through their own method rather than slot.Fill, so a
                // sequence counts as a single slot whatever its length.
                case 2: return this.FieldOrConstantSequence.Fill(ref slot);
                case 3: return slot.Fill(this.Rpar);
                case 4: return this.LobfileAttrList.Fill(ref slot);
                // Valid indexes are 0 to 4, matching SlotCount; any other value throws.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of slots this node has.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // This count must stay in step with the cases in GetSlot.
                return 5;
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Factory for OraLobfileDefinition node instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraLobfileDefinition, OraLobfileDefinition.Builder> Factory
        {
            get
            {
                // The lazy initialisation is not locked, so two threads can each create a
                // NodeFactory; one of them ends up stored, and both behave the same way.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Implements the Factory pattern for creating and building
        /// OraLobfileDefinition instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraLobfileDefinition, OraLobfileDefinition.Builder>
        {
            /// <summary>
            /// Overrides the CreateErrorNode.
            /// </summary>
            /// <param name="location">The location.</param>
            /// <returns>A new  error instance created with the specified location information.</returns>
            protected override OraLobfileDefinition CreateErrorNode(ref LocationInfo location)
            {
                // This builds an error node that carries only a location, with every member left
                // null.
                return new OraLobfileDefinition(ref location);
            }

            /// <summary>
            /// Overrides the CreateErrorNode.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <returns>A new instance created with the specified text.</returns>
            protected override OraLobfileDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLobfileDefinition(text);
            }

            /// <summary>
            /// Overrides the CreateBuilder.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <returns></returns>
            public override Builder CreateBuilder(OraLobfileDefinition node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer delegate for the OraLobfileDefinition class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraLobfileDefinition>
        {
            /// <summary>
            /// Gets the serialization key.
            /// </summary>
            /// <value>The serialization key.</value>
            public override long Key { get { return OraLobfileDefinition.uniqueKey; } }

            /// <summary>
            /// Manually serializes an instance of the OraLobfileDefinition class.
            /// </summary>
            /// <param name="node">An instance of OraLobfileDefinition.</param>
            /// <param name="ctx">Serialization context.</param>
            protected override void WriteChildren(OraLobfileDefinition node, SerializerContext ctx)
            {
            	// The write order is the read order in CreateObject; changing one without the
            	// other corrupts deserialization.
            	ctx.Write(node.Lobfile);
            	ctx.Write(node.Lpar);
                node.FieldOrConstantSequence.Serialize(ctx);
            	ctx.Write(node.Rpar);
                node.LobfileAttrList.Serialize(ctx);
            }

            /// <summary>
            /// Manually deserializes and instance of the OraLobfileDefinition class.
            /// </summary>
            /// <param name="ctx">Serialization context.</param>
            /// <returns>A new instance of OraLobfileDefinition.</returns>
            protected override OraLobfileDefinition CreateObject(SerializerContext ctx)
            {
                // Reads happen in the order the fields were written. The trailing 0 selects the
                // constructor that skips null validation.
                return new OraLobfileDefinition(
                    (OraKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<OraFieldOrConstantDefinition, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<IOraLobfileAttr>.Read(ctx),
	                0);
            }
        }

        /// <summary>
        /// This key identifies the type in the serialized stream, so changing it makes previously
        /// serialized data unreadable as this node.
        /// </summary>
        private const long uniqueKey = 639276723778550012L;

        /// <summary>
        /// The builder for OraLobfileDefinition instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLobfileDefinition>
        {
            private Sequence<OraAst.OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence;
            private SequenceBuilder<OraAst.OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequenceBuilder;
            private Sequence<OraAst.IOraLobfileAttr> lobfileAttrList;
            private SequenceBuilder<OraAst.IOraLobfileAttr> lobfileAttrListBuilder;
            
            /// <summary>
            /// Builds a new OraLobfileDefinition Builder object.
            /// </summary>
            public Builder(OraLobfileDefinition origin = null) : base(origin)
            {
                // Only the two sequences are held by the builder. The keyword and the parentheses
                // always come from Origin and cannot be changed through the builder.
                if (origin != null)
                {
                    this.fieldOrConstantSequence = origin.FieldOrConstantSequence;
                    this.lobfileAttrList = origin.LobfileAttrList;
                }
            }

            /// <summary>
            /// Gets the AST type.
            /// </summary>
            public override int TypeId { get { return OraConstants.LobfileDefinition; } }

            /// <summary>
            /// Gets the sequence builder.
            /// </summary>
            public SequenceBuilder<OraAst.OraFieldOrConstantDefinition, SqlComma> FieldOrConstantSequenceBuilder { get { return this.fieldOrConstantSequenceBuilder ?? (this.fieldOrConstantSequenceBuilder = CreateSequenceBuilder(this.fieldOrConstantSequence)); } }

            /// <summary>
            /// Gets the list field.
            /// </summary>
            public Sequence<OraAst.OraFieldOrConstantDefinition, SqlComma> FieldOrConstantSequence
            {
                get
                {
                    return this.fieldOrConstantSequence;
                }

                set
                {
                    this.fieldOrConstantSequence = value;
                    this.SetModified();
                    
                    // Dropping the cached sequence builder makes the newly assigned sequence take
                    // precedence at Build; without this, older builder edits would override it.
                    this.fieldOrConstantSequenceBuilder = null;
                }
            }

            /// <summary>
            /// Gets the sequence builder.
            /// </summary>
            public SequenceBuilder<OraAst.IOraLobfileAttr> LobfileAttrListBuilder { get { return this.lobfileAttrListBuilder ?? (this.lobfileAttrListBuilder = CreateSequenceBuilder(this.lobfileAttrList)); } }

            /// <summary>
            /// Gets the list field.
            /// </summary>
            public Sequence<OraAst.IOraLobfileAttr> LobfileAttrList
            {
                get
                {
                    return this.lobfileAttrList;
                }

                set
                {
                    this.lobfileAttrList = value;
                    this.SetModified();
                    
                    // Resets the cached builder for the same reason, so an assigned list is not
                    // shadowed by an earlier builder.
                    this.lobfileAttrListBuilder = null;
                }
            }

            /// <summary>
            /// Builds the OraLobfileDefinition class.
            /// </summary>
            /// <returns>A new instance of OraLobfileDefinition class.</returns>
            protected override OraLobfileDefinition BuildImpl()
            {
                // With an origin, the copy reuses the origin's keyword and parentheses, and only
                // the sequences may change.
                if (this.Origin != null)
                {
                    // A sequence builder that was touched wins over the plain field; an untouched
                    // one is still null and falls back to the field.
                    return this.Origin.Copy(
                        this.fieldOrConstantSequenceBuilder?.Build() ?? this.fieldOrConstantSequence,
                        this.lobfileAttrListBuilder?.Build() ?? this.lobfileAttrList,
                        this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, this call passes only two sequences and the comments,
                        // so it relies on an overload of LobfileDefinition that takes these
                        // arguments.
                        return OraEmit.Instance.LobfileDefinition(
                        this.fieldOrConstantSequenceBuilder?.Build() ?? this.fieldOrConstantSequence,
                        this.lobfileAttrListBuilder?.Build() ?? this.lobfileAttrList,
                        this.Comments);
                    }
                    catch(System.ArgumentNullException exc)
                    {
                        // The null-argument exception is rethrown as a builder missing-member
                        // exception so that the caller sees which member was not set.
                        throw this.GetMissingMemberException(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new instance of this class with the provided members. If some of the members is null, a copy of the current member is created and assigned.
        /// </summary>
        /// <param name="fieldOrConstantSequence">Optional. The FieldOrConstantSequence.</param>
        /// <param name="lobfileAttrList">Optional. The LobfileAttrList.</param>
        /// <returns>A new OraLobfileDefinition instance</returns>
        [ExcludeFromCodeCoverage]
        public OraLobfileDefinition Copy(Sequence<OraAst.OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence = null, Sequence<OraAst.IOraLobfileAttr> lobfileAttrList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current sequence. There is no way to clear a sequence by
            // passing null; pass an empty sequence instead.
            var node = OraEmit.Instance.CreateLobfileDefinition(
                    this.Lobfile,
                    this.Lpar,
                    fieldOrConstantSequence ?? this.FieldOrConstantSequence,
                    this.Rpar,
                    lobfileAttrList ?? this.LobfileAttrList
                );

            this.TrackCopy(node, trackerTokenSource);

            return node;
        }

        /// <summary>
        /// Replaces the children of this node using the specified replacer context.
        /// </summary>
        /// <param name="ctx">The replacer context.</param>
        /// <returns>A new Compund node with the replacement applied.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member passes through the replacer in slot order, and the result goes through
            // the validating factory, so a replacer that returns null throws.
            return OraEmit.Instance.CreateLobfileDefinition(
                ctx.Apply<OraAst.OraKeyword>(this.Lobfile),
                ctx.Apply<SqlPunctuator>(this.Lpar),
                ctx.Apply<OraAst.OraFieldOrConstantDefinition, SqlComma>(this.FieldOrConstantSequence),
                ctx.Apply<SqlPunctuator>(this.Rpar),
                ctx.Apply<OraAst.IOraLobfileAttr>(this.LobfileAttrList));
        }
    }
}
