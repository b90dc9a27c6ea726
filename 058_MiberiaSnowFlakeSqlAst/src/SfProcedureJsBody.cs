/*
 * Models a routine body made of a keyword, an opening double-dollar punctuator, a JavaScript
 * program and a closing double-dollar punctuator, held as an immutable compound of four children.
 * The internal constructors reject any null child before chaining into protected constructors that
 * only assign, while error and placeholder constructors leave the children null. GetSlot exposes
 * the children by index 0 to 3, in the order the serializer writes and reads them. Copy and the
 * nested Builder change only ProcedureBody and reuse the keyword and both punctuators from the
 * existing node, while Replace passes all four children through the replacer context.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.JavaScript.AST;
    
    /// <include file='Doc.xml' path='Ast/Element[@name="Class" and @fullname="SfProcedureJsBody"]/*' />
    public class SfProcedureJsBody:SqlRoutineBody
    {
        /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfProcedureJsBody.Fields"]/*' />
        /// <summary>Represents the '<c>Aas</c>' child.</summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Aas;
        
        /// <summary>Represents the '<c>OpeningDoubleDollarSign</c>' child.</summary>
        public readonly SfPunctuator OpeningDoubleDollarSign;
        
        /// <summary>Represents the '<c>ProcedureBody</c>' child.</summary>
        public readonly Zenletia.JavaScript.AST.JSProgram ProcedureBody;
        
        /// <summary>Represents the '<c>ClosingDoubleDollarSign</c>' child.</summary>
        public readonly SfPunctuator ClosingDoubleDollarSign;
        
        /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfProcedureJsBody.Constructors" and not(@overload)]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfProcedureJsBody(Miberia.AnsiSql.AST.SqlKeyword aas, SfPunctuator openingDoubleDollarSign, Zenletia.JavaScript.AST.JSProgram procedureBody, SfPunctuator closingDoubleDollarSign) : 
                this(MemberValidation(aas, openingDoubleDollarSign, procedureBody, closingDoubleDollarSign) ? aas : null, openingDoubleDollarSign, procedureBody, closingDoubleDollarSign, 0)
        {
        }
        
        /// <summary>
        /// Checks the children in the order Aas, OpeningDoubleDollarSign, ProcedureBody,
        /// ClosingDoubleDollarSign and throws ArgumentNullException naming the first null one;
        /// otherwise it returns true so the initializer passes aas through. Example: with only both
        /// punctuators null, the reported name is OpeningDoubleDollarSign.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword aas, SfPunctuator openingDoubleDollarSign, Zenletia.JavaScript.AST.JSProgram procedureBody, SfPunctuator closingDoubleDollarSign)
        {
            string missingMember = (aas == null ? "Aas" :
                                    (openingDoubleDollarSign == null ? "OpeningDoubleDollarSign" :
                                    (procedureBody == null ? "ProcedureBody" :
                                    (closingDoubleDollarSign == null ? "ClosingDoubleDollarSign" :
                                     null))));
            
            if ((missingMember != null)) {
                throw new System.ArgumentNullException(missingMember, "SfProcedureJsBody must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Performs no null check. The int parameter only gives this overload a signature distinct
        /// from the validating constructor with the same four node parameters, and
        /// Serializer.CreateObject uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfProcedureJsBody(Miberia.AnsiSql.AST.SqlKeyword aas, SfPunctuator openingDoubleDollarSign, Zenletia.JavaScript.AST.JSProgram procedureBody, SfPunctuator closingDoubleDollarSign, int __filler) : 
                base(0)
        {
            // Discarded read of the static token, whose static constructor copies
            // SfLanguageServices.InitToken.
            _ = InitToken;
            this.Aas = aas;
            this.OpeningDoubleDollarSign = openingDoubleDollarSign;
            this.ProcedureBody = procedureBody;
            this.ClosingDoubleDollarSign = closingDoubleDollarSign;
        }
        
        /// <summary>
        /// Validates the four children, then hands them with the location to the protected
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfProcedureJsBody(Miberia.AnsiSql.AST.SqlKeyword aas, SfPunctuator openingDoubleDollarSign, Zenletia.JavaScript.AST.JSProgram procedureBody, SfPunctuator closingDoubleDollarSign, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(aas, openingDoubleDollarSign, procedureBody, closingDoubleDollarSign) ? aas : null, openingDoubleDollarSign, procedureBody, closingDoubleDollarSign)
        {
        }
        
        /// <summary>
        /// The false error flag marks a fully populated node as valid, whereas the single-location
        /// constructor passes true for error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfProcedureJsBody(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword aas, SfPunctuator openingDoubleDollarSign, Zenletia.JavaScript.AST.JSProgram procedureBody, SfPunctuator closingDoubleDollarSign) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Aas = aas;
            this.OpeningDoubleDollarSign = openingDoubleDollarSign;
            this.ProcedureBody = procedureBody;
            this.ClosingDoubleDollarSign = closingDoubleDollarSign;
        }
        
        /// <summary>Special constructor used to create referential nodes during tree construction.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfProcedureJsBody(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>Special constructor that allows a compound node to have a token as its lexical location.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfProcedureJsBody(Zenletia.Common.AST.Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>Special constructor used to create error nodes from scratch.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfProcedureJsBody(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Hands a single plain atom to the base and leaves all four children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfProcedureJsBody(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        
        /// <include file='Doc.xml' path='Ast/Features/Feature[@name="base.AstType"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.ProcedureJsBody;
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Features/Feature[@name="base(int index, ref Slot slot).GetSlot"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order: 0 is Aas and 1 is OpeningDoubleDollarSign, both as atoms, 2 is
            // ProcedureBody as a compound, and 3 is ClosingDoubleDollarSign as an atom. An index
            // of 4 or above, or a negative index, throws ArgumentException, in line with SlotCount
            // returning 4.
            switch (index) {
                case 0:
                    return slot.Fill((Atom)Aas);
                case 1:
                    return slot.Fill((Atom)OpeningDoubleDollarSign);
                case 2:
                    return slot.Fill((ICompound)ProcedureBody);
                case 3:
                    return slot.Fill((Atom)ClosingDoubleDollarSign);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Features/Feature[@name="base.SlotCount"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfProcedureJsBody.Factory"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SfProcedureJsBody, Builder> Factory
        {
            get
            {
                // Lazily creates the NodeFactory once and keeps it in the static factory field.
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Produces error nodes from a location or a token sequence, and creates Builders seeded
        /// from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SfProcedureJsBody, Builder>
        {
            protected override SfProcedureJsBody CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SfProcedureJsBody(ref location);
            }
            
            protected override SfProcedureJsBody CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SfProcedureJsBody(text);
            }
            
            public override Builder CreateBuilder(SfProcedureJsBody node)
            {
                return new Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfProcedureJsBody Copy(Zenletia.JavaScript.AST.JSProgram procedureBody = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the program can be replaced: a null argument keeps the current ProcedureBody,
            // and Aas and both punctuators always come from this node. Example: Copy(newProgram)
            // keeps the keyword and the two double-dollar tokens around newProgram.
            var newNode = SfEmit.Instance.CreateProcedureJsBody(Aas, OpeningDoubleDollarSign, (procedureBody ?? ProcedureBody), ClosingDoubleDollarSign);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // All four children, the keyword and punctuators included, pass through the replacer
            // context here, so a replacement can reach tokens that Copy leaves untouched.
            return SfEmit.Instance.CreateProcedureJsBody(ctx.Apply(Aas), ctx.Apply(OpeningDoubleDollarSign), ctx.Apply(ProcedureBody), ctx.Apply(ClosingDoubleDollarSign));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SfLanguageServices.Instance;
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Element[@name="Class" and @fullname="SfProcedureJsBody.Serializer"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfProcedureJsBody>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the four children in slot order; CreateObject depends on this exact sequence.
            /// </summary>
            protected override void WriteChildren(SfProcedureJsBody node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Aas);
                ctx.Write(node.OpeningDoubleDollarSign);
                ctx.Write(node.ProcedureBody);
                ctx.Write(node.ClosingDoubleDollarSign);
            }
            
            protected override SfProcedureJsBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the four Read calls return the
                // children in the order they were written. Each is cast to its field type, and the
                // trailing 0 picks the constructor that does not check for null.
                return new SfProcedureJsBody(((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((SfPunctuator)(ctx.Read())), ((Zenletia.JavaScript.AST.JSProgram)(ctx.Read())), ((SfPunctuator)(ctx.Read())), 0);
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Element[@name="Class" and @fullname="SfProcedureJsBody-Builder"]/*' />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<SfProcedureJsBody>
        {
            /// <summary>
            /// The only editable member; the keyword and punctuators have no member here, so a
            /// builder cannot change them.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Zenletia.JavaScript.AST.JSProgram> procedureBody;
            
            /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfProcedureJsBody.Builder.constructors"]/*' />
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(SfProcedureJsBody origin = null) : 
                    base(origin)
            {
                // An origin seeds the program member with its ProcedureBody; otherwise the member
                // starts empty.
                if ((origin != null)) {
                    
                    this.procedureBody.Value = origin.ProcedureBody;
                }
            }
            
            public override int TypeId 
            {
                get
                {
                    return SfConstants.ProcedureJsBody;
                }
            }
            
            /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfProcedureJsBody.Builder-setter-ProcedureBody"]/*' />
            /// <summary> <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfProcedureJsBody.Builder-setter-ProcedureBody"]/node()'/> </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Zenletia.JavaScript.AST.JSProgram ProcedureBody
            {
                get
                {
                    return this.procedureBody.Value;
                }
                set
                {
                    // Rejects null at once, so this setter cannot clear the program.
                    this.procedureBody.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ProcedureBody value can't be null."), this);
                }
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetProcedureBodyBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Zenletia.JavaScript.AST.JSProgram where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The member is passed by ref so the base helper stores the nested builder it
                // creates in this builder's own field.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Zenletia.JavaScript.AST.JSProgram, TNode, TBuilder>(factory, ref procedureBody);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Zenletia.JavaScript.AST.JSProgram.Builder GetProcedureBodyBuilder()
            {
                // Shortcut that passes JSProgram.Factory, so callers get a JSProgram.Builder for
                // the body without naming the type arguments.
                return this.GetProcedureBodyBuilder<Zenletia.JavaScript.AST.JSProgram, Zenletia.JavaScript.AST.JSProgram.Builder>(Zenletia.JavaScript.AST.JSProgram.Factory);
            }
            
            /// <summary> <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfProcedureJsBody.Builder.setBuilderProcedureBody"]/node()'/> </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetProcedureBodyBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Zenletia.JavaScript.AST.JSProgram
            {
                this.procedureBody.SetBuilder(builder, this);
            }
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Zenletia.Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSProgram> GetProcedureBodySlot()
            {
                // The ref-returning accessor lets the proxy act on the procedureBody field itself
                // rather than on a copy.
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Zenletia.JavaScript.AST.JSProgram, SfProcedureJsBody.Builder>(builder => ref builder.procedureBody));
            }
            
            /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfProcedureJsBody.Builder.build"]/*' />
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfProcedureJsBody BuildImpl()
            {
                if ((this.Origin != null)) {

                    // A nested builder, when set, takes precedence: its Build result is used, and
                    // the stored Value only when no builder is attached. The origin is then
                    // copied, keeping its keyword and punctuators, with the builder's copy tracker
                    // token.
                    return this.Origin.Copy((procedureBody.Builder?.Build() ?? procedureBody.Value), CopyTrackerToken);
                }
                
                try {
                
                    // Without an origin the node is created from the program and the builder's
                    // comments; this builder supplies no keyword or punctuators.
                    return SfEmit.Instance.ProcedureJsBody((procedureBody.Builder?.Build() ?? procedureBody.Value), this.Comments);
                }
                catch (System.ArgumentNullException ex) {
                    
                    // Turns an ArgumentNullException raised during creation into the exception
                    // returned by GetMissingMemberException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
        /// <include file='Doc.xml' path='Ast/Element[@name="Feature" and @fullname="SfProcedureJsBody.NodeName"]/*' />
        public const string NodeName = "ProcedureJsBody";
        /// <summary>
        /// Assigned once in the static constructor and read by each instance constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Key returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276724023060348L;
        
        static SfProcedureJsBody()
        {
            InitToken = SfLanguageServices.InitToken;
        }
    }
}
