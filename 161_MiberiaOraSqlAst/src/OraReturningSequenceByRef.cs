/*
 * Defines an immutable option node, derived from SqlXmlTableFunctionOptions, that holds the tokens
 * Returning, Lpar, Sequence_, Rpar, By and Ref. Returning and the two parentheses are optional,
 * and the three keywords Sequence_, By and Ref are required. Validating constructors check the
 * required keywords and chain to field-assigning constructors, while other constructors make error
 * placeholders. GetSlot exposes the six tokens in source order, Copy and Replace rebuild the node,
 * and the nested Serializer writes and reads the tokens in that same order. The Builder tracks
 * only three flags for the optional tokens and takes the required keywords from an origin node, or
 * leaves them to OraEmit when there is none.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    
    /// <summary>
    /// Besides the base type, it implements IOraAst, and Services reports
    /// OraLanguageServices.Instance for it.
    /// </summary>
    public class OraReturningSequenceByRef : Miberia.AnsiSql.AST.SqlXmlTableFunctionOptions, IOraAst
    {
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Returning;
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Lpar;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Sequence_;
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Rpar;
        public readonly Miberia.AnsiSql.AST.SqlKeyword By;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Ref;
        
        public const string NodeName = "ReturningSequenceByRef";
    
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Reading OraLanguageServices.InitToken here makes that type finish its static
        /// initialization before any instance of this node is constructed.
        /// </summary>
        static OraReturningSequenceByRef()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Checks the required keywords in the order Sequence_, By, Ref and names only the first
        /// null one. For example, with both By and Ref null, the exception names By. Returning and
        /// the parentheses are Options and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( Miberia.AnsiSql.AST.SqlKeyword sequence_,  Miberia.AnsiSql.AST.SqlKeyword by,  Miberia.AnsiSql.AST.SqlKeyword @ref)
        {
            string parameter = null;
            if (sequence_ == null) parameter = "Sequence_";
            else if (by == null) parameter = "By";
            else if (@ref == null) parameter = "Ref";
            if ( parameter != null ) throw new System.ArgumentNullException(parameter, "OraReturningSequenceByRef must not contain null members.");
            return true;
        }

        /// <summary>
        /// MemberValidation either returns true or throws, so returning is always passed on and the
        /// default branch is never used. The trailing 0 selects the plain assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraReturningSequenceByRef(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> returning, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Miberia.AnsiSql.AST.SqlKeyword sequence_, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlKeyword @ref) : this(MemberValidation(sequence_, by, @ref) ? returning : default, lpar, sequence_, rpar, by, @ref, 0) { }

        /// <summary>
        /// Same validation, but records the source location and chains to the overload that takes
        /// the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraReturningSequenceByRef(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> returning, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Miberia.AnsiSql.AST.SqlKeyword sequence_, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlKeyword @ref, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sequence_, by, @ref) ? returning : default, lpar, sequence_, rpar, by, @ref) { }

        /// <summary>
        /// Assigns all six tokens without checks. Serializer.CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraReturningSequenceByRef( Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> returning,  Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar,  Miberia.AnsiSql.AST.SqlKeyword sequence_,  Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar,  Miberia.AnsiSql.AST.SqlKeyword by,  Miberia.AnsiSql.AST.SqlKeyword @ref, int __filler)
            : base(0)
        {
            var init = InitToken;
            this.Returning = returning;
            this.Lpar = lpar;
            this.Sequence_ = sequence_;
            this.Rpar = rpar;
            this.By = by;
            this.Ref = @ref;
        }

        /// <summary>
        /// Passes false as the error flag, the same flag the isError constructor forwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraReturningSequenceByRef( ref LocationInfo locationInfo,  Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> returning,  Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar,  Miberia.AnsiSql.AST.SqlKeyword sequence_,  Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar,  Miberia.AnsiSql.AST.SqlKeyword by,  Miberia.AnsiSql.AST.SqlKeyword @ref)
            : base(ref locationInfo, false)
        {
            var init = InitToken;
            this.Returning = returning;
            this.Lpar = lpar;
            this.Sequence_ = sequence_;
            this.Rpar = rpar;
            this.By = by;
            this.Ref = @ref;
        }
        
        /// <summary>
        /// This constructor and the following ones leave every token at its default. NodeFactory
        /// uses the location and text overloads to make error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraReturningSequenceByRef( ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var init = InitToken;            
        }

        [ExcludeFromCodeCoverage]
        protected internal OraReturningSequenceByRef(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
            var init = InitToken;            
        }        
            
        [ExcludeFromCodeCoverage]
        protected internal OraReturningSequenceByRef( ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var init = InitToken;            
        }


        [ExcludeFromCodeCoverage]
        protected OraReturningSequenceByRef( Zenletia.Common.AST.PlainAtom node) : base(node)
        {
            var init = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ReturningSequenceByRef;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slots follow source order: 0 Returning, 1 Lpar, 2 Sequence_, 3 Rpar, 4 By, 5 Ref.
            // Optional tokens fill the slot through their Option, and required keywords are passed
            // as Atom. Indexes outside 0 to 5 throw, in line with SlotCount returning 6.
            switch(index)
            {
                case 0: return this.Returning.Fill(ref slot);
                case 1: return this.Lpar.Fill(ref slot);
                case 2: return slot.Fill((Zenletia.Common.AST.Atom)this.Sequence_);
                case 3: return this.Rpar.Fill(ref slot);
                case 4: return slot.Fill((Zenletia.Common.AST.Atom)this.By);
                case 5: return slot.Fill((Zenletia.Common.AST.Atom)this.Ref);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount 
        {
            get
            {
                return 6;
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraReturningSequenceByRef, Builder> Factory
        {
            get
            {
                // The NodeFactory is created on the first read of Factory and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only the three optional tokens can change, and Sequence_, By and Ref always come from
        /// this node. For each flag, null keeps the current Option, true puts in the stock
        /// Keyword.Returning, Punctuator.Lpar or Punctuator.Rpar and replaces whatever token was
        /// there, and false leaves the Option empty. For example, Copy(lpar: false, rpar: false)
        /// drops both parentheses and keeps Returning as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraReturningSequenceByRef Copy(System.Nullable<bool> returning = default, System.Nullable<bool> lpar = default, System.Nullable<bool> rpar = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateReturningSequenceByRef((returning == null) ? this.Returning : returning == true ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)AnsiSql.AST.Keyword.Returning : Zenletia.Common.AST.Option.Empty, (lpar == null) ? this.Lpar : lpar == true ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : Zenletia.Common.AST.Option.Empty, this.Sequence_, (rpar == null) ? this.Rpar : rpar == true ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : Zenletia.Common.AST.Option.Empty, this.By, this.Ref);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to all six tokens in slot order, passing the optional ones as Options.
            return OraEmit.Instance.CreateReturningSequenceByRef(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Returning), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Sequence_), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.By), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Ref));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Key of this node type's serializer. Reads and writes must follow the same six-token
        /// order.
        /// </summary>
        private const long uniqueKey = 639276723779843554L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraReturningSequenceByRef>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Optional tokens serialize through their Option, and required ones through ctx.Write.
            /// This order must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraReturningSequenceByRef node, SerializerContext ctx)
            {
                node.Returning.Serialize(ctx);
                node.Lpar.Serialize(ctx);
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Sequence_);
                node.Rpar.Serialize(ctx);
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.By);
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Ref);
            }

            protected override OraReturningSequenceByRef CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so each Read consumes the field written in
                // that position. The non-validating constructor is used here.
                return new OraReturningSequenceByRef(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Supplies error nodes, built from a location or from raw text, and builders for this node
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraReturningSequenceByRef, Builder>
        {
            protected override OraReturningSequenceByRef CreateErrorNode(ref LocationInfo location)
            {
                return new OraReturningSequenceByRef(ref location);
            }

            protected override OraReturningSequenceByRef CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraReturningSequenceByRef(text);
            }

            public override Builder CreateBuilder(OraReturningSequenceByRef node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Holds only three nullable flags for the optional tokens. The required keywords cannot be
        /// edited through the builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraReturningSequenceByRef>
        {
            public Builder( OraReturningSequenceByRef origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Each flag becomes true when the origin has the token, and null rather than
                    // false when it lacks it. Null makes Copy keep the origin's empty Option,
                    // while true makes Copy put in the stock token.
                    this.returning = (origin.Returning.HasValue) ? new System.Nullable<bool>(origin.Returning.HasValue) : null;
                    this.lpar = (origin.Lpar.HasValue) ? new System.Nullable<bool>(origin.Lpar.HasValue) : null;
                    this.rpar = (origin.Rpar.HasValue) ? new System.Nullable<bool>(origin.Rpar.HasValue) : null;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.ReturningSequenceByRef;
                }
            }

            /// <summary>
            /// Each setter calls SetModified. For Copy, null means keep the origin's token, true
            /// means present, and false means absent.
            /// </summary>
            System.Nullable<bool> returning;
            public System.Nullable<bool> Returning
            {
                get
                {
                    return this.returning;
                }
                set
                {
                    this.returning = value;
                    this.SetModified();
                }
            }

            System.Nullable<bool> lpar;
            public System.Nullable<bool> Lpar
            {
                get
                {
                    return this.lpar;
                }
                set
                {
                    this.lpar = value;
                    this.SetModified();
                }
            }

            System.Nullable<bool> rpar;
            public System.Nullable<bool> Rpar
            {
                get
                {
                    return this.rpar;
                }
                set
                {
                    this.rpar = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// With an origin, the flags go to Copy together with CopyTrackerToken, and the
            /// required keywords come from the origin. Without an origin,
            /// OraEmit.Instance.ReturningSequenceByRef receives the flags and the builder's
            /// Comments, and any ArgumentNullException it throws is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override OraReturningSequenceByRef BuildImpl()
            {
                if (Origin != null )
                {
                    return this.Origin.Copy(this.returning, this.lpar, this.rpar, this.CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.ReturningSequenceByRef(this.returning, this.lpar, this.rpar, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
		
        }
    }
}
