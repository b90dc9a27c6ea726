/*
 * Models a Python program enclosed by two quote punctuators, as a node with three children:
 * Quote1, Program and Quote2. The validating internal constructors reject null members, Factory553
 * makes error nodes, and Builder edits only the program, copying its origin when it has one so the
 * original quotes are kept. GetSlot, WriteChildren, CreateObject, Copy and Replace all handle the
 * children in the order quote, program, quote, and that order must stay the same in each of them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using System.Collections.Immutable;

using Snowflake.SnowConvert.Jupyter.AST;

namespace Snowflake.SnowConvert.Jupyter.AST;

public class JupyterStringPythonElement : JupyterPythonElement
{
    /// <summary>
    /// All three fields are set only by the member constructors; on error nodes they stay null.
    /// </summary>
    public readonly JupyterPunctuator Quote1;
    public readonly PyProgram Program;
    public readonly JupyterPunctuator Quote2;
    public new const string NodeName = "StringPythonElement";
    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always forwards quote1;
    /// doing it in the initializer runs the null check before the base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JupyterStringPythonElement(JupyterPunctuator quote1, PyProgram program, JupyterPunctuator quote2)
        : this(MemberValidation(quote1, program, quote2) ? quote1 : null, program, quote2, 0)
    {
    }

    /// <summary>
    /// Checks quote1, program and quote2 in that order and names only the first null one, e.g. a
    /// null quote1 and a null program give "Quote1". It never returns false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(JupyterPunctuator quote1, PyProgram program, JupyterPunctuator quote2)
    {
        var message =
            quote1 == null ? nameof(Quote1) :
            program == null ? nameof(Program) :
            quote2 == null ? nameof(Quote2) : null;
        if (message != null)
        {
            throw new ArgumentNullException(message, "JupyterStringPythonElement must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The __filler argument is ignored and only separates this unchecked overload from the
    /// validating one; the Serializer calls it, so deserialized nodes skip the null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JupyterStringPythonElement(JupyterPunctuator quote1, PyProgram program, JupyterPunctuator quote2, int __filler)
        : base(0)
    {
        this.Quote1 = quote1;
        this.Program = program;
        this.Quote2 = quote2;
    }

    [ExcludeFromCodeCoverage]
    internal JupyterStringPythonElement(JupyterPunctuator quote1, PyProgram program, JupyterPunctuator quote2, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(quote1, program, quote2) ? quote1 : null, program, quote2)
    {
    }
    /// <summary>
    /// A node built with members is never an error node, so isError is fixed at false here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JupyterStringPythonElement(ref LocationInfo locationInfo, JupyterPunctuator quote1, PyProgram program, JupyterPunctuator quote2)
        : base(ref locationInfo, isError: false)
    {
        this.Quote1 = quote1;
        this.Program = program;
        this.Quote2 = quote2;
    }

    /// <summary>
    /// Lets a subclass choose whether the located node is an error node; the fields stay unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JupyterStringPythonElement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal JupyterStringPythonElement(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always builds an error node, because it passes true as isError.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal JupyterStringPythonElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterStringPythonElement(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => JupyterConstants.StringPythonElement;

    /// <summary>
    /// Positional access for tree walks: 0 is Quote1, 1 is Program, 2 is Quote2, and any other
    /// index throws. SlotCount must match the number of cases.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.Quote1);
            case 1: return slot.Fill(this.Program);
            case 2: return slot.Fill(this.Quote2);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    static Factory<JupyterStringPythonElement, Builder> factory;
    /// <summary>
    /// Created on first access and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<JupyterStringPythonElement, Builder> Factory => factory ?? (factory = new Factory553());

    [ExcludeFromCodeCoverage]
    class Factory553 : Factory<JupyterStringPythonElement, Builder>
    {
        protected override JupyterStringPythonElement CreateErrorNode(ref LocationInfo location)
        {
            return new JupyterStringPythonElement(ref location);
        }

        protected override JupyterStringPythonElement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new JupyterStringPythonElement(text);
        }

        public override Builder CreateBuilder(JupyterStringPythonElement node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<JupyterStringPythonElement>
    {
        /// <summary>
        /// Returns the uniqueKey constant that tags this node type in serialized data.
        /// </summary>
        public override long Key => uniqueKey;
        protected override void WriteChildren(JupyterStringPythonElement node, SerializerContext ctx)
        {
            ctx.Write(node.Quote1);
            ctx.Write<PyProgram>(node.Program);
            ctx.Write(node.Quote2);
        }
        /// <summary>
        /// Reads the children in the same order WriteChildren wrote them; if the orders differ, the
        /// casts fail or the children are swapped.
        /// </summary>
        protected override JupyterStringPythonElement CreateObject(SerializerContext ctx)
        {
            return new JupyterStringPythonElement((JupyterPunctuator)ctx.Read(), (PyProgram)ctx.Read(), (JupyterPunctuator)ctx.Read(), 0);
        }
    }
    const long uniqueKey = 638309937996473040L;

    /// <summary>
    /// With no program argument the current one is reused; the quotes always come from this node,
    /// and TrackCopy links the copy to it through the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public JupyterStringPythonElement Copy(PyProgram program = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        Snowflake.SnowConvert.Jupyter.AST.JupyterStringPythonElement copy = JupyterEmit.Instance.CreateStringPythonElement(this.Quote1, program ?? this.Program, this.Quote2);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node from the replacer's result for each child, so replacements lower in the
    /// tree reach this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return JupyterEmit.Instance.CreateStringPythonElement(ctx.Apply(this.Quote1), ctx.Apply(this.Program), ctx.Apply(this.Quote2));
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<JupyterStringPythonElement>
    {
        Member<PyProgram> program;

        public Builder(JupyterStringPythonElement origin = null)
            : base(origin)
        {
            // Seeds the program from the origin, so an unedited builder copies the origin's
            // program.
            if (origin != null)
            {
                this.program.Value = origin.Program;
            }
        }

        public override int TypeId => JupyterConstants.StringPythonElement;

        public PyProgram Program
        {
            get
            {
                return program.Value;
            }
            set
            {
                // Rejects null when the value is set rather than when the node is built.
                program.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Program value can't be null."), this);
            }
        }

        public TBuilder GetProgramBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyProgram where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref program);
        }
        /// <summary>
        /// Shortcut that uses PyProgram.Factory and so returns a PyProgram.Builder.
        /// </summary>
        public PyProgram.Builder GetProgramBuilder()
        {
            return GetProgramBuilder(PyProgram.Factory);
        }

        public void SetProgramBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyProgram
        {
            program.SetBuilder(builder, this);
        }

        /// <summary>
        /// The proxy is bound to the program field by reference, so writes through it change this
        /// builder.
        /// </summary>
        public MemberProxy<PyProgram> GetProgramSlot()
        {
            return CreateMemberProxy(this, b => ref b.program);
        }

        /// <summary>
        /// A pending nested program builder takes precedence: its Build result is used when one
        /// exists, otherwise program.Value is used. An ArgumentNullException from the emitter, such
        /// as when no program was set, becomes the missing-member exception.
        /// </summary>
        protected override JupyterStringPythonElement BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(program: program.Builder?.Build() ?? program.Value, trackerTokenSource: this.CopyTrackerToken);
            }
            try
            {
                return JupyterEmit.Instance.StringPythonElement(program.Builder?.Build() ?? program.Value, this.Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
