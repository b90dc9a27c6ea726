/*
 * Holds an immutable syntax-tree node for a parenthesised, comma-separated list of parameter
 * declarations: an opening punctuator, the sequence and a closing punctuator, seen by tree walkers
 * as three ordered slots. The internal constructors reject any null member before chaining to
 * protected constructors that only assign, and the error constructors leave the members unset.
 * Copy and Replace emit new nodes through OraEmit. The nested Builder edits only the sequence and
 * keeps its origin's punctuators. The Serializer writes punctuator, sequence, punctuator and reads
 * them back in that order through the unvalidated constructor.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlCursorParameterSeq : OraCompound
    {
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Required in a validated node; its slot is filled by the sequence itself rather than by
        /// slot.Fill.
        /// </summary>
        public readonly Sequence<SqlParameterDeclaration,SqlComma> CursorParameters;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "PlCursorParameterSeq";
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780354410L;

        /// <summary>
        /// MemberValidation either throws or returns true, so lpar always passes through unchanged.
        /// The trailing 0 then picks the protected overload, which does not check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCursorParameterSeq(SqlPunctuator lpar, Sequence<SqlParameterDeclaration,SqlComma> cursorParameters, SqlPunctuator rpar) : this(MemberValidation(lpar, cursorParameters, rpar) ? lpar : null, cursorParameters, rpar, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlParameterDeclaration,SqlComma> cursorParameters, SqlPunctuator rpar)
        {
            // Checks run in the order Lpar, CursorParameters, Rpar and report only the first null;
            // for example, a null sequence together with a null Rpar names "CursorParameters".
            var error = lpar == null ? "Lpar" : (cursorParameters == null ? "CursorParameters" : (rpar == null ? "Rpar" : null));
            if (error != null) throw new ArgumentNullException(error, "OraPlCursorParameterSeq must not contain null members.");
            return true;
        }

        #region Constructor
        [ExcludeFromCodeCoverage]
        protected OraPlCursorParameterSeq(SqlPunctuator lpar, Sequence<SqlParameterDeclaration,SqlComma> cursorParameters, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.CursorParameters = cursorParameters;
            this.Rpar = rpar;
        }
        #endregion
        #region Constructor with location info
        [ExcludeFromCodeCoverage]
        internal OraPlCursorParameterSeq(SqlPunctuator lpar, Sequence<SqlParameterDeclaration,SqlComma> cursorParameters, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, cursorParameters, rpar) ? lpar : null, cursorParameters, rpar) { }
        [ExcludeFromCodeCoverage]
        protected OraPlCursorParameterSeq(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlParameterDeclaration,SqlComma> cursorParameters, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.CursorParameters = cursorParameters;
            this.Rpar = rpar;
        }
        #endregion
        #region Constructors for error
        /// <summary>
        /// These bypass MemberValidation and leave Lpar, CursorParameters and Rpar at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorParameterSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorParameterSeq(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorParameterSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraPlCursorParameterSeq(PlainAtom node) : base(node) { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return (OraConstants.PlCursorParameterSeq); } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots run opening punctuator, sequence, closing punctuator, which matches SlotCount
            // and the serializer order; any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return this.CursorParameters.Fill(ref slot);
                case 2: return slot.Fill(this.Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return (3); } }
  
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static OraPlCursorParameterSeq.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCursorParameterSeq, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Copy
        [ExcludeFromCodeCoverage]
        public OraPlCursorParameterSeq Copy(Sequence<SqlParameterDeclaration,SqlComma> cursorParameters = default(Sequence<SqlParameterDeclaration,SqlComma>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreatePlCursorParameterSeq ( this.Lpar, cursorParameters ?? this.CursorParameters, this.Rpar );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The punctuators pass through the replacer context as well, so a replacement can
            // change the parentheses, which Copy cannot.
            return OraEmit.Instance.CreatePlCursorParameterSeq(
                ctx.Apply(Lpar), ctx.Apply(CursorParameters), ctx.Apply(Rpar)
            );
        }
        #endregion
      
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlCursorParameterSeq, Builder> 
        { 
            protected override OraPlCursorParameterSeq CreateErrorNode(ref LocationInfo location) { return new OraPlCursorParameterSeq(ref location); } 
            protected override OraPlCursorParameterSeq CreateErrorNode(Sequence<PlainAtom> text) { return new OraPlCursorParameterSeq(text); } 
            public override Builder CreateBuilder(OraPlCursorParameterSeq node) { return new Builder(node); } 
        }
    

        #region Serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlCursorParameterSeq>
        {
            public override long Key { get { return (uniqueKey); } } 

            protected override void WriteChildren(OraPlCursorParameterSeq node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The sequence serializes itself between the two punctuators; CreateObject must
                // read them in this same order.
                ctx.Write(node.Lpar);
                node.CursorParameters.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override OraPlCursorParameterSeq CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the three reads match the write order
                // in WriteChildren.
                return new OraPlCursorParameterSeq((SqlPunctuator)ctx.Read(), Sequence<SqlParameterDeclaration,SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCursorParameterSeq>
        {
            private Sequence<SqlParameterDeclaration,SqlComma> cursorParameters;
            /// <summary>
            /// Stays null until CursorParametersBuilder is first read.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<SqlParameterDeclaration,SqlComma> cursorParametersBuilder;

            public Builder(OraPlCursorParameterSeq origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.cursorParameters = origin.CursorParameters;
                }
            }
            public override int TypeId { get { return (OraConstants.PlCursorParameterSeq); } }
            public Zenletia.Common.AST.SequenceBuilder<SqlParameterDeclaration,SqlComma> CursorParametersBuilder
            {
                // The sequence builder is seeded from the current plain value when it is created,
                // and later reads return that same builder.
                get { return this.cursorParametersBuilder ?? (this.cursorParametersBuilder = CreateSequenceBuilder<SqlParameterDeclaration,SqlComma>(this.cursorParameters)); }
            }

            protected override OraPlCursorParameterSeq BuildImpl()
            {
                if (Origin != null)
                {
                  // With ?. a sequence builder that was never requested contributes nothing, and
                  // the stored sequence is used instead. If both are null, Copy keeps the origin's
                  // sequence, so the list cannot be removed this way.
                  return Origin.Copy(((BaseBuilder<Sequence<SqlParameterDeclaration,SqlComma>>)this.cursorParametersBuilder)?.Build() ?? this.cursorParameters, CopyTrackerToken);
                }
                // Without an origin no punctuators are supplied; an ArgumentNullException from
                // OraEmit is rethrown as the builder's missing-member exception.
                try { return OraEmit.Instance.PlCursorParameterSeq(((BaseBuilder<Sequence<SqlParameterDeclaration,SqlComma>>)this.cursorParametersBuilder)?.Build() ?? this.cursorParameters, Comments); } catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
            }
            public Sequence<SqlParameterDeclaration,SqlComma> CursorParameters
            {
                get { return this.cursorParameters; }
                // Dropping the sequence builder makes the new value authoritative. The next read
                // of CursorParametersBuilder seeds a new builder from it, and edits made through
                // the old builder are discarded.
                set { this.cursorParameters = value; SetModified(); this.cursorParametersBuilder = null; }
            }
        }
        #endregion
    }
}
