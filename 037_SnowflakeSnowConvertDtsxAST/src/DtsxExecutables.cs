/*
 * Models the DTSX Executables element as an immutable node that holds a sequence of control-flow
 * executables. ReadFrom checks the element's local name, parses each direct Executable child in
 * document order with the given embedded SQL parser, and passes the array to DtsxEmit; WriteTo
 * writes the executables back in sequence order inside an Executables element. The public-facing
 * constructors run MemberValidation first, so a null sequence is rejected with
 * ArgumentNullException, and Builder turns that into a missing-member exception. The sequence is
 * slot 0 for traversal, and the nested factory, serializer and builder follow the same pattern as
 * the other node types.
 */
#pragma warning disable CA1507 // An object or collection initializer is repeating a value that is assigned to a member or collection item. Remove the duplicate value.
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;
using System.Linq;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;
using SnowFlake.Common.Script.Ast;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Class <see cref="DtsxExecutables"/> represents a DtsxExecutables node in the AST.
    /// </summary>
    public class DtsxExecutables : DtsxCompound
    {
        /// <summary>
        /// The nested Serializer returns this constant as its Key, which pairs serialized data with
        /// this node type.
        /// </summary>
        const long uniqueKey = 639276723910254822L;

        /// <summary>
        /// Initialize instances of <c>DtsxExecutables</c>.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Member <see cref="Executables"/> corresponds to the <c>ControlFlowExecutables</c> AST save as <see cref="DtsxControlFlowExecutable"/>
        /// </summary>
        public readonly Sequence<DtsxControlFlowExecutable> Executables;

        /// <summary>
        /// ReadFrom parses and DtsxExecutables node from an XElement.
        /// </summary>
        /// <param name="element">Input XElement to parse.</param>
        public static DtsxExecutables ReadFrom(System.Xml.Linq.XElement element, IScriptParser embeddedSqlParser)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            // Only the local name is compared, so an Executables element in any namespace is
            // accepted; any other name throws ArgumentException.
            if(element.Name.LocalName != NodeName)
                throw new ArgumentException($"Expected element named '{NodeName}', but got '{element.Name.LocalName}'");
            // Only direct children whose local name is Executable are parsed, and all other
            // children are skipped; with no matches the array is empty. ToArray forces parsing
            // here, so a failure in any executable surfaces inside ReadFrom.
            var executables = element.Elements()
                .Where(e => e.Name.LocalName == "Executable")
                .Select(e => DtsxControlFlowExecutable.ReadFrom(e, embeddedSqlParser))
                .ToArray();
            return DtsxEmit.Instance.Executables(executables);
        }
        public const string NodeName = "Executables";

        /// <summary>
        /// WriteTo function writes a DtsxExecutables node object to Xml code.
        /// </summary>
        /// <param name="writer"> XmlWriter where the node will be written.</param>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            // The namespace is written explicitly, although ReadFrom accepts the element without
            // checking its namespace.
            writer.WriteStartElement(NodeName, "www.microsoft.com/SqlServer/Dts");
            // Executables are written in sequence order, which matches the document order ReadFrom
            // read them in.
            foreach(var executable in Executables)
            {
                executable.WriteTo(writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes executables
        /// through unchanged; a null sequence throws before reaching the field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxExecutables(Sequence<DtsxControlFlowExecutable> executables)
            : this(MemberValidation(executables) ? executables : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<DtsxControlFlowExecutable> executables)
        {
            // A null sequence is reported using NodeName as the exception's parameter name.
            string missingMember = executables == null ? NodeName : null;
    
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, $"DtsxExecutables must not contain null members.");
            }
            return true;
        }

        #region AST Constructors and Factory
        /// <summary>
        /// This constructor does no validation; the Serializer uses it to rebuild nodes without a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxExecutables(Sequence<DtsxControlFlowExecutable> executables, int __filler) : base(0)
        {
            Executables = executables;
        }

        /// <summary>
        /// Validation runs before the location-carrying constructor, so a null sequence throws here
        /// too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxExecutables(Sequence<DtsxControlFlowExecutable> executables, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(executables) ? executables : null) { }

        [ExcludeFromCodeCoverage]
        protected DtsxExecutables(ref LocationInfo locationInfo, Sequence<DtsxControlFlowExecutable> executables) : base(ref locationInfo, false)
        {
            Executables = executables;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxExecutables(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Constructor that creates an instance that represents a parsing error without a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxExecutables(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Constructor that creates an instance that represents a parsing error with a location.
        /// </summary>
        /// <param name="locationInfo">The location info of the text that caused the error.</param>
        [ExcludeFromCodeCoverage]
        protected internal DtsxExecutables(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxExecutables(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.Executables;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
            // ArgumentException.
            if (index == 0) return Executables.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The NodeFactory is created on first access and the same instance is returned afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxExecutables, Builder> Factory => factory ?? (factory = new NodeFactory());
        #endregion

        #region Copy Method
        [ExcludeFromCodeCoverage]
        public DtsxExecutables Copy(Sequence<DtsxControlFlowExecutable> executables = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current sequence, so Copy cannot be used to set
            // Executables to null.
            var result = DtsxEmit.Instance.CreateExecutables(executables ?? Executables);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace Method
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => DtsxEmit.Instance.CreateExecutables(ctx.Apply(Executables));
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxExecutables, Builder>
        {
            protected override DtsxExecutables CreateErrorNode(ref LocationInfo location)
                => new DtsxExecutables(ref location);

            protected override DtsxExecutables CreateErrorNode(Sequence<PlainAtom> text)
                => new DtsxExecutables(text);

            public override Builder CreateBuilder(DtsxExecutables node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxExecutables>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(DtsxExecutables node, SerializerContext ctx)
            {
                // Only the sequence is written, so CreateObject reads exactly one sequence back.
                node.Executables.Serialize(ctx);
            }

            protected override DtsxExecutables CreateObject(SerializerContext ctx) 
                => new DtsxExecutables(Sequence<DtsxControlFlowExecutable>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxExecutables>
        {

            /// <summary>
            /// The builder keeps a plain sequence plus an optional sequence builder; the sequence
            /// builder wins at build time if it exists.
            /// </summary>
            Sequence<DtsxControlFlowExecutable> executables;
            SequenceBuilder<DtsxControlFlowExecutable> executablesBuilder;
            public Builder(DtsxExecutables origin = null) : base(origin)
            {
                if (origin != null)
                {
                    executables = origin.Executables;
                }
            }

            public override int TypeId => DtsxConstants.Executables;
            /// <summary>
            /// The sequence builder is created on first access, seeded from the current sequence,
            /// and then reused.
            /// </summary>
            public SequenceBuilder<DtsxControlFlowExecutable> ExecutablesBuilder => executablesBuilder ??= CreateSequenceBuilder(executables);
            public Sequence<DtsxControlFlowExecutable> Executables
            {
                get => executables;
                // Setting the sequence marks the builder modified and discards any sequence
                // builder, so earlier element edits do not override the new value.
                set 
                {
                    executables = value;
                    SetModified();
                    executablesBuilder = null;
                } 
            }
            protected override DtsxExecutables BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, output from ExecutablesBuilder is used if it was ever
                    // accessed; otherwise the plain sequence is passed to Copy.
                    return Origin.Copy(
                        executables: executablesBuilder?.Build() ?? executables,
                        trackerTokenSource: CopyTrackerToken);
                }
                try {
                    // With no origin, the node is created through DtsxEmit, which can throw when
                    // the sequence is null.
                    return DtsxEmit.Instance.Executables(
                        executablesBuilder?.Build() ?? executables);
                }
                catch(System.ArgumentNullException e)
                {
                    // That ArgumentNullException is rethrown as the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
