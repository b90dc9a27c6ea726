/*
 * Models a magic command that carries Python code inside a Jupyter syntax tree, as a node with
 * three readonly children: a percentage punctuator, a Python keyword and a parsed Python program.
 * Nodes come from the validating constructors, from the serializer, or from JupyterEmit through
 * Copy, Replace and the nested Builder. GetSlot, the serializer's write and read, and the
 * constructors all use the same child order: 0 Percentage, 1 Keyword, 2 Program. Adding or
 * reordering a member therefore means changing all of them together. The Builder edits only
 * Keyword and Program.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Jupyter.AST
{
    public class JupyterMagicPythonCommand : JupyterCompound
    {
        /// <summary>
        /// Copy and the Builder both keep this child unchanged, so only Replace, which applies its
        /// context to it, can produce a node with a different Percentage.
        /// </summary>
        public readonly JupyterPunctuator Percentage;
        public readonly JupyterPythonKeyword Keyword;
        public readonly PyProgram Program;

        new public const string NodeName = "MagicPythonCommand";
        /// <summary>
        /// Serializer.Key returns this value to tag this node type in serialized output; the new
        /// modifier hides the base member of the same name.
        /// </summary>
        new const long uniqueKey = 638339056981994190;

        /// <summary>
        /// Validation runs inside the chaining argument, so it finishes before any field is set.
        /// The ternary's default branch is never taken, because MemberValidation either returns
        /// true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JupyterMagicPythonCommand(JupyterPunctuator percentage, JupyterPythonKeyword keyword, PyProgram program) : this(MemberValidation(percentage, keyword, program) ? percentage : default, keyword, program, 0) { }

        /// <summary>
        /// Checks members in declaration order and reports only the first null one; for example,
        /// with keyword and program both null, the exception's ParamName is Keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JupyterPunctuator percentage, JupyterPythonKeyword keyword, PyProgram program)
        {
            var argumentType = default(string);
            if(percentage == null) argumentType = nameof(Percentage);
            else if(keyword == null) argumentType = nameof(Keyword);
            else if(program == null) argumentType = nameof(Program);
            else return true;
            throw new ArgumentNullException(argumentType, string.Format("{0} must not contain null members.", nameof(JupyterMagicPythonCommand)));
        }

        /// <summary>
        /// The unused int only gives this overload a distinct signature. It performs no null
        /// checks, and the serializer's CreateObject uses it to rebuild nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JupyterMagicPythonCommand(JupyterPunctuator percentage, JupyterPythonKeyword keyword, PyProgram program, int __filler) : base(0)
        {
            this.Percentage = percentage;
            this.Keyword = keyword;
            this.Program = program;
        }

        [ExcludeFromCodeCoverage]
        internal JupyterMagicPythonCommand(JupyterPunctuator percentage, JupyterPythonKeyword keyword, PyProgram program, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(percentage, keyword, program) ? percentage : default, keyword, program) { }

        /// <summary>
        /// Passing false marks the node as a non-error node, while the location-only error
        /// constructor below passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JupyterMagicPythonCommand(ref LocationInfo locationInfo, JupyterPunctuator percentage, JupyterPythonKeyword keyword, PyProgram program) : base(ref locationInfo, false)
        {
            this.Percentage = percentage;
            this.Keyword = keyword;
            this.Program = program;
        }

        [ExcludeFromCodeCoverage]
        protected JupyterMagicPythonCommand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal JupyterMagicPythonCommand(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal JupyterMagicPythonCommand(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected JupyterMagicPythonCommand(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return JupyterConstants.MagicPythonCommand; }
        }

        /// <summary>
        /// Indexes 0 to 2 map to the children in the order the serializer writes them; any other
        /// index, including one equal to SlotCount, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Percentage);
                case 1: return slot.Fill(this.Keyword);
                case 2: return slot.Fill(this.Program);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        private class Factory558 : Factory<JupyterMagicPythonCommand, Builder>
        {
            protected override JupyterMagicPythonCommand CreateErrorNode(ref LocationInfo location)
            {
                return new JupyterMagicPythonCommand(ref location);
            }
            protected override JupyterMagicPythonCommand CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JupyterMagicPythonCommand(text);
            }
            public override Builder CreateBuilder(JupyterMagicPythonCommand node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Stays null until the Factory property is first read, then is reused for every later
        /// call.
        /// </summary>
        new static Factory<JupyterMagicPythonCommand, Builder> factory;
        [ExcludeFromCodeCoverage]
        new public static Factory<JupyterMagicPythonCommand, Builder> Factory
        {
            get
            {
                return JupyterMagicPythonCommand.factory != null ? JupyterMagicPythonCommand.factory : (JupyterMagicPythonCommand.factory = new Factory558());
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JupyterMagicPythonCommand>
        {
            public override long Key
            {
                get { return JupyterMagicPythonCommand.uniqueKey; }
            }
            protected override void WriteChildren(JupyterMagicPythonCommand node, SerializerContext ctx)
            {
                ctx.Write(node.Percentage);
                ctx.Write(node.Keyword);
                ctx.Write(node.Program);
            }
            /// <summary>
            /// Reads the three children in exactly the order WriteChildren wrote them and builds
            /// through the non-validating constructor, so stored nulls are accepted. A child of the
            /// wrong type fails its cast with InvalidCastException.
            /// </summary>
            protected override JupyterMagicPythonCommand CreateObject(SerializerContext ctx)
            {
                return new JupyterMagicPythonCommand((JupyterPunctuator)ctx.Read(), (JupyterPythonKeyword)ctx.Read(), (PyProgram)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A null or omitted argument means keep the current child, so a child can be replaced but
        /// never cleared. For example, Copy(program: p) keeps Percentage and Keyword and swaps only
        /// Program. TrackCopy then links the new node to this one using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public JupyterMagicPythonCommand Copy(JupyterPythonKeyword keyword = default, PyProgram program = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var node = JupyterEmit.Instance.CreateMagicPythonCommand(this.Percentage, keyword ?? this.Keyword, program ?? this.Program);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs each of the three children through the replacer context and builds a new node from
        /// the results, unlike Copy, which always reuses this node's Percentage.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return JupyterEmit.Instance.CreateMagicPythonCommand(ctx.Apply(this.Percentage), ctx.Apply(this.Keyword), ctx.Apply(this.Program));
        }

        /// <summary>
        /// Stages Keyword and Program for editing. Program sits in a Member slot that can hold
        /// either a finished node or a nested builder, and BuildImpl prefers the builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JupyterMagicPythonCommand>
        {
            private JupyterPythonKeyword keyword;
            private Member<PyProgram> program;

            public Builder(JupyterMagicPythonCommand origin = default) : base(origin)
            {
                if(origin != null)
                {
                    this.keyword = origin.Keyword;
                    this.program.Value = origin.Program;
                }
            }

            public override int TypeId
            {
                get { return JupyterConstants.MagicPythonCommand; }
            }

            new public JupyterPythonKeyword Keyword
            {
                get 
                {
                    return this.keyword;
                }
                // Null is refused only when there is no origin. With an origin, BuildImpl passes
                // the value to Copy, where null falls back to the origin's Keyword, so setting
                // null restores the original.
                set
                {
                    if(this.Origin == null && value == null)
                         throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    this.keyword = value;
                    SetModified();
                }
            }
            new public PyProgram Program
            {
                get 
                {
                    return this.program.Value;
                }
                set
                {
                    this.program.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Program value can't be null."), this);
                }
            }

            /// <summary>
            /// Delegates to the base GetBuilder and passes the program field by reference, so the
            /// call works on this builder's slot itself.
            /// </summary>
            new public TBuilder GetProgramBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PyProgram where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.program);
            }
            new public PyProgram.Builder GetProgramBuilder()
            {
                return GetProgramBuilder(PyProgram.Factory);
            }
            new public void SetProgramBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PyProgram
            {
                this.program.SetBuilder(builder, this);
            }
            /// <summary>
            /// The lambda returns a reference to this builder's own program field, so the proxy
            /// reads and writes that slot rather than a copy.
            /// </summary>
            new public MemberProxy<PyProgram> GetProgramSlot()
            {
                return CreateMemberProxy<Builder, PyProgram>(this, builder => ref builder.program);
            }

            /// <summary>
            /// With an origin, the node is built through Copy, so unchanged children are reused and
            /// the copy is tracked with CopyTrackerToken. Without an origin, the node is created
            /// from the staged values and Comments. In both branches a nested Program builder is
            /// built first, and its result wins over the stored Value.
            /// </summary>
            protected override JupyterMagicPythonCommand BuildImpl()
            {
                if(this.Origin != null)
                {
                    return Origin.Copy(
                        this.keyword,
                        this.program.Builder?.Build() ?? this.program.Value,
                        CopyTrackerToken
                    );
                }
                else try
                {
                    return JupyterEmit.Instance.MagicPythonCommand(
                        this.keyword,
                        this.program.Builder?.Build() ?? this.program.Value,
                        Comments
                    );
                }
                catch (ArgumentNullException exception)
                {
                    // Any ArgumentNullException from the emit call is rethrown through
                    // GetMissingMemberException; a fresh builder whose Keyword was never set still
                    // holds null at this point.
                    throw GetMissingMemberException(exception);
                }
            }

        }
    }
}
