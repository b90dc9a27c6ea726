/*
 * Models a parenthesised clause as an immutable syntax node: a keyword, an opening punctuator, a
 * sequence of pattern terms and a closing punctuator. The internal constructors reject any null
 * member before they delegate to protected constructors that only store fields. Other constructors
 * create error nodes from a location or from raw text. GetSlot exposes the four children in
 * declaration order, the nested Serializer writes and reads them in that same order, and the
 * nested Builder edits only the term sequence. It builds either a copy of an origin node or a
 * fresh node through the shared emitter.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    
    public class OraRowPatternPattern : OraCompound
    {
        
        /// <summary>
        /// Slot 0, written first by the serializer; Copy offers no parameter for it, so copies keep
        /// this keyword node.
        /// </summary>
        [First()]
        public readonly OraKeyword Pattern;
        
        /// <summary>
        /// Slot 1, opening punctuator; like Pattern and Rpar it survives Copy unchanged and can
        /// only change through Replace.
        /// </summary>
        [After("Pattern")]
        public readonly SqlPunctuator Lpar;
        
        /// <summary>
        /// Slot 2; unlike the other members this is a sequence, so GetSlot and the serializer
        /// delegate to its own Fill and Serialize.
        /// </summary>
        [After("Lpar")]
        public readonly Sequence<OraRowPatternTerm> Terms;
        
        /// <summary>
        /// Slot 3, closing punctuator, serialized last.
        /// </summary>
        [After("Terms")]
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "RowPatternPattern";
        private static OraRowPatternPattern.NodeFactory factory;
        /// <summary>
        /// Value returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780818789;
        
        /// <summary>
        /// MemberValidation sits inside the this(...) argument so it runs before any field is
        /// stored; it throws or returns true, so pattern is always forwarded as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraRowPatternPattern(OraKeyword pattern, SqlPunctuator lpar, Sequence<OraRowPatternTerm> terms, SqlPunctuator rpar) : 
                this((OraRowPatternPattern.MemberValidation(pattern, lpar, terms, rpar) ? pattern : null), lpar, terms, rpar, 0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(OraKeyword pattern, SqlPunctuator lpar, Sequence<OraRowPatternTerm> terms, SqlPunctuator rpar)
        {
            // The nested conditionals test members in order and report only the first null; for
            // example, with lpar and rpar both null the exception names Lpar.
            string invalidParameterName = ((pattern == null) ? "Pattern" : ((lpar == null) ? "Lpar" : ((terms == null) ? "Terms" : ((rpar == null) ? "Rpar" : null))));
            if ((invalidParameterName != null))
            {
                throw new System.ArgumentNullException(invalidParameterName, "OraRowPatternPattern must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores all four members without null checks; __filler exists only to separate this
        /// signature from the validating one, and the deserializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraRowPatternPattern(OraKeyword pattern, SqlPunctuator lpar, Sequence<OraRowPatternTerm> terms, SqlPunctuator rpar, int __filler) : 
                base(0)
        {
            this.Pattern = pattern;
            this.Lpar = lpar;
            this.Terms = terms;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Validates as the four-argument constructor does, then also records the source location
        /// passed by reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraRowPatternPattern(OraKeyword pattern, SqlPunctuator lpar, Sequence<OraRowPatternTerm> terms, SqlPunctuator rpar, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (OraRowPatternPattern.MemberValidation(pattern, lpar, terms, rpar) ? pattern : null), lpar, terms, rpar)
        {
        }
        
        /// <summary>
        /// Passes false as the base error flag, so a fully built node with a location is not
        /// treated as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraRowPatternPattern(ref LocationInfo locationInfo, OraKeyword pattern, SqlPunctuator lpar, Sequence<OraRowPatternTerm> terms, SqlPunctuator rpar) : 
                base(ref locationInfo, false)
        {
            this.Pattern = pattern;
            this.Lpar = lpar;
            this.Terms = terms;
            this.Rpar = rpar;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraRowPatternPattern(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node made from raw text atoms for NodeFactory; all four members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraRowPatternPattern(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Error node from a location alone: the base error flag is true and every member stays
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraRowPatternPattern(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraRowPatternPattern(PlainAtom node) : 
                base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return OraConstants.RowPatternPattern;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Each index 0 to 3 maps to one member in declaration order, and index 2 lets the term
            // sequence fill the slot itself. Indexes from 4 upward, or negative ones, throw.
            if ((index == 0))
            {
                return slot.Fill(this.Pattern);
            }
            if ((index == 1))
            {
                return slot.Fill(this.Lpar);
            }
            if ((index == 2))
            {
                return this.Terms.Fill(ref slot);
            }
            if ((index == 3))
            {
                return slot.Fill(this.Rpar);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // Must agree with the highest index GetSlot accepts plus one.
                return 4;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<OraRowPatternPattern, OraRowPatternPattern.Builder> Factory
        {
            get
            {
                // The factory is built on first use and then reused from the static field.
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Only the terms can be swapped; null keeps the current terms, so Copy() yields an
        /// equivalent node that TrackCopy links back to this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public OraRowPatternPattern Copy(Sequence<OraRowPatternTerm> terms = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraRowPatternPattern target = OraEmit.Instance.CreateRowPatternPattern(this.Pattern, this.Lpar, (terms ?? this.Terms), this.Rpar);
            this.TrackCopy(target, trackerTokenSource);
            return target;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, including both punctuators, is passed through the replacer context, so
            // any child may be substituted.
            return OraEmit.Instance.CreateRowPatternPattern(ctx.Apply<OraKeyword>(this.Pattern), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<OraRowPatternTerm>(this.Terms), ctx.Apply<SqlPunctuator>(this.Rpar));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<OraRowPatternPattern, OraRowPatternPattern.Builder>
        {
            
            protected override OraRowPatternPattern CreateErrorNode(ref LocationInfo location)
            {
                return new OraRowPatternPattern(ref location);
            }
            
            protected override OraRowPatternPattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRowPatternPattern(text);
            }
            
            public override OraRowPatternPattern.Builder CreateBuilder(OraRowPatternPattern node)
            {
                return new Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRowPatternPattern>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(OraRowPatternPattern node, SerializerContext ctx)
            {
                // The writes must stay in the order keyword, Lpar, terms, Rpar, because
                // CreateObject reads positionally.
                ctx.Write<OraKeyword>(node.Pattern);
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.Terms.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }
            
            protected override OraRowPatternPattern CreateObject(SerializerContext ctx)
            {
                // Arguments evaluate left to right, so the four reads happen in the order
                // WriteChildren wrote them; the filler constructor performs no null validation.
                return new OraRowPatternPattern(((OraKeyword)(ctx.Read())), ((SqlPunctuator)(ctx.Read())), Sequence<OraRowPatternTerm>.Read(ctx), ((SqlPunctuator)(ctx.Read())), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<OraRowPatternPattern>
        {
            /// <summary>
            /// Raw terms value; ignored at build time once TermsBuilder has been requested.
            /// </summary>
            private Sequence<OraRowPatternTerm> terms;
            private Zenletia.Common.AST.SequenceBuilder<OraRowPatternTerm> termsBuilder;

            public Builder(OraRowPatternPattern origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.terms = origin.Terms;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.RowPatternPattern;
                }
            }
            
            public Zenletia.Common.AST.SequenceBuilder<OraRowPatternTerm> TermsBuilder
            {
                get
                {
                    // Seeded with the terms current at first access; later assignments to Terms
                    // discard it.
                    return (termsBuilder ?? (termsBuilder = base.CreateSequenceBuilder<OraRowPatternTerm>(this.terms)));
                }
            }
            
            public Sequence<OraRowPatternTerm> Terms
            {
                get
                {
                    return this.terms;
                }
                set
                {
                    // Assigning terms marks the builder modified and clears any terms builder, so
                    // stale builder edits cannot replace the new value.
                    this.terms = value;
                    base.SetModified();
                    this.termsBuilder = null;
                }
            }
            
            protected override OraRowPatternPattern BuildImpl()
            {
                if ((base.Origin != null))
                {
                    // With an origin, the keyword and both punctuators come from it, and output
                    // from TermsBuilder takes precedence over the raw terms.
                    return base.Origin.Copy((this.termsBuilder?.Build() ?? this.terms), base.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the terms and comments reach the emitter; an
                    // ArgumentNullException from it becomes the base's missing-member exception.
                    return OraEmit.Instance.RowPatternPattern((this.termsBuilder?.Build() ?? this.terms), base.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}
