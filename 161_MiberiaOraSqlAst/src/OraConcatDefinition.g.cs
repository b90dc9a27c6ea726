using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Atom: ConcatDefinition<br/>
    /// Kind: Compound<br/>
    /// Dag: false
    /// </summary>
    public class OraConcatDefinition: OraLoaderTransformOption
    {
        public readonly OraKeyword Concat;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<OraFieldOrConstantDefinition, SqlComma> FieldOrConstantSequence;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "ConcatDefinition";

        // Constructors

        [ExcludeFromCodeCoverage]
        internal OraConcatDefinition(OraKeyword concat, SqlPunctuator lpar, Sequence<OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence, SqlPunctuator rpar)
            : this(MemberValidation(concat, lpar, fieldOrConstantSequence, rpar)? concat: null, lpar, fieldOrConstantSequence, rpar, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword concat, SqlPunctuator lpar, Sequence<OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence, SqlPunctuator rpar)
        {
            var invalidMember = 
                concat == null ? nameof(Concat)
                : lpar == null ? nameof(Lpar)
                : fieldOrConstantSequence == null ? nameof(FieldOrConstantSequence)
                : rpar == null ? nameof(Rpar)
                : default(string);
            if (invalidMember != null)
            {
                throw new ArgumentNullException(invalidMember, "OraConcatDefinition must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected OraConcatDefinition(OraKeyword concat, SqlPunctuator lpar, Sequence<OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Concat = concat;
            this.Lpar = lpar;
            this.FieldOrConstantSequence = fieldOrConstantSequence;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        internal OraConcatDefinition(OraKeyword concat, SqlPunctuator lpar, Sequence<OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(concat, lpar, fieldOrConstantSequence, rpar)? concat : null, lpar, fieldOrConstantSequence, rpar)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraConcatDefinition(ref LocationInfo locationInfo, OraKeyword concat, SqlPunctuator lpar, Sequence<OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence, SqlPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            this.Concat = concat;
            this.Lpar = lpar;
            this.FieldOrConstantSequence = fieldOrConstantSequence;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        protected OraConcatDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraConcatDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraConcatDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraConcatDefinition(PlainAtom node)
            : base(node)
        {
        }

        // Meta members

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ConcatDefinition;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0: return slot.Fill(this.Concat);
            case 1: return slot.Fill(this.Lpar);
            case 2: return this.FieldOrConstantSequence.Fill(ref slot);
            case 3: return slot.Fill(this.Rpar);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraConcatDefinition, OraConcatDefinition.Builder> Factory => factory ?? (factory = new NodeFactory());

        // Convenience create methods for a modified copy

        [ExcludeFromCodeCoverage]
        public OraConcatDefinition Copy(Sequence<OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence=null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateConcatDefinition(this.Concat, this.Lpar, fieldOrConstantSequence ?? this.FieldOrConstantSequence, this.Rpar);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateConcatDefinition(
                ctx.Apply(this.Concat), 
                ctx.Apply(this.Lpar), 
                ctx.Apply(this.FieldOrConstantSequence), 
                ctx.Apply(this.Rpar));
        }


        // Factory class

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Zenletia.Common.AST.Factory<OraConcatDefinition, OraConcatDefinition.Builder>
        {
            protected override OraConcatDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new OraConcatDefinition(ref location);
            }

            protected override OraConcatDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraConcatDefinition(text);
            }

            public override OraConcatDefinition.Builder CreateBuilder(OraConcatDefinition node)
            {
                return new OraConcatDefinition.Builder(node);
            }
        }
        // Serializer class

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraConcatDefinition>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraConcatDefinition node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Concat);
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.FieldOrConstantSequence.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override OraConcatDefinition CreateObject(SerializerContext ctx)
            {
                var builder = new OraConcatDefinition(
                    (OraKeyword)ctx.Read(), 
                    (SqlPunctuator)ctx.Read(), 
                    Sequence<OraFieldOrConstantDefinition, SqlComma>.Read(ctx), 
                    (SqlPunctuator)ctx.Read(), 
                    0);
                return builder;
            }
        }

        const long uniqueKey = 639276723778514708L;

        static NodeFactory factory;
        // Builder class

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraConcatDefinition>
        {
            private Sequence<OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence;

            private SequenceBuilder<OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequenceBuilder;


            public Builder(OraConcatDefinition origin=null): base(origin)
            {
                if (origin != null)
                {
                    this.fieldOrConstantSequence = origin.FieldOrConstantSequence;
                }
            }

            public override int TypeId => OraConstants.ConcatDefinition;

            public SequenceBuilder<OraFieldOrConstantDefinition, SqlComma> FieldOrConstantSequenceBuilder => this.fieldOrConstantSequenceBuilder ?? (this.fieldOrConstantSequenceBuilder = this.CreateSequenceBuilder<OraFieldOrConstantDefinition, SqlComma>(this.fieldOrConstantSequence));


            public Sequence<OraFieldOrConstantDefinition, SqlComma> FieldOrConstantSequence
            {
                get => this.fieldOrConstantSequence;
                set
                {
                    this.fieldOrConstantSequence = value;
                    this.SetModified();
                    this.fieldOrConstantSequenceBuilder = null;
                }
            }

            protected override OraConcatDefinition BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.fieldOrConstantSequenceBuilder?.Build() ?? this.fieldOrConstantSequence, trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.ConcatDefinition(this.fieldOrConstantSequenceBuilder?.Build() ?? this.fieldOrConstantSequence, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
