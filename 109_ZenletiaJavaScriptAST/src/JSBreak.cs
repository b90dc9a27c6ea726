/*
 * Represents a JavaScript break statement as an immutable node with a required break keyword, an
 * optional label and an optional semicolon. Only the keyword is checked for null; the two Option
 * members express absence themselves. Children are exposed by slot index, serialized in the same
 * order, and copied or replaced through JSEmit.Instance.CreateBreak. The nested Builder keeps the
 * label as a plain identifier and the semicolon as a nullable bool, so it records whether a
 * semicolon is wanted rather than holding the token.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Zenletia.JavaScript.AST
{
    public class JSBreak:JSStat
    {
        /// <summary>
        /// The break keyword token. It is the only member the validating constructors require to be
        /// non-null.
        /// </summary>
        public readonly JSKeyword Break;
        /// <summary>
        /// Optional label after the keyword; an absent label is an empty Option, not null.
        /// </summary>
        public readonly Option<JSIdent> Label;
        /// <summary>
        /// Optional terminating semicolon, absent when the statement has none.
        /// </summary>
        public readonly Option<JSPunctuator> Semicolon;
        
            #region Node type constant
            public const string NodeName = "Break";
            #endregion
            
            private static NodeFactory factory;
            /// <summary>
            /// Returned as Serializer.Key to identify this node type in serialized data.
            /// </summary>
            private const long uniqueKey = 635931956084456194L;

            #region Constructors and Factories
            [ExcludeFromCodeCoverage]
            internal JSBreak(JSKeyword @break,Option<JSIdent> label,Option<JSPunctuator> semicolon)
                        : this(MemberValidation(@break)?@break:null,label,semicolon,0)
            {}
            /// <summary>
            /// Throws ArgumentNullException naming "Break" when the keyword is null; otherwise
            /// returns true for use in a constructor initializer.
            /// </summary>
            [ExcludeFromCodeCoverage]
            private static bool MemberValidation( JSKeyword @break)
            {
                var nullMember = @break==null ? "Break" : null;
                if (nullMember != null)
                    throw new ArgumentNullException(nullMember, $"{nameof(JSBreak)} must not contain null members.");
                return true;
            }
                        #region with filler
            /// <summary>
            /// A factorize constructor will call it.
            /// We need to include a default value in the filler to avoid an ambiguous call.
            /// cf. : <see cref="NodeFactory.CreateErrorNode(Zenletia.Common.AST.Sequence{Zenletia.Common.AST.PlainAtom})"/>
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected JSBreak(JSKeyword @break, Option<JSIdent> label, Option<JSPunctuator> semicolon, Int32 __filler)
                : base(0){
                // Assigns without validation; the deserializer reaches this constructor through
                // the filler argument.
                this.Break = @break;
                this.Label = label;
                this.Semicolon = semicolon;
            }
            #endregion
            
            /// <summary>
            /// Location-aware validating constructor. It checks the keyword and then delegates to
            /// the protected constructor below.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal JSBreak(JSKeyword @break,Option<JSIdent> label,Option<JSPunctuator> semicolon, ref LocationInfo locationInfo)
                        : this(ref locationInfo,MemberValidation(@break)?@break:null,label,semicolon)
            {}
            /// <summary>
            /// Passes isError false and stores the members unchecked.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected   JSBreak(ref LocationInfo locationInfo,JSKeyword @break,Option<JSIdent> label,Option<JSPunctuator> semicolon)
                        : base(ref locationInfo,false)
                        {
                this.Break = @break;
                this.Label = label;
                this.Semicolon = semicolon;
            }
            [ExcludeFromCodeCoverage]
            protected JSBreak(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo,isError) { }
            [ExcludeFromCodeCoverage]
            protected internal JSBreak(Sequence<PlainAtom> text) : base(text) { }
            /// <summary>
            /// Error node at a location; the keyword and both Options are left at their defaults.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal JSBreak(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
            [ExcludeFromCodeCoverage]
            protected JSBreak(PlainAtom node) : base(node)  {}
            #endregion

            #region ICompound implementation
            [ExcludeFromCodeCoverage]
            protected override int AstType { get { return JSConstants.Break;} }
            /// <summary>
            /// Slot 0 is the keyword. Slots 1 and 2 are the Options, which fill the slot themselves
            /// so that an absent label or semicolon can be represented. Any other index throws.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot)
            {
                switch (index)
                {
                    case 0: return slot.Fill(this.Break);
                    case 1: return this.Label.Fill(ref slot);
                    case 2: return this.Semicolon.Fill(ref slot);
                    default:
                        throw new ArgumentException("Index out of bounds");
                }
            }
            
            [ExcludeFromCodeCoverage]
            protected override int SlotCount { get { return 3; } }
            #endregion
            [ExcludeFromCodeCoverage]
            public static new Factory<JSBreak, JSBreak.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

            /// <summary>
            /// Each argument left at default keeps the current member. For semicolon, true makes a
            /// new Punctuator.Semicolon token, false removes it, and null keeps the existing one.
            /// For example, Copy(semicolon: false) on "break x;" gives a break with label x and no
            /// semicolon. The keyword is always reused.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public JSBreak Copy(Option<JSIdent>? label = default, bool? semicolon = default, ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var result = JSEmit.Instance.CreateBreak(
                                            Break,
                                            label.HasValue ? label.Value : Label,
                                            semicolon.HasValue
                                                                        ? semicolon.Value ? Punctuator.Semicolon : (Option<JSPunctuator>)Option.Empty
                                                                        : Semicolon);
                TrackCopy(result, trackerTokenSource);
                return result;
            }
            
            /// <summary>
            /// Runs ctx over the keyword, label and semicolon in slot order and rebuilds through
            /// CreateBreak.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override Compound Replace(ReplacerContext ctx) => 
                JSEmit.Instance.CreateBreak(ctx.Apply(Break),ctx.Apply(Label),ctx.Apply(Semicolon));
            
            #region Node factory

            [ExcludeFromCodeCoverage]
            class NodeFactory : Factory<JSBreak, JSBreak.Builder>
            {
                #region Implementation of factory

                protected override JSBreak CreateErrorNode(ref LocationInfo location)
                    => new JSBreak(ref location);
                
                protected override JSBreak CreateErrorNode(Sequence<PlainAtom> text)
                    => new JSBreak(text);

                public override JSBreak.Builder CreateBuilder(JSBreak node)
                    => new JSBreak.Builder(node);
                #endregion
            }
            #endregion

            #region Serializer Delegate
            [ExcludeFromCodeCoverage]
            [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
            internal class Serializer : Compound.CompoundSerializer<JSBreak>
            {
                public override long Key => uniqueKey;

                /// <summary>
                /// Order must match CreateObject: keyword, then the label Option, then the
                /// semicolon Option.
                /// </summary>
                protected override void WriteChildren(JSBreak node, Zenletia.Common.Serialization.SerializerContext ctx)
                {
                    ctx.Write(node.Break);
                    node.Label.Serialize(ctx);
                    node.Semicolon.Serialize(ctx);
                }

                protected override JSBreak CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                {
                    // The 0 filler selects the unvalidated constructor for deserialized values.
                    var result = new JSBreak((JSKeyword)ctx.Read(), Option<JSIdent>.Read(ctx), Option<JSPunctuator>.Read(ctx),0);
                    return result;
                }
            }
            #endregion
            #region Builder
            [ExcludeFromCodeCoverage]
            public class Builder : CompoundBuilder<JSBreak>
            {   
            
                #region Constructor
                /// <summary>
                /// Copies the label only when the origin has one. The semicolon flag becomes true
                /// only when the origin has a semicolon; otherwise it stays null. For example, an
                /// origin "break;" leaves label null and sets semicolon to true.
                /// </summary>
                public Builder(JSBreak origin = null) : base(origin)
                {
                    if (origin != null)
                    {
                        if (origin.Label.HasValue)
                            @label = origin.Label.Value;
                        if (origin.Semicolon.HasValue)
                            @semicolon = origin.Semicolon.HasValue;
                    }
                }
                #endregion

                #region Type identifier
                public override int TypeId => JSConstants.Break;
                #endregion

                #region Public properties

                /// <summary>
                /// Label to build with; null when the origin had none and nothing was set.
                /// </summary>
                private JSIdent label;
                public JSIdent Label
                { 
                    get => @label;
                    set {
                            @label = value;
                            SetModified();
                    }
                }

                /// <summary>
                /// Semicolon choice: true to include one, false to omit it, and null when no choice
                /// has been recorded.
                /// </summary>
                private bool? semicolon;
                public bool? Semicolon
                { 
                    get => @semicolon;
                    set {
                            @semicolon = value;
                            SetModified();
                    }
                }

                #endregion
                
                #region Build implementation
                /// <summary>
                /// With an Origin, a null semicolon flag leaves the origin's semicolon as it is
                /// through Copy, and CopyTrackerToken tracks the result. Without an Origin,
                /// JSEmit.Instance.Break receives the label, flag and Comments. An
                /// ArgumentNullException it raises is rethrown as GetMissingMemberException's
                /// result.
                /// </summary>
                protected override JSBreak BuildImpl()
                {
                    if (Origin != null)
                        return Origin.Copy(
                            label: @label,
                            @semicolon: @semicolon,
                            CopyTrackerToken);
                    
                    try
                    {
                        return JSEmit.Instance.Break(
                            label: @label,
                            @semicolon: @semicolon,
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
