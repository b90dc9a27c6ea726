/*
 * Models a system statement node whose children are an exclamation-mark punctuator, the keyword
 * and a sequence of text arguments. Internal constructors require all three children to be
 * non-null, although an empty sequence passes, while other constructors create child-less error
 * nodes. GetSlot, Replace and the serializer share the same child order, and the sequence fills
 * its own slot and serializes itself. Copy and the Builder create new nodes through SfsEmit. In
 * the Builder, an optional SequenceBuilder takes precedence over the stored sequence.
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

    public class SfsSystem : SfsScriptStatement, IScriptTopLevelElement
    {
        /// <summary>
        /// MemberValidation throws or returns true, so exclamationMark always goes through. The 0
        /// selects the protected overload that stores without checking.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfsSystem(
            SfsPunctuator exclamationMark,
            SfsKeyword system,
            Sequence<SfsTextArgument> arguments)
            : this(
                  MemberValidation(exclamationMark, system, arguments) ? exclamationMark : null,
                  system,
                  arguments,
                  0)
        {
        }

        /// <summary>
        /// Only a null sequence is rejected, so a sequence with no arguments is accepted. A null
        /// keyword is reported under NodeName, "System".
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(
            SfsPunctuator exclamationMark,
            SfsKeyword system,
            Sequence<SfsTextArgument> arguments)
        {
            var error =
                exclamationMark == null ? "ExclamationMark" :
                system == null ? NodeName :
                arguments == null ? "Arguments" :
                null;
            if (error != null)
            {
                throw new ArgumentNullException(
                    error,
                    "SfsSystem must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The serializer's CreateObject reaches this overload, so deserialized children are not
        /// checked for null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfsSystem(
            SfsPunctuator exclamationMark,
            SfsKeyword system,
            Sequence<SfsTextArgument> arguments,
            int __filler)
            : base(exclamationMark, 0)
        {
            this.System = system;
            this.Arguments = arguments;
        }

        /// <summary>
        /// Performs the same validation as above and additionally records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfsSystem(
            SfsPunctuator exclamationMark,
            SfsKeyword system,
            Sequence<SfsTextArgument> arguments,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(exclamationMark, system, arguments) ? exclamationMark : null,
                  system,
                  arguments)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SfsSystem(
            ref LocationInfo locationInfo,
            SfsPunctuator exclamationMark,
            SfsKeyword system,
            Sequence<SfsTextArgument> arguments)
            : base(ref locationInfo, exclamationMark)
        {
            this.System = system;
            this.Arguments = arguments;
        }

        [ExcludeFromCodeCoverage()]
        protected SfsSystem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SfsSystem(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at a location with isError set to true, leaving System and
        /// Arguments null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SfsSystem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SfsSystem(PlainAtom node) : base(node)
        {
        }

        public readonly SfsKeyword System;
        public readonly Sequence<SfsTextArgument> Arguments;

        public const string NodeName = "System";

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return SfsConstants.System; }
        }

        /// <summary>
        /// The argument sequence occupies slot 2 as a single child and fills that slot itself.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            switch(index)
            {
                case 0: return slot.Fill(this.ExclamationMark);
                case 1: return slot.Fill(this.System);
                case 2: return this.Arguments.Fill(ref slot);               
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
        public static Factory<SfsSystem, Builder> Factory
        {
            // The factory is created on the first call and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SfsSystem, Builder> 
        {
            protected override SfsSystem CreateErrorNode(ref LocationInfo location)
            {
                return new SfsSystem(ref location);
            }

            protected override SfsSystem CreateErrorNode(Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new SfsSystem(text);
            }

            public override Builder CreateBuilder(SfsSystem node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override SfsScriptStatement CopyScriptStatement(ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// A null arguments value means keep the current sequence, so Copy cannot set it to null.
        /// The exclamation mark and keyword are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SfsSystem Copy(
            Sequence<SfsTextArgument> arguments = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfsEmit.Instance.CreateSystem(
                this.ExclamationMark,
                this.System,
                arguments ?? this.Arguments);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order. The sequence child goes
        /// through the Apply overload that takes a Sequence.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfsEmit.Instance.CreateSystem(
                ctx.Apply<SfsPunctuator>(this.ExclamationMark),
                ctx.Apply<SfsKeyword>(this.System),
                ctx.Apply<SfsTextArgument>(this.Arguments));
        }
        
        /// <summary>
        /// The sequence is written with its own Serialize method and read back with Sequence.Read,
        /// third in both directions.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfsSystem>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(SfsSystem node, SerializerContext ctx)
            {
                ctx.Write(node.ExclamationMark);
                ctx.Write(node.System);
                node.Arguments.Serialize(ctx);
            }
            
            protected override SfsSystem CreateObject(SerializerContext ctx)
            {
                return new SfsSystem(
                    (SfsPunctuator)ctx.Read(),
                    (SfsKeyword)ctx.Read(),
                    global::Zenletia.Common.AST.Sequence<SfsTextArgument>.Read(ctx),
                    0);
            }
        }

        private const long uniqueKey = 639276724058073927;
        
        /// <summary>
        /// Only the argument sequence is editable. It can be assigned directly or assembled through
        /// ArgumentsBuilder.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SfsSystem>
        {
            private Sequence<SfsTextArgument> arguments;
            private SequenceBuilder<SfsTextArgument> argumentsBuilder;
             
            public Builder(SfsSystem origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.arguments = origin.Arguments;
                }
            }
            
            public override int TypeId
            {
                get { return SfsConstants.System; }
            }
            
            /// <summary>
            /// Created on first access from the current sequence and then reused. While it exists,
            /// BuildImpl uses its result first.
            /// </summary>
            public SequenceBuilder<SfsTextArgument> ArgumentsBuilder
            {
                get { return this.argumentsBuilder ?? (this.argumentsBuilder = this.CreateSequenceBuilder(this.arguments)); }
            }
            
            public Sequence<SfsTextArgument> Arguments
            {
                get { return arguments; }
                // Unlike the other builders' setters, this one accepts null even without an
                // origin. Assigning drops any ArgumentsBuilder, so the assigned sequence is what
                // gets built.
                set
                {
                    this.arguments = value;
                    this.SetModified();
                    this.argumentsBuilder = null;
                }
            }
            
            /// <summary>
            /// Each branch uses ArgumentsBuilder's result when there is one, and falls back to the
            /// arguments field when the builder is absent or returns null. With an origin, Copy
            /// treats null as keep. Without an origin, SfsEmit.System receives the sequence plus
            /// Comments, and any ArgumentNullException is rethrown through
            /// GetMissingMemberException. Unlike Spool's builder, the result is not written back to
            /// the field.
            /// </summary>
            protected override SfsSystem BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.argumentsBuilder?.Build() ?? this.arguments,
                        this.CopyTrackerToken);
                }
                try
                {
                    return SfsEmit.Instance.System(
                        arguments: this.argumentsBuilder?.Build() ?? this.arguments,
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
