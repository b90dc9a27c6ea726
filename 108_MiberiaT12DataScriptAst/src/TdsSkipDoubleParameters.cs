/*
 * Defines a syntax-tree node with one child, Parameters, which holds either a keyword or a literal
 * punctuator sequence. The internal constructors run MemberValidation and then hand off to the
 * protected ones, while NodeFactory makes error nodes from a location or from raw text. The child
 * is exposed as slot 0 for tree walks, written and read in that single position by the exported
 * Serializer, and rebuilt through TdsEmit on copy or replace. Builder holds either a plain Choice
 * or a nested ChoiceBuilder and turns them into a node in BuildImpl.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast{
    public class TdsSkipDoubleParameters : TdsCompound,
    IBteqAst{
        public const string NodeName = "SkipDoubleParameters";
        public Choice<TdsKeyword, TdsLiteralPunctuatorSequence>  Parameters;
        static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, tagging this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723738787755L;
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<TdsKeyword, TdsLiteralPunctuatorSequence>  parameters){
            // Only an empty Choice, whose Value is null, is rejected, and it is reported under the
            // member name Parameters.
            var memberName = parameters.Value==null?nameof(Parameters):null;
            if( memberName!=null){
                throw new ArgumentNullException(memberName, "TdsSkipDoubleParameters" + " must not contain null members."); 
            }
            // The method returns true so it can sit inside the conditional in a constructor
            // initializer.
            return true;
        }
        [ExcludeFromCodeCoverage]
        internal TdsSkipDoubleParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence>  parameters) : this(MemberValidation(parameters) ? parameters : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsSkipDoubleParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence>  parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameters) ? parameters : default) { }

        [ExcludeFromCodeCoverage]
        protected TdsSkipDoubleParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence>  parameters, int __filler):base(0) {
            this.Parameters = parameters;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsSkipDoubleParameters(ref LocationInfo locationInfo, Choice<TdsKeyword, TdsLiteralPunctuatorSequence>  parameters):base(ref locationInfo, false ) {
            this.Parameters = parameters;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsSkipDoubleParameters(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError ) {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdsSkipDoubleParameters(Sequence<PlainAtom> text):base(text) {
        }
        
        /// <summary>
        /// Used by NodeFactory for error nodes: passes true as isError and leaves Parameters at its
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsSkipDoubleParameters(ref LocationInfo locationInfo):base(ref locationInfo, true ) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsSkipDoubleParameters(PlainAtom node):base(node) {
        }
        [ExcludeFromCodeCoverage]
        
        protected override int AstType {
            get { return TdsConstants.SkipDoubleParameters; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot){
            switch (index){ 
                // Slot 0 is the only valid index, matching SlotCount of 1.
                case 0: return Parameters.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds"); 
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {return 1;}
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsSkipDoubleParameters, Builder> Factory {
            get {return factory ?? ( factory = new NodeFactory());}
        }
        [ExcludeFromCodeCoverage]
        public TdsSkipDoubleParameters Copy(Choice<TdsKeyword, TdsLiteralPunctuatorSequence>  parameters = default, ICopyTrackerTokenSource trackerTokenSource = null){
            // An argument of Kind None, which is the default, keeps the current Parameters, so
            // Copy() with no arguments duplicates the node.
            var __result =  TdsEmit.Instance.CreateSkipDoubleParameters((parameters.Kind==ChoiceKind.None)?Parameters: parameters);
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx){
            // The replacer is applied to the child and a new node is built from the result.
            return TdsEmit.Instance.CreateSkipDoubleParameters(ctx.Apply(Parameters));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsSkipDoubleParameters, Builder> {
            protected override TdsSkipDoubleParameters CreateErrorNode(ref LocationInfo location) {
                return new TdsSkipDoubleParameters(ref location);
            }

            protected override TdsSkipDoubleParameters CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdsSkipDoubleParameters(text);
            }

            public override TdsSkipDoubleParameters.Builder CreateBuilder(TdsSkipDoubleParameters node) {
                return new TdsSkipDoubleParameters.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))] 
        internal class Serializer : CompoundSerializer<TdsSkipDoubleParameters> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdsSkipDoubleParameters node, SerializerContext ctx){ 
                node.Parameters.Serialize(ctx);
            }
             
            protected override TdsSkipDoubleParameters CreateObject(SerializerContext ctx) {
                // Reads the child in the same order WriteChildren wrote it and uses the filler
                // constructor, so MemberValidation is not run on deserialized nodes.
                return new TdsSkipDoubleParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsSkipDoubleParameters >{
            Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters;
            /// <summary>
            /// Once requested, the nested builder takes priority over parameters at build time.
            /// </summary>
            ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> parametersBuilder;
            public Builder(TdsSkipDoubleParameters origin = null): base(origin) {
                if (origin!=null) {
                    parameters = origin.Parameters;
                }
            }
            
            public override int TypeId {
                get { return TdsConstants.SkipDoubleParameters; }
            }
            
            public ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence>  ParametersBuilder {
                get { return parametersBuilder??( parametersBuilder = CreateChoiceBuilder(parameters)); }
            }
            
            public Choice<TdsKeyword, TdsLiteralPunctuatorSequence>  Parameters {
                get { return parameters; }
                set {
                    // A null value is refused only when building from scratch, not when editing an
                    // origin node.
                    if (Origin==null && value.Value == null ){
                        throw new ArgumentNullException(nameof(value), nameof(Parameters) + " value can't be null."); 
                    }
                    parameters = value;
                    SetModified();
                    // Dropping the nested builder lets the value just assigned win in BuildImpl.
                    parametersBuilder = null;
                }
            }
            
            protected override TdsSkipDoubleParameters BuildImpl() {
                if (Origin!=null) { 
                    // A pending nested builder is built first and its result is stored back into
                    // parameters before Origin.Copy uses it.
                    return Origin.Copy(((parametersBuilder!=null)? (parameters = parametersBuilder.Build()): parameters) , CopyTrackerToken);
                }
                
                try{
                    // Without an origin, TdsEmit creates the node, and an ArgumentNullException
                    // for a missing member is turned into the builder's missing-member exception.
                    return TdsEmit.Instance.SkipDoubleParameters(((parametersBuilder!=null)? (parameters = parametersBuilder.Build()): parameters)); 
                } catch (ArgumentNullException e){ 
                     
                        throw GetMissingMemberException(e); 
                }
            }
        }
    }  

}
