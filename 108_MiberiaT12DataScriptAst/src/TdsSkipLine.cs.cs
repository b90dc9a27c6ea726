/*
 * Represents the SKIPLINE statement as a syntax-tree node that adds a required SkipLine keyword
 * and an optional parameter list to the point, SET and ON/OFF parts held by its base class. The
 * five children are exposed as slots in source order, and the exported Serializer writes and reads
 * them in that same order. Copying and replacing rebuild the node through TdsEmit. The base
 * class's copy hooks all lead to Copy, which turns yes/no flags into fresh operator or keyword
 * tokens. Builder mirrors this, keeping the optional tokens as nullable flags and the parameters
 * as a member that may carry a nested builder.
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
    /// <summary>
    /// SKIPLINE
    /// </summary>
    [Category("BTEQ", true)]
    [GrammarElement("SKIPLINE", true)]
    public class TdsSkipLine : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement { 

        public const string NodeName = "SkipLine";
        [After(nameof(Set))]  
        public TdsKeyword  SkipLine;
        [Last]  
        public Option<TdsSkipLineParameters>  Parameters;
        static NodeFactory factory;
        const long uniqueKey = 639276723738790522L;
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword skipLine){
            // Only SkipLine is checked; the Option members may be empty.
            var memberName = skipLine==null?nameof(SkipLine):null;
            if( memberName!=null){
                throw new ArgumentNullException(memberName, "TdsSkipLine" + " must not contain null members."); 
            }
            return true;
        }
        /// <summary>
        /// Validation is hung on the point argument so that it runs before the chained constructor;
        /// the remaining arguments pass through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSkipLine(Option<TdsOperator > point, Option<TdsKeyword > set, TdsKeyword  skipLine, Option<TdsKeyword > onOrOff, Option<TdsSkipLineParameters>  parameters) : this(MemberValidation(skipLine) ? point : default, set, skipLine, onOrOff, parameters, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsSkipLine(Option<TdsOperator > point, Option<TdsKeyword > set, TdsKeyword  skipLine, Option<TdsKeyword > onOrOff, Option<TdsSkipLineParameters>  parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(skipLine) ? point : default, set, skipLine, onOrOff, parameters) { }

        [ExcludeFromCodeCoverage]
        protected TdsSkipLine(Option<TdsOperator > point, Option<TdsKeyword > set, TdsKeyword  skipLine, Option<TdsKeyword > onOrOff, Option<TdsSkipLineParameters>  parameters, int __filler):base(point, set, onOrOff , 0) {
            this.SkipLine = skipLine;
            this.Parameters = parameters;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsSkipLine(ref LocationInfo locationInfo, Option<TdsOperator > point, Option<TdsKeyword > set, TdsKeyword  skipLine, Option<TdsKeyword > onOrOff, Option<TdsSkipLineParameters>  parameters):base(ref locationInfo, point, set, onOrOff  ) {
            this.SkipLine = skipLine;
            this.Parameters = parameters;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsSkipLine(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError ) {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdsSkipLine(Sequence<PlainAtom> text):base(text) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdsSkipLine(ref LocationInfo locationInfo):base(ref locationInfo, true ) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsSkipLine(PlainAtom node):base(node) {
        }
        [ExcludeFromCodeCoverage]
        
        protected override int AstType {
            get { return TdsConstants.SkipLine; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot){
            switch (index){ 
                // Slot order is Point, Set, SkipLine, OnOrOff, Parameters. SkipLine is a plain
                // node and fills the slot directly, while the Option members fill it themselves.
                case 0: return Point.Fill(ref slot);
                case 1: return Set.Fill(ref slot);
                case 2: return slot.Fill(SkipLine);
                case 3: return OnOrOff.Fill(ref slot);
                case 4: return Parameters.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds"); 
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {return 5;}
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsSkipLine, Builder> Factory {
            get {return factory ?? ( factory = new NodeFactory());}
        }
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource) {
            // Passes a null Option? for parameters, so copies made through the base-class hook
            // keep this node's Parameters.
            return Copy(point , set , onOrOff , default(Option<TdsSkipLineParameters> ?), trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource) {
            // OnOrOff and Parameters are passed as null, so the copy keeps both.
            return Copy(point , set , default(bool?), default(Option<TdsSkipLineParameters> ?), trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) {
            return Copy(point , default(bool?), default(bool?), default(Option<TdsSkipLineParameters> ?), trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public TdsSkipLine Copy(bool? point = default, bool? set = default, bool? onOrOff = default, Option<TdsSkipLineParameters> ?  parameters = default, ICopyTrackerTokenSource trackerTokenSource = null){
            // Each flag picks among three outcomes: for example, point true puts a new
            // Operator.Point token in the copy, false makes Point empty, and null keeps the
            // existing Point. SkipLine is always reused. Parameters is replaced whenever the
            // nullable is set, even by an empty Option, which lets a caller remove the parameter
            // list.
            var __result =  TdsEmit.Instance.CreateSkipLine((point.HasValue)?((point.Value)? (Option<TdsOperator> )Operator.Point : Option.Empty): Point, (set.HasValue)?((set.Value)? (Option<TdsKeyword> )Keyword.Set : Option.Empty): Set, SkipLine, (onOrOff.HasValue)?((onOrOff.Value)? (Option<TdsKeyword> )Keyword.OnOrOff : Option.Empty): OnOrOff, parameters.HasValue? parameters.Value: Parameters);
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx){
            // The replacer is applied to every child, including the required keyword, in slot
            // order.
            return TdsEmit.Instance.CreateSkipLine(ctx.Apply(Point), ctx.Apply(Set), ctx.Apply(SkipLine), ctx.Apply(OnOrOff), ctx.Apply(Parameters));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsSkipLine, Builder> {
            protected override TdsSkipLine CreateErrorNode(ref LocationInfo location) {
                return new TdsSkipLine(ref location);
            }

            protected override TdsSkipLine CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdsSkipLine(text);
            }

            public override TdsSkipLine.Builder CreateBuilder(TdsSkipLine node) {
                return new TdsSkipLine.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))] 
        internal class Serializer : CompoundSerializer<TdsSkipLine> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdsSkipLine node, SerializerContext ctx){ 
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                // SkipLine is not an Option, so it is written directly through the context.
                ctx.Write((TdsKeyword)node.SkipLine);
                node.OnOrOff.Serialize(ctx);
                node.Parameters.Serialize(ctx);
            }
             
            protected override TdsSkipLine CreateObject(SerializerContext ctx) {
                // Reads the members in the order WriteChildren wrote them and uses the filler
                // constructor, so MemberValidation is skipped here.
                return new TdsSkipLine(Option<TdsOperator> .Read(ctx), Option<TdsKeyword> .Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword> .Read(ctx), Option<TdsSkipLineParameters> .Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsSkipLine >{
            /// <summary>
            /// A null flag means the build keeps whatever the origin has; true adds the token and
            /// false removes it.
            /// </summary>
            bool? point;
            bool? set;
            bool? onOrOff;
            BaseBuilder.Member<TdsSkipLineParameters>  parameters;
            public Builder(TdsSkipLine  origin = null): base(origin) {
                if (origin!=null) {
                    if (origin.Point.HasValue) {
                        // A flag is set to true only when the origin has the token; otherwise it
                        // stays null, and Copy treats null as keeping the origin's missing token.
                        point = origin.Point.HasValue;
                    }
                    if (origin.Set.HasValue) {
                        set = origin.Set.HasValue;
                    }
                    if (origin.OnOrOff.HasValue) {
                        onOrOff = origin.OnOrOff.HasValue;
                    }
                    if ( origin.Parameters.HasValue ) {
                        // The value is copied only when the origin has parameters, leaving the
                        // member empty otherwise.
                        parameters.Value=origin.Parameters.Value;
                    }
                }
            }
            
            public override int TypeId {
                get { return TdsConstants.SkipLine; }
            }
            
            public bool? Point {
                get { return point; }
                // Assigning null reverts this part to the origin's value at build time.
                set { point = value; SetModified();}
            }
            
            public bool? Set {
                get { return set; }
                set { set = value; SetModified();}
            }
            
            public bool? OnOrOff {
                get { return onOrOff; }
                set { onOrOff = value; SetModified();}
            }
            
            public TdsSkipLineParameters Parameters {
                get {return parameters.Value;}
                set {
                    parameters.SetValue(value, this);
                }
            }
            
            public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:TdsSkipLineParameters where TBuilder:BaseBuilder, IAstBuilder<TNode>{
                // Passes the field by reference, so the nested builder created by the factory is
                // stored in the member itself.
                return GetBuilder(factory, ref parameters);
            }

            public TdsSkipLineParameters.Builder GetParametersBuilder(){
                return GetParametersBuilder<TdsSkipLineParameters, TdsSkipLineParameters.Builder>(TdsSkipLineParameters.Factory);
            }
            
            public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:TdsSkipLineParameters {
                parameters.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdsSkipLineParameters> GetParametersSlot() {
                return CreateMemberProxy<TdsSkipLine.Builder , TdsSkipLineParameters>(this, Accessor);
                // The local function returns a reference to the field, so the proxy reads and
                // writes this builder's member directly.
                ref Member< TdsSkipLineParameters> Accessor(TdsSkipLine.Builder builder) { 
                    return ref builder.parameters;
                }
            }
            
            protected override TdsSkipLine BuildImpl() {
                if (Origin!=null) { 
                    // A nested builder's result takes priority over the stored value. The argument
                    // is always a non-null Option?, so the origin's Parameters are always replaced
                    // by the builder's, even when the builder holds none.
                    return Origin.Copy(point, set, onOrOff, Option.New<TdsSkipLineParameters>((parameters.Builder?.Build() ?? parameters.Value)), CopyTrackerToken);
                }
                
                try{
                    // Without an origin, TdsEmit builds the node from the flags, the parameters
                    // and the builder's Comments. An ArgumentNullException for a missing member
                    // becomes the builder's missing-member exception.
                    return TdsEmit.Instance.SkipLine(point, set, onOrOff, (parameters.Builder?.Build() ?? parameters.Value), Comments); 
                } catch (ArgumentNullException e){ 
                     
                        throw GetMissingMemberException(e); 
                }
            }
        }
    }  

}
