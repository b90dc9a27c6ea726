/*
 * Models a spool statement node with three children in a fixed order: an exclamation-mark
 * punctuator, the keyword and an argument that is either an identifier or a keyword, held as a
 * Choice. Internal constructors require non-null children before storing them, and other
 * constructors create child-less error nodes. GetSlot, Replace and the serializer share the same
 * child order, and the Choice handles its own slot filling and serialization. Copy and the Builder
 * produce new nodes through SfsEmit. In the Builder, a lazily created ChoiceBuilder can supply the
 * argument and takes precedence over the stored Choice.
 */
namespace Miberia.SnowFlake.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using global::SnowFlake.Common.Script.Ast;

    public class SfsSpool : SfsScriptStatement, IScriptTopLevelElement
    {
        /// <summary>
        /// MemberValidation either throws or returns true, so exclamationMark always reaches the
        /// protected constructor. The trailing 0 selects the overload that skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfsSpool(
            SfsPunctuator exclamationMark,
            SfsKeyword spool,
            Choice<SfsIdent, SfsKeyword> argument)
            : this(
                  MemberValidation(exclamationMark, spool, argument) ? exclamationMark : null,
                  spool,
                  argument,
                  0)
        {
        }

        /// <summary>
        /// For the argument, the check looks at the Choice's Value rather than the Choice itself. A
        /// null keyword is reported under NodeName, "Spool".
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(
            SfsPunctuator exclamationMark,
            SfsKeyword spool,
            Choice<SfsIdent, SfsKeyword> argument)
        {
            var error =
                exclamationMark == null ? "ExclamationMark" :
                spool == null ? NodeName :
                argument.Value == null ? "Argument" :
                null;
            if (error != null)
            {
                throw new ArgumentNullException(
                    error,
                    "SfsSpool must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without checks, and the serializer's CreateObject uses this overload
        /// for deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfsSpool(
            SfsPunctuator exclamationMark,
            SfsKeyword spool,
            Choice<SfsIdent, SfsKeyword> argument,
            int __filler)
            : base(exclamationMark, 0)
        {
            this.Spool = spool;
            this.Argument = argument;
        }

        /// <summary>
        /// Validates the children the same way, then stores them along with the source location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfsSpool(
            SfsPunctuator exclamationMark,
            SfsKeyword spool,
            Choice<SfsIdent, SfsKeyword> argument,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(exclamationMark, spool, argument) ? exclamationMark : null,
                  spool,
                  argument)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SfsSpool(
            ref LocationInfo locationInfo,
            SfsPunctuator exclamationMark,
            SfsKeyword spool,
            Choice<SfsIdent, SfsKeyword> argument)
            : base(ref locationInfo, exclamationMark)
        {
            this.Spool = spool;
            this.Argument = argument;
        }

        [ExcludeFromCodeCoverage()]
        protected SfsSpool(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SfsSpool(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at a location with isError set to true. Spool stays null and
        /// Argument stays at its default.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SfsSpool(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SfsSpool(PlainAtom node) : base(node)
        {
        }

        public readonly SfsKeyword Spool;
        /// <summary>
        /// Argument holds whichever of the two kinds the statement actually used.
        /// </summary>
        public readonly Choice<SfsIdent, SfsKeyword> Argument;

        public const string NodeName = "Spool";

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return SfsConstants.Spool; }
        }

        /// <summary>
        /// Slot 2 is filled by the Choice itself, which fills the slot from whichever kind it
        /// holds.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            switch(index)
            {
                case 0: return slot.Fill(this.ExclamationMark);
                case 1: return slot.Fill(this.Spool);
                case 2: return this.Argument.Fill(ref slot);               
                default: 
                    Debug.Fail("Index out of bounds");
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 3; }
        }

        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<SfsSpool, Builder> Factory
        {
            // The factory is created on the first call and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SfsSpool, Builder> 
        {
            protected override SfsSpool CreateErrorNode(ref LocationInfo location)
            {
                return new SfsSpool(ref location);
            }

            protected override SfsSpool CreateErrorNode(Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new SfsSpool(text);
            }

            public override Builder CreateBuilder(SfsSpool node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Calls Copy with only the tracker token source, so the argument stays as it is.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override SfsScriptStatement CopyScriptStatement(ICopyTrackerTokenSource trackerTokenSource)
        {
            ICopyTrackerTokenSource trackerTokenSource1 = trackerTokenSource;
            return this.Copy(trackerTokenSource: trackerTokenSource1);
        }
        
        /// <summary>
        /// A default Choice, whose Kind is None, means keep the current argument, and any other
        /// Choice replaces it. The exclamation mark and keyword are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SfsSpool Copy(
            Choice<SfsIdent, SfsKeyword> argument = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfsEmit.Instance.CreateSpool(
                this.ExclamationMark,
                this.Spool,
                argument.Kind == ChoiceKind.None ? this.Argument : argument);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order. The two-type Apply overload
        /// handles the Choice child.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfsEmit.Instance.CreateSpool(
                ctx.Apply<SfsPunctuator>(this.ExclamationMark),
                ctx.Apply<SfsKeyword>(this.Spool),
                ctx.Apply<SfsIdent, SfsKeyword>(this.Argument));
        }
        
        /// <summary>
        /// The argument is written and read through Choice's own Serialize and Read. Those calls
        /// must stay at the same position, third, in both WriteChildren and CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfsSpool>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(SfsSpool node, SerializerContext ctx)
            {
                ctx.Write(node.ExclamationMark);
                ctx.Write(node.Spool);
                node.Argument.Serialize(ctx);
            }
            
            protected override SfsSpool CreateObject(SerializerContext ctx)
            {
                return new SfsSpool(
                    (SfsPunctuator)ctx.Read(),
                    (SfsKeyword)ctx.Read(),
                    Choice<SfsIdent, SfsKeyword>.Read(ctx),
                    0);
            }
        }

        private const long uniqueKey = 639276724058072053;
        
        /// <summary>
        /// Only the argument is editable. It can be set directly or composed through
        /// ArgumentBuilder.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SfsSpool>
        {
            private Choice<SfsIdent, SfsKeyword> argument;
            private ChoiceBuilder<SfsIdent, SfsKeyword> argumentBuilder;
             
            public Builder(SfsSpool origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.argument = origin.Argument;
                }
            }
            
            public override int TypeId
            {
                get { return SfsConstants.Spool; }
            }
            
            /// <summary>
            /// Created on first access from the current argument and then reused. Once it exists,
            /// BuildImpl takes the argument from this builder rather than from the field.
            /// </summary>
            public ChoiceBuilder<SfsIdent, SfsKeyword> ArgumentBuilder
            {
                get { return this.argumentBuilder ?? (this.argumentBuilder = this.CreateChoiceBuilder(this.argument)); }
            }
            
            public Choice<SfsIdent, SfsKeyword> Argument
            {
                get { return argument; }
                // Without an origin, a Choice with a null Value is rejected. Assigning a value
                // drops any ArgumentBuilder, so the directly set Choice wins at build time.
                set
                {
                    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException(nameof(value), $"Argument value can't be null.");
                    this.argument = value;
                    this.SetModified();
                    this.argumentBuilder = null;
                }
            }
            
            /// <summary>
            /// Both branches prefer ArgumentBuilder's result when it exists and also write that
            /// result back to the argument field, so the Argument getter shows what was built. With
            /// an origin, Copy keeps the origin's argument when the Choice's Kind is None. Without
            /// one, SfsEmit.Spool receives the argument and Comments, and any ArgumentNullException
            /// is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SfsSpool BuildImpl()
            {
                if(this.Origin != null)
                {
                    var _origin = this.Origin;
                    Choice<SfsIdent, SfsKeyword> _argument;
                    if (this.argumentBuilder != null)
                    {
                        _argument = this.argument = this.argumentBuilder.Build();
                    } 
                    else
                    {
                        _argument = this.argument;
                    }
                    return _origin.Copy(
                        _argument,
                        this.CopyTrackerToken);
                }
                try
                {
                    var _emit = SfsEmit.Instance;
                    Choice<SfsIdent, SfsKeyword> _argument;
                    if (this.argumentBuilder != null)
                    {
                        _argument = this.argument = this.argumentBuilder.Build();
                    } 
                    else
                    {
                        _argument = this.argument;
                    }
                    return _emit.Spool(
                        argument: _argument,
                        comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
