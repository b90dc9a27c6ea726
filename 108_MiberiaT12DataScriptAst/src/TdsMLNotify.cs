/*
 * Immutable option node, derived from TdsMLBeginOption, with two children: a keyword in Notify and
 * a Mode that is a Choice between a TdsKeyword and a TdsMLNotifyMode. GetSlot, the serializer and
 * Replace handle Notify first and Mode second. Mode fills, writes and reads itself. Copy and the
 * Builder can change only Mode, and Notify is carried over from the node being copied. The Builder
 * keeps Mode as a value or as a lazily made ChoiceBuilder, and when both exist the builder's
 * result wins.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsMLNotify : TdsMLBeginOption
    {
        public readonly TdsKeyword Notify;
        /// <summary>
        /// Either alternative counts as present; only a Choice whose Value is null is rejected.
        /// </summary>
        public readonly Choice<TdsKeyword, TdsMLNotifyMode> Mode;
        
        public const string NodeName = "MLNotify";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723739032073L;
        /// <summary>
        /// The conditional always yields notify, because MemberValidation returns true or throws.
        /// It places the checks before the base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsMLNotify(TdsKeyword notify, Choice<TdsKeyword, TdsMLNotifyMode> mode) : 
                this((MemberValidation(notify, mode) ? notify : null), mode, 0)
        {
        }
        
        /// <summary>
        /// Checks Notify first, then Mode by its Value, so a Choice of either kind passes if it
        /// holds something. Only the first null member is named.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsKeyword notify, Choice<TdsKeyword, TdsMLNotifyMode> mode)
        {
            string memberName = null;
            if ((notify == null))
            {
                memberName = "Notify";
            }
            else if ((mode.Value == null))
            {
                memberName = "Mode";
            }
            if ((memberName != null))
            {
                throw new System.ArgumentNullException(memberName, "TdsMLNotify must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores both children without checks. The int argument only selects this overload, which
        /// the serializer also calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLNotify(TdsKeyword notify, Choice<TdsKeyword, TdsMLNotifyMode> mode, int __filler) : 
                base(0)
        {
            // Check structure not needed because it is verified by the factory.
            this.Notify = notify;
            this.Mode = mode;
        }

        /// <summary>
        /// Validates like the first constructor and also records the source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsMLNotify(TdsKeyword notify, Choice<TdsKeyword, TdsMLNotifyMode> mode, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(notify, mode) ? notify : null), mode)
        {
        }
        
        /// <summary>
        /// Normal, non-error node at the given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLNotify(ref LocationInfo locationInfo, TdsKeyword notify, Choice<TdsKeyword, TdsMLNotifyMode> mode) : 
                base(ref locationInfo, false)
        {
            // Check structure not needed because it is verified by the factory.
            this.Notify = notify;
            this.Mode = mode;
        }
        
        /// <summary>
        /// This and the error-node constructors below leave both children unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLNotify(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsMLNotify(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsMLNotify(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLNotify(PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdsConstants.MLNotify;
            }
        }
        
        /// <summary>
        /// For slot 1, the Choice fills the slot itself through Mode.Fill.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
             if ((index == 0))
            {
                return slot.Fill(this.Notify);
            }
             if ((index == 1))
            {
                return this.Mode.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<TdsMLNotify, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Notify is always reused from this node. A mode whose Kind is 0 keeps this.Mode, and any
        /// other Kind replaces it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdsMLNotify Copy(Choice<TdsKeyword, TdsMLNotifyMode> mode = default(Choice<TdsKeyword, TdsMLNotifyMode>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            TdsMLNotify res = TdsEmit.Instance.CreateMLNotify(this.Notify, 
                ((mode.Kind == 0) 
                            ? this.Mode : mode));
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        
        /// <summary>
        /// Notify and Mode each go through the replacer context, and Mode uses the two-type Apply
        /// overload for Choice.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLNotify(ctx.Apply(this.Notify), ctx.Apply<TdsKeyword, 
                    TdsMLNotifyMode>(this.Mode));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdsMLNotify, Builder>
        {
            
            protected override TdsMLNotify CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLNotify(ref location);
            }
            
            protected override TdsMLNotify CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLNotify(text);
            }
            
            public override Builder CreateBuilder(TdsMLNotify node)
            {
                return new Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLNotify>
        {
            public override System.Int64 Key
            {
                get
                {
                    return TdsMLNotify.uniqueKey;
                }
            }
            
            /// <summary>
            /// Mode serializes itself after Notify. CreateObject reads them in the same order,
            /// using Choice.Read for Mode.
            /// </summary>
            protected override void WriteChildren(TdsMLNotify node, SerializerContext ctx)
            {
                ctx.Write<TdsKeyword>(node.Notify);
                node.Mode.Serialize(ctx);
            }
            
            protected override TdsMLNotify CreateObject(SerializerContext ctx)
            {
                return new TdsMLNotify(((TdsKeyword)(ctx.Read())), Choice<TdsKeyword, TdsMLNotifyMode>.Read(ctx), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TdsMLNotify>
        {
            
            /// <summary>
            /// Current Mode value. BuildImpl replaces it with the ChoiceBuilder's result when a
            /// builder exists.
            /// </summary>
            private Choice<TdsKeyword, TdsMLNotifyMode> mode;
            /// <summary>
            /// Null until ModeBuilder is first read, and reset to null whenever Mode is set.
            /// </summary>
            private ChoiceBuilder<TdsKeyword, TdsMLNotifyMode> modeBuilder;
            
            public Builder(TdsMLNotify origin= default(TdsMLNotify))
            : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.mode = origin.Mode;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.MLNotify;
                }
            }
            
            /// <summary>
            /// Created from the current mode on first read and kept until Mode is assigned again.
            /// </summary>
            public ChoiceBuilder<TdsKeyword, TdsMLNotifyMode> ModeBuilder
            {
                get
                {
                    return this.modeBuilder ?? (this.modeBuilder = this.CreateChoiceBuilder(this.mode));
                }
            }
            
            public Choice<TdsKeyword, TdsMLNotifyMode> Mode
            {
                get
                {
                    return this.mode;
                }
                // A null Value is refused only without an origin. Setting Mode drops any
                // ModeBuilder, so earlier edits made through it cannot override the new value at
                // build time.
                set
                {
                    if (((this.Origin == null) 
                                && (value.Value == null)))
                    {
                        throw new System.ArgumentNullException("value", "Mode value can\'t be null.");
                    }
                    this.mode = value;
                    SetModified();
                    this.modeBuilder = null;
                }
            }
            
            /// <summary>
            /// Both paths first settle Mode: if a ModeBuilder was made, it is built and its result
            /// is also stored back in mode. With an origin, the node is copied with that mode and
            /// the copy tracker token, keeping the origin's Notify, and a Kind of 0 keeps the
            /// origin's Mode. Without an origin, TdsEmit.MLNotify receives only the mode and the
            /// builder's Comments, and an ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TdsMLNotify BuildImpl()
            {
                if ((this.Origin != null))
                {
                    TdsMLNotify origin = this.Origin;
                    Choice<TdsKeyword, TdsMLNotifyMode> newMode;
                    if ((this.modeBuilder != null))
                    {
                        newMode = (this.mode = this.modeBuilder.Build());
                    }
                    else
                    {
                        newMode = this.mode;
                    }
                    return origin.Copy(newMode, this.CopyTrackerToken);
                }
                try
                {
                    TdsEmit emit = TdsEmit.Instance;
                    Choice<TdsKeyword, TdsMLNotifyMode> newMode0;
                    if ((this.modeBuilder != null))
                    {
                        newMode0 = (this.mode = this.modeBuilder.Build());
                    }
                    else
                    {
                        newMode0 = this.mode;
                    }
                    return emit.MLNotify(newMode0, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
