/*
 * Represents a brace-delimited statement block as an immutable syntax node made of an opening
 * punctuator, a sequence of statements and a closing punctuator. The internal constructors run
 * MemberValidation inside the constructor initializer and then pass the members to protected
 * constructors that only assign fields. The remaining constructors build error nodes from a
 * location or from raw text. Tree walkers read the three children through GetSlot, and the
 * serializer writes and reads them in that same order. Copy, Replace and the Builder never change
 * this node; each produces a new one through JSEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Zenletia.JavaScript.AST
{
    public class JSBlock:JSStat, IJSBlock
    {
        /// <summary>
        /// Opening brace token. It is non-null on nodes built through the validating constructors,
        /// but stays null on error nodes, whose constructors never assign it.
        /// </summary>
        public readonly JSPunctuator Lbrace;
        /// <summary>
        /// Statements between the braces. The validating constructors reject a null sequence, but
        /// an empty one passes.
        /// </summary>
        public readonly Sequence<JSStat> Stats;
        public readonly JSPunctuator Rbrace;
        
            #region Node type constant
            public const string NodeName = "Block";
            #endregion
            
            /// <summary>
            /// Shared factory, filled on the first read of the Factory property and reused
            /// afterwards.
            /// </summary>
            private static NodeFactory factory;
            /// <summary>
            /// Returned as Serializer.Key to identify this node type in serialized data.
            /// </summary>
            private const long uniqueKey = 635931956084446187L;

            #region Constructors and Factories
            /// <summary>
            /// MemberValidation either throws or returns true, so the conditional always yields
            /// lbrace. Its only job is to run the null check inside the constructor initializer,
            /// before any field is set. The trailing 0 selects the filler overload.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal JSBlock(JSPunctuator lbrace,Sequence<JSStat> stats,JSPunctuator rbrace)
                        : this(MemberValidation(lbrace,stats,rbrace)?lbrace:null,stats,rbrace,0)
            {}
            /// <summary>
            /// Reports only the first null member, checked in field order Lbrace, Stats, Rbrace.
            /// For example, if both stats and rbrace are null, the exception names Stats. It
            /// returns true so that it can sit inside a constructor-initializer expression.
            /// </summary>
            [ExcludeFromCodeCoverage]
            private static bool MemberValidation( JSPunctuator lbrace,Sequence<JSStat> stats,JSPunctuator rbrace)
            {
                var nullMember = lbrace==null ? nameof(Lbrace) : (stats==null ? nameof(Stats) : (rbrace==null ? nameof(Rbrace) : null));
                if (nullMember != null)
                    throw new ArgumentNullException(nullMember, $"{nameof(JSBlock)} must not contain null members.");
                return true;
            }
                        #region with filler
            /// <summary>
            /// A factorize constructor will call it.
            /// We need to include a default value in the filler to avoid an ambiguous call.
            /// cf. : <see cref="NodeFactory.CreateErrorNode(Zenletia.Common.AST.Sequence{Zenletia.Common.AST.PlainAtom})"/>
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected JSBlock(JSPunctuator lbrace, Sequence<JSStat> stats, JSPunctuator rbrace, Int32 __filler)
                : base(0){
                // This constructor does no null checks of its own. Serializer.CreateObject calls
                // it directly, so deserialized blocks skip MemberValidation.
                this.Lbrace = lbrace;
                this.Stats = stats;
                this.Rbrace = rbrace;
            }
            #endregion
            
            /// <summary>
            /// Validating variant that also records a source location. After the null check it
            /// delegates to the location-aware protected constructor.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal JSBlock(JSPunctuator lbrace,Sequence<JSStat> stats,JSPunctuator rbrace, ref LocationInfo locationInfo)
                        : this(ref locationInfo,MemberValidation(lbrace,stats,rbrace)?lbrace:null,stats,rbrace)
            {}
            /// <summary>
            /// Passes isError false so the base treats the node as well formed. The members are
            /// assigned as given.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected   JSBlock(ref LocationInfo locationInfo,JSPunctuator lbrace,Sequence<JSStat> stats,JSPunctuator rbrace)
                        : base(ref locationInfo,false)
                        {
                this.Lbrace = lbrace;
                this.Stats = stats;
                this.Rbrace = rbrace;
            }
            [ExcludeFromCodeCoverage]
            protected JSBlock(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo,isError) { }
            /// <summary>
            /// Error node built from raw text atoms. All three members are left null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal JSBlock(Sequence<PlainAtom> text) : base(text) { }
            /// <summary>
            /// Error node built from a location only. It passes isError true and leaves all three
            /// members null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal JSBlock(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
            [ExcludeFromCodeCoverage]
            protected JSBlock(PlainAtom node) : base(node)  {}
            #endregion

            #region ICompound implementation
            [ExcludeFromCodeCoverage]
            protected override int AstType { get { return JSConstants.Block;} }
            /// <summary>
            /// Maps child positions to members: 0 is the opening brace, 1 the statement sequence
            /// and 2 the closing brace. The sequence fills the slot itself. Any index from 3 up,
            /// matching SlotCount, throws ArgumentException.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot)
            {
                switch (index)
                {
                    case 0: return slot.Fill(this.Lbrace);
                    case 1: return this.Stats.Fill(ref slot);
                    case 2: return slot.Fill(this.Rbrace);
                    default:
                        throw new ArgumentException("Index out of bounds");
                }
            }
            
            Sequence<JSStat> IJSBlock.Stats { get {return this.Stats; } }

            /// <summary>
            /// Forwards to the public Copy with no tracker token source and returns the new JSBlock
            /// typed as IJSBlock.
            /// </summary>
            IJSBlock IJSBlock.Copy(Sequence<JSStat> stats)=>this.Copy(stats);

            [ExcludeFromCodeCoverage]
            protected override int SlotCount { get { return 3; } }
            #endregion
            [ExcludeFromCodeCoverage]
            public static new Factory<JSBlock, JSBlock.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

            /// <summary>
            /// Always keeps the original braces. A null stats argument keeps the current
            /// statements, so a copy can never be given null statements this way. The new node and
            /// the token source are then handed to TrackCopy.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public JSBlock Copy(Sequence<JSStat> stats = null, ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var result = JSEmit.Instance.CreateBlock(Lbrace, stats ?? Stats, Rbrace);
                TrackCopy(result, trackerTokenSource);
                return result;
            }
            
            /// <summary>
            /// Applies ctx to each child in slot order and builds a fresh block from the results.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override Compound Replace(ReplacerContext ctx) => 
                JSEmit.Instance.CreateBlock(ctx.Apply(Lbrace),ctx.Apply(Stats),ctx.Apply(Rbrace));
            
            #region Node factory

            [ExcludeFromCodeCoverage]
            class NodeFactory : Factory<JSBlock, JSBlock.Builder>
            {
                #region Implementation of factory

                protected override JSBlock CreateErrorNode(ref LocationInfo location)
                    => new JSBlock(ref location);
                
                protected override JSBlock CreateErrorNode(Sequence<PlainAtom> text)
                    => new JSBlock(text);

                public override JSBlock.Builder CreateBuilder(JSBlock node)
                    => new JSBlock.Builder(node);
                #endregion
            }
            #endregion

            #region Serializer Delegate
            [ExcludeFromCodeCoverage]
            [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
            internal class Serializer : Compound.CompoundSerializer<JSBlock>
            {
                public override long Key => uniqueKey;

                /// <summary>
                /// Write order must match CreateObject: opening brace, statement sequence, closing
                /// brace.
                /// </summary>
                protected override void WriteChildren(JSBlock node, Zenletia.Common.Serialization.SerializerContext ctx)
                {
                    ctx.Write(node.Lbrace);
                    node.Stats.Serialize(ctx);
                    ctx.Write(node.Rbrace);
                }

                protected override JSBlock CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                {
                    // The trailing 0 picks the filler constructor, so values read back are
                    // assigned without MemberValidation.
                    var result = new JSBlock((JSPunctuator)ctx.Read(), Sequence<JSStat>.Read(ctx), (JSPunctuator)ctx.Read(),0);
                    return result;
                }
            }
            #endregion
            #region Builder
            [ExcludeFromCodeCoverage]
            public class Builder : CompoundBuilder<JSBlock>
            {   
            
                #region Constructor
                /// <summary>
                /// Seeds stats from the origin so a build that changes nothing keeps the same
                /// statements. Braces are not held here; copies made from Origin reuse the origin's
                /// braces.
                /// </summary>
                public Builder(JSBlock origin = null) : base(origin)
                {
                    if (origin != null)
                    {
                        stats = origin.Stats;
                    }
                }
                #endregion

                #region Type identifier
                public override int TypeId => JSConstants.Block;
                #endregion

                #region Public properties

                private SequenceBuilder<JSStat> statsBuilder;
                /// <summary>
                /// Created on first access from the current stats. Once it exists, BuildImpl uses
                /// its built result in preference to stats.
                /// </summary>
                public SequenceBuilder<JSStat> StatsBuilder => statsBuilder??(statsBuilder=CreateSequenceBuilder(stats));

                private Sequence<JSStat> stats;
                public Sequence<JSStat> Stats
                { 
                    get => stats;
                    // Replacing the sequence discards statsBuilder. Otherwise an older builder
                    // would still win over the new value in BuildImpl, and the next StatsBuilder
                    // read would not start from the new value.
                    set {
                            stats = value;
                            SetModified();
                        statsBuilder = null;
                    }
                }

                #endregion
                
                #region Build implementation
                /// <summary>
                /// With an Origin, it copies that node, keeping its braces and tracking the copy
                /// with CopyTrackerToken. Without one, it asks JSEmit.Instance.Block for a node
                /// from the statements and Comments. An ArgumentNullException raised there is
                /// rethrown as the exception GetMissingMemberException returns.
                /// </summary>
                protected override JSBlock BuildImpl()
                {
                    if (Origin != null)
                        return Origin.Copy(
                            stats: ((BaseBuilder<Sequence<JSStat>>)statsBuilder)?.Build()??stats,
                            CopyTrackerToken);
                    
                    try
                    {
                        return JSEmit.Instance.Block(
                            stats: ((BaseBuilder<Sequence<JSStat>>)statsBuilder)?.Build()??stats,
                            Comments);
                    }
                    catch (ArgumentNullException ane)
                    {
                        throw GetMissingMemberException(ane);
                    }
                }

            #endregion
            }
            #endregion
        }
}
