/*
 * Defines an immutable syntax node made of a percent punctuator, a magic identifier and optional
 * text, along with the support to walk, copy, rewrite, serialize and rebuild it. New nodes are
 * built by JupyterEmit.MagicCommand, which creates the percent punctuator itself and calls
 * CreateMagicCommand; that reaches the internal constructor, which runs MemberValidation and then
 * hands off to a protected constructor that assigns the fields. GetSlot and SlotCount expose the
 * three children in a fixed order, and the Serializer writes them in that same order so
 * CreateObject can read them back. Builder gathers MagicId and Text, then either copies an
 * existing node or emits a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Jupyter.AST
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    ///<summary>
    ///MagicCommand : [NOT_ABSTRACT;BUILDABLE;COMPOUND;STATEMENT;EXPRESSION]Compound<br/>
    ///   Percentage: Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator.<br/>
    ///   MagicId: Abstract type: JupyterMagicId. Possible types: JupyterMagicId.<br/>
    ///   Text: Option Abstract type: JupyterText. Possible types: JupyterText.<br/>
    ///</summary>
    public class JupyterMagicCommand : JupyterCompound
    {
        public readonly JupyterPunctuator Percentage;
        public readonly JupyterMagicId MagicId;
        public readonly Option<JupyterText> Text;
        public const string NodeName = "MagicCommand";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterMagicCommand(JupyterPunctuator percentage, JupyterMagicId magicId, Option<JupyterText> text)
            : this ( MemberValidation(percentage, magicId) ? percentage : default, magicId, text, 0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(JupyterPunctuator percentage, JupyterMagicId magicId)
        {
            // Percentage is checked first, so when both members are null the exception names only
            // "Percentage".
            string missingMember = percentage is null ? "Percentage" : magicId is null ? "MagicId" : null;
            if(missingMember != null)
            {
                throw new System.ArgumentNullException(missingMember,"JupyterMagicCommand must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JupyterMagicCommand(JupyterPunctuator percentage, JupyterMagicId magicId, Option<JupyterText> text, int __filler) 
            : base(0)
        {
            this.Percentage = percentage;
            this.MagicId = magicId;
            this.Text = text;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterMagicCommand(JupyterPunctuator percentage, JupyterMagicId magicId, Option<JupyterText> text, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this (ref locationInfo, MemberValidation(percentage, magicId) ? percentage : default, magicId, text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JupyterMagicCommand(ref Zenletia.Common.AST.LocationInfo locationInfo, JupyterPunctuator percentage, JupyterMagicId magicId, Option<JupyterText> text) 
            : base(ref locationInfo, false)
        {
            this.Percentage = percentage;
            this.MagicId = magicId;
            this.Text = text;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JupyterMagicCommand(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal JupyterMagicCommand(Sequence<PlainAtom> text) : base (text)
        {
        }

        /// <summary>
        /// Error-node constructor used by Factory557: it passes true as isError and leaves all
        /// three fields null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal JupyterMagicCommand(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JupyterMagicCommand(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return JupyterConstants.MagicCommand; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Percentage, MagicId, Text; it must agree with SlotCount and with
            // WriteChildren. Text fills through the Option because it may hold no value.
            switch (index)
            {
                case 0: return slot.Fill(this.Percentage);
                case 1: return slot.Fill(this.MagicId);
                case 2: return this.Text.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on first access to Factory and cached afterwards.
        /// </summary>
        private static Factory557 factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<JupyterMagicCommand, Builder> Factory { get{ return factory ?? (factory = new Factory557()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterMagicCommand Copy(JupyterMagicId magicId = default, System.Nullable<Option<JupyterText>> text = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Percentage always comes from this node. A null magicId keeps the current one, and a
            // null text keeps this.Text, while an explicit empty Option clears it: Copy(text:
            // Option<JupyterText>.Empty) yields a node with no text.
            var request = JupyterEmit.Instance.CreateMagicCommand(this.Percentage, magicId is not null ? magicId : this.MagicId, text ?? this.Text);
    
            this.TrackCopy(request, trackerTokenSource);
            return request;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and the rebuilt node passes through
            // CreateMagicCommand, so MemberValidation still rejects a null result.
            return JupyterEmit.Instance.CreateMagicCommand(ctx.Apply(this.Percentage), ctx.Apply(this.MagicId), ctx.Apply(this.Text));
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory557 : Factory<JupyterMagicCommand, Builder>
        {
            protected override JupyterMagicCommand CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new JupyterMagicCommand(ref location);
            }

            protected override JupyterMagicCommand CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JupyterMagicCommand(text);
            }

            public override Builder CreateBuilder(JupyterMagicCommand node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JupyterMagicCommand>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(JupyterMagicCommand node, SerializerContext ctx)
            {
                ctx.Write(node.Percentage);
                ctx.Write(node.MagicId);
                node.Text.Serialize(ctx);
            }

            protected override JupyterMagicCommand CreateObject(SerializerContext ctx)
            {
                // Children are read in the order WriteChildren wrote them: punctuator, magic id,
                // then the Option.
                return new JupyterMagicCommand((JupyterPunctuator)ctx.Read(),(JupyterMagicId)ctx.Read(), Option<JupyterText>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 638339852554803520;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JupyterMagicCommand>
        {

            /// <summary>
            /// No percentage field is kept here: a copy reuses the origin's punctuator and a new
            /// build gets one from JupyterEmit.
            /// </summary>
            private JupyterMagicId magicId;
            private JupyterText text;
            
            public Builder(JupyterMagicCommand origin = null)
                :base(origin)
            {
                if (origin != null)
                {
                    this.magicId = origin.MagicId;
                    // An origin whose Text holds no value leaves text null.
                    if (origin.Text.HasValue)
                    {
                        this.text = origin.Text.Value;
                    }
                }
            }
            
            public override int TypeId { get{ return JupyterConstants.MagicCommand; } }
            
            public JupyterMagicId MagicId
            {
                get{ return this.magicId; }    
                set
                {
                    // Null is rejected only when there is no origin; with an origin, a null
                    // MagicId makes Copy keep the origin's value.
                    if(this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value","MagicId value can't be null.");
                    }
                    magicId = value;
                    this.SetModified();
                }
            }

            public JupyterText Text
            {
                get{ return this.text; }    
                set
                {
                    // Null is accepted; on a new build JupyterEmit.MagicCommand turns a null text
                    // into an empty Option.
                    this.text = value;
                    this.SetModified();
                }
            }

            protected override JupyterMagicCommand BuildImpl()
            {
                // With an origin the result is a tracked copy. Otherwise JupyterEmit builds a new
                // node, and a null magicId raises ArgumentNullException from MemberValidation,
                // which is rethrown through GetMissingMemberException.
                if(this.Origin != null)
                {
                    return this.Origin.Copy(magicId, text, this.CopyTrackerToken);
                }
                try 
                {
                    return JupyterEmit.Instance.MagicCommand(magicId, text, this.Comments);
                }
                catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
