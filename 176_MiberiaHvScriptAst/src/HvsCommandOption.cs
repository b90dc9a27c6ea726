/*
 * Represents a database console command option as a syntax-tree node with one literal child,
 * Command. Nodes come from validating internal constructors, from HvsEmit when copied or rebuilt,
 * from the lazily created NodeFactory for error nodes and builders, or from the Serializer when
 * read back. Tree walkers see the child as slot 0. Command is readonly, so Copy and Replace each
 * produce a new node. The Builder collects a replacement literal and then either copies its origin
 * or asks HvsEmit for a new node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;


namespace Miberia.Hv.Script.Ast
{
	[Category("DATABASE CONSOLE COMMANDS", true, false)]
	[GrammarElement("COMMAND OPTION", true, false)]
    public class HvsCommandOption : HvsCompound, IHvsScriptStatement
    {
        
        
        /// <summary>
        /// The only child. Regular constructors set it once, and the error-node constructors leave
        /// it null.
        /// </summary>
        public readonly HvsLiteral Command;
        
        public const string NodeName = "CommandOption";

        private static NodeFactory factory;

        /// <summary>
        /// Reported as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723763119931L;
        
        /// <summary>
        /// Returns the category of the code unit (script element).
        /// </summary>
        public string CodeUnitCategory { get { return "SESSION / BATCH CONTROL"; } }
        public bool ExcludeFromLineage { get { return true; } }
        /// <summary>
        /// Returns the <see cref="ElementKind"/> of this element.
        /// </summary>
        public ElementKind GetElementKind()
        {
             return ElementKind.PgsqlCommandOption; 
        }

        /// <summary>
        /// MemberValidation runs first and throws ArgumentNullException when command is null, so
        /// the ': null' branch is never taken and the checked literal reaches the protected
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvsCommandOption(HvsLiteral command)
            : this(MemberValidation(command) ? command : null, 0)
        {
            
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvsLiteral command)
        {
            // A name is chosen only when Command is missing, and that name becomes the exception's
            // parameter name.
            string name = command == null ? "Command" : null;
            if(name != null)
                throw new ArgumentNullException(name, "HvsCommandOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only gives this overload a signature distinct from the internal one.
        /// The Serializer uses it to build nodes from stored data without MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvsCommandOption(HvsLiteral command, int __filler)
            : base(0)
        {
            Command = command;
        }

        /// <summary>
        /// Applies the same null check as the other internal constructor but also forwards the
        /// source location to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvsCommandOption(HvsLiteral command, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(command) ? command : null)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected HvsCommandOption(ref LocationInfo locationInfo, HvsLiteral command)
            : base(ref locationInfo, false)
        {
            Command = command;
        }

        /// <summary>
        /// None of the error-node constructors assign Command. They pass an error flag to the base
        /// class: the caller's isError here, and a fixed true in the location-only overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvsCommandOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvsCommandOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal HvsCommandOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected HvsCommandOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvsConstants.CommandOption; } }
        
        /// <summary>
        /// Index 0 is the only valid index, matching SlotCount of 1. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
                return slot.Fill(Command);
            throw new ArgumentException("Index out of bounds");
        }
      
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// The ?? assignment creates the NodeFactory on first read, and later reads return that
        /// same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<HvsCommandOption, HvsCommandOption.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null command keeps the current literal, so Copy() with no arguments duplicates the
        /// node. The new node and the token source, which may be null, are then passed to
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvsCommandOption Copy(HvsLiteral command = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = HvsEmit.Instance.CreateCommandOption(command == null ? this.Command : command);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Builds a new node from Command after the replacer context has been applied to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvsEmit.Instance.CreateCommandOption(
                ctx.Apply(this.Command));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvsCommandOption, Builder>
        {
            protected override HvsCommandOption CreateErrorNode(ref LocationInfo location)
            {
                return new HvsCommandOption(ref location);
            }

            protected override HvsCommandOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvsCommandOption(text);
            }
            
            public override Builder CreateBuilder(HvsCommandOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvsCommandOption>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// WriteChildren writes exactly one child and CreateObject reads exactly one back,
            /// casting it to HvsLiteral, so the two must stay in step.
            /// </summary>
            protected override void WriteChildren(HvsCommandOption node, SerializerContext ctx)
            {
                ctx.Write(node.Command);
            }

            protected override HvsCommandOption CreateObject(SerializerContext ctx)
            {
                return new HvsCommandOption((HvsLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvsCommandOption>
        {
            /// <summary>
            /// Pre-loads the origin's Command so the property returns it before any change is made.
            /// </summary>
            public Builder(HvsCommandOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    command = origin.Command;
                }
            }

            public override int TypeId { get { return HvsConstants.CommandOption; } }
            

            private HvsLiteral command;
            
            public HvsLiteral Command
            {
                get
                {
                    return command;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null
                    // reaches Copy, which falls back to the origin's existing Command.
                    if(Origin == null && value == null)
                        throw new ArgumentNullException("value","Command value can't be null.");
                    command = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result is a copy carrying the chosen Command. Without one,
            /// HvsEmit builds the node, and any ArgumentNullException it throws is replaced by the
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override HvsCommandOption BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(Command, CopyTrackerToken);
                try
                {
                    return HvsEmit.Instance.CommandOption(this.Command);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
