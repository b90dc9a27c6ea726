/*
 * Defines an immutable syntax-tree node for a parenthesized list of out-of-line partition storage
 * clauses: a left punctuator, a sequence typed over OraOutOfLinePartStorage and SqlComma, and a
 * right punctuator. Construction, error nodes, slot access, serialization and building follow one
 * pattern: validating constructors reject null members, NodeFactory makes error nodes and
 * builders, and the Serializer writes and reads children in syntax order. The nested Builder edits
 * only Partitions; both punctuators are carried over from an origin node or supplied by OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
	public class OraParenthesizeOutOfLinePartStorageSeq : OraCompound {
        public const string NodeName = "ParenthesizeOutOfLinePartStorageSeq";

        private static NodeFactory factory;
        /// <summary>
        /// Reported as the Serializer's Key; it differs from the key used by the subpartition
        /// node's serializer.
        /// </summary>
        private const long uniqueKey = 639276723778280896L;

	    /// <summary>
	    /// Assigned only by constructors; error-node constructors leave all three null.
	    /// </summary>
	    public readonly SqlPunctuator Lpar;
	   public readonly Sequence<OraOutOfLinePartStorage,SqlComma> Partitions;
	   public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Validation is evaluated as the constructor argument so a null member throws before any
        /// field is set; its true result lets lpar pass through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraParenthesizeOutOfLinePartStorageSeq(SqlPunctuator lpar, Sequence<OraOutOfLinePartStorage,SqlComma> partitions, SqlPunctuator rpar)
            : this((MemberValidation(lpar, partitions, rpar) ? lpar : default(SqlPunctuator)), partitions, rpar, 0) {}

        /// <summary>
        /// Checks Lpar, then Partitions, then Rpar and names only the first null, so a node missing
        /// both brackets reports "Lpar".
        /// </summary>
        [ExcludeFromCodeCoverage]
            private static bool MemberValidation(SqlPunctuator lpar, Sequence<OraOutOfLinePartStorage,SqlComma> partitions, SqlPunctuator rpar) {
            String s = ((lpar == null) ? "Lpar" : ((partitions == null) ? "Partitions" : ((rpar == null) ? "Rpar" : default(String))));
            if ((s != null)) {
                throw new ArgumentNullException(s, "OraParenthesizeOutOfLinePartStorageSeq must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this overload; it skips validation and calls
        /// base(0) without location info, and the Serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraParenthesizeOutOfLinePartStorageSeq(SqlPunctuator lpar, Sequence<OraOutOfLinePartStorage,SqlComma> partitions, SqlPunctuator rpar, int __filler)
            : base(0) {
            Lpar = lpar;
            Partitions = partitions;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal OraParenthesizeOutOfLinePartStorageSeq(SqlPunctuator lpar, Sequence<OraOutOfLinePartStorage,SqlComma> partitions, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(lpar, partitions, rpar) ? lpar : default(SqlPunctuator)), partitions, rpar) {}

        [ExcludeFromCodeCoverage]
        protected OraParenthesizeOutOfLinePartStorageSeq(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<OraOutOfLinePartStorage,SqlComma> partitions, SqlPunctuator rpar)
            : base(ref locationInfo, false) {
            Lpar = lpar;
            Partitions = partitions;
            Rpar = rpar;
        }

        /// <summary>
        /// This and the following error-node constructors leave Lpar, Partitions and Rpar
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraParenthesizeOutOfLinePartStorageSeq(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraParenthesizeOutOfLinePartStorageSeq(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// Always marks the node as an error by passing true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraParenthesizeOutOfLinePartStorageSeq(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected OraParenthesizeOutOfLinePartStorageSeq(PlainAtom node)
            : base(node) {
        }

        

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ParenthesizeOutOfLinePartStorageSeq; }
        }

        /// <summary>
        /// Slots run 0 left punctuator, 1 partitions, 2 right punctuator, agreeing with SlotCount
        /// of 3; the sequence fills slot 1 itself, and any index outside 0 to 2 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return Partitions.Fill(ref slot);
                case 2:
                    return slot.Fill(Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Built once on first use and kept in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraParenthesizeOutOfLinePartStorageSeq, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Lpar and Rpar are always reused, and a null partitions argument keeps the current list,
        /// so Copy() with no arguments yields an equal node that TrackCopy links to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraParenthesizeOutOfLinePartStorageSeq Copy(Sequence<OraOutOfLinePartStorage,SqlComma> partitions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraParenthesizeOutOfLinePartStorageSeq newNode = OraEmit.Instance.CreateParenthesizeOutOfLinePartStorageSeq(Lpar,partitions ?? Partitions,Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }


        /// <summary>
        /// Passes both punctuators as well as the partitions through ctx.Apply, so a replacement
        /// can reach the brackets too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateParenthesizeOutOfLinePartStorageSeq(ctx.Apply(Lpar), ctx.Apply(Partitions), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraParenthesizeOutOfLinePartStorageSeq, Builder>
        {
            protected override OraParenthesizeOutOfLinePartStorageSeq CreateErrorNode(ref LocationInfo location)
            {
                return new OraParenthesizeOutOfLinePartStorageSeq(ref location);
            }

            protected override OraParenthesizeOutOfLinePartStorageSeq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraParenthesizeOutOfLinePartStorageSeq(text);
            }

            public override Builder CreateBuilder(OraParenthesizeOutOfLinePartStorageSeq node)
            {
                return new Builder(node);
            }
        }
		
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraParenthesizeOutOfLinePartStorageSeq>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// Writes left punctuator, partitions, right punctuator; CreateObject reads in exactly
            /// this order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraParenthesizeOutOfLinePartStorageSeq node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Partitions.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Deserialized nodes bypass null validation because this constructor does no checks.
            /// </summary>
            protected override OraParenthesizeOutOfLinePartStorageSeq CreateObject(SerializerContext ctx)
            {
                return new OraParenthesizeOutOfLinePartStorageSeq((SqlPunctuator)ctx.Read(), Sequence<OraOutOfLinePartStorage,SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds only the partitions, either as a finished sequence or as a lazily created sequence
        /// builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraParenthesizeOutOfLinePartStorageSeq>
        {
			private Sequence<OraOutOfLinePartStorage,SqlComma> partitions;
            private SequenceBuilder<OraOutOfLinePartStorage,SqlComma> partitionsBuilder;

		    /// <summary>
		    /// An origin supplies the starting partitions; without one the list stays unset until
		    /// assigned.
		    /// </summary>
		    public Builder(OraParenthesizeOutOfLinePartStorageSeq origin = null)
                : base(origin) {
                if (origin != null) {
						partitions = origin.Partitions;
				}
            }

            public override int TypeId
            {
                get { return OraConstants.ParenthesizeOutOfLinePartStorageSeq; }
            }

			public SequenceBuilder<OraOutOfLinePartStorage,SqlComma> PartitionsBuilder
            {
                // The first read creates a builder seeded with the current partitions; its built
                // result then takes precedence over the partitions field in BuildImpl.
                get { return partitionsBuilder ?? ((partitionsBuilder = CreateSequenceBuilder<OraOutOfLinePartStorage,SqlComma>(partitions))); }
            }

            public Sequence<OraOutOfLinePartStorage,SqlComma> Partitions
            {
                get { return partitions; }
                // Dropping partitionsBuilder keeps older builder edits from overriding the
                // sequence assigned here; SetModified flags the change.
                set
                {
                	partitions = value;
                    SetModified();
                    partitionsBuilder = null;
                }
            }

            /// <summary>
            /// An origin yields a tracked Copy that keeps its brackets; otherwise OraEmit creates
            /// the node with Comments, and a null-member ArgumentNullException is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override OraParenthesizeOutOfLinePartStorageSeq BuildImpl()
            {
                if (Origin != null) {
                return Origin.Copy(partitionsBuilder?.Build() ?? partitions,CopyTrackerToken);
                }
                try {return OraEmit.Instance.ParenthesizeOutOfLinePartStorageSeq(partitionsBuilder?.Build() ?? partitions,Comments);
                } catch (ArgumentNullException e) {throw GetMissingMemberException(e);}
			}
        }
    }
}
